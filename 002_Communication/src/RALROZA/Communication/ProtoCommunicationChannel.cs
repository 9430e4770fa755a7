/*
 * Client side of a request/response protocol carried over HTTP. Most public methods pack their
 * arguments into a request DTO and pass it to an overload that takes that object, forwarding the
 * caller's out parameters for wire status and session state. In the transport shown here, the
 * request is serialized with protobuf-net and placed inside a WireRequest envelope with a type
 * tag, a protocol id and the payload bytes. The envelope is serialized again and posted to
 * ServerConnectionString, and the WireResponse reply supplies the status and the bytes of the
 * typed result. Some methods reshape data before sending: activity records are grouped per title
 * and de-duplicated, offline change lists are bucketed by change kind and table, and download
 * results are pruned against deleted rows. File downloads and chat requests hand back live HTTP
 * streams instead of decoded objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common.Communication;
using RALROZA.Common;
using RALROZA.Common.Professor;
using RALROZA.Utility;
using RALROZA.Model;
using System.Net.Http;
using Newtonsoft;
using Newtonsoft.Json;
using Common.Utility;
using Communication.DTO;

namespace RALROZA.Communication
{
    public partial class ProtoCommunicationChannel : ICommunicationChannel
    {
    	/// <summary>
    	/// Endpoint URL that every post in this class goes to. Both the HttpWebRequest download
    	/// path and the HttpClient chat path parse it as an absolute URI. It can be replaced after
    	/// construction, and later calls then go to the new address.
    	/// </summary>
    	public string ServerConnectionString { get; set; }

        /// <summary>
        /// WebClient variant whose only change is a per-request timeout in milliseconds, applied to
        /// each WebRequest the client builds.
        /// </summary>
        public class TimeoutWebClient : WebClient
        {
            /// <summary>
            /// Timeout copied onto every request this client creates. It is set once in the
            /// constructor and never changed afterwards.
            /// </summary>
            int _timeoutMilliseconds;

            /// <summary>
            /// Private parameterless constructor, so callers outside this class must use the
            /// overload that takes a timeout.
            /// </summary>
            private TimeoutWebClient() { }

            public TimeoutWebClient(int timeoutMilliseconds) 
            {
                _timeoutMilliseconds = timeoutMilliseconds;
            }

            /// <summary>
            /// WebClient calls this hook for each request it builds. The override lets the base
            /// class create the request and then sets the timeout on it before the request is used.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                // WebRequest.Timeout is in milliseconds. A value of 0 makes requests time out at
                // once, and System.Threading.Timeout.Infinite (-1) disables the timeout.
                request.Timeout = _timeoutMilliseconds;
                return request;
            }
        }

        // 5 = proto
        public int ProtocolId {get{return 5;}}

        /// <summary>
        /// The connection string is stored as given and is not checked here. A bad URL only fails
        /// later, when a request is created from it.
        /// </summary>
        public ProtoCommunicationChannel(string connectionString, RALROZA.Common.ILogManager logger)
        {
            ServerConnectionString = connectionString;
            SerializerTool = new RowSerializer();
            // The logger is assigned through the type name, so it is a static member of
            // ProtoWebClient. It is shared by every channel, and the most recently constructed
            // channel's logger is the one in effect.
            ProtoWebClient.logger = logger;

        }


        /// <summary>
        /// Row serializer created in the constructor. The private setter means it cannot be swapped
        /// from outside after construction.
        /// </summary>
        public IRowSerializer SerializerTool { get; private set; }

        /// <summary>
        /// Asks for a build shell for a session and version. It wraps the ids in a RequBuildShell
        /// and delegates to the object overload, which fills wireStat and sessionInfo.
        /// </summary>
        public IRequestBuildShellResponse RequestBuildShell(int protocolId,  Guid sessionRef, Guid versionRef, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return RequestBuildShell(
                        new RequBuildShell(protocolId,sessionRef , versionRef)
                        , out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Same request as RequestBuildShell, but the timeout in milliseconds is passed to the
        /// object overload alongside the request DTO.
        /// </summary>
        public IRequestBuildShellResponse RequestBuildShellTimeout(int protocolId, Guid sessionRef, Guid versionRef, int timeoutMilliseconds, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return RequestBuildShellTimeout(
                        new RequBuildShell(protocolId,sessionRef , versionRef),timeoutMilliseconds
                        , out wireStat, out sessionInfo);      
        }



        /// <summary>
        /// Builds a PutTitle carrying the name, parent reference, status and publication and
        /// expiration dates, then delegates to PutTitleRequest.
        /// </summary>
        public IPutTitleResponse PutTitleRequest(int protocolId, Guid sessionRef, string name, Guid parentRef, TitleStatus status, DateTime publicationDate, DateTime expirationDate, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutTitleRequest(
                        new PutTitle(protocolId,sessionRef , name, parentRef,status,publicationDate,expirationDate)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Sends a RequFile for one file of a version. The version reference comes before the
        /// session reference, both in this method's parameters and in the DTO.
        /// </summary>
        public IRequestFileResponse FileRequest(int protocolId, Guid versionRef, Guid sessionRef, int selector, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return FileRequest(
                        new RequFile(protocolId,versionRef , sessionRef, selector)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Asks for a byte range of a file. The offset and count are placed in a RequDownload and
        /// the raw HttpWebResponse is returned. The caller reads the body from it and is
        /// responsible for disposing it.
        /// </summary>
        public HttpWebResponse FileRequestDL(int protocolId, Guid versionRef, Guid sessionRef, int selector, long startingOffset, long byteCount)
        {
            return FileRequestDL(
                        new RequDownload(protocolId,versionRef , sessionRef, selector, startingOffset, byteCount));
        }

        /// <summary>
        /// Builds a two-layer protobuf message by hand instead of using ProtoWebClient. The inner
        /// request becomes RequestPackage bytes, and the WireRequest envelope is serialized again
        /// for the POST body.
        /// </summary>
        private HttpWebResponse FileRequestDL(IRequestDownload requestFile)
        {
            using (MemoryStream tempMS = new MemoryStream())
            {
                using (MemoryStream wireMS = new MemoryStream())
                {
                    // The cast chooses the concrete type for protobuf-net's non-generic
                    // serializer. An IRequestDownload of any other type becomes null at this
                    // point.
                    ProtoBuf.Serializer.NonGeneric.Serialize(tempMS, (requestFile as RequDownload));
                    // The envelope tags the payload as RequestDL so the receiver can tell which
                    // inner type RequestPackage holds. ProtocolId is taken from the request
                    // object, not from this channel's ProtocolId property.
                    WireRequest temp = new WireRequest()
                    {
                        RequestType = WireCommunicationType.RequestDL,
                        ProtocolId = requestFile.ProtocolId,
                        RequestPackage = tempMS.ToArray()
                    };
                    // The envelope is serialized only after tempMS has been fully written, because
                    // RequestPackage holds a ToArray snapshot taken when the envelope was built.
                    ProtoBuf.Serializer.NonGeneric.Serialize(wireMS, temp);
                    // WebRequest.Create picks the handler from the URL scheme, and the direct cast
                    // to HttpWebRequest throws InvalidCastException if the connection string is
                    // not http or https.
                    HttpWebRequest client = (HttpWebRequest)WebRequest.Create(ServerConnectionString);
                    // ReadWriteTimeout is 30,000 ms (30 seconds) and covers stream reads and
                    // writes. The overall Timeout keeps its default.
                    client.ReadWriteTimeout = 30000;
                    client.Method = "POST";
                    // The body is written in one block and the stream is closed before
                    // GetResponse, so the request is complete before the reply is awaited.
                    var stream = client.GetRequestStream();
                    stream.Write(wireMS.ToArray(), 0, (int)wireMS.Length);
                    stream.Close();
                    // GetResponse throws WebException for non-success HTTP codes, so callers see
                    // either a success response or an exception. The memory streams are disposed
                    // when this method returns, but the response does not depend on them.
                    HttpWebResponse response = (HttpWebResponse)client.GetResponse();

                    return response;


                }
            }
        }


        /// <summary>
        /// Requests a device id. Only the protocol id is sent, with no session reference.
        /// </summary>
        public IRequestDevIdResponse DeviceIdRequest(int protocolId, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return DeviceIdRequest(
                        new RequDevId(protocolId)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests book data for a version within a session, delegating to the object overload.
        /// </summary>
        public IRequestBookResponse BookRequest(int protocolId, Guid versionRef, Guid sessionRef, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return BookRequest(
                        new RequBk(protocolId, versionRef, sessionRef)
                        , out wireStat, out sessionInfo);
        }
        /// <summary>
        /// Parameters arrive as endRange before startRange and are passed to RequCh in that same
        /// order. Keep the order aligned with the DTO constructor when editing.
        /// </summary>
        public IRequestChunkResponse ChunkRequest(int protocolId, Guid versionRef, Guid sessionRef, int endRange, int startRange, TableRef tableId, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return ChunkRequest(
                        new RequCh(protocolId,versionRef,sessionRef,endRange,startRange,tableId)
                        , out wireStat, out sessionInfo);
        }
        // Test Ping/Pong
        public IRequestTestResponse TestRequest(int protocolId, Guid sessionRef, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // Builds a RequTest holding only the protocol id and session reference and delegates
            // to the object overload.
            return TestRequest(
                        new RequTest(protocolId,sessionRef)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Uploads a chunk of rows for one table. The row range and rows are placed in PutCh in the
        /// same order as this method's parameters.
        /// </summary>
        public IPutChunkResponse PutChunkRequest(int protocolId, Guid versionRef, Guid sessionRef, int endRange, int startRange, TableRef tableId, IEnumerable<ICorrelatedIds> rows, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutChunkRequest(
                        new PutCh(protocolId,versionRef, sessionRef, endRange,startRange,tableId,rows)
                        , out wireStat, out sessionInfo);
        }
        /// <summary>
        /// Password login. licenceReference defaults to Guid.Empty when it is omitted, and it is
        /// passed last into LoginReq.
        /// </summary>
        public ILoginResponse LoginRequest(int protocolId, Guid sessionRef, string deviceId, string description, string userName, string password, int aspect1, int aspect2, string appConfigId , out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo, Guid licenceReference = default(Guid))
        {
            return LoginRequest(new LoginReq(protocolId,sessionRef, deviceId,description,userName,password,aspect1,aspect2,appConfigId,licenceReference)
                        , out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Login through an external auth provider. In ProvLoginReq the provider comes before the
        /// token, while this method's signature lists the token first.
        /// </summary>
        public IProviderLoginResponse ProvLoginRequest(int protocolId, Guid sessionRef, string deviceId, string description, string userName, string password, int aspect1, int aspect2, string appConfigId, string token, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo, AuthProviderType provider, Guid licenceReference = default(Guid))
        {
            return ProvLoginRequest(new ProvLoginReq(protocolId, sessionRef, deviceId, description, userName, password, aspect1, aspect2, appConfigId, provider, token, licenceReference)
                        , out wireStat, out sessionInfo);
        }
        /// <summary>
        /// Requests a session acting as another account. The device id is a Guid here, unlike the
        /// string device id used by the login methods.
        /// </summary>
        public IProviderLoginResponse ImpersonateAccountRequest(int protocolId, Guid sessionRef, Guid deviceId, long targetUserId, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return ImpersonateAccountRequest(new ImpersonateAccountReq(protocolId, sessionRef, deviceId, targetUserId)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Single sign-on login carrying an auth token, a publisher reference and a tenant
        /// override. No password field is passed.
        /// </summary>
        public ISsoLoginResponse SsoLoginRequest(
                    int protocolId, 
                    Guid sessionRef, 
                    string deviceId, 
                    string description, 
                    string userName,
                    int aspect1, 
                    int aspect2, 
                    string appConfigId ,
                    string authToken,
                    out StatCode wireStat, 
                    out RALROZA.Common.UserSessionStatusValues sessionInfo,
                    AuthProviderType provider,
                    Guid publisherRef, 
                    string tenantOverride )
        {
            // The DTO name is fully qualified with global:: because this method has the same name
            // as the DTO type.
            return SsoLoginRequest(
                                new global::Communication.DTO.SsoLoginRequest(
                                        protocolId,
                                        sessionRef,
                                        deviceId,
                                        description,
                                        userName,
                                        aspect1,
                                        aspect2,
                                        appConfigId,
                                        provider,
                                        authToken,
                                        publisherRef,
                                        tenantOverride
                                        )
                                , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Sends a hash string for the session. The public name PutHash matches the DTO type, so
        /// the call goes to PutHashRequest.
        /// </summary>
        public IPutHashResponse PutHash(
            int protocolId, 
            Guid sessionRef, 
            string hash
            , out StatCode wireStat
            , out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutHashRequest(
                        new PutHash(protocolId,sessionRef , hash)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Uploads an application log body for a publisher. isFatal is forwarded unchanged in
        /// PutLog.
        /// </summary>
        public IPutLogResponse PutAppLog(int protocolId, Guid sessionRef, string logFileBody, Guid publisherRef, bool isFatal, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutLogRequest(
                        new PutLog(protocolId,sessionRef, logFileBody , publisherRef, isFatal)
                        , out wireStat, out sessionInfo);
        }
        // activity for titles metric/analytics
        public IPutActivityResponse PutActivity(int protocolId, Guid sessionRef, IEnumerable<IActivity> activity, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // One TitleActivity is built for each distinct TitleRef found in the input.
            List<ITitleActivity> titles = new List<ITitleActivity>();
            // GroupBy keeps groups in the order each title first appears in the input. An empty
            // input produces an empty title list, which is still sent.
            foreach (IGrouping<Guid,IActivity> activityTitle in activity.GroupBy(X => X.TitleRef))
            {
                List<ITitleUse> uses = new List<ITitleUse>();
                foreach (IActivity use in activityTitle)
                {
                    // A use is dropped when an earlier kept use of the same title has the same
                    // start time to the second and a matching duration. Example: starts at
                    // 10:15:30.2 and 10:15:30.9, both with Duration 5, give one use. A start at
                    // 10:15:31 with Duration 5 would be kept.
                    if (!uses.Any(d2 => 
                        use.StartTime.Second == d2.StartTime.Second  && 
                        use.StartTime.Minute == d2.StartTime.Minute  &&
                        use.StartTime.Hour   == d2.StartTime.Hour    &&
                        use.StartTime.Day    == d2.StartTime.Day     &&
                        use.StartTime.Month  == d2.StartTime.Month   &&
                        use.StartTime.Year   == d2.StartTime.Year    &&
                        use.Duration == d2.DurationMinutes
                        ))
                    {
                        // The first record of each duplicate set wins, so its IP address is the
                        // one that is sent.
                        uses.Add(new TitleUse(use.StartTime, use.Duration,use.IPAddr));

                    }
                }
                // The group key is the TitleRef shared by every use in the group.
                TitleActivity thisTitle = new TitleActivity(activityTitle.Key,uses);

                titles.Add(thisTitle);

            }
            return PutActivityRequest(
                        new PutActivity(protocolId,sessionRef, titles)
                        , out wireStat, out sessionInfo);
        }


        
        private void ResolveComChunking(WireResponse wireResponse)
        {
        }

        /// <summary>
        /// Requests specific rows by id from one table of a version. The id sequence is passed to
        /// RequRows as given.
        /// </summary>
        public IRequestRowsResponse RequestRows(int protocolId, Guid versionRef, Guid sessionRef, IEnumerable<int> rowIds, TableRef tableId, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return RequestRows(
                        new RequRows(protocolId,versionRef, sessionRef, rowIds, tableId)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests access to a title version for a session. Both the title and version references
        /// are sent.
        /// </summary>
        public IRequestAccessResponse RequestAccess(int protocolId, Guid titleRef, Guid versionRef, Guid sessionRef, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return RequestAccess(
                        new RequAccess(protocolId, titleRef, versionRef, sessionRef)
                        , out wireStat, out sessionInfo);
        }


        // removed the ones suppliued by the device from the upload
        private IRequestUCDownloadResponse SortOutDownload(RequUcR returnVal)
        {
            // For each deleted-table entry, rows it names are removed from every new and modified
            // table. An empty DeletedRows list returns the result unchanged.
            foreach (UCTableRows item in returnVal.DeletedRows .ToList ())
            {
                // The ToList snapshots let the inner loops remove from TransportRows without
                // changing the sequence being enumerated.
                foreach (UCTableRows addedUCs in returnVal.NewTransportRows.ToList() )
                {
                    foreach (UCDataRow qq in addedUCs.Rows.ToList())
                    {
                            // Matching is by RowReference only, not by table. A deleted row in one
                            // table also removes a row with the same reference from any other
                            // table.
                            if (item.TransportRows.Where(X => X.RowReference == qq.RowReference).Count() > 0)
                            {
                                addedUCs.TransportRows.Remove(qq);
                            }
                     }
                    // Rows is reset to the pruned TransportRows, so the next deleted-table pass
                    // sees the already reduced list.
                    addedUCs.Rows = addedUCs.TransportRows;

                }
                // Modified tables are pruned the same way as new tables, using the current
                // deleted-table entry.
                foreach (UCTableRows modifiedUCs in returnVal.ModifiedTransportRows.ToList())
                {
                    foreach (UCDataRow qq in modifiedUCs.Rows.ToList())
                    {
                            if (item.TransportRows.Where(X => X.RowReference == qq.RowReference).Count() > 0)
                            {
                                modifiedUCs.TransportRows.Remove(qq);
                            }
                     }
                    modifiedUCs.Rows = modifiedUCs.TransportRows;

                }

            }
            // The same object that was passed in is returned after being changed in place.
            return returnVal;
        }



        // Takes the list of tables and UC packets from offlineuc and returns the results of a merge from server
        public IPutUCUploadResponse GetActionTables(int protocolId, Guid sessionRef, Guid versionRef, IEnumerable<IMetaActionsData> changeList, DateTime timestamp,
            out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // repackage the changelist up into a couple dictionaries of lists to generate the proto packages
            Dictionary<ModificationType ,Dictionary<TableRef, List<IUCDataRow>>> wrangled = new Dictionary<ModificationType,Dictionary<TableRef,List<IUCDataRow>>>();
            // One list per change kind. These three lists become the new, existing and deleted
            // arguments for PutUCUpload.
            List<UCTableRows> newTransports = new List<UCTableRows> ();
            List<UCTableRows> existingTransports = new List<UCTableRows>();
            List<UCTableRows> deletedTransports = new List<UCTableRows>();
                // Builds a two-level bucket of Modification then ActionType (a TableRef) so that
                // each table's rows travel together.
                foreach (IMetaActionsData  item in changeList)
            {
                // Buckets are created lazily, so only change kinds and tables that actually occur
                // produce entries.
                if (!wrangled.ContainsKey(item.Modification))
                {
                    wrangled.Add(item.Modification, new Dictionary<TableRef, List<IUCDataRow>>());
                }

                if (!wrangled[item.Modification].ContainsKey(item.ActionType))
                {
                    wrangled[item.Modification].Add(item.ActionType, new List<IUCDataRow>());
                }

                // Each item becomes one row of its UC Guid and serialized UC. Duplicates are not
                // merged.
                wrangled[item.Modification][item.ActionType].Add(new UCDataRow (item.UCGuid,item.SerializedUC));
            }
            // Example: items New/A, New/A and Removed/B give one new UCTableRows for A with two
            // rows, one deleted UCTableRows for B, and an empty existing list.
            foreach (KeyValuePair<ModificationType,Dictionary<TableRef,List<IUCDataRow>>> PairModTypeDictionary in wrangled)
            {

                // Modification values other than Changed, New and Removed match no case, so their
                // rows are dropped.
                switch (PairModTypeDictionary.Key )
                {
                    case ModificationType.Changed: // modified
                         foreach (KeyValuePair<TableRef,List<IUCDataRow>> KeyRefDictionary in PairModTypeDictionary.Value )
                             {
                                 existingTransports.Add(new UCTableRows(KeyRefDictionary.Key,KeyRefDictionary.Value ));
                            }
                        break;
                    case ModificationType.New: // added
                        foreach (KeyValuePair<TableRef, List<IUCDataRow>> KeyRefDictionary in PairModTypeDictionary.Value)
                        {
                            newTransports.Add(new UCTableRows(KeyRefDictionary.Key, KeyRefDictionary.Value));
                        }

                        break;
                    case ModificationType.Removed: 
                        foreach (KeyValuePair<TableRef, List<IUCDataRow>> KeyRefDictionary in PairModTypeDictionary.Value)
                        {
                            deletedTransports.Add(new UCTableRows(KeyRefDictionary.Key, KeyRefDictionary.Value));
                        }
                        break;

                }
            }
            // timestamp is passed to PutUCUpload with the three lists. Any of the lists can be
            // empty.
            return PutUCUpload(
                        protocolId, versionRef, sessionRef, timestamp, newTransports,existingTransports, deletedTransports
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests products for a publisher in the given language.
        /// </summary>
        public IRequestProductsResponse ProductsRequest(int protocolId,  Guid sessionRef,  Guid publisherRef, string  language,out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return ProductsRequest(
                        new RequProducts(protocolId, sessionRef, publisherRef,language)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests the session's subscriptions for a publisher. lastUpdate and the token are
        /// forwarded in RequSubscribed.
        /// </summary>
        public IRequestSubscribedResponse SubscribedRequest(int protocolId,  Guid sessionRef,  Guid publisherRef, string language, string token, DateTime lastUpdate,out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return SubscribedRequest(
                        new RequSubscribed(protocolId, sessionRef, publisherRef,language,token,lastUpdate )
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Queries a publisher's titles changed since lastRequestDate. This path reports only
        /// wireStat and has no session info out parameter.
        /// </summary>
        public IRequestPublisherTitlesResponse PublisherTitlesRequest(int protocolId, Guid sessionRef, Guid publisherRef, DateTime lastRequestDate, string language, out StatCode wireStat)
        {
            return PublisherTitlesRequest(
                        new RequestPublisherTitles(protocolId, sessionRef, publisherRef, lastRequestDate, language)
                        , out wireStat);
        }

        /// <summary>
        /// Unlike most methods, the transport call here is inline: the DTO is serialized, posted
        /// through ProtoWebClient.UploadProto, and the reply is decoded here.
        /// </summary>
        private IRequestPublisherTitlesResponse PublisherTitlesRequest(IRequestPublisherTitles request, out StatCode wireStat)
        {
            using (MemoryStream tempMS = new MemoryStream())
            {
                // The cast to the concrete DTO type is what protobuf-net serializes. An
                // IRequestPublisherTitles of another type becomes null.
                ProtoBuf.Serializer.NonGeneric.Serialize(tempMS, (request as RequestPublisherTitles));
                using (WebClient client = new WebClient())
                {
                    // UploadProto receives the WebClient, the endpoint and the envelope, and
                    // yields the deserialized WireResponse.
                    WireResponse response = ProtoWebClient.UploadProto<WireResponse>(
                        client, this.ServerConnectionString,
                        new WireRequest()
                        {
                            RequestType = WireCommunicationType.RequestPublisherTitlesRequest,
                            ProtocolId = request.ProtocolId,
                            RequestPackage = tempMS.ToArray()
                        });
                    ResolveComChunking(response);
                    // wireStat is assigned from StatID before ReturnPackage is decoded, so it is
                    // already set if deserialization throws.
                    wireStat = response.StatID;
                    using (MemoryStream stream = new MemoryStream(response.ReturnPackage))
                    {
                        // The protobuf DTO is converted by Transform into the interface type that
                        // is returned.
                        return ProtoBuf.Serializer.Deserialize<RequestPublisherTitlesResponse>(stream).Transform();
                    }
                }
            }
        }


        /// <summary>
        /// Fetches the next batch of publisher titles. The batch bytes are passed in
        /// RequestNextNPublisherTitles unchanged.
        /// </summary>
        public IRequestNextNPublisherTitlesResponse GetNextNTitlesRequest(int protocolId, Guid sessionRef, Guid publisherRef, byte[] batch, out StatCode wireStat)
        {
            return NextNPublisherTitlesRequest(
                        new RequestNextNPublisherTitles(protocolId, sessionRef, publisherRef,batch)
                        , out wireStat);
        }

        /// <summary>
        /// Public and typed to the concrete DTO, so no cast is needed before serializing. Otherwise
        /// it follows the same inline flow as PublisherTitlesRequest.
        /// </summary>
        public IRequestNextNPublisherTitlesResponse NextNPublisherTitlesRequest(RequestNextNPublisherTitles request, out StatCode wireStat)
        {
            using (MemoryStream tempMS = new MemoryStream())
            {
                // The request must be fully serialized into tempMS before the envelope is built,
                // because ToArray copies the buffer at that moment.
                ProtoBuf.Serializer.NonGeneric.Serialize(tempMS, request);
                using (WebClient webClient = new WebClient())
                {
                    WireResponse response = ProtoWebClient.UploadProto<WireResponse>(
                        webClient, this.ServerConnectionString,
                        new WireRequest()
                        {
                            RequestType = WireCommunicationType.RequestNextNPublisherTitlesRequest,
                            ProtocolId = request.ProtocolId,
                            RequestPackage = tempMS.ToArray()
                        });
                    ResolveComChunking(response);
                    wireStat = response.StatID;
                    using (MemoryStream stream = new MemoryStream(response.ReturnPackage))
                    {
                        return ProtoBuf.Serializer.Deserialize<RequestNextNPublisherTitlesResponse>(stream).Transform();
                    }
                }
            }
        }
        /// <summary>
        /// Requests the splash content of a title for a session.
        /// </summary>
        public IRequestSplashResponse SplashRequest(int protocolId, Guid sessionRef, Guid titleRef, out StatCode wireStat,out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return SplashRequest(
                        new RequSplash(protocolId,sessionRef , titleRef)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Reports a completed store purchase including price, locale, quantity, validity dates and
        /// receipt bytes. All are forwarded in PutPurchase in order.
        /// </summary>
        public IPutPurchaseResponse PutPurchaseRequest(int protocolId, Guid sessionRef, Guid publisherRef, int storeId, string transactionId, string masterCode, string productCode, float price, string locale, int quantity, DateTime startDate, DateTime endDate, byte[] receipt, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutPurchaseRequest(
                        new PutPurchase(protocolId, sessionRef, publisherRef, storeId,transactionId, masterCode, productCode, price, locale, quantity, startDate, endDate, receipt)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Registers an intent to buy a product in a given store for a publisher.
        /// </summary>
        public IPutPurchaseIntentResponse PutPurchaseIntentRequest(int protocolId,  Guid sessionRef,
            Guid publisherRef, int storeId, string productCode, out StatCode wireStat,
            out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutPurchaseIntentRequest(
                        new PutPurchaseIntent(protocolId, sessionRef, publisherRef, storeId, productCode)
                        , out wireStat, out sessionInfo);
        }
        /// <summary>
        /// Same as PutPurchaseIntentRequest, but it identifies a credit pack instead of a product
        /// code.
        /// </summary>
        public IPutCreditPurchaseIntentResponse PutCreditPurchaseIntentRequest(int protocolId,  Guid sessionRef,
            Guid publisherRef, int storeId, string creditPackId, out StatCode wireStat,
            out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutCreditPurchaseIntentRequest(
                        new PutCreditPurchaseIntent(protocolId, sessionRef, publisherRef, storeId, creditPackId)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Confirms a transaction by reference, carrying the store transaction id and receipt
        /// bytes.
        /// </summary>
        public IPutPurchaseConfirmResponse PutPurchaseConfirmRequest(int protocolId, Guid sessionRef,
            Guid transactionRef, int storeId, string transactionId, byte[] receipt, out StatCode wireStat,
            out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutPurchaseConfirmRequest(
                        new PutPurchaseConfirm(protocolId, sessionRef, transactionRef, storeId,transactionId, receipt)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Cancels a purchase intent identified by its transaction reference.
        /// </summary>
        public IPutCancelIntentResponse PutCancelIntentRequest(int protocolId, Guid sessionRef, Guid transactionRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutCancelIntentRequest(
                        new PutCancelIntent(protocolId,sessionRef , transactionRef)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests a pre-user for a publisher. No session reference is sent.
        /// </summary>
        public IRequestPreUserResponse RequestPreUser(int protocolId, Guid publisherRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return RequestPreUser(
                        new RequPreUser(protocolId, publisherRef)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Uploads the raw app receipt bytes for a store and publisher.
        /// </summary>
        public IPutAppReceiptResponse PutAppReceiptRequest(int protocolId,  Guid sessionRef, 
            Guid publisherRef, int storeId, byte[] appReceipt, out StatCode wireStat, 
            out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutAppReceiptRequest(
                        new PutAppReceipt(protocolId, sessionRef, publisherRef, storeId, appReceipt)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Checks title access. It builds a RequAccessCheck from the title and session references
        /// and calls PutCheckAccessRequest.
        /// </summary>
        public IRequestAccessCheckResponse PutCheckAccessRequest(int protocolId, Guid titleRef, Guid sessionRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutCheckAccessRequest(
                        new RequAccessCheck(protocolId, titleRef, sessionRef)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Looks up a transaction by reference. No session reference is sent.
        /// </summary>
        public IRequestTransactionDetailsResponse TransactionDetailsRequest(int protocolId, Guid transactionRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return TransactionDetailsRequest(
                        new RequTransactionDetails(protocolId, transactionRef)
                        , out wireStat, out sessionInfo);
        }

        #region Transaction Reference

        /// <summary>
        /// Requests a transaction reference for a product in a store. The publisher is passed after
        /// the store id, matching RequTransactionRef.
        /// </summary>
        public IRequestTransactionRefResponse TransactionReferenceRequest(
        int protocolId,
        Guid sessionRef,
         int storeId,
         Guid publisherRef,
         string productCode,
        out StatCode wireStat,
        out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return TransactionReferenceRequest(
                        new RequTransactionRef(protocolId, sessionRef, storeId,publisherRef, productCode)
                        , out wireStat, out sessionInfo);
        }
#endregion
        #region UserForms

        /// <summary>
        /// The three dictionaries map each submission id to its titles, its version reference and
        /// its form definition. PutUserFormsUpload takes them before the submissions themselves.
        /// </summary>
        public global::Common.Communication.IPutUserFormsUploadResponse PutUserFormSubmissionsRequest(int protocolId,
            IEnumerable<IUserFormSubmission> userSubmissions, Dictionary<Guid, IEnumerable<Guid>> SubmissionToTitles,
            Dictionary<Guid, Guid> SubmissionToVersionRef, Guid sessionRef, Dictionary<Guid, Guid> userFormDefinitionRef,
            out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutUserFormSubmissionsRequest(
                        new PutUserFormsUpload(protocolId, sessionRef, SubmissionToTitles, SubmissionToVersionRef, userFormDefinitionRef, userSubmissions)
                        , out wireStat, out sessionInfo);
        }
        /// <summary>
        /// Downloads form submissions for a title that are newer than lastSyncDate.
        /// </summary>
        public IPutUserFormsDownloadResponse PutUserFormSubmissionsDownloadRequest(int protocolId,
    Guid titleRef, DateTime lastSyncDate, Guid sessionRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutUserFormSubmissionsDownloadRequest(
                        new PutUserFormsDownload(protocolId, sessionRef, titleRef, lastSyncDate)
                        , out wireStat, out sessionInfo);
        }
        public IPutUserFormAttachmentDownloadResponse PutUserFormAttachmentDownloadRequest(int protocolId, Guid sessionRef,
            Guid userFormSubmissionRef,  Guid titleRef,out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // The DTO takes titleRef before userFormSubmissionRef, the reverse of this method's
            // parameters.
            return PutUserFormAttachmentDownloadRequest(
                        new PutUserFormAttachmentDownload(protocolId, sessionRef, titleRef, userFormSubmissionRef)
                        , out wireStat, out sessionInfo);
        }
        public IPutUserFormAttachmentUploadResponse PutUserFormAttachmentUploadRequest(int protocolId, Guid sessionRef,
            Guid userFormSubmissionRef, Guid titleRef, IEnumerable<IUserFormSubmissionAttachment> submissionAttachments,out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // The DTO takes the submission reference and the attachments before titleRef, unlike
            // this method's parameters.
            return PutUserFormAttachmentUploadRequest(
                        new PutUserFormAttachmentUpload(protocolId, sessionRef,userFormSubmissionRef,submissionAttachments, titleRef)
                        , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Uploads a read receipt for a form submission of a title.
        /// </summary>
        public IPutUserReadReceiptUploadResponse PutUserReadReceiptUploadRequest(int protocolId, Guid sessionRef,
            Guid userFormSubmissionRef, Guid titleRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutUserReadReceiptUploadRequest(
                        new PutUserReadReceiptUpload(protocolId, sessionRef, userFormSubmissionRef, titleRef)
                        , out wireStat, out sessionInfo);
        }

        #endregion
        #region MobileOffline
        /// <summary>
        /// Registers an offline package for the target user within the caller's session.
        /// </summary>
        public IRegisterOfflinePackageResponse PutOfflinePackageRegistrationRequest(int protocolId, Guid sessionRef, long targetUserId, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutOfflinePackageRegistrationRequest(
                        new RegisterOfflinePackageReq(protocolId, sessionRef, targetUserId
                        ), out wireStat, out sessionInfo);
        }
        public IRedeemOfflinePackageRegistrationResponse PutOfflinePackageRedemptionRequest(int protocolId, Guid license, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // Redemption sends Guid.Empty as the session reference, so only the licence Guid
            // identifies the request.
            return PutOfflinePackageRedemptionRequest(
                        new RedeemOfflinePackage(protocolId, Guid.Empty, license
                        ), out wireStat, out sessionInfo);
        }
        #endregion MobileOffline

        #region Library

        /// <summary>
        /// Deletes history for a version within the session.
        /// </summary>
        public IDeleteHistoryResponse DeleteHistoryRequest(int protocolId, System.Guid sessionRef, System.Guid versionRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return DeleteHistoryRequest
            (
                new DeleteHistory
                (
                    protocolId, sessionRef, versionRef
                ), out wireStat, out sessionInfo
            );
        }

        #endregion Library

        #region Library Config

        public IGetLibraryConfigResponse GetLibraryConfigRequest(int protocolId, System.Guid sessionRef, string brandKey, DateTime lastUpdated
            , out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // GetLibraryConfig takes brandKey before sessionRef, unlike this method's signature.
            // lastUpdated is passed last.
            return GetLibraryConfigRequest
            (
                new GetLibraryConfig
                (
                    protocolId, brandKey, sessionRef, lastUpdated
                ), out wireStat, out sessionInfo
            );
        }

        #endregion Library Config

        #region User Permissions
        /// <summary>
        /// Requests the session user's permissions. Only the protocol id and session reference are
        /// sent.
        /// </summary>
        public IGetUserPermissionsResponse GetUserPermissionsRequest(int protocolId, Guid sessionRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetUserPermissionsRequest
            (
                new GetUserPermissionRequest
                (
                    protocolId, sessionRef
                ), out wireStat, out sessionInfo
            );
        }
        #endregion User Permissions

        #region Global Notes

        /// <summary>
        /// Requests global notes for a version changed since lastSync.
        /// </summary>
        public IGetGlobalNotesForVersionResponse GetGlobalNotesForVersionRequest(int protocolId, System.Guid sessionRef
            , System.Guid versionRef, System.DateTime lastSync, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetGlobalNotesForVersionRequest
            (
                new GetGlobalNotesForVersion
                (
                    protocolId, sessionRef, versionRef, lastSync
                ), out wireStat, out sessionInfo
            );
        }

        public IPutGlobalNoteResponse PutGlobalNoteRequest(int protocolId, System.Guid sessionRef, System.Guid versionRef
        , RALROZA.Common.IGlobalNote note, System.Collections.Generic.IEnumerable<RALROZA.Common.IGlobalNoteRange> ranges
            , out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // The single note is wrapped in a one-element array, because PutGlobalNote takes a
            // collection of notes. ranges is forwarded as given.
            return PutGlobalNoteRequest
            (
                new PutGlobalNote
                (
                    protocolId, sessionRef, versionRef, new[] { note }, ranges
                )
                , out wireStat, out sessionInfo
            );
        }

        #endregion Global Notes

        #region User Books

        /// <summary>
        /// Uploads a user book as raw bytes with its display name and file name.
        /// </summary>
        public IUploadUserBookResponse UploadUserBook(int protocolId, System.Guid sessionRef, string dataBookName, byte[] dataBookBytes, string fileName, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return UploadUserBook
            (
                new UploadUserBook
                (
                    protocolId, sessionRef, dataBookName, dataBookBytes, fileName
                ), out wireStat, out sessionInfo
            );
        }

        #endregion User Books

        #region Get Status of User Books
        public IGetProcessingUserTitlesResponse GetProcessingUserUploadedTitles(int protocolId, System.Guid sessionRef, StatusCode status, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // Only the protocol id and session reference go into GetProcessingUserTitles. The
            // status argument is not included in the request.
            return GetProcessingUserUploadedTitles
            (
                new GetProcessingUserTitles
                (
                    protocolId, sessionRef
                ), out wireStat, out sessionInfo
            );
        }
        public IDeleteUserTitleResponse DeleteUserTitle(int protocolId, System.Guid sessionRef, StatusCode status, Guid userUploadedTitleRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // Deletes a user-uploaded title by reference. The status argument is not included in
            // the DTO.
            return DeleteUserTitle
            (
                new DeleteUserTitle
                (
                    protocolId, sessionRef,userUploadedTitleRef
                ), out wireStat, out sessionInfo
            );
        }
        #endregion Get Status of User Books

        #region Chat Processing States
        /// <summary>
        /// Checks to see if an indexing scan of title metadata has been completed
        /// </summary>
        /// <param name="protocolId"></param>
        /// <param name="sessionRef"></param>
        /// <param name="versionRef"></param>
        /// <param name="wireStat"></param>
        /// <param name="sessionInfo"></param>
        /// <returns></returns>
        public IGetChatTitleStateResponse GetChatTitleProcessingState(
            int protocolId,
             System.Guid sessionRef,
             System.Guid versionRef,
             out StatCode wireStat,
             out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // The DTO takes versionRef before sessionRef, the reverse of this method's parameters.
            return GetChatTitleProcessingState(
                new global::Communication.DTO.GetChatTitleStateRequest(
                    protocolId,
                    versionRef,
                    sessionRef
                    )
                    , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Lists chat titles. The request carries only the protocol id.
        /// </summary>
        public IGetChatTitlesResponse GetChatTitlesRequest(
            int protocolId,
             out StatCode wireStat,
             out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetChatTitlesRequest(
                new global::Communication.DTO.GetChatTitlesRequest(
                    protocolId
                    )
                    , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Lists chat models. The request carries only the protocol id.
        /// </summary>
        public IGetChatModelsResponse GetChatModelsRequest(
            int protocolId,
            out StatCode wireStat,
            out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetChatModelsRequest(
                new global::Communication.DTO.GetChatModelsRequest(
                    protocolId
                    )
                    , out wireStat, out sessionInfo);
        }

        /// <summary>
        /// The cast yields null for any IChatRequest that is not a Model.Professor.ChatRequest, and
        /// that null is what goes into the DTO.
        /// </summary>
        public async Task<(Stream ChatStream, StatusCode status)> PostChatRequest(
                                                                        int protocolId,
                                                                        Guid sessionRef,
                                                                        IChatRequest chatRequest
                                                                        , HttpClient professorClient)
        {

            // The caller supplies the HttpClient, so its lifetime, base settings and handlers stay
            // under the caller's control.
            return await PostChatRequest(
               new global::Communication.DTO.PostChatRequest(
                    protocolId,
                    chatRequest as Model.Professor.ChatRequest,
                    sessionRef)
                , professorClient);
        }

        /// <summary>
        /// Creates and streams a chat request responses
        /// 
        /// This is a very special case and as such doesn't handle stat checks or session info
        /// </summary>
        /// <param name="postChatRequest"></param>
        /// <param name="professorClient"></param>
        /// <returns></returns>
        public async Task<(Stream ChatStream, StatusCode status)> PostChatRequest(global::Common.Communication.IPostChatRequest postChatRequest, HttpClient professorClient)
        {
            // Any exception during serialization, sending or reading the headers is caught below
            // and returned as a Failed status with a null stream.
            try 
            {
                using (var tempMS = new MemoryStream())
                {
                    // Create the wire request for getting chunked response
                    ProtoBuf.Serializer.NonGeneric.Serialize(tempMS, (postChatRequest as global::Communication.DTO.PostChatRequest));
                    // This envelope uses this channel's ProtocolId (5), not a value from the
                    // request object.
                    WireRequest chatRequestWire = new WireRequest()
                    {
                        RequestType = WireCommunicationType.PostChatRequest,
                        ProtocolId = this.ProtocolId,
                        RequestPackage = tempMS.ToArray()
                    };
                    // Turn the wire request into bytes for posting our content
                    using (var chatWireMS = new MemoryStream())
                    {
                        // The envelope bytes become the POST body in the same way as in
                        // FileRequestDL.
                        ProtoBuf.Serializer.NonGeneric.Serialize(chatWireMS, chatRequestWire);
                        var postContent = new ByteArrayContent(chatWireMS.ToArray());
                        // CancellationToken.None means the send can only end through the
                        // HttpClient's own timeout or an error.
                        var token = CancellationToken.None;
                        // UriKind.Absolute makes the Uri constructor throw if
                        // ServerConnectionString is relative. That exception is caught below.
                        var requestMessage = new HttpRequestMessage(HttpMethod.Post, new Uri(this.ServerConnectionString, UriKind.Absolute));
                        requestMessage.Content = postContent;
                        // These headers ask for an uncached event-stream reply over a persistent
                        // connection. MoreData is a custom header sent with each chat request.
                        requestMessage.Headers.Add("Cache-Control", "no-cache");
                        requestMessage.Headers.Add("Connection", "keep-alive");
                        requestMessage.Headers.Add("MoreData", "true");
                        requestMessage.Headers.Add("Accept","text/event-stream");

                        // use http post to get the response
                        var response = await professorClient.SendAsync(requestMessage, HttpCompletionOption.ResponseHeadersRead, token);
                        // SendAsync was called with ResponseHeadersRead, so this stream is read
                        // while the body is still arriving. The caller owns it and must dispose
                        // it.
                        var content = await response.Content.ReadAsStreamAsync();
                        // Only HTTP 200 maps to OK. Any other status still returns the body
                        // stream, for example so an error text can be read.
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            return (ChatStream: content, status: StatusCode.OK);
                        }
                        else
                        {
                            // On failure the stream is returned but not disposed here, so the
                            // caller must dispose it in both branches.
                            return (ChatStream: content, status: StatusCode.Failed);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is written to the console, not to the logger given to the
                // constructor.
                Console.WriteLine("Exception attempting to post chat request: " + e.ToString());
                return (ChatStream: null, status: StatusCode.Failed);
            }
        }

        /// <summary>
        /// Informs the server that the client wishes to do a full scan on a given book
        /// </summary>
        /// <param name="protocolId"></param>
        /// <param name="sessionRef"></param>
        /// <param name="versionRef"></param>
        /// <param name="wireStat"></param>
        /// <param name="sessionInfo"></param>
        /// <returns></returns>
        public IPostProcessBookR PostProcessBookRequest(
            int protocolId,
             System.Guid sessionRef,
             System.Guid versionRef,
             out StatCode wireStat,
             out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // Asks for a full book scan. The DTO takes versionRef before sessionRef.
            return PostProcessBookRequest(
                new global::Communication.DTO.PostProcessBook(
                    protocolId,
                    versionRef,
                    sessionRef
                    )
                    , out wireStat, out sessionInfo);
        }


        #endregion Chat Processing States


        #region Announcements - services

        /// <summary>
        /// Requests announcements for a publisher since lastSyncDate. The DTO takes the session
        /// before the date.
        /// </summary>
        public IGetAnnouncementsResponse GetAnnouncementsRequest(int protocolId, DateTime lastSyncDate, Guid sessionRef, Guid publisherRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetAnnouncementsRequest(
                new GetAnnouncements(protocolId, sessionRef, lastSyncDate,publisherRef
                ), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests announcement scores for a publisher within the session.
        /// </summary>
        public IGetAnnouncementScoresResponse GetAnnouncementScores(int protocolId, Guid sessionRef, Guid publisherRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetAnnouncementScores(
                new GetAnnouncementScores(protocolId, sessionRef, publisherRef
                ), out wireStat, out sessionInfo);
        }

        /// <summary>
        /// Requests the attachments of one announcement.
        /// </summary>
        public IGetAnnouncementAttachmentsResponse GetAnnouncementAttachments(int protocolId, Guid sessionRef, Guid announcementRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return GetAnnouncementAttachments(
                new GetAnnouncementAttachments(protocolId, sessionRef, announcementRef
                ), out wireStat, out sessionInfo);
        }

        #endregion Announcements

        #region Read Receipts

        /// <summary>
        /// Marks an announcement as read for the session user.
        /// </summary>
        public IPutAnnouncementReadReceiptUploadResponse PutAnnouncementReadReceiptUploadRequest(int protocolId, Guid sessionRef, Guid announcementRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutAnnouncementReadReceiptUploadRequest(
                new PutAnnouncementReadReceiptUpload(protocolId, sessionRef, announcementRef
                ), out wireStat, out sessionInfo);
        }


        #endregion Read Receipts

        #region Announcement Comments

        /// <summary>
        /// Posts a comment on an announcement. This method identifies the announcement by a long
        /// id, unlike the Guid reference used elsewhere.
        /// </summary>
        public IPutAnnouncementCommentUploadResponse PutAnnouncementCommentUploadRequest(int protocolId, Guid sessionRef, string comment, long announcementId, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutAnnouncementCommentUploadRequest(
                new PutAnnouncementCommentUpload(protocolId, sessionRef, comment, announcementId
                ), out wireStat, out sessionInfo);
        }

        #endregion

        #region Announcement Ratings

        /// <summary>
        /// Submits a short rating for an announcement identified by Guid.
        /// </summary>
        public IPutAnnouncementRatingResponse PutAnnouncementRatingRequest(int protocolId, Guid sessionRef, short rating, Guid announcementRef, out StatCode wireStat, out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return PutAnnouncementRatingRequest(
                new PutAnnouncementRating(protocolId, sessionRef, rating, announcementRef
                ), out wireStat, out sessionInfo);
        }

        #endregion Announcement Ratings

        #region Store

        public IGetStoreListingProductsResponse GetStoreListingProductsRequest(int protocolId, Guid sessionRef, long? publisherId, ObdevexAction action, int batchSize, int index, StorefrontSorting sorting, string filter, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            // The DTO order is action, batchSize, index, publisherId, sorting, filter, which
            // differs from this method's parameters. A null publisherId is forwarded unchanged.
            return GetStoreListingProductsRequest(
                new GetStoreListingProducts(protocolId, sessionRef, action, batchSize, index, publisherId, sorting, filter
                ), out wireStat, out sessionInfo);
        }
       

        /// <summary>
        /// The listing reference is the first parameter here and also the first argument to
        /// GetStoreListing.
        /// </summary>
        public IGetStoreListingResponse GetStoreListingRequest(Guid storeListingRef, int protocolId, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return GetStoreListingRequest(
                new GetStoreListing(storeListingRef,protocolId, sessionRef
                ), out wireStat, out sessionInfo);
        }


        /// <summary>
        /// storeTermSaleRef and affiliateCodeId are nullable and are forwarded as given.
        /// </summary>
        public IPurchaseProductResponse PurchaseProductRequest(int protocolId, Guid sessionRef, Guid storeListingRef, Guid storeTermRef, Guid? storeTermSaleRef, long? affiliateCodeId, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            // PurchaseProduct takes the term references before storeListingRef, unlike this
            // method's parameters.
            return PurchaseProductRequest(
                new PurchaseProduct(protocolId, sessionRef, storeTermRef, storeTermSaleRef, storeListingRef, affiliateCodeId
                ), out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Submits review text and an integer rating for a store listing.
        /// </summary>
        public ISubmitProductReviewResponse SubmitProductReviewRequest(int protocolId, Guid sessionRef, Guid storeListingRef, string reviewText, int rating, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return SubmitProductReviewRequest(
                new SubmitProductReview(protocolId, sessionRef, storeListingRef, reviewText, rating
                ), out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Searches store listings with a free-text query.
        /// </summary>
        public ISearchStoreListingsResponse SearchStoreListingsRequest(int protocolId, Guid sessionRef, string query, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return SearchStoreListingsRequest(
                new SearchStoreListings(protocolId, sessionRef, query
                ), out wireStat, out sessionInfo);
        }

        #endregion

        #region Our Licences 


        /// <summary>
        /// Lists the session user's active licences.
        /// </summary>
        public IGetActiveLicencesResponse GetActiveLicencesRequest(int protocolId, Guid sessionRef, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return GetActiveLicencesRequest(
                new GetActiveLicences(protocolId, sessionRef
                ), out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Hides a licence, identified by a long id.
        /// </summary>
        public IHideLicenceResponse HideLicenceRequest(int protocolId, Guid sessionRef, long licenceId, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return HideLicenceRequest(
                new HideLicence(protocolId, sessionRef, licenceId
                ), out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Deletes a licence, identified by a long id.
        /// </summary>
        public IDeleteLicenceResponse DeleteLicenceRequest(int protocolId, Guid sessionRef, long licenceId, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return DeleteLicenceRequest(
                new DeleteLicence(protocolId, sessionRef, licenceId
                ), out wireStat, out sessionInfo);
        }
        #endregion Our Licences

        #region Store - Spotlight

        /// <summary>
        /// Requests spotlight products. A null publisherId is forwarded as is.
        /// </summary>
        public IGetSpotlightProductsResponse GetSpotlightProductsRequest(int protocolId, Guid sessionRef,long? publisherId, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return GetSpotlightProductsRequest(
                new GetSpotlightProducts(protocolId, sessionRef, publisherId
                ), out wireStat, out sessionInfo);
        }
        #endregion Store - Spotlight

        #region Publisher Management

        /// <summary>
        /// The parameter session becomes SessionRef in the request, which is built with an object
        /// initializer instead of a constructor.
        /// </summary>
        public IGetPublisherInfoResponse GetPublisherInfo(int protocolId, Guid session, int publisherId, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return GetPublisherInfo(
                new GetPublisherInfoRequest()
                {
                    PublisherId = publisherId,
                      ProtocolId = protocolId,
                      SessionRef = session
                }
                ,out wireStat, out sessionInfo
                );
        }
#endregion Publisher Management 

        #region Unit Purchase

        /// <summary>
        /// Requests the session user's store balance. Only ProtocolId and SessionRef are set on the
        /// request.
        /// </summary>
        public IGetUserStoreBalanceResponse GetUserStoreBalance(int protocolId, Guid session, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {

            return GetUserStoreBalance(
                new GetUserStoreBalanceRequest()
                {
                    ProtocolId = protocolId,
                      SessionRef = session
                }
                , out wireStat, out sessionInfo
                );

        }

        /// <summary>
        /// Buys a quantity of units of the given transaction type, with the request built by object
        /// initializer.
        /// </summary>
        public IPurchaseUnitProductResponse PurchaseUnitProduct(int protocolId, Guid session, global::Common.Utility.TransactionType dataTransactionType, int dataQuantity, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {
            return PurchaseUnitProduct(
                new PurchaseUnitProductRequest()
                {
                    ProtocolId = protocolId,
                SessionRef = session,
                Quantity = dataQuantity,
                TransactionType = dataTransactionType
                }
                , out wireStat, out sessionInfo
                );

        }



        #endregion Unit Purchase


        #region Credit Purchase

        /// <summary>
        /// Requests credit packs available in the target marketplace.
        /// </summary>
        public IGetCreditPacksResponse GetCreditPacks(int protocolId, Guid session, Marketplace targetMarketplace, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
        {

            return GetCreditPacks(
                new GetCreditPacks(protocolId, session, targetMarketplace)
                , out wireStat, out sessionInfo
                );
        }

        #region Execute

        /// <summary>
        /// Store flow: this overload has a transaction id and no payment details, so paymentMethod
        /// and paymentIntentId are sent as empty strings.
        /// </summary>
        public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntentRequest(
                int protocolId,
                Guid sessionRef,
                string creditPackId,
                string transactionId,
                Marketplace market,
               out StatCode wireStat,
               out UserSessionStatusValues sessionInfo)
        {
            // Argument order for ExecuteCreditPurchaseIntent is payment method, payment intent id,
            // credit pack id, transaction id, market.
            return ExecuteCreditPurchaseIntentRequest(
                new ExecuteCreditPurchaseIntent(
                    protocolId,
                    sessionRef,
                    string.Empty,
                    string.Empty,
                    creditPackId,
                    transactionId,
                    market),
                out wireStat, out sessionInfo);
        }


        /// <summary>
        /// Payment-intent flow: this takes three strings where the other overload takes two, which
        /// is how C# tells them apart. The transaction id is sent as an empty string.
        /// </summary>
        public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntentRequest(
                    int protocolId,
                    Guid sessionRef,
                    string paymentMethod,
                    string paymentIntentId,
                    string creditPackId,
                    Marketplace market,
                   out StatCode wireStat,
                   out UserSessionStatusValues sessionInfo)
        {
                    // Example: paymentMethod "m", paymentIntentId "p" and pack "c" become ("m",
                    // "p", "c", "", market) in the DTO.
                    return ExecuteCreditPurchaseIntentRequest(
                        new ExecuteCreditPurchaseIntent(
                            protocolId,
                            sessionRef,
                            paymentMethod,
                            paymentIntentId,
                            creditPackId,
                            string.Empty,
                            market),
                        out wireStat, out sessionInfo);
        }
        #endregion 

        #endregion


        #region Taxes

        /// <summary>
        /// Sends billing details as string pairs with a product id so the tax can be calculated.
        /// </summary>
        public ICalculateTaxesResponse CalculateTaxesRequest(
               int protocolId,
        Guid sessionRef,
               Dictionary<string, string> billingInfo,
               string productId,
               out StatCode wireStat,
               out UserSessionStatusValues sessionInfo)
        {
            return CalculateTaxesRequest(
                new CalculateTaxes(
                    protocolId,
                    sessionRef,
                    billingInfo,
                    productId),
                out wireStat, out sessionInfo);

        }
        #endregion

        #region Affiliate Codes

        /// <summary>
        /// Validates an affiliate code against a publisher id.
        /// </summary>
        public IValidateAffiliateCodeResponse ValidateAffiliateCodeRequest(
               int protocolId,
        Guid sessionRef,
               string affiliateCode,
               Int64 publisherId,
               out StatCode wireStat,
               out UserSessionStatusValues sessionInfo)
        {
            return ValidateAffiliateCodeRequest(
                new ValidateAffiliateCode(
                    protocolId,
                    sessionRef,
                    affiliateCode,
                    publisherId),
                out wireStat, out sessionInfo);

        }

        #endregion

        #region Account Creation

        /// <summary>
        /// Account creation happens before any session exists, so Guid.Empty is sent as the session
        /// reference. Both consent flags are forwarded.
        /// </summary>
        public ICreateUserAccountResponse CreateUserAccountRequest(
                    int protocolId,
                    string email,
                    string password,
                    bool promoConsent,
                    bool privacyConsent,
                   out StatCode wireStat,
                   out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            // The DTO type has the same name as this method, so the new expression refers to the
            // type.
            return CreateUserAccountRequest(
                        new CreateUserAccountRequest(
                            protocolId,
                            System.Guid.Empty,
                            email,
                            password,
                            promoConsent,
                            privacyConsent),
                        out wireStat, out sessionInfo);
        }

        #endregion Account Creation


        #region Forgot Password

        /// <summary>
        /// Password reset sends only the protocol id and email. No session reference is included.
        /// </summary>
        public IForgotPasswordResponse ForgotPasswordReset(
                    int protocolId,
                    string email,
                   out StatCode wireStat,
                   out RALROZA.Common.UserSessionStatusValues sessionInfo)
        {
            return ForgotPasswordReset(
                        new ForgotPasswordRequest(
                            protocolId,
                            email),
                        out wireStat, out sessionInfo);
        }
        #endregion Forgot Password




    }
}
