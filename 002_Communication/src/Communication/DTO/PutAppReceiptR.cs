/*
 * A protobuf reply to a receipt upload: status, protocol and session, plus a list of receipt
 * errors under tag 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;

namespace Communication.DTO;

[ProtoContract]
public class PutAppReceiptR : IPutAppReceiptResponse
{
    public PutAppReceiptR() { }

    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public Guid SessionRef { get; set; }
    /// <summary>
    /// The setter keeps only ReceiptError items and turns null into a null list. The getter returns
    /// that same list.
    /// </summary>
    public IEnumerable<IReceiptError> ReceiptErrors
    {
        get => _ReceiptErrors;
        set => _ReceiptErrors = value?.OfType<ReceiptError>().ToList();
    }
    [ProtoMember(4)] public List<ReceiptError> _ReceiptErrors { get; set; } = new List<ReceiptError>();
}
