/*
 * Document model whose content is a sequence of ints, plus separate sequences of field ranges and
 * of term-to-document entries.
 */
using System.Collections.Generic;

namespace RALROZA.Common
{
    public interface ICommonMetaDocument : IBasicModel
    {
        IEnumerable<int> Content { get; set; }
        IEnumerable<ICommonFieldRangeToDoc> Fields { get; set; }
        IEnumerable<ICommonTermToDoc> TermToDocs { get; set; }
    }
}
