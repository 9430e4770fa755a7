/*
 * Adds a settable KeepAlive flag to the common response shape.
 */
namespace RALROZA.Interfaces
{
    public interface ISocketResponse : IResponse
    {
        bool KeepAlive { get; set; }
    }
}
