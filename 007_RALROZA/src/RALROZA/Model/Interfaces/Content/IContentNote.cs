/*
 * Same shape as the global note reference, but with an int id: an id plus a hit flag.
 */
namespace RALROZA.Model.Interfaces.Content
{
    public interface IContentNote
    {
        int Id { get; set; }
        bool IsHit { get; set; }
    }
}
