/*
 * Enumerates numbered download steps, including a combined All step.
 */
namespace RALROZA.Interfaces
{
    public enum DlActions
    {
        Store = 1,
        ReqestReceive = 2,
        Decypher = 3,
        All = 4,
    }
}
