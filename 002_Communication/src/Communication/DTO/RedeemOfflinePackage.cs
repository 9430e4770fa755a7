/*
 * Terminal request that presents a license Guid with the protocol id and the session reference. It
 * can be built from explicit values or copied from any IRedeemOfflinePackageRegistration.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO;

[ProtoContract]
public class RedeemOfflinePackage : IRedeemOfflinePackageRegistration, IRequestPattern, ITerminalRequest
{
    public RedeemOfflinePackage() { }
    /// <summary>
    /// Copies the three values from the interface. A null argument throws NullReferenceException on
    /// the first read.
    /// </summary>
    public RedeemOfflinePackage(IRedeemOfflinePackageRegistration offlinePackageReq)
    {
        ProtocolId = offlinePackageReq.ProtocolId;
        SessionRef = offlinePackageReq.SessionRef;
        License    = offlinePackageReq.License;
    }

    public RedeemOfflinePackage(int protocolId, Guid sessionRef, Guid license)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        License    = license;
    }

    [ProtoMember(1)] public int   ProtocolId { get; set; }
    [ProtoMember(2)] public Guid  SessionRef { get; set; }
    [ProtoMember(3)] public Guid  License    { get; set; }
}
