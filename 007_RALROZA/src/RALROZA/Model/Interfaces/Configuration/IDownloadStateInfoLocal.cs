/*
 * Declares a settable download-state record for one int VersionId. It holds server instruction
 * bytes, and as longs a row counter, a row total, the last covered range and the content length.
 * It also holds a pause flag, a LastTableId as TableRef, a FromVersion string and a DownloadType.
 */
using RALROZA.Common;
using RALROZA.Utility.Enums;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IDownloadStateInfoLocal
    {
        int VersionId { get; set; }
        byte[] ServerByteInstructions { get; set; }
        long RowCTR { get; set; }
        long RowTotal { get; set; }
        long LastCoveredRange { get; set; }
        bool IsPaused { get; set; }
        TableRef LastTableId { get; set; }
        string FromVersion { get; set; }
        DownloadType DownloadType { get; set; }
        long ContentLength { get; set; }
    }
}
