/*
 * An about-page entry with a title and an HTML body, keyed to a library internationalization row.
 */
namespace Common.Communication
{
    public interface IAboutInfo
    {
        long TableId { get; set; }
        long LibraryInternationalizationTableId { get; set; }
        string Title { get; set; }
        string Html { get; set; }
    }
}
