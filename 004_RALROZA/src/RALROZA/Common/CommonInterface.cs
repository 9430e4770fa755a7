/*
 * Defines property-only contracts for client and server messages and for the stored records they
 * carry. Every request interface here extends ITerminalRequest and carries a ProtocolId, and most
 * also carry a SessionRef. The matching responses add a StatusCode Status, either declared
 * directly or inherited through IResponsePattern, which itself extends IRequestPattern. Payloads
 * nest: a titles response holds publishers, each holding titles, each holding versions, while row
 * and user-content responses group rows by TableRef. Nothing here holds state or enforces call
 * order, so any validation rests with the implementers.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.Json;
using System.Dynamic;
using System.Security.Cryptography;
using System.Linq.Expressions;
using RALROZA.Common;

namespace RALROZA.Common
{
    /// <summary>
    /// Carries a pre-user reference and credentials next to the usual status, protocol and session
    /// fields. It does not extend IResponsePattern, so it declares those three itself, as most
    /// responses in this file do.
    /// </summary>
    public interface IRequestPreUserResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }

        #region PreUser Info
        Guid PreUserRef { get; set; }
        string UserName { get; set; }
        string Password { get; set; }

        #endregion
    }

    public interface IRequestSplashResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }


        #region Title Info
        /// <summary>
        /// Both splash images are nullable, so a response may hold one orientation, both or
        /// neither, and each must be checked before use.
        /// </summary>
        byte[]? SplashpagePortrait { get; set; }
        byte[]? SplashpageLandscape { get; set; }
        #endregion
    }

    public partial interface IBuildHierarchy
    {
        /// <summary>
        /// The same tree-node shape, keyed both by a numeric TableId and by TableGuid, is used for
        /// publishers, titles and versions in IRequestWritableInfoResponse.
        /// </summary>
        public Int64 TableId { get; set; }
        public Guid TableGuid { get; set; }
        public double TableVersion { get; set; }
        public Int64 ParentId { get; set; }
        public bool IsLocked { get; set; }
    }

    public interface IRequestRowsResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid VersionRef { get; set; }
        /// <summary>
        /// TableIds is a [Flags] TableRef, so one value can name several tables, e.g. Document |
        /// Header = 1 | 2 = 3; Rows holds the ICorrelatedIds for those tables.
        /// </summary>
        IEnumerable<ICorrelatedIds> Rows { get; set; }
        TableRef TableIds { get; set; }
        string ExpectedChecksum { get; set; }
    }

    public interface IRequestTitlesResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        /// <summary>
        /// Notification is an Int64, the same width as the UserNotification flags enum, so a value
        /// such as NewVersionAvailable | LicenceExpired = 1 | 4 = 5 fits without narrowing.
        /// </summary>
        Int64 Notification { get; set; }
        DateTime Timestamp { get; set; }
        IEnumerable<IPublisherInfo> AvailablePublishers { get; set; }
    }

    /// <summary>
    /// Same shape as IRequestTitlesResponse minus Notification, with publishers typed as
    /// ISubscribedPublisherInfo so that each title also carries its product codes.
    /// </summary>
    public interface IRequestPublisherTitlesResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        DateTime Timestamp { get; set; }
        IEnumerable<ISubscribedPublisherInfo> AvailablePublishers { get; set; }
    }

    public interface IPublisherInfo
    {
        Guid PublisherRef { get; set; }
        string Name { get; set; }
        IEnumerable<ITitleInfo> Titles { get; set; }
    }

    public interface ISubscribedPublisherInfo
    {
        Guid PublisherRef { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Titles and UserUploadedTitles share the ISubscribedInfo type, while
        /// UserUploadedTitleInfos holds the separate IUserUploadedTitle records; TotalTitles is
        /// stored, not derived from these lists by anything here.
        /// </summary>
        IEnumerable<ISubscribedInfo> Titles { get; set; }
        IEnumerable<ISubscribedInfo> UserUploadedTitles { get; set; }
        IEnumerable<IUserUploadedTitle> UserUploadedTitleInfos { get; set; }
        int TotalTitles { get; set; }
    } 

    public interface IRequestTestResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        /// <summary>
        /// Data may be null, so a test response can report a status with no payload.
        /// </summary>
        Byte[]? Data { get; set; }
    }

    /// <summary>
    /// Unlike the other responses, this one has no SessionRef; the matching request identifies the
    /// transaction only by TransactionRef, and this response returns user and product codes.
    /// </summary>
    public interface IRequestTransactionDetailsResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid UserRef { get; set; }
        string MasterCode { get; set; }
        string ProductCode { get; set; }
        string UserName { get; set; }
    }

    public interface IRequestTransactionRefResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid TransactionRef { get; set; }
    }

    public partial interface IProductInfo
    {
        /// <summary>
        /// UnitPrice and ListPrice are decimal, which keeps currency amounts exact in base ten.
        /// StartDate, EndDate and NumberOfDays are stored separately, so nothing here keeps them
        /// consistent with each other.
        /// </summary>
        string ProductCode { get; set; }
        string MasterCode { get; set; }
        string ProductName { get; set; }
        string ChargingPlanCode { get; set; }
        /// <summary>
        /// An unset Marketplace reads as Undefined, because that member is 0.
        /// </summary>
        Marketplace Marketplace { get; set; }
        decimal UnitPrice { get; set; }
        decimal ListPrice { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        int NumberOfDays { get; set; }
    }

    public interface ITableShells : IModel
    {
        /// <summary>
        /// Add's two arguments match the TableId and TableMax of an ITableShell, and Infos exposes
        /// the shells as a settable sequence.
        /// </summary>
        void Add(TableRef table, int MaxValue);
        IEnumerable<ITableShell> Infos { get; set; }
    }

    public interface ITableShell
    {
        TableRef TableId { get; set; }
        int TableMax { get; set; }

    }

    /// <summary>
    /// Holds one user-content row as opaque bytes keyed by RowReference; IUCTableRows groups such
    /// rows under one TableRef.
    /// </summary>
    public interface IUCDataRow
    {
        Guid RowReference { get; set; }
        byte[] Data { get; set; }
    }

    public interface IUCTableRows
    {
        TableRef TableReference { get; set; }
        IEnumerable<IUCDataRow> Rows { get; set; }
    }

    /// <summary>
    /// Extends ITitleInfo with the product a subscription came from and whether it recurs.
    /// </summary>
    public interface ISubscribedInfo : ITitleInfo
    {
        string ProductName { get; set; }
        string MasterCode { get; set; }
        string ProductCode { get; set; }
        bool Recurring { get; set; }

    }

    public interface ITitleInfo
    {
        Guid TitleRef { get; set; }
        byte[]? SplashpagePortrait { get; set; }
        byte[]? SplashpageLandscape { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        Int32 NumberOfUses { get; set; }
        Int32 OfflineAccessDuration { get; set; }
        Int16 DurationType { get; set; }
        Int32 OfflineLogins { get; set; }
        /// <summary>
        /// ContentPermissions is an Int16, the underlying type of SubscriptionContentPermissions,
        /// so AllowAll (Copy | Print = 1 | 2 = 3) fits directly.
        /// </summary>
        Int16 ContentPermissions { get; set; }
        bool AccessAfterExpiration { get; set; }
        bool IsConditionallyLicensed { get; set; }
        IEnumerable<IVersionInfo> Versions { get; set; }
        string TitleName { get; set; }

    }

    /// <summary>
    /// Usage log for one title: each ITitleUse gives a start time, a length in whole minutes and an
    /// address string.
    /// </summary>
    public interface ITitleActivity
    {
        Guid TitleRef { get; set; }
        IEnumerable<ITitleUse> Activity { get; set; }
    }

    public interface ITitleUse
    {
        DateTime StartTime { get; set; }
        int DurationMinutes { get; set; }
        string IPAddr { get; set; }
    }

    public interface IVersionInfo
    {
        Guid VersionRef { get; set; }
        /// <summary>
        /// VersionStatus is an Int16, matching the underlying type of the VersionStatus enum, e.g.
        /// Release = 3.
        /// </summary>
        Int16 VersionStatus { get; set; }
        byte[] MetaData { get; set; }
    }

    /// <summary>
    /// Base shape for requests that carry both protocol and session. IResponsePattern builds on it,
    /// and IRequestMediateToken extends it instead of redeclaring both fields.
    /// </summary>
    public interface IRequestPattern: ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
    }

    public interface IRequestUpdate : ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        /// <summary>
        /// Names a starting and a resulting version; IRequestUpdateResponse repeats both refs
        /// alongside its InstructionSets byte arrays.
        /// </summary>
        Guid StartingVersionRef { get; set; }
        Guid ResultingVersionRef { get; set; }
    }

    public interface IRequestTitles: ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
    }

    public interface IRequestPublisherTitles : ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid PublisherRef { get; set; }
        /// <summary>
        /// LastRequestDate cannot be null, so an unset value is default(DateTime), whereas
        /// IRequestSubscribed uses a nullable LastUpdate.
        /// </summary>
        DateTime LastRequestDate { get; set; }
        string Language { get; set; }
    }

    public interface IRequestSplash : ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid TitleRef { get; set; }
    }

    public interface IRequestSubscribedResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Int64 Notification { get; set; }
        DateTime Timestamp { get; set; }
        IEnumerable<ISubscribedPublisherInfo> AvailablePublishers { get; set; }
        /// <summary>
        /// UserSubscriptionPlan is nullable, so a response may carry publishers with no plan.
        /// </summary>
        IPaidSubscriptionDefinition? UserSubscriptionPlan { get; set; }
    }

    public interface IRequestSubscribed: ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid PublisherRef { get; set; }
        string Language { get; set; }
        string Token { get; set; }
        DateTime? LastUpdate { get; set; }
    }

    public interface IRequestRows : ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid VersionRef { get; set; }
        /// <summary>
        /// RowIds and TableIds together select the rows; ITableRowResolver.GetRows takes the same
        /// two values plus a session, a version and a MaxBytes limit.
        /// </summary>
        IEnumerable<int> RowIds { get; set; }
        TableRef TableIds { get; set; }
    }

    public interface IRequestTransactionDetails : ITerminalRequest
    {
        int ProtocolId {get; set;}
        /// <summary>
        /// No SessionRef here: TransactionRef alone identifies what is asked for.
        /// </summary>
        Guid TransactionRef {get; set;}
    }

    public interface IRequestTransactionRef: ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        int StoreId { get; set; }
        Guid PublisherRef { get; set; }
        String ProductCode { get; set; }
    }

    public interface IRequestTest: ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
    }

    public interface IRequestProducts: ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid PublisherRef { get; set; }
        string Language { get; set; }
    }

    public interface IRequestProductsResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        IEnumerable<IProductInfo> Products { get; set; }
    }

    /// <summary>
    /// Adds storefront data to the base request pattern. Its response builds on IResponsePattern,
    /// and that response's Data may be null.
    /// </summary>
    public interface IRequestMediateToken : IRequestPattern
    {
        StorefrontData Data{ get; set; }

    }

    public interface IRequestMediateTokenResponse : IResponsePattern
    {
        MediationResponseData? Data { get; set; }
    }

    /// <summary>
    /// ResourceType is stored as an int, the underlying type of the ResourceType enum, e.g. PNG =
    /// 6; Name may be null.
    /// </summary>
    public interface IResourceData : IData
    {
        int Id { get; set; }
        byte[] Value { get; set; }
        string? Name { get; set; }
        int ResourceType { get; set; }
    }

    /// <summary>
    /// Joins user-content identity (RowUID and StitchingInstruction) with history data; ResourceId
    /// is an int, the same type as IResourceData.Id.
    /// </summary>
    public interface IResourceHistoryItemData : IUserContentData, IHistoryData
    {

        int Id { get; set; }
        int ResourceId { get; set; }

    }

    public interface IUserModel : IModel
    {
        Guid Guid { get;  set; }
    }

    /// <summary>
    /// UserUID is declared non-nullable, while SessionUID and LibraryKey are nullable.
    /// </summary>
    public interface IUserData : IData
    {
        int Id { get; set; }
        string Value { get; set; }

        string UserUID { get; set; }
        string? SessionUID { get; set; }
        bool RememberMe { get; set; }
        bool IsAutomaticUpdatesEnabled { get; set; }
        string? LibraryKey { get; set; }
    }

    public interface ITermToTitleData : IData
    {
        int Id { get; set; }
        int HeadId { get; set; }
        int TermId { get; set; }
        int Position { get; set; }
    }

    /// <summary>
    /// Same members as ITermToTitleData. Keeping them as distinct types stops the compiler from
    /// accepting term-to-document links where term-to-title links are expected.
    /// </summary>
    public interface ITermToDocData : IData
    {
        int Id { get; set; }
        int HeadId { get; set; }
        int TermId { get; set; }
        int Position { get; set; }
    }

    /// <summary>
    /// Holds version metadata as plain strings plus a Date that cannot be null, on top of
    /// ISpecialization.
    /// </summary>
    public interface IVersionSpecialization : ISpecialization
    {

        string Creator { get; set; }
        DateTime Date { get; set; }
        string Description { get; set; }
        string Language { get; set; }
        string Extent { get; set; }
        string Identifier { get; set; }
        string Subject { get; set; }
        string Type { get; set; }
        string Coverage { get; set; }
        string Contributor { get; set; }
        string Rights { get; set; }
        string Source { get; set; }
        string Format { get; set; }
    }
        
    /// <summary>
    /// Repeats most of the IVersionSpecialization fields and adds the cover and background images,
    /// Title, Publisher and URL. Its Date is nullable, whereas IVersionSpecialization's is not.
    /// </summary>
    public interface IVersionMeta : IModel
    {
        byte[] CoverImage { get; set; }
        byte[] BackgroundImage { get; set; }
        string Title { get; set; }
        string Creator { get; set; }
        string Publisher { get; set; }
        DateTime? Date { get; set; }
        string Description { get; set; }
        string Language { get; set; }
        string Extent { get; set; }
        string Identifier { get; set; }
        string Subject { get; set; }
        string Type { get; set; }
        string Coverage { get; set; }
        string Contributor { get; set; }
        string Rights { get; set; }
        string Source { get; set; }
        string Format { get; set; }
        string URL { get; set; }
    }

    public interface IUserContentData : IData
    {
        string RowUID { get; set; }
        /// <summary>
        /// StitchingInstruction is get-only, so callers can read the key list but cannot replace it
        /// through this interface.
        /// </summary>
        IFKeyList StitchingInstruction { get; }
    }

    public interface IUserContentDataTableRef
    {
        IUserContentData Data { get; set; }
        TableRef TableRef { get; set; }

    }

    public interface IUserContentRef
    {   
        TableRef TableRef { get; set; }
        int Index { get; set; }
    }

    public interface IUserContentRowUIDTableRef
    {
        TableRef TableRef { get; set; }
        string RowUID { get; set; }
    }

    /// <summary>
    /// Combines both ways of locating a user-content row, by TableRef plus Index and by TableRef
    /// plus RowUID, under one Id.
    /// </summary>
    public interface ISinceLastUserSyncUp : IUserContentRef, IUserContentRowUIDTableRef
    {
        int Id { get; set; }
    }

    public interface IRequestUCDownload : ITerminalRequest
    {
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid VersionRef { get; set; }
        DateTime LastSyncTime { get; set; }
    }

    public interface IRequestUCDownloadResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid VersionRef { get; set; }
        DateTime ServerTimestamp { get; set; }
        /// <summary>
        /// NewRows, ModifiedRows and DeletedRows are each nullable, so a reader must check every
        /// one before iterating; ServerTimestamp is a separate value from the request's
        /// LastSyncTime.
        /// </summary>
        IEnumerable<IUCTableRows>? NewRows { get; set; }
        IEnumerable<IUCTableRows>? ModifiedRows { get; set; }
        IEnumerable<IUCTableRows>? DeletedRows { get; set; }
        Int64 Notification { get; set; }
    }


    /// <summary>
    /// Gets Status, ProtocolId and SessionRef from IResponsePattern; IsSysAdmin is reported
    /// alongside the three IBuildHierarchy lists.
    /// </summary>
    public interface IRequestWritableInfoResponse : IResponsePattern
    {
        IEnumerable<IBuildHierarchy> Publishers { get; set; }
        IEnumerable<IBuildHierarchy> Titles { get; set; }
        IEnumerable<IBuildHierarchy> Versions { get; set; }
        bool IsSysAdmin { get; set; }
    } 

    /// <summary>
    /// Keeps a Stripe customer, subscription and product by their string ids next to the local
    /// TableId, TableGuid and UserId. CancelledAt is null while no cancellation time is recorded,
    /// and CancelAtPeriodEnd is a separate flag.
    /// </summary>
    public interface IStripeSubscription 
    {
        Int64 TableId { get; set; }
        Guid TableGuid { get; set; }
        Int64 UserId { get; set; }
        string CustomerId { get; set; }  
        string SubscriptionId { get; set; }
        string ProductId { get; set; }
        DateTime CreationDate { get; set; }
        DateTime CurrentPeriodStart { get; set; }
        DateTime CurrentPeriodEnd { get; set; }
        DateTime? CancelledAt { get; set; }
        bool CancelAtPeriodEnd { get; set; }
    }

    public interface IUserUploadedTitle 
    {
        Int64 TableId { get; set; }
        Guid TableGuid { get; set; }
        Int64 UserId { get; set; }
        Int64 TitleId { get; set; }
        /// <summary>
        /// UploadState is an Int16 here, while the UploadState enum uses int; its values, up to
        /// Converting = 4, still fit.
        /// </summary>
        Int16 UploadState { get; set; }
        DateTime LastModified { get; set; }
        DateTime CreationDate { get; set; }
        string BookName { get; set; }
    }

    
    /// <summary>
    /// Only TableId, TableGuid, UserId, SubmissionState, Submission and UserFormDefinitionId are
    /// non-nullable. The version, approver, segment, read-receipt flag, dates and links may all be
    /// absent.
    /// </summary>
    public interface IUserFormSubmission
    {
        Int64 TableId { get; set; }
        Guid TableGuid { get; set; }
        Int64 UserId { get; set; }
        Int64? VersionId { get; set; }
        Int64? ApproverUserId { get; set; }
        Int64? SegmentId { get; set; }
        bool? UserReadReceiptNeeded { get; set; }
        DateTime? CreationDate { get; set; }
        DateTime? LastModificationDate { get; set; }
        Int64? LastModificationUserId { get; set; }
        Int16 SubmissionState { get; set; }
        string Submission { get; set; }
        Int64 UserFormDefinitionId { get; set; }
        string? DeepLink { get; set; }
        string? BreadCrumb { get; set; }
        
    }

    public interface IUserFormDefinition
    {
    Int64 TableId { get; set; }
    Guid TableGuid { get; set; }
    Int64 PublisherId { get; set; }
    short FormType { get; set; }
    DateTime? CreationDate { get; set; }
    bool IsActive { get; set; }
    /// <summary>
    /// The data schema and the two UI schemas are stored as strings.
    /// </summary>
    string DataSchema { get; set; }
    string ReaderUiSchema { get; set; }
    string DashboardUiSchema { get; set; }



    /// <summary>
    /// Returns the RALROZA.Common.FormType type, as opposed to the raw short FormType property
    /// above.
    /// </summary>
    RALROZA.Common.FormType GetFormType();
    }

    /// <summary>
    /// Points back to its submission through UserFormSubmissionId; AttachmentExtension and Name are
    /// separate strings.
    /// </summary>
    public interface IUserFormSubmissionAttachment
    {
        Int64 TableId { get; set; }
        Int64 UserFormSubmissionId { get; set; } // parent form submission id
        string AttachmentExtension { get; set; }
        byte[]? AttachmentData { get; set; } //Allow to be null for caching.
        DateTime CreationDate { get; set; }
        DateTime LastModificationDate { get; set; }
        Guid TableGuid { get; set; }
        string Name { get; set; }

    }

    /// <summary>
    /// Records when a user read a form submission, keyed by user, submission and title ids, with no
    /// table id of its own.
    /// </summary>
    public interface IUserReadReceipt
    {
        Int64 UserId { get; set; }
        Int64 UserFormSubmissionId { get; set; }
        Int64 TitleId { get; set; }
        DateTime ReadDate { get; set; }
    }
}
