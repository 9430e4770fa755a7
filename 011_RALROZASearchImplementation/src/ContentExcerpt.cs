using RALROZA.Model.Interfaces;
using RALROZA.Model.Interfaces.UI;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using UICommand = Common.Utility.UiCommand;
using Common.Utility;
using Interfaces.Views;
using Model.Interfaces.UI;
using RALROZA.Common;
using static Common.Utility.HandleToUiCommands;
using static System.Collections.Specialized.BitVector32;

namespace RALROZA.Search.Implementation
{
    /// <summary>
    /// A piece of excerpt text. IsHighlight marks pieces shown as a hit.
    /// </summary>
    public class ContentExcerpt : IContentExcerpt
    {
        public string Content { get; set; }

        public bool IsHighlight { get; set; }
    }
}
