/*
 * Read receipt request naming one user form submission and a title, both by Guid reference.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPutUserReadReceiptUpload : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid UserFormSubmissionRef { get; set; }

        Guid TitleRef { get; set; }
    }
}
