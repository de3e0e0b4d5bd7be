using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;

namespace DSAClientCore.Controllers.Network
{
    /// <summary>
    /// The WebSocket listener for Windows 7 and older, whose HTTP listener cannot upgrade to
    /// WebSockets: a TCP listener on 127.0.0.1 that answers the RFC 6455 opening handshake
    /// itself and then frames the connection as a server-side WebSocket.
    /// </summary>
    public class Win7WebSocketHttpListener : WebSocketHttpListener
    {
        // RFC 6455 section 1.3: appended to the client's key before hashing.
        private const string WEBSOCKET_KEY_GUID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private const int MAX_HANDSHAKE_BYTES = 8192;

        private TcpListener _tcpListener;

        /// <inheritdoc/>
        protected override int StartServer()
        {
            _tcpListener = new TcpListener(IPAddress.Loopback, 0);
            _tcpListener.Start();
            return ((IPEndPoint)_tcpListener.LocalEndpoint).Port;
        }

        /// <inheritdoc/>
        protected override async Task<WebSocket> AcceptWebSocketAsync()
        {
            Socket socket = await _tcpListener.AcceptSocketAsync();
            var stream = new NetworkStream(socket, true);
            try
            {
                string key = await ReadWebSocketKey(stream);
                if (key == null)
                {
                    await WriteAscii(stream, "HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Dispose();
                    return null;
                }

                string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + WEBSOCKET_KEY_GUID)));
                await WriteAscii(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                return WebSocket.CreateFromStream(stream, true, null, WebSocket.DefaultKeepAliveInterval);
            }
            catch (Exception e)
            {
                Logging?.TraceWarning("Failed to accept a WebSocket client", e, GetType());
                stream.Dispose();
                return null;
            }
        }

        /// <inheritdoc/>
        protected override void StopServer()
        {
            try
            {
                _tcpListener?.Stop();
            }
            catch (Exception e)
            {
                Logging?.TraceWarning("Failed to stop the WebSocket listener", e, GetType());
            }
            _tcpListener = null;
        }

        /// <summary>
        /// Reads the opening request up to its blank line; the Sec-WebSocket-Key of a GET that asks
        /// for the websocket upgrade, or null for any other request.
        /// </summary>
        private static async Task<string> ReadWebSocketKey(NetworkStream stream)
        {
            // Byte by byte, so nothing after the request's blank line is taken from the stream.
            var request = new StringBuilder();
            var oneByte = new byte[1];
            while (!request.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                if (request.Length >= MAX_HANDSHAKE_BYTES || await stream.ReadAsync(oneByte, 0, 1) == 0)
                {
                    return null;
                }
                request.Append((char)oneByte[0]);
            }

            string[] lines = request.ToString().Split("\r\n");
            if (!lines[0].StartsWith("GET ", StringComparison.Ordinal))
            {
                return null;
            }

            bool upgrade = false;
            string key = null;
            foreach (var line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string name = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                if (name.Equals("Upgrade", StringComparison.OrdinalIgnoreCase))
                {
                    upgrade = value.Equals("websocket", StringComparison.OrdinalIgnoreCase);
                }
                else if (name.Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                {
                    key = value;
                }
            }
            return upgrade && !string.IsNullOrEmpty(key) ? key : null;
        }

        private static async Task WriteAscii(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            await stream.WriteAsync(bytes, 0, bytes.Length);
        }
    }
}
