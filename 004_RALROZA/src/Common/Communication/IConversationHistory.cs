/*
 * One stored query tied to a title, with its id, GUID and creation time.
 */
using System;

namespace Common.Communication
{
    public interface IConversationHistory
    {
        long TableId { get; set; }
        Guid TableGuid { get; set; }
        long TitleId { get; set; }
        string Query { get; set; }
        DateTime DateCreated { get; set; }
    }
}
