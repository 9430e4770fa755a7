/*
 * Integration tests that drive ProtoCommunicationChannel against a StubServer on a free loopback
 * port. xUnit creates a new class instance for each test and disposes it afterwards, so every test
 * gets its own server. Most tests log in first to get a session GUID, then call channel methods
 * that return a typed response and also fill the wire and info fields through out parameters. The
 * listing, term, version and publisher GUIDs are fixed because the server's data answers to them,
 * while new GUIDs act as sessions, versions or rows the server has never seen. Setting
 * PurchasesPaid on the server lets a later purchase grant a licence.
 */
using System.Net;
using System.Net.Sockets;
using Common.Communication;
using Common.StoreFront;
using Communication.DTO;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;
using RALROZA.Model.Professor;
using Server;
using Xunit;

namespace RALROZA.Tests;

/// <summary>
/// The program's ProtoCommunicationChannel against the stand-in server (stubs/Server) on a free loopback port.
/// </summary>
public class ProtocolTests : IDisposable
{
    private const int Proto = 5;
    /// <summary>
    /// Fixed references the server's data is keyed on: the publisher, a store listing, one of its
    /// purchase terms, and the version that the listing's title delivers once bought.
    /// </summary>
    private static readonly Guid Harbour = Guid.Parse("6f1c2a10-0001-4000-8000-000000000001");
    private static readonly Guid TideListing = Guid.Parse("5b000000-0001-4000-8000-000000000001");
    private static readonly Guid TideTerm = Guid.Parse("3c000000-0001-4000-8000-000000000001");
    private static readonly Guid TideVersion = Guid.Parse("9d000000-0001-4000-8000-000000000001");

    private readonly StubServer server;
    private readonly ProtoCommunicationChannel channel;
    /// <summary>
    /// Both fields are overwritten by every call's out parameters, so a test must read them right
    /// after the call it checks.
    /// </summary>
    private StatCode wire;
    private UserSessionStatusValues info;

    public ProtocolTests()
    {
        // Binding to port 0 makes the OS pick a free port, which is released again before the
        // server binds to it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = StubServer.Start(port);
        channel = new ProtoCommunicationChannel(server.Url, null);
    }

    public void Dispose() => server.Stop();

    // An empty list is not written on the wire, so the DTO reads it back as null.
    private static bool None<T>(IEnumerable<T> items) => items == null || !items.Any();

    private Guid Login(string password = "correct horse")
    {
        // Only the session is returned; the login's wire and info values stay in the fields until
        // the next call.
        ILoginResponse r = channel.LoginRequest(Proto, Guid.Empty, "device", "test", "reader@example.org", password, 1, 1, "harbour", out wire, out info);
        return r.SessionRef;
    }

    [Fact]
    public void Review_IsReadBackWithTheListing()
    {
        Guid session = Login();
        // A review with text and a rating of 5 is submitted; it must come back on the listing.
        ISubmitProductReviewResponse submitted = channel.SubmitProductReviewRequest(Proto, session, TideListing, "Accurate to the minute", 5, out wire, out info);
        Assert.Equal(StatusCode.SUCCESS, submitted.Status);

        IGetStoreListingResponse listing = channel.GetStoreListingRequest(TideListing, Proto, session, out wire, out info);
        IStoreListingReview review = Assert.Single(listing.StoreListing.Reviews);
        // The request carries no user name, so the name on the review is the one the server takes
        // from the session's login.
        Assert.Equal(("Accurate to the minute", 5, "reader@example.org"), (review.ReviewText, review.Rating, review.UserName));
        Assert.Equal("Harbour Press", listing.StoreListing.PublisherName);
    }

    [Fact]
    public void LicenceCalls_AlwaysRefuse()
    {
        Guid session = Login();
        // A logged-in session still gets INVALID_LICENSE for this listing, and the wire status is
        // NO_PERMISSION, not a session error.
        Assert.Equal(StatusCode.INVALID_LICENSE, channel.RequestAccess(Proto, TideListing, TideVersion, session, out wire, out info).Status);
        Assert.Equal(StatCode.NO_PERMISSION, wire);
        Assert.Equal(StatusCode.INVALID_LICENSE, channel.PutCheckAccessRequest(Proto, TideListing, session, out wire, out info).Status);
        IRequestFileResponse key = channel.FileRequest(Proto, TideVersion, session, 0, out wire, out info);
        // A refused key request comes back with a null phrase.
        Assert.Equal((StatusCode.INVALID_LICENSE, (string)null), (key.Status, key.Phrase));
    }

    [Fact]
    public void Envelope_RefusesASessionItNeverIssued()
    {
        // A session GUID the server never issued gives SESSION_ENDED both on the wire and in the
        // DTO, and the user status is Restricted.
        IGetUserStoreBalanceResponse r = channel.GetUserStoreBalance(Proto, Guid.NewGuid(), out wire, out info);
        Assert.Equal((StatCode.SESSION_ENDED, StatusCode.SESSION_ENDED, UserSessionStatusValues.Restricted), (wire, r.Status, info));
        // The download call returns a raw HTTP response with no status field, so a refused session
        // shows up as a WebException.
        Assert.Throws<WebException>(() => channel.FileRequestDL(Proto, TideVersion, Guid.NewGuid(), 0, 0, 4));
    }

    [Fact]
    public void Envelope_AnswersAnUnknownWireCodeWithNoConnection()
    {
        using WebClient client = new WebClient();
        // The request bypasses the channel to send a request type the server has no handler for.
        // The envelope answers NO_CONNECTION with an empty package instead of failing the HTTP
        // call.
        WireResponse r = ProtoWebClient.UploadProto<WireResponse>(client, server.Url, new WireRequest { RequestType = (WireCommunicationType)4242, ProtocolId = Proto, RequestPackage = Array.Empty<byte>() });
        Assert.Equal(StatCode.NO_CONNECTION, r.StatID);
        Assert.Empty(r.ReturnPackage);
    }

    [Fact]
    public async Task Chat_StreamsMatchesAndTurnsANon200ReplyIntoFailed()
    {
        Guid session = Login();
        // The prompt matches the Tide Tables title, and the reply stream carries it as a
        // server-sent-events data line.
        ChatRequest ask = new ChatRequest { Id = Guid.NewGuid(), Prompt = "tide", Model = new CogniAIModel { Id = "lookup" } };
        using HttpClient http = new HttpClient();
        (Stream stream, StatusCode status) = await channel.PostChatRequest(Proto, session, ask, http);
        Assert.Equal(StatusCode.SUCCESS, status);
        Assert.Contains("data: Tide Tables", new StreamReader(stream).ReadToEnd());

        (_, StatusCode refused) = await channel.PostChatRequest(Proto, Guid.NewGuid(), ask, http);
        Assert.Equal(StatusCode.Failed, refused);
    }

    [Fact]
    public void Download_ReturnsTheRequestedByteRangeOnlyToALicenceHolder()
    {
        Guid session = Login();
        // Before a paid purchase the same range request throws, so the licence check comes before
        // any bytes are returned.
        Assert.Throws<WebException>(() => channel.FileRequestDL(Proto, TideVersion, session, 0, 5, 6));
        server.PurchasesPaid = true;
        // This purchase grants the licence only because PurchasesPaid was set just before it.
        channel.PurchaseProductRequest(Proto, session, TideListing, TideTerm, null, null, out wire, out info);
        using HttpWebResponse r = channel.FileRequestDL(Proto, TideVersion, session, 0, 5, 6);
        Assert.Equal("TABLES", new StreamReader(r.GetResponseStream()).ReadToEnd());
    }

    [Fact]
    public void Announcements_KeepCommentsAndRatingsAndServeAttachments()
    {
        Guid session = Login();
        IGetAnnouncementsResponse feed = channel.GetAnnouncementsRequest(Proto, DateTime.MinValue, session, Harbour, out wire, out info);
        // The publisher has two announcements; Spring tides is picked by its title because the
        // order is not asserted.
        Assert.Equal(2, feed.Announcements.Count());
        Guid spring = feed.Announcements.First(a => a.Title == "Spring tides").TableGuid;

        // The integer argument selects the target: 1 accepts the comment and 2 is answered LOCKED.
        // Only the accepted comment appears in the next feed.
        Assert.Equal(StatusCode.SUCCESS, channel.PutAnnouncementCommentUploadRequest(Proto, session, "Thanks", 1, out wire, out info).Status);
        Assert.Equal(StatusCode.LOCKED, channel.PutAnnouncementCommentUploadRequest(Proto, session, "Closed", 2, out wire, out info).Status);
        channel.PutAnnouncementRatingRequest(Proto, session, 4, spring, out wire, out info);
        Assert.Equal(StatusCode.SUCCESS, channel.PutAnnouncementReadReceiptUploadRequest(Proto, session, spring, out wire, out info).Status);

        Assert.Equal("Thanks", Assert.Single(channel.GetAnnouncementsRequest(Proto, DateTime.MinValue, session, Harbour, out wire, out info).Comments).Content);
        // Scores come back as a map keyed by announcement GUID, holding the rating of 4 that was
        // just put.
        Assert.Equal(4, channel.GetAnnouncementScores(Proto, session, Harbour, out wire, out info).AnnouncementScores[spring]);
        Assert.Equal("spring-chart", Assert.Single(channel.GetAnnouncementAttachments(Proto, session, spring, out wire, out info).Attachments).Name);
    }

    [Fact]
    public void GlobalNotes_PutThenReadForTheVersion()
    {
        Guid session = Login();
        GlobalNote note = new GlobalNote { TableId = 7, Name = "Tide", Note = "Check the spring table" };
        GlobalNoteRange range = new GlobalNoteRange { GlobalNoteId = 7, DocumentId = 3, StartTermIndex = 1, EndTermIndex = 4 };
        // The range is sent together with the note and is returned separately, in Ranges, when
        // read.
        Assert.Equal(StatusCode.SUCCESS, channel.PutGlobalNoteRequest(Proto, session, TideVersion, note, new[] { range }, out wire, out info).Status);

        IGetGlobalNotesForVersionResponse read = channel.GetGlobalNotesForVersionRequest(Proto, session, TideVersion, DateTime.MinValue, out wire, out info);
        Assert.Equal("Check the spring table", Assert.Single(read.Notes).Note);
        Assert.Equal(4, Assert.Single(read.Ranges).EndTermIndex);
        // A version with no notes yields an empty or null list, and None accepts either.
        Assert.True(None(channel.GetGlobalNotesForVersionRequest(Proto, session, Guid.NewGuid(), DateTime.MinValue, out wire, out info).Notes));
    }

    [Fact]
    public void UserBooks_UploadedListedAndDeleted()
    {
        Guid session = Login();
        // The returned TitleRef is the handle DeleteUserTitle needs later; the upload is listed as
        // processing under its book name.
        IUploadUserBookResponse up = channel.UploadUserBook(Proto, session, "Notes", new byte[] { 1, 2, 3 }, "notes.epub", out wire, out info);
        Assert.Equal("Notes", Assert.Single(channel.GetProcessingUserUploadedTitles(Proto, session, default, out wire, out info).UploadedTitles).BookName);
        channel.DeleteUserTitle(Proto, session, default, up.TitleRef, out wire, out info);
        Assert.True(None(channel.GetProcessingUserUploadedTitles(Proto, session, default, out wire, out info).UploadedTitles));
    }

    [Fact]
    public void Titles_ListOnlyWhatTheUserHolds()
    {
        Guid session = Login();
        // Before any purchase the publisher is listed, but with no titles.
        Assert.True(None(Assert.Single(channel.PublisherTitlesRequest(Proto, session, Harbour, DateTime.MinValue, "en", out wire).AvailablePublishers).Titles));
        server.PurchasesPaid = true;
        channel.PurchaseProductRequest(Proto, session, TideListing, TideTerm, null, null, out wire, out info);

        ISubscribedInfo title = Assert.Single(Assert.Single(channel.SubscribedRequest(Proto, session, Harbour, "en", "", DateTime.MinValue, out wire, out info).AvailablePublishers).Titles);
        Assert.Equal(TideVersion, Assert.Single(title.Versions).VersionRef);
        // BitConverter.GetBytes(0) gives four zero bytes as the paging argument, and the reply
        // counts one title in total.
        IRequestNextNPublisherTitlesResponse next = channel.GetNextNTitlesRequest(Proto, session, Harbour, BitConverter.GetBytes(0), out wire);
        Assert.Equal((1, "Tide Tables"), (next.TotalTitles, Assert.Single(next.Publisher.Titles).TitleName));
    }

    [Fact]
    public void Sync_UploadedActionsComeBackOnDownload()
    {
        Guid session = Login();
        Guid kept = Guid.NewGuid(), dropped = Guid.NewGuid();
        // Two local changes are uploaded for the version: a New row with byte 7 and a Removed row
        // with byte 8.
        IPutUCUploadResponse up = channel.GetActionTables(Proto, session, TideVersion, new IMetaActionsData[]
        {
            new Action { UCGuid = kept, ActionType = TableRef.Document, Modification = ModificationType.New, SerializedUC = new byte[] { 7 } },
            new Action { UCGuid = dropped, ActionType = TableRef.Document, Modification = ModificationType.Removed, SerializedUC = new byte[] { 8 } }
        }, DateTime.UtcNow, out wire, out info);
        Assert.Equal(StatusCode.SUCCESS, up.Status);

        IRequestUCDownloadResponse down = channel.RequestUCDownload(Proto, TideVersion, session, DateTime.MinValue, out wire, out info);
        // The New action comes back in NewRows with its serialized byte, and the Removed one only
        // as a reference in DeletedRows.
        IUCDataRow row = Assert.Single(Assert.Single(down.NewRows).Rows);
        Assert.Equal((kept, (byte)7), (row.RowReference, row.Data[0]));
        Assert.Equal(dropped, Assert.Single(Assert.Single(down.DeletedRows).Rows).RowReference);
        // Asking again from the returned ServerTimestamp yields no new rows, so the timestamp
        // serves as the sync cursor.
        Assert.True(None(channel.RequestUCDownload(Proto, TideVersion, session, down.ServerTimestamp, out wire, out info).NewRows));
    }

    [Fact]
    public void Activity_IsSentOncePerSecondAndDuration()
    {
        Guid session = Login();
        // Starting at 100 ms puts the first two uses in the same second (100 ms and 900 ms) and
        // the third in the next second (1100 ms).
        DateTime start = new DateTime(2025, 5, 1, 10, 0, 0, 100, DateTimeKind.Utc);
        channel.PutActivity(Proto, session, new IActivity[]
        {
            new Use { TitleRef = TideListing, StartTime = start, Duration = 5 },
            new Use { TitleRef = TideListing, StartTime = start.AddMilliseconds(800), Duration = 5 },
            new Use { TitleRef = TideListing, StartTime = start.AddSeconds(1), Duration = 5 }
        }, out wire, out info);
        // The server records what it received. x2 means the first two uses, which share a second
        // and a duration, were sent as one.
        Assert.Contains("activity " + TideListing + " x2", server.Received);
    }

    [Fact]
    public void UserForms_SubmittedThenDownloadedWithAttachments()
    {
        Guid session = Login();
        UserFormSubmission form = new UserFormSubmission { TableGuid = Guid.NewGuid(), Submission = "{\"answer\":42}", UserReadReceiptNeeded = true };
        // The first dictionary ties the form to TideListing, which is the key the later download,
        // attachment and read-receipt calls use.
        channel.PutUserFormSubmissionsRequest(Proto, new[] { form }, new Dictionary<Guid, IEnumerable<Guid>> { [form.TableGuid] = new[] { TideListing } },
            new Dictionary<Guid, Guid>(), session, new Dictionary<Guid, Guid>(), out wire, out info);
        channel.PutUserFormAttachmentUploadRequest(Proto, session, form.TableGuid, TideListing, new[] { new UserFormSubmissionAttachment { Name = "chart", AttachmentData = new byte[] { 1 } } }, out wire, out info);

        IUserFormSubmission back = Assert.Single(channel.PutUserFormSubmissionsDownloadRequest(Proto, TideListing, DateTime.MinValue, session, out wire, out info).Submissions);
        Assert.Equal(form.Submission, back.Submission);
        Assert.Equal("chart", Assert.Single(channel.PutUserFormAttachmentDownloadRequest(Proto, session, form.TableGuid, TideListing, out wire, out info).Attachments).Name);
        Assert.Equal(StatusCode.SUCCESS, channel.PutUserReadReceiptUploadRequest(Proto, session, form.TableGuid, TideListing, out wire, out info).Status);
    }

    [Fact]
    public void AnnotationRange_KeepsItsRangeOnTheWire()
    {
        // The true argument lets Activator use a non-public constructor.
        AnnotationRangeData range = (AnnotationRangeData)Activator.CreateInstance(typeof(AnnotationRangeData), true);
        (range.Id, range.StartTermIndex, range.EndTermIndex, range.EndCharacterIndex) = (1, 3, 9, 2);
        // DeepClone writes and reads back through protobuf-net, so a field left out of the
        // contract would come back as its default instead of the value set.
        AnnotationRangeData back = ProtoBuf.Serializer.DeepClone(range);
        Assert.Equal((1, 3, 9, 2), (back.Id, back.StartTermIndex, back.EndTermIndex, back.EndCharacterIndex));
    }

    /// <summary>
    /// A minimal IMetaActionsData for upload; the sync test sets only UCGuid, ActionType,
    /// Modification and SerializedUC.
    /// </summary>
    private class Action : IMetaActionsData
    {
        public int Id { get; set; }
        public int ActionId { get; set; }
        public TableRef ActionType { get; set; }
        public ModificationType Modification { get; set; }
        public byte[] SerializedUC { get; set; }
        public Guid UCGuid { get; set; }
        public DateTime lastUpdateUTC { get; set; }
        public void AppendToStringBuilder(System.Text.StringBuilder sb) { }
    }

    /// <summary>
    /// A minimal IActivity; the activity test sets only TitleRef, StartTime and Duration.
    /// </summary>
    private class Use : IActivity
    {
        public int UserId { get; set; }
        public Guid TitleRef { get; set; }
        public DateTime StartTime { get; set; }
        public int Duration { get; set; }
        public string IPAddr { get; set; }
    }
}
