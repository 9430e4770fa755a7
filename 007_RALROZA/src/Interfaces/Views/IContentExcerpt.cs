/*
 * Holds one piece of excerpt text and whether it is highlighted.
 */
namespace Interfaces.Views
{
    public interface IContentExcerpt
    {
        string Content { get; set; }
        bool IsHighlight { get; set; }
    }
}
