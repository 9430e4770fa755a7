/*
 * Store message kinds; Success is the only one defined.
 */
namespace RALROZA.Controllers.DTO.Library
{
    public enum StoreMessageType
    {
        Success,
    }
}
