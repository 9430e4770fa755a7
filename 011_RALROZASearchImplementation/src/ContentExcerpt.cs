/*
 * Pairs one piece of excerpt text with a flag that marks whether that piece is highlighted.
 */
using RALROZA.Model.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using Common.Utility;
using Interfaces.Views;
using RALROZA.Common;
using static System.Collections.Specialized.BitVector32;

namespace RALROZA.Search.Implementation
{
    public class ContentExcerpt : IContentExcerpt
    {
        public string Content { get; set; }

        public bool IsHighlight { get; set; }
    }
}
