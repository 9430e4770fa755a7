/*
 * Exposes branding values for one language: title, author, product URL and an optional shortcut
 * string, all read-only, plus a settable optional creator name.
 */
using RALROZA.Common;




namespace Interfaces.Model.Configuration;

public interface IAppBrandingConfigInternationalization
{
    Languages Language { get; }                 //AND
    string AppTitle { get; }                    //AND ANH
    string Author { get; }                      //AND
    string ProductUrl { get; }                  //AND ANH

    string? ShortcutString { get; }             //ANH

    string? CreatorName { get; set; }           //ANH


}
