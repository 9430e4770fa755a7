
/*
 * Extends the common history item with text fields, raw data, Outspots and Selector strings, and
 * an object id.
 */
namespace RALROZA.Common;

public interface IGenericHistoryItem : ICommonHistoryItem {
    string SupplementaryText { get; set; }
    string SecondaryText { get; set; }
    string RawData { get; set; }
    string Outspots { get; set; }
    string Selector { get; set; }
    int ObjectId { get; set; }

}
