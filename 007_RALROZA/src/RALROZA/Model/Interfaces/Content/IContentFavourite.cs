/*
 * Holds a favourite id together with the document height and vertical offset stored with it.
 */
namespace RALROZA.Model.Interfaces.Content
{
    public interface IContentFavourite
    {
        int Id { get; set; }
        int YDocHeight { get; set; }
        int YOffset { get; set; }
    }
}
