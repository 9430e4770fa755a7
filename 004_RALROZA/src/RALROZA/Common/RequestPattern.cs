/*
 * Defines the StatusCode result codes and two response shapes. StatusCode groups its codes into
 * numeric bands: general codes at the bottom, then account, request, data, purchase and client
 * bands, ending with alias names that reuse existing values. IResponsePattern extends
 * IRequestPattern, so any response built on it also carries ProtocolId, SessionRef and the
 * throwing Check default.
 */
using System;
using System.Collections.Generic;
using RALROZA.Common;

namespace RALROZA.Common
{
    /// <summary>
    /// Alias members share a value, e.g. OK, Success and SUCCESS are all 1. Comparisons work with
    /// any of them, but Enum.ToString may print any one of the names for that value.
    /// </summary>
    public enum StatusCode : int
    {
        NOT_SET = 0,
        SUCCESS = 1,
        SESSION_ENDED = 2,
        SERVER_ERROR = 3,
        UNKNOWN_API = 4,
        DEPRECATED_API = 5,
        SERVICE_OFFLINE = 6,
         ConfigurationError = 7,

        /// <summary>
        /// RESPONSE_TRUNCATED is 100 here but 4096 in StatCode, so the two enums cannot be
        /// converted by casting.
        /// </summary>
        RESPONSE_TRUNCATED = 100,
        NO_CONNECTION = 101,

        INVALID_USERNAME_PASSWORD = 500,
        USERNAME_TAKEN = 502,
        USERNAME_TOO_SHORT = 503,
        PASSWORD_NOT_STRONG = 504,
        PASSWORD_TOO_SHORT = 505,
        LANGUAGE_UNSUPPORTED = 506,
        INVALID_EMAIL = 507,
        INVALID_LICENSE = 508,
        LICENSE_NOT_ACTIVE = 509,
        DeviceLimitReached = 510,//  ("TooManyDevices"),
        DeviceNotActive = 511,// ("DeviceInactive"),
        DeviceNotRegistered = 512, // ("NewDevice"),
        InvalidAspectRatio = 513,
        AccountNotConfirmed = 514,
        AccountNotActive = 515,
       AccountAlreadyExists = 516,

        UserUploadedTitlesLimitReached = 600,
        UserProfessorQueriesLimitReached = 601,

        INSUFFICIENT_FUNDS = 602,
        
        // REQUEST: 1000 - 1999
        LOCKED = 1000,
        PAUSED = 1001,

        //REQUEST - 2500 - 2999
        NULL_ARGUMENT = 2500,
        EmptyListArgument = 2501,
        ELEMENT_NOT_FOUND = 2502,
        SUCCESS_FOUND_ELEMENT = 2503,
        OFFER_PREVIOUSLY_ACCEPTED = 2504,

        // SQL: 3000 - 3099
        // This range is protocol data mismatch related.
        RECORD_NOT_FOUND = 3000,
        UNKNOWN_DOMAIN_TYPE = 3001,
        UNDEFINED_BRANDING = 3002,
        UPDATE_CORRUPTED = 3004,
        RECORD_EXISTS = 3005,
        UnknownParameter = 3006,
        DataTypeError = 3007,   
        ConnectionFail = 3008,
        ReadFail = 3009,
        WriteFail = 3010,
        TimeOut = 3011,
        DomainMismatch = 3012,
        ExpiredPermissions = 3013,
        NoPermission = 3014,
        VersionNotAvailable = 3015,
        DownloadAvailable = 3016,
        DataError = 3017,
        VersionStatusNotAllowed = 3018,
        LocalLoginSuccess = 3019,
        VersionInvalid = 3020,
        VersionLocked = 3021, 
        ConcurrencyCheckFailed = 3022, 
        IpCheckFailed = 3023, 
        AccessConditionFailed = 3024,

        // SQL: 3100 - 3199
        // This range is IdP SQL specific
        OperationNotAllowed = 3100,

        // IN-APP PURCHASE / SUBSCRIPTIONS: 3200 - 3299
        INVALID_PURCHASE = 3200,
        EXISTS_PENDING = 3201,
        EXISTS_SUBSCRIBED = 3202,
        AlreadyAssociated = 3203,
        DuplicateAssociation = 3204,
        INVALID_RECEIPT = 3205,

        // SQL: 3300 - 3399
        AuthOUPConcurrencyExceeded = 3300,

        // CLIENT: 4000 - 4099
        BCAST = 4000,
        COMM_ERROR = 4001,
        ERROR = 4002,
        HTTP_ERROR = 4003,
        UNKOWN = 4004,
        Failed = 4005,
        LoginNoLocalData = 4006,
        UncaughtFail = 4007,
        UserPasswordStrengthOverRequested = 4008,

        Success = SUCCESS,
        OK = SUCCESS,
        FailNoInet = NO_CONNECTION,
        UserAlreadyExist = AccountAlreadyExists,
        UserPasswordStrengthFail = PASSWORD_NOT_STRONG,
    }

    /// <summary>
    /// Answers IRequestUpdate, repeating its ProtocolId, SessionRef and both version refs, and
    /// returns the instruction sets as raw byte arrays. It declares Status itself rather than
    /// extending IResponsePattern.
    /// </summary>
    public interface IRequestUpdateResponse
    {
        StatusCode Status { get; set; }
        int ProtocolId { get; set; }
        Guid SessionRef { get; set; }
        Guid StartingVersionRef { get; set; }
        Guid ResultingVersionRef { get; set; }

        IEnumerable<byte[]> InstructionSets { get; set; }
    }


    public interface IResponsePattern : IRequestPattern
    {
        StatusCode Status { get; set; }
    }
}
