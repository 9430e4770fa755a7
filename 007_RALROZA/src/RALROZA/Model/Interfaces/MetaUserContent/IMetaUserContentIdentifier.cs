/*
 * Pairs an int id with a user-content guid.
 */
using System;
namespace RALROZA.Model.Interfaces.MetaUserContent
{
    public interface IMetaUserContentIdentifier
    {
        int Id { get; set; }
        Guid UCGuid { get; set; }
    }
}
