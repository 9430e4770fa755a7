/*
 * Declares platform printing of content segments, a raw HTML selection or a prepared HTML payload.
 * The first two calls also take head content.
 */
using System.Collections.Generic;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Views.Interfaces
{
    public interface INativePrintHandler
    {
        void PrintSegments(IEnumerable<IContentSegment> segments, string headContent);
        void PrintSelection(string rawHtml, string headContent);
        void PrintFormattedPayload(string htmlPayload);
    }
}
