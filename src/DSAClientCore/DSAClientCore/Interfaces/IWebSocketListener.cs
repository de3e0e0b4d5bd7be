/*
 * WebSocket listener contract: start with success flag, stop, port, and broadcast.
 */
using System.Threading.Tasks;

namespace DSAClientCore.Interfaces
{
	public interface IWebSocketListener
	{
		bool StartListening();

		void StopListening();

		int HttpPort { get; }

		Task SendMessageToAllClients(string message);
	}
}
