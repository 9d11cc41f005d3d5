// Stand-in for the Pomelo .NET client, the socket client of the game's Pomelo server (gate and
// connector). That server is not part of this build and no stand-in serves it, so the client
// reaches no server: initClient reports the network state DISCONNECTED through
// NetWorkStateChangedEvent and never calls its callback, so no handshake, request or push follows.
using System;
using SimpleJson;

namespace Pomelo.DotNetClient
{
	public enum NetWorkState
	{
		DISCONNECTED
	}

	public class PomeloClient
	{
		public event Action<NetWorkState> NetWorkStateChangedEvent;

		public void initClient(string host, int port, Action callback)
		{
			Console.Error.WriteLine("Pomelo: no game server at " + host + ":" + port);
			if (NetWorkStateChangedEvent != null)
			{
				NetWorkStateChangedEvent(NetWorkState.DISCONNECTED);
			}
		}

		// Only reached after initClient's callback, which never runs: there is nothing to answer.
		public void connect(Action<JsonObject> callback)
		{
		}

		public void request(string route, JsonObject msg, Action<JsonObject> callback)
		{
		}

		public void on(string eventName, Action<JsonObject> callback)
		{
		}

		// No socket is ever open, so there is nothing to close.
		public void disconnect()
		{
		}
	}
}
