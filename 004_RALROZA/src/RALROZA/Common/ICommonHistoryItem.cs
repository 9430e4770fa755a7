/*
 * History entry holding its own Id, the ObjectId it points at, a HistoryType and a creation date.
 */
using System;

namespace RALROZA.Common
{
    public interface ICommonHistoryItem : IModel
    {
        int Id { get; set; }
        int ObjectId { get; set; }
        HistoryType Type { get; set; }
        DateTime CreationDate { get; set; }
    }
}
