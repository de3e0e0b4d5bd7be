// Stand-in (README, "Stand-ins"): the named-pipe transport of WCF's net.pipe, which neither
// System.ServiceModel.NetNamedPipe nor CoreWCF.NetNamedPipe is served to supply. NetNamedPipeBinding's
// channels and the CoreWCF stand-in's host (stubs/CoreWCF) both use it: a pipe per address, one
// message after another in each direction, each a 4-byte length and the message in WCF's binary
// encoding. Off Windows a pipe is a Unix domain socket in the run folder.
using System.Buffers.Binary;
using System.IO.Pipes;
using System.Net.Sockets;
using WindowsStandIn;

namespace System.ServiceModel.Channels
{
    /// <summary>
    /// Pipe names, connections and message framing of net.pipe addresses.
    /// </summary>
    internal static class NamedPipeTransport
    {
        internal const string Scheme = "net.pipe";

        /// <summary>
        /// Sockets and their folder are open to every user: the service runs as root, and its
        /// clients (the tray, the service helper) as the logged-on user, who also hosts the tray's
        /// endpoint. The folder keeps each socket its owner's, as /tmp does.
        /// </summary>
        private const UnixFileMode SocketMode = UnixFileMode.UserRead | UnixFileMode.UserWrite
            | UnixFileMode.GroupRead | UnixFileMode.GroupWrite | UnixFileMode.OtherRead | UnixFileMode.OtherWrite;

        private const UnixFileMode FolderMode = SocketMode | UnixFileMode.UserExecute | UnixFileMode.GroupExecute
            | UnixFileMode.OtherExecute | UnixFileMode.StickyBit;

        private const string ClosedWithinMessage = "The pipe closed within a message.";

        private static readonly BufferManager Buffers = BufferManager.CreateBufferManager(0, int.MaxValue);

        /// <summary>
        /// The encoder of both sides: WCF's binary encoding, SOAP 1.2 with WS-Addressing 1.0, as
        /// net.pipe has it.
        /// </summary>
        internal static MessageEncoder Encoder { get; } = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().Encoder;

        /// <summary>
        /// The pipe of <paramref name="address"/>: its host and path, in lower case (net.pipe
        /// addresses ignore case), e.g. "localhost/dsa/dsa".
        /// </summary>
        internal static string PipeName(Uri address)
        {
            return (address.Host + address.AbsolutePath).TrimEnd('/').ToLowerInvariant();
        }

        /// <summary>
        /// The Unix domain socket of the pipe <paramref name="pipeName"/>: the run folder's "pipes"
        /// folder (created open to all users), the file named by the escaped pipe name, e.g.
        /// "localhost%2Fdsa%2Fdsa".
        /// </summary>
        internal static string SocketPath(string pipeName)
        {
            string folder = RunFolder.PathOf("pipes");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                File.SetUnixFileMode(folder, FolderMode);
            }
            return Path.Combine(folder, Uri.EscapeDataString(pipeName.Trim('/').ToLowerInvariant()));
        }

        /// <summary>
        /// Lets every user connect to the socket at <paramref name="path"/>.
        /// </summary>
        internal static void OpenToAllUsers(string path)
        {
            File.SetUnixFileMode(path, SocketMode);
        }

        /// <summary>
        /// Connects to the pipe of <paramref name="address"/>.
        /// </summary>
        /// <exception cref="EndpointNotFoundException">Nothing listens there.</exception>
        internal static async Task<Stream> ConnectAsync(Uri address, CancellationToken cancellationToken)
        {
            string pipeName = PipeName(address);
            try
            {
                if (OperatingSystem.IsWindows())
                {
                    var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                    await pipe.ConnectAsync(cancellationToken).ConfigureAwait(false);
                    return pipe;
                }
                var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
                try
                {
                    await socket.ConnectAsync(new UnixDomainSocketEndPoint(SocketPath(pipeName)), cancellationToken).ConfigureAwait(false);
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
                return new NetworkStream(socket, true);
            }
            catch (Exception e) when (e is SocketException or IOException)
            {
                throw new EndpointNotFoundException($"There was no endpoint listening at {address}.", e);
            }
        }

        /// <summary>
        /// Sends <paramref name="message"/>.
        /// </summary>
        internal static async Task WriteMessageAsync(Stream stream, Message message, CancellationToken cancellationToken)
        {
            ArraySegment<byte> encoded = Encoder.WriteMessage(message, int.MaxValue, Buffers, sizeof(int));
            BinaryPrimitives.WriteInt32LittleEndian(encoded.Array.AsSpan(encoded.Offset - sizeof(int)), encoded.Count);
            await stream.WriteAsync(encoded.Array.AsMemory(encoded.Offset - sizeof(int), encoded.Count + sizeof(int)), cancellationToken).ConfigureAwait(false);
            await stream.FlushAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The next message, or null when the other side closed the pipe before it.
        /// </summary>
        /// <exception cref="CommunicationException">The pipe closed within a message.</exception>
        internal static async Task<Message> ReadMessageAsync(Stream stream, CancellationToken cancellationToken)
        {
            byte[] length = new byte[sizeof(int)];
            int read = await stream.ReadAtLeastAsync(length, length.Length, false, cancellationToken).ConfigureAwait(false);
            if (read == 0)
            {
                return null;
            }
            if (read < length.Length)
            {
                throw new CommunicationException(ClosedWithinMessage);
            }
            byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(length)];
            try
            {
                await stream.ReadExactlyAsync(body, cancellationToken).ConfigureAwait(false);
            }
            catch (EndOfStreamException e)
            {
                throw new CommunicationException(ClosedWithinMessage, e);
            }
            return Encoder.ReadMessage(new ArraySegment<byte>(body), Buffers);
        }
    }
}
