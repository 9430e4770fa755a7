/*
 * Range that carries a document id.
 */
namespace RALROZA.Common;

public interface ILinkRange : IRange {
    int DocId { get; set; }

}
