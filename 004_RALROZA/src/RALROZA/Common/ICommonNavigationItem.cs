/*
 * Navigation entry with a read-only Id, a NavigationType and a HeadId.
 */
namespace RALROZA.Common
{
    public interface ICommonNavigationItem
    {
        int Id { get; }

        NavigationType Type { get; set; }

        int HeadId { get; set; }
    }
}
