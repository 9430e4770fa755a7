/*
 * Holds a note reference with a long id and a flag marking whether it is a hit.
 */
namespace RALROZA.Model.Interfaces.Content
{
    public interface IContentGlobalNote
    {
        long Id { get; set; }
        bool IsHit { get; set; }
    }
}
