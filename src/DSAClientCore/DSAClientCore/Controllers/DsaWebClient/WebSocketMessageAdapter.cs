using DSAClientCore.Interfaces;
using DSAClientCore.Models;

namespace DSAClientCore.Controllers.DsaWebClient
{
    /// <summary>
    /// Builds the messages the WebSocket controller sends: a result, or the failure of the same
    /// message type.
    /// </summary>
    public class WebSocketMessageAdapter : IWebSocketMessageAdapter
    {
        /// <summary>
        /// A message of <paramref name="messageName"/> carrying <paramref name="data"/>.
        /// </summary>
        public WebSocketMessage GetMessage(WebSocketMessageType messageName, object data)
        {
            return new WebSocketMessage
            {
                MessageType = messageName,
                Data = data
            };
        }

        /// <summary>
        /// A message of <paramref name="messageName"/> reporting a failure and no data.
        /// </summary>
        public WebSocketMessage GetErrorMessage(WebSocketMessageType messageName, WebSocketErrorCode errorCode, string errorMessage)
        {
            return new WebSocketMessage
            {
                MessageType = messageName,
                ErrorCode = errorCode,
                ErrorMessage = errorMessage
            };
        }
    }
}
