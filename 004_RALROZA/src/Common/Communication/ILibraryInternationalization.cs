/*
 * Localized text set for one language of a library config. LibraryConfigId links it back to the
 * config, Language is an int code, and the remaining members are names, messages and URLs.
 */
namespace Common.Communication
{
    public interface ILibraryInternationalization
    {
        long TableId { get; set; }
        
        long LibraryConfigId { get; set; }

        int Language {  get; set; }

        string Name { get; set; }

        string ResetPasswordUrl {  get; set; }

        string RegistrationUrl {  get; set; }

        string AccountNotActiveMessage {  get; set; }

        string LoginCustomPlaceholder {  get; set; }

        string LibraryNoTitlesMessage {  get; set; }

        string LicenseAgreementLink {  get; set; }

        string PrivacyPolicyLink { get; set; }

        string LoginFlavourText { get; set; }
    }
}
