/*
 * Places TermId at Position under HeadId in a title; unlike the document form, it is not
 * disposable.
 */
namespace RALROZA.Common
{
    public interface ICommonTermToTitle
    {
        int HeadId { get; set; }
        int TermId { get; set; }
        int Position { get; set; }
    }
}
