/*
 * None is 0 and so the default; Errored is 3.
 */
namespace Common.Utility
{
    public enum ProfessorProcessingState
    {
        None,

        Processing,

        Processed,

        Errored,
    }
}
