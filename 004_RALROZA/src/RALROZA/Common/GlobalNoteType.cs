/*
 * Origins of a global note; zero, and so the default, is PublisherContact.
 */
namespace RALROZA.Common
{
    public enum GlobalNoteType
    {
        PublisherContact = 0,
        UserGenerated = 1
    }
}
