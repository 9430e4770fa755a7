-- Branding repository: the app's branding per device type and the library configurations it ships with.
-- BrandingRepository.db (the Android asset that MainActivity copies) is built from this script.
-- SiteUrl is the server the app talks to.

CREATE TABLE AppBranding (
    DeviceType TEXT PRIMARY KEY NOT NULL,
    BrandKey TEXT,
    StorageFolder TEXT,
    ConfigurationName TEXT,
    SiteUrl TEXT,
    LinkingSiteUrl TEXT,
    VersionningSiteUrl TEXT,
    VuforiaPattern TEXT,
    ExternalLinkPattern TEXT,
    DeviceDescription TEXT,
    CanAddLibraries INTEGER NOT NULL DEFAULT 0,
    AppCanOverrideUrls INTEGER NOT NULL DEFAULT 0,
    AvailableTitlesSectionDisabled INTEGER NOT NULL DEFAULT 0,
    AvailableTitlesSectionDefaultsCollapsed INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE AppBrandingInternationalization (
    DeviceType TEXT NOT NULL,
    Language INTEGER NOT NULL,
    AppTitle TEXT,
    Author TEXT,
    ProductUrl TEXT,
    ShortcutString TEXT,
    CreatorName TEXT
);

CREATE TABLE LibraryConfigComm (
    TableId INTEGER PRIMARY KEY NOT NULL,
    PublisherId INTEGER NOT NULL DEFAULT 0,
    PrintMaxWordCount INTEGER NOT NULL DEFAULT 0,
    CopyMaxWordCountDaily INTEGER NOT NULL DEFAULT 0,
    BrandKey TEXT,
    Version TEXT,
    ProductIdPrefix TEXT,
    StripePublicKey TEXT,
    StripePublicKeyTest TEXT,
    StripeStoreUrl TEXT,
    StripeStoreUrlTest TEXT,
    HideRegistrationLink INTEGER NOT NULL DEFAULT 0,
    IsIapenabled INTEGER NOT NULL DEFAULT 0,
    IsAnonymousEnabled INTEGER NOT NULL DEFAULT 0,
    IsLoginEmailBased INTEGER NOT NULL DEFAULT 0,
    IsServerUrlOverrideable INTEGER NOT NULL DEFAULT 0,
    AnonymousRequiresToken INTEGER NOT NULL DEFAULT 0,
    IsRememberMeAllowed INTEGER NOT NULL DEFAULT 0,
    AuthorizationId INTEGER NOT NULL DEFAULT 0,
    AuthorizationMethod INTEGER NOT NULL DEFAULT 0,
    Urlprefix TEXT,
    LastModified INTEGER NOT NULL DEFAULT 0,
    LoginLogo BLOB,
    DefaultBookSplash BLOB,
    LibraryIcon BLOB,
    Theme TEXT,
    BuiltInLinkingOverride TEXT,
    BuiltInServerOverride TEXT,
    MicrosoftTenantOverride TEXT,
    IsMicrosoftSsoEnabled INTEGER NOT NULL DEFAULT 0,
    AvailableTitlesSectionDisabled INTEGER NOT NULL DEFAULT 0,
    AvailableTitlesSectionDefaultsCollapsed INTEGER NOT NULL DEFAULT 0,
    PublisherRef TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    Position INTEGER NOT NULL DEFAULT 0,
    UserTitlesEnabled INTEGER NOT NULL DEFAULT 0
);

INSERT INTO AppBranding (DeviceType, BrandKey, StorageFolder, ConfigurationName, SiteUrl, LinkingSiteUrl, VersionningSiteUrl, DeviceDescription)
VALUES ('obrefen', 'obrefen', 'obrefen', 'Configuration.db', 'http://127.0.0.1:5000/', 'http://127.0.0.1:5000/', 'http://127.0.0.1:5000/', 'Android');

INSERT INTO LibraryConfigComm (TableId, PublisherId, BrandKey, Version, ProductIdPrefix, IsRememberMeAllowed, AuthorizationId, AuthorizationMethod)
VALUES (1, 1, 'obrefen', '1', 'obrefen', 1, 1, 2);
