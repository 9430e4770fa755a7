/*
 * Short-backed codes for how a login happened; zero means undefined.
 */
namespace RALROZA.Common
{
    public enum AuthMethodType : short
    {
        AuthUndefined = 0,
        AuthSyncServerRemembered = 1,
        AuthRegularLogin = 2
    }
}
