/*
 * Paid subscription definition with table id and Guid keys, counts of titles, professor queries
 * and citations, a friendly name and a UserRef.
 */
using System;
using Common.Utility;

namespace RALROZA.Common;

public interface IPaidSubscriptionDefinition {
    long TableId { get; set; }
    Guid TableGuid { get; set; }

    int CountOfTitles { get; set; }
    int CountOfProfessorQueries { get; set; }
    int NumberOfCitations { get; set; }

    string FriendlyName { get; set; }

    Guid UserRef { get; set; }

}
