/*
 * Keeps one shared instance whose ChangeLocale writes a single CultureInfo into the Culture
 * property of each generated Localization resource class listed below. Strings looked up after the
 * call come from that culture.
 */
using System.Globalization;

namespace RALROZA.Utility
{
    /// <summary>
    /// Switches the language of the UI strings.
    /// </summary>
    public class ResourceManager
    {
        /// <summary>
        /// Created once, when the class is first used. The class has no state of its own, so every
        /// caller shares this object only as a place to call ChangeLocale from.
        /// </summary>
        public static ResourceManager Instance { get; } = new ResourceManager();

        /// <summary>
        /// Sets the culture that every Localization class reads its strings in.
        /// </summary>
        public void ChangeLocale(CultureInfo culture)
        {
            // Each resource class carries its own Culture. Any Localization class missing from
            // this list keeps its previous culture, and its screen would show a different language
            // from the rest.
            Localization.AnnotationTypeView.Culture = culture;
            Localization.AnnotationView.Culture = culture;
            Localization.Application.Culture = culture;
            Localization.CommunityView.Culture = culture;
            Localization.ContentView.Culture = culture;
            Localization.FavouriteView.Culture = culture;
            Localization.Help.Culture = culture;
            Localization.HistoryView.Culture = culture;
            Localization.LibraryView.Culture = culture;
            Localization.LoginView.Culture = culture;
            Localization.MediaView.Culture = culture;
            Localization.Migration.Culture = culture;
            Localization.NavigationView.Culture = culture;
            Localization.OptionView.Culture = culture;
            Localization.PrintView.Culture = culture;
            Localization.SearchTemplate.Culture = culture;
            Localization.SearchView.Culture = culture;
            Localization.Store.Culture = culture;
            Localization.TableofContentsView.Culture = culture;
            Localization.TipView.Culture = culture;
            Localization.UserBookUploads.Culture = culture;
        }
    }
}
