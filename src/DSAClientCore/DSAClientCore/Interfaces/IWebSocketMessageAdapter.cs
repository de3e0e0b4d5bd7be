/*
 * Contract that builds a WebSocket message from a type and data object.
 */
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
    public interface IWebSocketMessageAdapter
    {
        WebSocketMessage GetMessage(WebSocketMessageType messageName, object data);
    }
}
