/*
 * States of a global note; an unset value defaults to Published, the zero member.
 */
namespace RALROZA.Common
{
    public enum GlobalNoteState
    {
        Published = 0,
        InReview = 1,
        Rejected = 2
    }
}
