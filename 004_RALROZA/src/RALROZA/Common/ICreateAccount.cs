/*
 * Holds everything a client supplies to create an account: protocol id, credentials, display name,
 * contact details, social addresses, profile fields and a picture as raw bytes.
 */
namespace RALROZA.Common {
    public interface ICreateAccount {
        int ProtocolId { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string DisplayName { get; set; }
        string Email { get; set; }
        string Phone { get; set; }
        short UserStatus { get; set; }
        string SocialAddr { get; set; }
        string SocialAddr2 { get; set; }
        /// <summary>
        /// The two security questions are short codes, while their matching answers are free text.
        /// </summary>
        short SecQuestion1 { get; set; }
        short SecQuestion2 { get; set; }
        string SecAnswer1 { get; set; }
        string SecAnswer2 { get; set; }
        byte[] Picture { get; set; }
        short LanguageType { get; set; }
        string Occupation { get; set; }
        int Industry { get; set; }
    }

}
