namespace RALROZA.Controllers.DTO.Library
{
    /// <summary>
    /// What the store tells the page over a purchase socket.
    /// </summary>
    public class StoreMessagePayload
    {
        public string FailureMessage { get; set; }

        public StoreMessageType StoreMessageType { get; set; }
    }
}
