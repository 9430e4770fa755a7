/*
 * Reports a failed receipt as a protobuf message: the transaction and product ids as strings, plus
 * a status code.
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
public class ReceiptError : IReceiptError
{
    [ProtoMember(1)] public String TransactionId { get; set; }
    [ProtoMember(2)] public String ProductId { get; set; }
    [ProtoMember(3)] public StatusCode Status { get; set; }
}
