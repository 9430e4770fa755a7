/*
 * Sends a raw response object and exposes the underlying view element.
 */
namespace RALROZA.Interfaces
{
    public interface IWebAbstractionLayer
    {
        void SendResponse(object rawResponse);
        object GetViewElement();
    }
}
