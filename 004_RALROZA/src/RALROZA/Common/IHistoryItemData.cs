/*
 * History row linking an object id to a numeric history item type and creation time.
 */
using System;

namespace RALROZA.Common;

public interface IHistoryItemData {
    int Id { get; set; }
    int ObjectId { get; set; }
    int HistoryItemType { get; set; }
    DateTime CreationDate { get; set; }

}
