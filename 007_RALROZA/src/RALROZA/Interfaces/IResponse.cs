/*
 * Common response shape: an error, URL, sequence, settable status and a long timestamp.
 */
using RALROZA.Utility.Enums;

namespace RALROZA.Interfaces
{
    public interface IResponse
    {
        IError Error { get; set; }
        string Url { get; }
        string Sequence { get; }
        Status Status { get; set; }
        long Timestamp { get; set; }
    }
}
