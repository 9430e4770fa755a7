/*
 * A form definition as a protobuf message. It holds row keys, the owning publisher, a form type, a
 * creation date, an active flag, and the data schema and two UI schemas as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using Common.Announcement;
using Common.StoreFront;
using Common.Utility;

namespace RALROZA.Model;

[ProtoContract]
public class UserFormDefinition : IUserFormDefinition
{
    [ProtoMember(1)] public Int64 TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public Int64 PublisherId { get; set; }
    [ProtoMember(4)] public short FormType { get; set; }
    [ProtoMember(5)] public DateTime? CreationDate { get; set; }
    [ProtoMember(6)] public bool IsActive { get; set; }
    [ProtoMember(7)] public string DataSchema { get; set; }
    [ProtoMember(8)] public string ReaderUiSchema { get; set; }
    [ProtoMember(9)] public string DashboardUiSchema { get; set; }

    /// <summary>
    /// The stored short is cast to the enum without any check, so a value with no named member
    /// comes back as that raw number.
    /// </summary>
    public FormType GetFormType() => (FormType)FormType;
}
