/*
 * Declares shared contracts with no behaviour of their own: an enum of numeric message-type codes
 * for wire communication, the property shapes of product definitions and chat requests, and
 * interfaces for storing encoded table rows and assembling books. Nothing here holds state or
 * enforces a call order, so every rule about how these members are used lives in the implementing
 * classes. Types are spread over several namespaces, and two of them differ only in letter case.
 */
using System;
using System.Collections.Generic;

namespace RALROZA.Common
{
    /// <summary>
    /// Each member's integer value is its wire identity, so renumbering a member changes what is
    /// sent and read. The values are not contiguous, so casting an arbitrary int can yield a value
    /// that matches no member, and default(WireCommunicationType) is 0, which also matches none.
    /// </summary>
    public enum WireCommunicationType
    {
        /// <summary>
        /// Most messages come in pairs: an odd request code followed by the response one higher.
        /// For example, ACCESS_REQUEST is 1 and ACCESS_RESPONSE is 2.
        /// </summary>
        ACCESS_REQUEST = 1,
        ACCESS_RESPONSE = 2,
        PUT_ROWS_REQUEST_ = 3,
        PUT_ROWS_RESPONSE_ = 4,
        ROWS_REQUEST = 5,
        ROWS_RESPONSE = 6,
        PUT_UPDATE_DIFF_REQUEST = 7,
        PUT_UPDATE_RESPONSE = 8,
        LOGIN_REQUEST = 9,
        LOGIN_RESPONSE = 10,
        PUTCH_REQUEST = 11,
        LOADCH_RESPONSE = 12,
        BOOK_REQUEST = 13,
        BOOK_RESPONSE = 14,
        CHUNK_REQUEST = 15,
        CHUNK_RESPONSE = 16,
        UPDATE_DIFF_REQUEST = 17,
        UPDATE_DIFF_RESPONSE = 18,
        UPDATE_CHUNK_REQUEST = 19,
        UPDATE_CHUNK_RESPONSE = 20,
        UC_UPLOAD_REQUEST = 21,
        UC_UPLOAD_RESPONSE = 22,
        UC_DOWNLOAD_REQUEST = 23,
        UC_DOWNLOAD_RESPONSE = 24,
        PANTITLE_REQUEST = 25,
        PANTITLE_RESPONSE = 26,
        PUTPANTITLE_REQUEST = 27,
        PUTPANTITLE_RESPONSE = 28,
        PUT_TABLE_SHELL_REQUEST = 29,
        PUT_TITLE_SHELL_RESPONSE = 30,
        TITLES_REQUEST = 31,
        TITLES_RESPONSE = 32,
        PUTHASH_REQUEST = 33,
        PUTHASH_RESPONSE = 34,
        PUTACTIVITY_REQUEST = 35,
        PUTACTIVITY_RESPONSE = 36,
        PUTVERSION_REQUEST = 37,
        PUTVERSION_RESPONSE = 38,
        PUTLOG_REQUEST = 39,
        PUTLOG_RESPONSE = 40,
        PUTOPERATION_REQUEST = 41,
        PUTOPERATION_RESPONSE = 42,
        DEVICEID_REQUEST = 43,
        DEVICEID_RESPONSE = 44,
        FILE_REQUEST = 45,
        FILE_RESPONSE = 46,
        DOWNLOAD_REQUEST = 47,
        PROV_LOGIN_REQUEST = 49,
        PROV_LOGIN_RESPONSE = 50,
        PUTTITLE_REQUEST = 51,
        PUTTITLE_RESPONSE = 52,
        WRITABLEINFO_REQUEST = 53,
        WRITABLEINFO_RESPONSE = 54,
        BUILDSHELL_REQUEST = 55,
        BUILDSHELL_RESPONSE = 56,
        PutTitleAspectImagesRequest = 57,
        PutTitleAspectImagesResponse = 58,
        TitleAspectImagesRequest = 59,
        TitleAspectImagesResponse = 60,
        VersionStatusChangeRequest = 61,
        VersionStatusChangeResponse = 62,
        /// <summary>
        /// This pair reverses the usual order, with the response on the odd value 63 and the
        /// request on 64, so a response code cannot be derived here by adding one to the request.
        /// </summary>
        LastReleasedRecindedVersionResponse = 63,
        LastReleasedRecindedVersionRequest = 64,
        PRODUCTS_REQUEST = 65,
        PRODUCTS_RESPONSE = 66,
        SUBSCRIBED_REQUEST = 67,
        SUBSCRIBED_RESPONSE = 68,
        SPLASH_REQUEST = 69,
        SPLASH_RESPONSE = 70,
        PUTPURCHASE_REQUEST = 71,
        PUTPURCHASE_RESPONSE = 72,
        PUTPURCHASEINTENT_REQUEST = 73,
        PUTPURCHASEINTENT_RESPONSE = 74,
        PUTPURCHASECONFIRM_REQUEST = 75,
        PUTPURCHASECONFIRM_RESPONSE = 76,
        CANCELPURCHASEINTENT_REQUEST = 77,
        CANCELPURCHASEINTENT_RESPONSE = 78,
        PUTAPPRECEIPT_REQUEST = 79,
        PUTAPPRECEIPT_RESPONSE = 80,
        PREUSER_REQUEST = 81,
        PREUSER_RESPONSE = 82,
        TRANSACTIONDETAILS_REQUEST = 83,
        TRANSACTIONDETAILS_RESPONSE = 84,
        TRANSACTIONREF_REQUEST = 85,
        TRANSACTIONREF_RESPONSE = 86,
        PUBLISHERTITLES_REQUEST = 87,
        PUBLISHERTITLES_RESPONSE = 88,
        ACCESSCHECK_REQUEST = 89,
        ACCESSCHECK_RESPONSE = 90,
        SSOLOGIN_REQUEST = 91,
        SSOLOGIN_RESPONSE = 92,
        /// <summary>
        /// These codes are named by direction (up or down) rather than as request and response.
        /// </summary>
        USERFORMS_UP = 93,
        USERFORMS_DOWN = 94,
        USERFORMS_ATTACHMENTS_UP = 95,
        USERFORMS_ATTACHMENTS_DOWN = 96,
        ACCOUNT_IMPERSONATE_REQUEST = 97,
        ACCOUNT_IMPERSONATE_RESPONSE = 98,
        REGISTER_OFFLINE_PACKAGE_REQUEST = 99,
        REGISTER_OFFLINE_PACKAGE_RESPONSE = 100,
        USERFORMS_READRECEIPT_UP = 101,
        REDEEM_OFFLINE_PACKAGE_REQUEST = 103,
        REDEEM_OFFLINE_PACKAGE_RESPONSE = 104,
        NEXTN_PUBLISHERTITLES_REQUEST = 105,
        NEXTN_PUBLISHERTITLES_RESPONSE = 106,
        DELETE_HISTORY_REQUEST = 107,
        DELETE_HISTORY_RESPONSE = 108,
        GET_LIBRARY_CONFIG_REQUEST = 109,
        GET_LIBRARY_CONFIG_RESPONSE = 110,
        GET_USER_PERMISSIONS_REQUEST = 111,
        GET_USER_PERMISSIONS_RESPONSE = 112,
        GET_GLOBAL_NOTES_FOR_VERSION_REQUEST = 113,
        GET_GLOBAL_NOTES_FOR_VERSION_RESPONSE = 114,
        GET_CHAT_TITLES_REQUEST = 115,
        GET_CHAT_TITLES_RESPONSE = 116,
        PUT_GLOBAL_NOTE_REQUEST = 117,
        PUT_GLOBAL_NOTE_RESPONSE = 118,
        GET_CHAT_MODELS_REQUEST = 119,
        GET_CHAT_MODELS_RESPONSE = 120,
        PUT_USER_TITLE_REQUEST = 121,
        PUT_USER_TITLE_RESPONSE = 122,
        POST_CHAT_REQUEST = 123,
        POST_CHAT_RESPONSE = 124,
        DELETE_USER_TITLE_REQUEST = 125,
        DELETE_USER_TITLE_RESPONSE = 126,
        GET_PROCESSING_USER_TITLES_REQUEST = 127,
        GET_PROCESSING_USER_TITLES_RESPONSE = 128,
        POST_PROCESS_BOOK_REQUEST = 129,
        POST_PROCESS_BOOK_RESPONSE = 130,
        GET_CHAT_TITLE_STATE_REQUEST = 131,
        GET_CHAT_TITLE_STATE_RESPONSE = 132,
        GET_ANNOUNCEMENT_DATA_REQUEST = 133,
        GET_ANNOUNCEMENT_DATA_RESPONSE = 134,
        GET_ANNOUNCEMENT_SCORES_REQUEST = 135,
        GET_ANNOUNCEMENT_SCORES_RESPONSE = 136,
        GET_ANNOUNCEMENT_ATTACHMENTS_REQUEST = 137,
        GET_ANNOUNCEMENT_ATTACHMENTS_RESPONSE = 138,
        ANNOUNCEMENTS_READRECEIPT_UP = 139,
        ANNOUNCEMENT_COMMENT_UP = 140,
        ANNOUNCEMENT_RATING_UP = 141,
        GET_STORE_LISTING_PRODUCTS_REQUEST = 143,
        GET_STORE_LISTING_PRODUCTS_RESPONSE = 144,
        GET_STORE_LISTING_REQUEST = 145,
        GET_STORE_LISTING_RESPONSE = 146,
        PURCHASE_PRODUCT_REQUEST = 147,
        PURCHASE_PRODUCT_RESPONSE = 148,
        SUBMIT_PRODUCT_REVIEW_REQUEST = 149,
        SUBMIT_PRODUCT_REVIEW_RESPONSE = 150,
        SEARCH_STORE_LISTINGS_REQUEST = 151,
        SEARCH_STORE_LISTINGS_RESPONSE = 152,
        GET_ACTIVE_LICENCES_REQUEST = 153,
        GET_ACTIVE_LICENCES_RESPONSE = 154,
        HIDE_LICENCE_REQUEST = 155,
        HIDE_LICENCES_RESPONSE = 156,
        DELETE_LICENCE_REQUEST = 157,
        DELETE_LICENCE_RESPONSE = 158,
        GET_SPOTLIGHT_PRODUCTS_REQUEST = 159,
        GET_SPOTLIGHT_PRODUCTS_RESPONSE = 160,
        GET_PUBLISHER_INFO_REQUEST = 161,
        GET_PUBLISHER_INFO_RESPONSE = 162,
        GET_USER_STORE_BALANCE_REQUEST = 163,
        GET_USER_STORE_BALANCE_RESPONSE = 164,
        PURCHASE_UNIT_PRODUCT_REQUEST = 165,
        PURCHASE_UNIT_PRODUCT_RESPONSE = 166,
        PUT_CREDIT_PURCHASE_INTENT_REQUEST = 167,
        PUT_CREDIT_PURCHASE_INTENT_RESPONSE = 168,
        GET_CREDIT_PACKS_REQUEST = 169,
        GET_CREDIT_PACKS_RESPONSE = 170,
        EXECUTE_CREDIT_PURCHASE_INTENT_REQUEST = 171,
        EXECUTE_CREDIT_PURCHASE_INTENT_RESPONSE = 172,
        CALCULATE_TAXES_REQUEST = 173,
        CALCULATE_TAXES_RESPONSE = 174,
        VALIDATE_AFFILIATE_CODE_REQUEST = 175,
        VALIDATE_AFFILIATE_CODE_RESPONSE = 176,
        CREATE_NATIVE_USER_ACCOUNT = 177,
        CREATE_NATIVE_USER_ACCOUNT_RESPONSE = 178,
        FORGOT_PASSWORD_REQUEST = 179,
        FORGOT_PASSWORD_RESPONSE = 180,

        /// <summary>
        /// Each of these first five codes is its base request plus 200. For example,
        /// PUT_UPDATE_DIFF_REQUEST 7 becomes 207 and PUTVERSION_REQUEST 37 becomes 237.
        /// </summary>
        PUT_UPDATE_DIFF_REQUEST_2 = 207,
        PUTCH_REQUEST_2 = 211,
        PANTITLE_REQUEST_2 = 225,
        PUT_TABLE_SHELL_REQUEST_2 = 229,
        PUTVERSION_REQUEST_2 = 237,
        MIGRATABLE_UC_DOWNLOAD_REQUEST = 238,
        MIGRATABLE_UC_DOWNLOAD_RESPONSE = 239,

        /// <summary>
        /// Stands apart from the request and response ranges as a single error code.
        /// </summary>
        COMMUNICATION_ERROR = 500,

        TEST_REQUEST = 1000,
        TEST_RESPONSE = 1001,

        /// <summary>
        /// These are aliases that share the numeric value of an existing member. A switch cannot
        /// list both an alias and its original as separate cases, and ToString may return either
        /// name for that value.
        /// </summary>
        RequestDL = DOWNLOAD_REQUEST,
        RequestPublisherTitlesRequest = PUBLISHERTITLES_REQUEST,
        RequestNextNPublisherTitlesRequest = NEXTN_PUBLISHERTITLES_REQUEST,
        PostChatRequest = POST_CHAT_REQUEST
    }
}
namespace RALROZA.Common.Product
{
    /// <summary>
    /// Has the same members as IProductDefinition except Thumbnail and IsFreeProduct. Neither
    /// interface inherits the other, but since the shared signatures match, one class can implement
    /// both with a single set of properties.
    /// </summary>
    public interface ILightweightProductDefinition
    {

        long TableId { get; set; }

        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        int OfflineAccessDuration { get; set; }
        short OfflineAccessDurationType { get; set; }
        int OfflineLoginsNumber { get; set; }
        string MasterCode { get; set; }
        string ProductCode { get; set; }
        short ContentPermissions { get; set; }
        bool AccessAfterExpiration { get; set; }
        string Name { get; set; }
        long PublisherId { get; set; }
        string Description { get; set; }
        bool AvailableForSale { get; set; }
        Guid TableGuid { get; set; }
    }
    /// <summary>
    /// The fuller product shape adds the Thumbnail bytes and the IsFreeProduct flag to the
    /// lightweight members.
    /// </summary>
    public interface IProductDefinition
    {
        long TableId { get; set; }
        string Name { get; set; }

        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        int OfflineAccessDuration { get; set; }
        short OfflineAccessDurationType { get; set; }
        int OfflineLoginsNumber { get; set; }
        string ProductCode { get; set; }
        string MasterCode { get; set; }
        short ContentPermissions { get; set; }
        bool AccessAfterExpiration { get; set; }
        long PublisherId { get; set; }
        string Description { get; set; }
        byte[] Thumbnail { get; set; }
        bool AvailableForSale { get; set; }
        bool IsFreeProduct { get; set; }
        Guid TableGuid { get; set; }
    }
}
namespace RALROZA.Common.Professor
{
    public interface IChatMessage
    {
        string Role { get; set; }
        string Content { get; set; }
    }
    public interface IChatModel
    {
        long TableId { get; set; }
        Guid TableGuid { get; set; }
        string Id { get; set; }
        string Name { get; set; }
        DateTime? CreationDate { get; set; }
        bool IsActive { get; set; }
    }
    /// <summary>
    /// Model, Messages and Title are get-only here, so only the implementing class decides how they
    /// are set; the other members are writable by any holder of the interface.
    /// </summary>
    public interface IChatRequest {
        Guid Id { get; set; }
        ICogniAIModel Model { get; }
        IEnumerable<IChatMessage> Messages { get; }
        int MaxTokens { get; set; }
        float Temperature { get; set; }
        string Prompt { get; set; }
        ICogniAITitle Title { get; }
        /// <summary>
        /// The nullable annotation marks that a request may carry no socket id.
        /// </summary>
        string? SocketId { get; set; }
    }
    public interface IChatTitle
    {
        long TableId { get; set; }
        Guid TableGuid { get; set; }
        /// <summary>
        /// VersionId is a Guid here, but ICogniAITitle.VersionId is a string, so moving a value
        /// between the two needs explicit formatting or parsing.
        /// </summary>
        Guid VersionId { get; set; }
        string Title { get; set; }
        DateTime? CreationDate { get; set; }
        bool IsActive { get; set; }
    }
    public interface ICogniAIModel
    {
        string Id { get; set; }
        string Name { get; set; }
        int MaxLength { get; set; }
        int TokenLimit { get; set; }
    }
    public interface ICogniAITitle
    {
        string VersionId { get; set; }
        string Title { get; set; }
    }
}
namespace RALROZA.Common.SqlLite
{
    /// <summary>
    /// This sits in the SqlLite namespace, which C# treats as distinct from Sqlite because
    /// namespaces are case-sensitive; a using directive for one does not bring in the other.
    /// </summary>
    public interface IPanCollectionStorage
    {
        TableRef PanCollectionIdentifier { get; }
        /// <summary>
        /// EncodedCollection and PanCollection are set independently, and nothing in the interface
        /// keeps them consistent with each other.
        /// </summary>
        byte[] EncodedCollection { get; set; }
        IPanCollection PanCollection { get; set; }
    }
}
namespace RALROZA.Common.Sqlite
{
    /// <summary>
    /// Supplies encoded rows for a table between startingRow and LastRow, each as a byte array
    /// paired with an int.
    /// </summary>
    public delegate IEnumerable<KeyValuePair<byte[], int>> BookReferenceSource(TableRef tableId, int startingRow, int LastRow);
    public interface IBookAssembler
    {
        /// <summary>
        /// Both generate methods default Encoding to an empty string when the caller omits it.
        /// </summary>
        void GenerateBookShell(ITableShells totalInstructions, string FilePath, string Encoding = "");
        void GenerateBook(IEnumerable<ITableShell> BookInstructions, string FilePath, string Encoding = "");
        /// <summary>
        /// Because BookReferenceSource returns a value, raising the event with several subscribers
        /// yields only the last handler's result.
        /// </summary>
        event BookReferenceSource BookReference;
    }
    public interface IEncodedStorage
    {
        /// <summary>
        /// The pair order here is bytes then int, while SetRow takes the int key before the bytes.
        /// </summary>
        void SetRows(TableRef table, IEnumerable<KeyValuePair<byte[], int>> encoded);
        void SetRow(TableRef table, int primaryKey, byte[] rowValue);
        void SetRow(TableRef table, IBasicModel EncodableRow);
        IEnumerable<byte[]> GetRows(TableRef table, int start, int End);
        /// <summary>
        /// Returns each int key with a list of TableRef and byte-array pairs, so one key can carry
        /// entries for more than one table reference.
        /// </summary>
        Dictionary<int, IList<KeyValuePair<TableRef, byte[]>>> GetTable(TableRef table);
        void ApplyIndexing();
        void FlushAll();
        void Close();
    }
    public interface IInsertManager
    {
        bool isEmpty { get; }
        void Flush();
        /// <summary>
        /// Takes any object, so the compiler checks nothing about what is inserted.
        /// </summary>
        void Insert(object insertableObject);
    }
    /// <summary>
    /// Dispose is declared as a plain member and this interface does not extend IDisposable, so a
    /// using statement on the interface type does not compile.
    /// </summary>
    public interface IWriteOnlyBuilder
    {
        bool Disposed { get; }

        void AddDoc(int id, string value);

        void AddField(int fId, string content);

        /// <summary>
        /// A range is given by a start position and an end position, each a term index paired with
        /// a character index within that term.
        /// </summary>
        void AddFieldRangeToDoc(int fieldId,
            int documentId,
            int rangeStartTermIndex,
            int rangeStartTermCharIndex,
            int rangeEndTermIndex,
            int rangeEndTermCharIndex);

        void AddFields(IEnumerable<KeyValuePair<int, string>> fields);

        /// <summary>
        /// Terms arrive as a HashSet, so no term id is passed twice for one field.
        /// </summary>
        void AddFieldToTerm(int fieldId, HashSet<int> terms);

        void AddHeader(int id, int parentId, string title, int childCount);

        void AddResource(ICommonResource resource, ICommonResourceMeta resourceMeta);

        void AddSpine(int order, int documentId);

        void AddTerm(int id, string value);

        void AddTerms(IEnumerable<KeyValuePair<int, string>> terms);

        void AddTermsToDoc(int documentId, int[] contentList);

        void AddIModel(TableRef table, IModel model);

        void ForceWriteToDB();

        void Close();

        void Dispose();
    }
}
