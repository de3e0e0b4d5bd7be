namespace DSAClientCore.Models
{
    /// <summary>
    /// A message the service pushes to the pages over the WebSocket, sent as JSON. A result and
    /// its failure share <see cref="MessageType"/>; a failure carries an error code and text and
    /// no data.
    /// </summary>
    public class WebSocketMessage
    {
        /// <summary>
        /// What the message reports.
        /// </summary>
        public WebSocketMessageType MessageType { get; set; }

        /// <summary>
        /// The result; null in an error message.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// The failure; null in a result message.
        /// </summary>
        public WebSocketErrorCode? ErrorCode { get; set; }

        /// <summary>
        /// Text of the failure; null in a result message.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
