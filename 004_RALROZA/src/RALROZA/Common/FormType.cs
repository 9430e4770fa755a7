/*
 * Kinds of user form; zero is Tip, so an unset value reads as Tip.
 */
namespace RALROZA.Common
{
    public enum FormType
    {
        Tip = 0,
        Bulletin = 1,
        Feedback = 2
    }
}
