/*
 * Internal terminal login request that sends a provider choice and its auth token. It also carries
 * the protocol id, session reference, device id and description, user name, two Aspect integers,
 * an app configuration id, a publisher reference and a tenant id override string. It can be copied
 * from any ISsoLoginRequestLogin or built from explicit values, and protobuf-net writes it under
 * tags 1 to 12.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    internal class SsoLoginRequest : ISsoLoginRequestLogin, ITerminalRequest
    {
        public SsoLoginRequest() { }
        /// <summary>
        /// Copies twelve values from the interface, one for each tagged property. A new tagged
        /// property therefore needs a matching line here and in the explicit constructor. A null
        /// argument throws on the first read.
        /// </summary>
        public SsoLoginRequest(ISsoLoginRequestLogin loginRequestLoginRequest)
        {
            ProtocolId  = loginRequestLoginRequest.ProtocolId;
            SessionRef  = loginRequestLoginRequest.SessionRef;
            DeviceId    = loginRequestLoginRequest.DeviceId;
            Description = loginRequestLoginRequest.Description;
            UserName    = loginRequestLoginRequest.UserName;
            Aspect1     = loginRequestLoginRequest.Aspect1;
            Aspect2     = loginRequestLoginRequest.Aspect2;
            AppConfigId = loginRequestLoginRequest.AppConfigId;
            Provider    = loginRequestLoginRequest.Provider;
            AuthToken   = loginRequestLoginRequest.AuthToken;
            PublisherRef = loginRequestLoginRequest.PublisherRef;
            TenantIdOverride = loginRequestLoginRequest.TenantIdOverride;
        }
        
        /// <summary>
        /// Parameter order differs from tag order: device id and description come before the user
        /// name, and the provider comes before the token, while UserName and AuthToken are tags 3
        /// and 4. Several neighbouring parameters share a type, so positional mistakes still
        /// compile.
        /// </summary>
        public SsoLoginRequest(
            Int32            protocolId, 
            Guid             sessionRef, 
            String           deviceId,
            String           description, 
            String           userName, 
            Int32            aspect1,
            Int32            aspect2, 
            String           appConfigId, 
            AuthProviderType provider,
            String           authToken,
            Guid             publisherRef,
            string           tenantIdOverride)
        {
            ProtocolId   = protocolId;
            SessionRef   = sessionRef;
            DeviceId     = deviceId;
            Description  = description;
            UserName     = userName;
            Aspect1      = aspect1;
            Aspect2      = aspect2;
            AppConfigId  = appConfigId;
            Provider     = provider;
            AuthToken    = authToken;
            PublisherRef = publisherRef;
            TenantIdOverride = tenantIdOverride;
        }

        /// <summary>
        /// Tag numbers fix the wire layout. Sender and receiver must agree on them, so renumbering
        /// or reusing a tag breaks decoding.
        /// </summary>
        [ProtoMember(1)]  public Int32               ProtocolId   { get; set; }
        [ProtoMember(2)]  public Guid                SessionRef   { get; set; }
        [ProtoMember(3)]  public String              UserName     { get; set; }
        [ProtoMember(4)]  public String              AuthToken    { get; set; }
        [ProtoMember(5)]  public String              DeviceId     { get; set; }
        [ProtoMember(6)]  public String              Description  { get; set; }
        [ProtoMember(7)]  public Int32               Aspect1      { get; set; }
        [ProtoMember(8)]  public Int32               Aspect2      { get; set; }
        [ProtoMember(9)]  public String              AppConfigId  { get; set; }
        /// <summary>
        /// protobuf-net sends an enum as its integer value, so changing the numeric value of an
        /// AuthProviderType member changes what goes on the wire.
        /// </summary>
        [ProtoMember(10)] public AuthProviderType    Provider     { get; set; }
        [ProtoMember(11)] public Guid                PublisherRef { get; set; }
        [ProtoMember(12)] public string              TenantIdOverride { get; set; }
    }
}
