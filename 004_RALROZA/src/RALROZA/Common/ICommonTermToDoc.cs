/*
 * Places TermId at Position under HeadId in a document; unlike the title form, it is disposable.
 */
using System;

namespace RALROZA.Common
{ 
    public interface ICommonTermToDoc : IDisposable
    {
        int HeadId { get; set; }
        int TermId { get; set; }
        int Position { get; set; }
    }
}
