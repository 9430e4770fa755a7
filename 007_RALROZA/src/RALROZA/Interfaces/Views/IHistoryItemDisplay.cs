using System;
using RALROZA.Common;

namespace RALROZA.Interfaces.Views
{
    public interface IHistoryItemDisplay
    {
        int Index { get; set; }
        int Id { get; set; }
        /// <summary>
        /// ObjectId is a bookmark or note id depending on Type.
        /// </summary>
        int ObjectId { get; set; }  // The object the history item is acting upon (bookmarkId or noteId)
        string SupplementaryText { get; set; }  
        string SecondaryText { get; set; }
        DateTime CreationDate { get; set; }

        HistoryType Type { get; set; }

        string RawData { get; set; }

        /// <summary>
        /// Outspots and Selector locate the item in the rendered content.
        /// </summary>
        string Outspots { get; set; }
        string Selector { get; set; }
    }
}
