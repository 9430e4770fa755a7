using RALROZA.Utility.Enums;

namespace RALROZA.Interfaces
{
    public interface ISocket
    {
        string SocketId { get; }
        string Name { get; }
        /// <summary>
        /// Status defaults to new_result.
        /// </summary>
        void Send(object response, Status status = Status.new_result);
        /// <summary>
        /// Checks if there is a response waiting to be delivered on this socket
        /// </summary>
        /// <returns>null if there is no response or the actual, unsent, response if there as one</returns>
        ISocketResponse Pending();
        /// <summary>
        /// ClearPending drops an unsent response, so it is never delivered.
        /// </summary>
        void ClearPending();
        ISocketConnector Connector { get; }

        void SendError(string message, Status status);

        void Disconnect();
    }

    public interface ISocketConnector
    {
        /// <summary>
        /// Send returns false when the response could not be delivered.
        /// </summary>
        bool Send(ISocketResponse response);
    }
}
