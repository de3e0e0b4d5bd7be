/*
 * Turns results into WebSocket messages and sends them, for three message types: test, folder
 * dialog and ICIP dialog. Each type has two overloads: one wraps a plain string value, the other
 * wraps an error code and error text. Every method builds its message with a new
 * WebSocketMessageAdapter and passes it to a single send delegate. By default that delegate
 * serializes the message to JSON and broadcasts it to all clients, but a caller can supply a
 * different one.
 */
using System;
using System.Threading.Tasks;
using static DSAClientCore.DsaApp;
using DSAClientCore.Models;
using Newtonsoft.Json;

namespace DSAClientCore.Controllers.DsaWebClient
{
#pragma warning disable SA1600

    /// <summary>
    /// Contains methods to manage websocket
    /// </summary>
    public class WebSocketController
    {
        /// <summary>
        /// The send step that every public method awaits; it is set once in a constructor and never
        /// changed afterwards.
        /// </summary>
        private readonly Func<WebSocketMessage, Task> _convertAndSendMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSocketController"/> class.
        /// </summary>
        public WebSocketController()
        {
            // The default path serializes and broadcasts through the private method below.
            _convertAndSendMessage = ConvertAndSendMessage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSocketController"/> class.
        /// </summary>
        /// <param name="convertAndSendMessage">Delegated function that
        /// takes a WebSocketMessage and sends the message.</param>
        public WebSocketController(Func<WebSocketMessage, Task> convertAndSendMessage)
        {
            // The supplied delegate replaces serialization and broadcasting entirely; it is not
            // checked for null, so a null delegate throws when the first send is attempted.
            _convertAndSendMessage = convertAndSendMessage;
        }

        public async Task SendTestMessage(string message)
        {
            var messageAdapter = new WebSocketMessageAdapter();
            var wsMessage = messageAdapter.GetMessage(WebSocketMessageType.Test, message);

            await _convertAndSendMessage.Invoke(wsMessage);
        }

        public async Task SendTestMessage(
            WebSocketErrorCode errorCode,
            string errorMessage)
        {
            var messageAdapter = new WebSocketMessageAdapter();
            // The message type stays Test, so a receiver can match the error to the request it
            // answers.
            var wsMessage =
                messageAdapter.GetErrorMessage(
                    WebSocketMessageType.Test,
                    errorCode,
                    errorMessage);

            await _convertAndSendMessage.Invoke(wsMessage);
        }

        public async Task SendOpenDialogFolderResult(string newDsaFolder)
        {
            var messageAdapter = new WebSocketMessageAdapter();
            // Carries the chosen folder path as the payload.
            var message = messageAdapter.GetMessage(
                WebSocketMessageType.OpenDialogFileFolder,
                newDsaFolder);

            await _convertAndSendMessage.Invoke(message);
        }

        public async Task SendOpenDialogFolderResult(
            WebSocketErrorCode errorCode,
            string errorMessage)
        {
            var messageAdapter = new WebSocketMessageAdapter();
            var message =
                messageAdapter.GetErrorMessage(
                    WebSocketMessageType.OpenDialogFileFolder,
                    errorCode,
                    errorMessage);

            await _convertAndSendMessage.Invoke(message);
        }

        public async Task SendIcipDialogResult(string optValue)
        {
            var messageAdapter = new WebSocketMessageAdapter();
            // Carries the ICIP dialog's option value as the payload.
            var message = messageAdapter.GetMessage(
                WebSocketMessageType.OpenICIPDialog,
                optValue);

            await _convertAndSendMessage.Invoke(message);
        }

        public async Task SendIcipDialogResult(
            WebSocketErrorCode errorCode,
            string errorMessage)
        {
            var messageAdapter = new WebSocketMessageAdapter();
            var message =
                messageAdapter.GetErrorMessage(
                    WebSocketMessageType.OpenICIPDialog,
                    errorCode,
                    errorMessage);

            await _convertAndSendMessage.Invoke(message);
        }

        private async Task ConvertAndSendMessage(WebSocketMessage message)
        {
            // Serializes the whole message object with default Newtonsoft settings.
            string messageAsJson = JsonConvert.SerializeObject(message);
            // Sends to every connected client, not just the one that made the request.
            await WebSocketHttpListener.SendMessageToAllClients(messageAsJson);
        }
    }
}
