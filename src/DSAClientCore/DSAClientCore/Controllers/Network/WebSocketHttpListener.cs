using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using DSAClientCore.Interfaces;
using Intel.DSA.CommonCore.Controllers;

namespace DSAClientCore.Controllers.Network
{
    /// <summary>
    /// Pushes the service's messages to the pages: listens on 127.0.0.1, on a port that is free
    /// at start (the pages learn it from the REST route "websocket"), upgrades each request to a
    /// WebSocket and keeps the connection until the page closes it. The pages send nothing the
    /// service acts on. (Not in the WebSocket controller's namespace: there its DsaApp property
    /// of this name must stand for the listener.)
    /// </summary>
    public class WebSocketHttpListener : LoggingBaseClass, IWebSocketListener
    {
        // The connected pages; guarded by locking the list itself.
        private readonly List<WebSocket> _clients = new List<WebSocket>();
        // A WebSocket takes one send at a time, so broadcasts and closes go one after another.
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private HttpListener _httpListener;
        private CancellationTokenSource _stopSource;

        /// <summary>
        /// The port the pages connect to; 0 when not listening.
        /// </summary>
        public int HttpPort { get; private set; }

        /// <summary>
        /// Starts listening and accepting pages in the background; false if the listener could
        /// not start.
        /// </summary>
        public bool StartListening()
        {
            try
            {
                _stopSource = new CancellationTokenSource();
                HttpPort = StartServer();
                CancellationToken stopToken = _stopSource.Token;
                Task.Run(() => AcceptClients(stopToken));
                Logging?.TraceInformation($"Listening for WebSocket clients on 127.0.0.1:{HttpPort}", GetType());
                return true;
            }
            catch (Exception e)
            {
                Logging?.TraceError("Failed to start listening for WebSocket clients", e, GetType());
                StopServer();
                HttpPort = 0;
                return false;
            }
        }

        /// <summary>
        /// Stops accepting pages and drops the connected ones.
        /// </summary>
        public void StopListening()
        {
            _stopSource?.Cancel();
            StopServer();
            HttpPort = 0;

            WebSocket[] clients;
            lock (_clients)
            {
                clients = _clients.ToArray();
                _clients.Clear();
            }
            foreach (var client in clients)
            {
                client.Abort();
                client.Dispose();
            }
        }

        /// <summary>
        /// Sends <paramref name="message"/> as one text message to every connected page; a page
        /// that cannot be reached is dropped.
        /// </summary>
        public async Task SendMessageToAllClients(string message)
        {
            var bytes = new ArraySegment<byte>(Encoding.UTF8.GetBytes(message));
            WebSocket[] clients;
            lock (_clients)
            {
                clients = _clients.ToArray();
            }

            await _sendLock.WaitAsync();
            try
            {
                foreach (var client in clients)
                {
                    try
                    {
                        await client.SendAsync(bytes, System.Net.WebSockets.WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                    catch (Exception e)
                    {
                        Logging?.TraceWarning("Failed to send to a WebSocket client, dropping it", e, GetType());
                        RemoveClient(client);
                    }
                }
            }
            finally
            {
                _sendLock.Release();
            }
        }

        /// <summary>
        /// Starts the server on 127.0.0.1 and returns its port.
        /// </summary>
        protected virtual int StartServer()
        {
            // Ask the system for a free port, then take it for the HTTP listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _httpListener = new HttpListener();
            _httpListener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _httpListener.Start();
            return port;
        }

        /// <summary>
        /// Waits for the next request and upgrades it; null when that request is not a
        /// WebSocket one or its upgrade fails. Throws when the server no longer accepts.
        /// </summary>
        protected virtual async Task<WebSocket> AcceptWebSocketAsync()
        {
            HttpListenerContext context = await _httpListener.GetContextAsync();
            try
            {
                if (!context.Request.IsWebSocketRequest)
                {
                    context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                    context.Response.Close();
                    return null;
                }
                HttpListenerWebSocketContext webSocketContext = await context.AcceptWebSocketAsync(null);
                return webSocketContext.WebSocket;
            }
            catch (Exception e)
            {
                Logging?.TraceWarning("Failed to accept a WebSocket client", e, GetType());
                context.Response.Abort();
                return null;
            }
        }

        /// <summary>
        /// Stops the server; the pending accept then throws.
        /// </summary>
        protected virtual void StopServer()
        {
            try
            {
                _httpListener?.Close();
            }
            catch (Exception e)
            {
                Logging?.TraceWarning("Failed to stop the WebSocket listener", e, GetType());
            }
            _httpListener = null;
        }

        private async Task AcceptClients(CancellationToken stopToken)
        {
            while (!stopToken.IsCancellationRequested)
            {
                WebSocket client;
                try
                {
                    client = await AcceptWebSocketAsync();
                }
                catch (Exception e)
                {
                    if (!stopToken.IsCancellationRequested)
                    {
                        Logging?.TraceError("Stopped accepting WebSocket clients", e, GetType());
                    }
                    return;
                }

                if (client != null)
                {
                    lock (_clients)
                    {
                        _clients.Add(client);
                    }
                    _ = Task.Run(() => ReceiveUntilClosed(client, stopToken));
                }
            }
        }

        // Reading keeps the connection alive: it answers the page's pings and its close.
        private async Task ReceiveUntilClosed(WebSocket client, CancellationToken stopToken)
        {
            var buffer = new byte[1024];
            try
            {
                while (client.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await client.ReceiveAsync(new ArraySegment<byte>(buffer), stopToken);
                    if (result.MessageType == System.Net.WebSockets.WebSocketMessageType.Close)
                    {
                        await _sendLock.WaitAsync();
                        try
                        {
                            await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                        }
                        finally
                        {
                            _sendLock.Release();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (!stopToken.IsCancellationRequested)
                {
                    Logging?.TraceInformation($"WebSocket client gone: {e.Message}", GetType());
                }
            }
            finally
            {
                RemoveClient(client);
            }
        }

        private void RemoveClient(WebSocket client)
        {
            bool removed;
            lock (_clients)
            {
                removed = _clients.Remove(client);
            }
            if (removed)
            {
                client.Dispose();
            }
        }
    }
}
