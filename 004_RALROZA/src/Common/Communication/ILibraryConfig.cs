/*
 * Per-publisher library settings: word-count limits, branding and version strings, payment keys
 * and store URLs, login and sign-on switches, inline images and section toggles. It holds both a
 * numeric PublisherId and a PublisherRef Guid.
 */
namespace Common.Communication
{
    public interface ILibraryConfig
    {
        long TableId { get; set; }

        long PublisherId { get; set; }

        int PrintMaxWordCount { get; set; }

        int CopyMaxWordCountDaily { get; set; }

        string BrandKey {  get; set; }

        string Version {  get; set; }

        string ProductIdPrefix { get; set; }

        /// <summary>
        /// Each public key and store URL has a Test twin, so the live and test values are held side
        /// by side.
        /// </summary>
        string StripePublicKey { get; set; }

        string StripePublicKeyTest { get; set; }

        string StripeStoreUrl { get; set; }

        string StripeStoreUrlTest { get; set; }

        bool HideRegistrationLink { get; set; }

        bool IsIapenabled {  get; set; }

        bool IsAnonymousEnabled { get; set; }

        bool IsLoginEmailBased { get; set; }

        bool IsServerUrlOverrideable { get; set; }

        bool AnonymousRequiresToken { get; set; }

        bool IsRememberMeAllowed { get; set; }

        int AuthorizationId { get; set; }

        int AuthorizationMethod { get; set; }

        string Urlprefix { get; set; }

        DateTime LastModified { get; set; }

        /// <summary>
        /// Images travel inline as byte arrays, so every config instance carries its logo, splash
        /// and icon payloads.
        /// </summary>
        byte[] LoginLogo { get; set; }

        byte[] DefaultBookSplash { get; set; }

        byte[] LibraryIcon { get; set; }

        string Theme { get; set; }

        string BuiltInLinkingOverride { get; set; }

        string BuiltInServerOverride { get; set; }

        string MicrosoftTenantOverride { get; set; }

        bool IsMicrosoftSsoEnabled { get; set; }

        bool AvailableTitlesSectionDisabled { get; set; }

        bool AvailableTitlesSectionDefaultsCollapsed { get; set; }

        bool UserTitlesEnabled { get; set; }

        int Position { get; set; }

        Guid PublisherRef { get; set; }

        /// <summary>
        /// Besides the settable PublisherRef property, implementers also provide this method, which
        /// returns a Guid.
        /// </summary>
        Guid GetPublisherRef();
    }
}
