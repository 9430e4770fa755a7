/*
 * Defines the enums, plus one small class, shared by requests, responses and stored rows. TableRef
 * is a ulong bit set naming data tables, so one value can select several of them. Several other
 * enums are flag sets too, while the rest are plain codes, some with alias members that share a
 * value. Underlying widths vary between Byte, Int16, Int32 and Int64, and some match the interface
 * fields that hold them, such as ContentPermissions and VersionStatus.
 */
using System;
namespace RALROZA.Common
{

    /// <summary>
    /// Each named table owns one bit, so tables combine with |, e.g. Term | Resource = 128 | 512 =
    /// 640, and membership is tested with &amp; or HasFlag; bits 0 to 36 are all taken.
    /// </summary>
    [Flags]
    public enum TableRef : ulong
    {
        Document = 1ul << 0,                                // 1
        Header = 1ul << 1,                                  // 2
        MetaDocument = 1ul << 2,                            // 4
        MetaTitle = 1ul << 3,                               // 8
        TermToTitle = 1ul << 4,                             // 16
        Field = 1ul << 5,                                   // 32
        FieldToTerm = 1ul << 6,                             // 64
        Term = 1ul << 7,                                    // 128
        AggTerm = 1ul << 8,                                 // 256
        Resource = 1ul << 9,                                // 512
        MetaResource = 1ul << 10,                           // 1024
        BookMeta = 1ul << 11,                               // 2048
        DocIdRef = 1ul << 12,                               // 4096
        Spine = 1ul << 13,                                  // 8192
        FieldRangeToDoc = 1ul << 14,                        // 16384
        TitleTerm = 1ul << 15,                              // 32768
        TitleDocIdRef = 1ul << 16,                          // 65536
        TitleResource = 1ul << 17,                          // 131072
        TableShells = 1ul << 18,                            // 262144
        UpdateInstruction = 1ul << 19,                      // 524288
        AnnotationType = 1ul << 20,                         // 1048576
        Annotation = 1ul << 21,                             // 2097152
        TitleField = 1ul << 22,                             // 4194304
        AnnotationRange = 1ul << 23,                        // 8388608
        ExternalWebsiteHistory = 1ul << 24,                 // 16777216
        History = 1ul << 25,                                // 33554432
        Search = 1ul << 26,                                 // 67108864
        Favourite = 1ul << 27,                              // 134217728
        AnnotationTransport = 1ul << 28,                    // 268435456
        VersionMeta = 1ul << 29,                            // 536870912
        HardResource = 1ul << 30,                           // 1073741824
        /// <summary>
        /// Declaration order does not follow bit order: this member takes bit 36,
        /// UserFormDefinition below takes bit 31, and the Pan collection members take bits 32 to
        /// 35.
        /// </summary>
        UserFormSubmission = 1ul << 36,                     // 68719476736
        /// <summary>
        /// The ulong base type leaves bits 37 to 63 free for new tables.
        /// </summary>
        UserFormDefinition = ( 1ul << 31 ),             // 2147483648 
        /// <summary>
        /// Bits 32 and above exceed 32 bits, e.g. PanCollection = 4294967296, which needs the ulong
        /// base; a cast to int or uint would drop them.
        /// </summary>
        PanCollection = 1ul << 32,
        PanCollectionUser = 1ul << 33,
        PanCollectionShared = 1ul << 34,
        PanCollectionSystem = 1ul << 35,
        /// <summary>
        /// None is zero, so HasFlag(TableRef.None) is true for every value; test for emptiness with
        /// == TableRef.None instead.
        /// </summary>
        None = 0,
        /// <summary>
        /// Aliases share their target's bit, so Ver == VersionMeta, and ToString may print either
        /// name.
        /// </summary>
        Ver = VersionMeta,
        ResourceMeta = MetaResource,
        GenericHistoryItem = History,
        UpdateInstructionCollection = UpdateInstruction,
    }

    /// <summary>
    /// The Allow names alias the single bits, and AllowAll is Copy | Print = 3.
    /// </summary>
    [Flags]
    public enum SubscriptionContentPermissions : Int16
    {
        Undefined = 0,
        Copy = 1,
        Print = 2,
        AllowCopy = Copy,
        AllowPrint = Print,
        AllowAll = Copy | Print,
    }

    public enum Operation: Int16
    {
        Undefined = 0,
        BookRequest = 1,
        VersionDownloaded = 2,
        VersionUpdated = 3,
        UserContentSynced = 4,
        BookOpened = 5,
        LoginSuccess = 6,
    }

    /// <summary>
    /// Values start at 1, so default(VersionStatus) is 0, which has no name; TitleStatus and
    /// Languages behave the same way.
    /// </summary>
    public enum VersionStatus : Int16
    {
        New         = 1,
        Review      = 2,
        Release     = 3,
        Rescinded   = 4,
        Inactive    = 5,
        Publishing  = 6,
        Releasing   = 7,
    }

    public enum Languages : Int32
    {
        English = 1,
        French = 2,
        FR = French,
    }


    /// <summary>
    /// A flag set: Insert | Modify = 5, while NoAction is the empty set.
    /// </summary>
    [Flags]
    public enum UpdateAction : Byte
    {
        NoAction = 0,
        Insert = 1,
        Delete = 2,
        Modify = 4,
    }

    /// <summary>
    /// Not a flag set. Update is 3, which UpdateAction would read as Insert | Delete, so values
    /// must not be cast between the two enums.
    /// </summary>
    public enum ModificationType : int
    {
        Insert = 1,
        Delete = 2,
        Update = 3,
        New = Insert,
        Removed = Delete,
        Changed = Update
    }

    /// <summary>
    /// Only the top bit of the byte, 0x80, is named, so it is tested with &amp; rather than ==.
    /// </summary>
    [Flags]
    public enum UCStatus : Byte
    {
        Deleted = 0x80,
    }

    public enum NavigationType : int
    {
        NONE = 0,
        FOLLOW_LINK = 1,
        SEARCH_RESULT_LINK = 2,
        TOC_LINK = 3,
        SCRUB_LINK = 4
    }

    public enum TitleStatus : Int16
    {
        Inactive    = 1,
        Review      = 2,
        Active      = 3
    }

    public enum UserSessionStatusValues : Int16
    {
        Undefined = 0,
        Not_Restricted = 1,
        Restricted = 2

    }

    public enum OrientationType : Int16
    {
        Undefined    = 0,
        Portrait     = 1,
        Landscape    = 2,
    }

    public enum Marketplace : Int32
    {
        Undefined               = 0,
        AppleIOSAppStore        = 1,
        GooglePlayStore         = 2,
        AppleIOSSandbox         = 3,
        GoogleSandbox           = 4,
        Stripe                  = 5,
        StripeSandbox           = 6,
        AppleMacAppStore        = 7,
        AppleMacSandbox         = 8,
        Google                  = GooglePlayStore,

    }

    public enum StorefrontSorting
    {
        None = 0,
        BestSelling = 1,
        Newest = 2,
        Recommended = 3
    }

    /// <summary>
    /// Mutable holder with two public fields rather than properties; both keep their default values
    /// until set.
    /// </summary>
    public class UserTableMoniker
    {
        public Guid guid;
        public DateTime vlad;
    }

    /// <summary>
    /// A flag set on an Int64, e.g. NewVersionAvailable | VersionPermissionDowngrade = 3.
    /// </summary>
    [Flags]
    public enum UserNotification: Int64
    {
        NewVersionAvailable = 1, // User Notifications,
        VersionPermissionDowngrade = 2,
        LicenceExpired = 4,
    }

    public enum ResourceType : int
    {
        UNKNOWN = 0,
        CSS = 1,
        JAVASCRIPT = 2,
        BOOKCONTENT = 3,
        JPG = 4,
        GIF = 5,
        PNG = 6,
        PDF = 7,
        MP3 = 8,
        MP4 = 9,
        DOC = 10,
        HTML = 11,
        JSONSearchList = 12,          // 12
        JSONAboutList = 13,           // 13
        JSONSearchForm = 14,          // 14
        XLS = 15,
        PLAINTEXT = 16,               // 16
        INT = 17,
        SVG = 18,
        ZIP = 19,
        WEBM = 20,
        WOFF = 21,
        WOFF2 = 22,
        EOT = 23,
        TTF = 24,
        GLB = 25,
        OTF = 26,
        ARGUMENT_FRAME = 27
    }

    /// <summary>
    /// Every member is a distinct single bit, e.g. RESPONSE_TRUNCATED = 1 &lt;&lt; 12 = 4096,
    /// though the enum lacks [Flags]. It is separate from StatusCode, where SUCCESS is also 1 but
    /// NO_CONNECTION is 101 rather than 16.
    /// </summary>
    public enum StatCode : Int32
    {
        SUCCESS = 1,
        NO_PERMISSION = 2,
        SESSION_ENDED = 4,
        RECORD_NOT_FOUND = 8,
        NO_CONNECTION = 16,
        HARD_SQL_ERROR = 32,
        APP_UPDATE_AVAILABLE = 64,
        USER_UPDATE_AVAILABLE = 128,
        CONTENT_UPDATE = 256,

        // Returned to client.
        RESPONSE_TRUNCATED = (1 << 12),
        RESPONSE_CHUNKED = (1 << 13),
        PROTOCOL_GRANDFATHERING = (1 << 14),
        APP_UNSUPPORTED = (1 << 15),
    }


    public enum UserLicenceModifyType
    {
        LockVersion = 1,
        CreateLicense = 2,
        DeleteLicense = 3,
        ExpireLicense = 4
    }

    public enum FormState: Int16
    {
        Undefined = 0,
        AwaitingUserInput = 1,
        ReadyForReview = 2,
        ReturnedToUserForUpdates = 3,
        ReadyForCompletion = 4,
        Completed = 5,
    }
    /// <summary>
    /// FormPermissionsNeeded and FormSubmitter are both 2 &lt;&lt; 12 = 8192, so they are aliases.
    /// The rest step one bit each, from FormProvision = 2 &lt;&lt; 11 = 4096 up to FormViewer = 2
    /// &lt;&lt; 16 = 131072.
    /// </summary>
    public enum RequiredPermission: Int64
    {
        NoPermissionRequired = (Int64)0,
        RequiresAllPermission = (Int64)1,
        FormPermissionsNeeded = (Int64)2 << 12,
        FormSubmitter = (Int64)2 << 12,
        FormApprover = (Int64)2 << 13,
        FormContributor = (Int64)2 << 14,
        FormTester = (Int64)2 << 15,
        FormViewer = (Int64)2 << 16,
        FormProvision = (Int64)2 << 11,
    }

    public enum FormAction: Int16
    {
        Undefined = 0,
        Edit = 1,
        Approve = 2,
        Inform = 3,

    }

    /// <summary>
    /// Suggestion1 to Suggestion18 are single bits from 1 to 131072, while Deny is -1, which as an
    /// int has every bit set.
    /// </summary>
    public enum Suggestions
    {
        Deny = -1,
        NoSuggestion = 0,
        Suggestion1 = 1,
        Suggestion2 = 2,
        Suggestion3 = 4,
        Suggestion4 = 8,
        Suggestion5 = 16,
        Suggestion6 = 32,
        Suggestion7 = 64,
        Suggestion8 = 128,
        Suggestion9 = 256,
        Suggestion10 = 512,
        Suggestion11 = 1024,
        Suggestion12= 2048,
        Suggestion13= 4096,
        Suggestion14= 8192,
        Suggestion15= 16384,
        Suggestion16= 32768,
        Suggestion17= 65536,
        Suggestion18= 131072,
    }

    /// <summary>
    /// Values are powers of two (1, 2, 4), though the enum lacks [Flags].
    /// </summary>
    public enum SuggestionsType
    {
        NothingFound = 1,
        NarrowInterests = 2,
        VisitLess = 4,
    }

    public enum HistoryState
    {
        Opened=    1,
        Closed =    2,
    }

        public enum UserUploadedTitleState
    {
        Undefined = 0,
        InApp = 1,
        Uploaded = 2
    }

    public enum UploadState
    {
        Undefined = 0,
        Queue = 1,
        Uploading = 2,
        Completed = 3,
        Converting = 4,
        
    }

    public enum ApproverActionType
    {
        Undefined = 0,
        Create = 1,
        Cancel = 2,
        Approve = 3,
        Declined = 4,
        SubmissionUpdated = 5,
        RequestVerification = 6,
        RequestUpdate = 7,
    }

    public enum SubmitterActivityType
    {
        Undefined = 0,
        Create = 1, // Subscription required
        Update = 2, // Subscription required

        //Subscription not required
        Delete = 3, 
        PinRecord = 4,
        UnpinRecord = 5,
        VerifyRecord = 6,
        UpdateRecord = 7,


    }

}
