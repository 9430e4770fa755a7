/*
 * Declares a settable int Id that pairs a form definition Guid with a form submission Guid.
 */
using System;

namespace RALROZA.Model.Interfaces.Community
{
    public interface ISubmissionDefinitionPair
    {
        int Id { get; set; }
        Guid UserFormsDefinitionRef { get; set; }
        Guid UserFormSubmissionRef { get; set; }
    }
}
