using System;
using System.Text.Json.Serialization;

namespace RALROZA.Common
{
    /// <summary>
    /// Fixed slot numbers in the session variable store. Client and server must use the same slot
    /// for each value, so existing numbers must not change.
    /// </summary>
    public static class SessionVariables
    {
        // The current state of protection, 4 tokens available
        public const int NDX_ACCESSSHIELD1 = 39;

        // if access shield 1 is empty and attempting to access a protected 
        // service (like web srv), Library uses this stored value to do additional
        // authentication against the user
        public const int NDX_ACCESSSHIELDEXTRA = 42;
        
        // Stores all files and references that need attention.
        public const int NDX_UPDATES = 43; // StringDictionary 

        // This replaces AccessShild1, 
        //      value is the 1 of the three cookies, not the entire access shield.
        public const int NDX_SHIELD1_FIXED = 44; // STring

        // This replaced AccessShield4.
        public const int NDX_SHIELD4_FIXED = 45; // String 

        // Variable to store client's time Offset (against server's system time)
        public const int NDX_OFFSET = 46; // Int64 

        // Absolute URL
        public const int NDX_HOME_URL =  47; // String


        // Live Session Handler
        public const int NDX_LIVESESSION =  48; // boolean


        // Boolean for allow automatic updates
        public const int NDX_UPDATE_TYPE =  49; // int

        // String to store the user store guid
        public const int NDX_USER_STORE_GUID =  50; // Guid

        //
        // MOBILE SPECIFIC ----------------
        //
        public const int NDX_CACHEREFERENCE =   51; // STRING

        /// <summary>
        /// Slots from here on are the mobile-specific ones, as grouped above.
        /// </summary>
        public const int NDX_DATABASEPATH = 52;

        public const int NDX_LAST_SYNC_ID = 53;

        public const int NDX_LSYNCSTATUS = 54;

        public const int NDX_ONCESENDLOGDATAFLAG = 55;

        public const int NDX_LICENSEREFERENCE = 56;

        public const int NDX_USER_UID = 57;

        public const int NDX_ISSUPERUSER = 58;

    }

    /// <summary>
    /// Slot indexes for local variables, numbered from 0. They are static readonly, not const, so
    /// they cannot be used in switch labels or attributes.
    /// </summary>
    public static class LocalVariables
    {
        public static readonly int LVAR_AUTO_PIN = 0;
        public static readonly int LVAR_CLIENT_IP = 1;
        public static readonly int LVAR_LOCAL_LIB_PATH = 2; // Absolute PATH to local library
        public static readonly int LVAR_LOCAL_VER_PATH = 3; // Absolute PATH to local version
        public static readonly int LVAR_AUTO_SHIELDS = 4; // FALSE=USERNAME&PASSWORD check
        public static readonly int LVAR_IGNORE_WARNING = 5;
        public static readonly int LVAR_ACTIVE_BRANDING = 6;
        public static readonly int LVAR_LAST_NOTIFICATION = 7;
        public static readonly int LVAR_WEB_MODE = 8;
        public static readonly int LVAR_SERIAL_MODE = 9;
        public static readonly int LVAR_BOOK_IDENTIFIER = 10;

        public static readonly int LVAR_SAMLNAMEID = 11;      // Creator pulls this variable 
        public static readonly int LVAR_SAMLNAMEIDFORMAT = 12;      // Creator pulls this variable
        public static readonly int LVAR_AUTHTYPE = 13;      // Creator pulls this variable
        public static readonly int LVAR_PROTOCOL = 14;      // Creator Protocol
        public static readonly int LVAR_SERVER = 15;      // Creator Server
        public static readonly int LVAR_UHOST = 16;      // Creator Server
        public static readonly int LVAR_UHOSTS = 17;      // Creator Server
        public static readonly int LVAR_CREATOR_VERSION_DATE = 18;      // Persistent
        public static readonly int LVAR_SERIALIZED_PROTOCOL = 19;      // Serialized MVC Controller calls

    }

}
