/*
 * Numbers settings targets from 0; Test is an alias of Testing (3).
 */
namespace RALROZA.Common
{
     public enum SettingsTarget : int
    {
        Release = 0,
        Debug = 1,
        Staging = 2,
        Testing = 3,
        LocalStack = 4,
        Kiosk = 5,
        Player = 6,
        Test = Testing,
    }



}
