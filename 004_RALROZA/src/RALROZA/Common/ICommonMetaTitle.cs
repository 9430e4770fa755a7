/*
 * Title model with int array content and a sequence of term-to-title entries.
 */
using System.Collections.Generic;

namespace RALROZA.Common
{
    public interface ICommonMetaTitle : IBasicModel
    {
        int[] Content { get; set; }
        IEnumerable<ICommonTermToTitle> TermToTitles { get; set; }
    }
}
