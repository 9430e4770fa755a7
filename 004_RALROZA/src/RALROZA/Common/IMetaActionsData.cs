/*
 * Row recording a modification: its id, ActionId and TableRef type, a ModificationType, the
 * SerializedUC bytes with their UCGuid, and a UTC update time.
 */
using System;
using System.Text;

namespace RALROZA.Common;

public interface IMetaActionsData : IData {
    int Id { get; set; }
    int ActionId { get; set; }
    TableRef ActionType { get; set; }
    ModificationType Modification { get; set; }
    byte[] SerializedUC { get; set; }
    Guid UCGuid { get; set; }
    DateTime lastUpdateUTC { get; set; }
    void AppendToStringBuilder(StringBuilder sb);
}
