using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Protocol.IPC
{
    /// <summary>
    /// Current Protocol version (read and write), support previous verion (read only)
    /// Bits 1 for Maintenance of protocol 
    ///
    /// Version: 010.000.000 as an example
    /// 0x02 EX1 Added property
    /// !!!! Protocol Legacy Version 1 used Bits 4 >> for major version. !!!!
    /// So Protocol Legacy Version 2 has major version of 536870912, <<35 initial legacy value
    /// </summary>
    public static class ProtocolVersion
    {
        /// <summary>
        /// Single current protocol value shared by client and server. Change it on both sides
        /// together.
        /// </summary>
        public const Int64 VERSION = 546407619102L; // EX13 - Catergory Title for user Uploaded Caching
    }

 }
