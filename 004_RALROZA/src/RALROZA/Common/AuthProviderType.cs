/*
 * Short-backed codes for the login provider passed to provider and single sign-on logins; zero
 * means undefined.
 */
namespace RALROZA.Common
{
    public enum AuthProviderType : short
    {
        AuthUndefined = 0,
        AuthSyncServer = 1,
        AuthBRISARIA_iMIS = 2,
        AuthALMELIO = 3,
        AuthALMELIOToken = 4,
        AuthOUP = 5,
        AuthBelmebex = 6,
        AuthCydeza = 7
    }
}
