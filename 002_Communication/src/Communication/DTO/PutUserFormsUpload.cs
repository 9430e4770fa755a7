/*
 * Carries a terminal's upload of completed user form submissions, together with three lookups
 * keyed by submission Guid that give each submission its titles, its version reference and its
 * form definition reference. The submissions travel as a concrete model list under tag 3. Callers
 * use the interface-typed UserFormSubmissions property, which converts between the two on every
 * get and set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO;

[ProtoContract]
public class PutUserFormsUpload : IPutUserFormsUpload, ITerminalRequest
{
    public PutUserFormsUpload () { }

    public PutUserFormsUpload (IPutUserFormsUpload loginRequestLoginRequest)
    {
    }

    /// <summary>
    /// The three dictionaries are stored by reference, so later changes the caller makes to them
    /// show up in this message.
    /// </summary>
    public PutUserFormsUpload (
        int protocol, 
        Guid sessionRef, 
        Dictionary<Guid, IEnumerable<Guid>> submissionToTitles,
        Dictionary<Guid,Guid>               submissionToVersionRef,
        Dictionary<Guid,Guid>               userFormDefinitionRef,  // New dictionary to store UserFormDefinitionRef per submission
        IEnumerable<RALROZA.Common.IUserFormSubmission> userFormSubmissions)
    {
        ProtocolId                       = protocol;
        SessionRef                       = sessionRef;
        SubmissionToUserFormDefinitionRef= userFormDefinitionRef;
        UserFormSubmissions              = userFormSubmissions;
        SubmissionToTitles               = submissionToTitles;
        SubmissionToVersionRef           = submissionToVersionRef;
    }
    [ProtoMember(1)] public int   ProtocolId { get; set; }
    [ProtoMember(2)] public Guid  SessionRef { get; set; }
    [ProtoMember(3)] public IEnumerable<RALROZA.Model.UserFormSubmission> _UserFormSubmissions { get; set; }
    public IEnumerable<RALROZA.Common.IUserFormSubmission> UserFormSubmissions
    {
        // Returns null only when _UserFormSubmissions itself is null. After a null assignment it
        // returns an empty sequence, because the setter replaces null with an empty list.
        get => _UserFormSubmissions != null ? _UserFormSubmissions.OfType<RALROZA.Common.IUserFormSubmission>() : null;
        // Items that are not RALROZA.Model.UserFormSubmission are silently dropped, since only
        // that type can be serialized here.
        set => _UserFormSubmissions = value == null ? new List<RALROZA.Model.UserFormSubmission>() : new List<RALROZA.Model.UserFormSubmission>(value.OfType<RALROZA.Model.UserFormSubmission>());
    }
    /// <summary>
    /// Tag numbers fix the wire layout, so renumbering or reusing a tag breaks decoding between
    /// sender and receiver builds that disagree.
    /// </summary>
    [ProtoMember(4)] public Dictionary<Guid, IEnumerable<Guid>> SubmissionToTitles { get; set; } //key = submission Guid   value = enumerate list of titles
    [ProtoMember(5)] public Dictionary<Guid, Guid> SubmissionToVersionRef { get; set; }
    [ProtoMember(6)] public Dictionary<Guid, Guid> SubmissionToUserFormDefinitionRef { get; set; }

}
