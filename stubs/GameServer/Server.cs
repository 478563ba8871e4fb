// A stand-in for the game's server: WebSocket + JSON on 127.0.0.1, answering the client's commands from a small in-memory state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// Listens on 127.0.0.1 (port 0 takes a free port, readable from Port once started), upgrades each
	/// connection to a WebSocket and answers each text frame through the Lobby and the Games registry.
	/// A test can push a message to the connected clients and read every message that arrived.
	/// </summary>
	public sealed class Server : IDisposable
	{
		readonly TcpListener listener;
		readonly List<string> received = new List<string>();
		readonly CancellationTokenSource stopping = new CancellationTokenSource();

		/// <summary>Raised on the connection's thread for each message that arrives, before it is answered.</summary>
		public event Action<string> MessageReceived;

		/// <summary>Accounts, mail, jackpot and rooms: the state the replies are computed from.</summary>
		public readonly World World = new World();

		public int Port { get; private set; }

		public Server(int port = 0)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
		}

		public Server Start()
		{
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Task.Run(AcceptLoop);
			new Thread(Clock) { IsBackground = true }.Start();
			return this;
		}

		/// <summary>Every message received so far, in order of arrival.</summary>
		public IReadOnlyList<string> Received
		{
			get { lock (received) return received.ToArray(); }
		}

		public int ClientCount
		{
			get { lock (World) return World.Sessions.Count; }
		}

		/// <summary>Creates an account that the client can log in to; null when the name is taken.</summary>
		public Account AddAccount(string name, string password)
		{
			lock (World) return World.Register(name, password);
		}

		/// <summary>Sends a JSON text frame to every connected client.</summary>
		public void Push(string json)
		{
			Session[] all;
			lock (World) all = World.Sessions.ToArray();
			foreach (Session session in all)
			{
				session.Send(json);
			}
		}

		public void Dispose()
		{
			stopping.Cancel();
			listener.Stop();
			Session[] all;
			lock (World) all = World.Sessions.ToArray();
			foreach (Session session in all)
			{
				session.Close();
			}
		}

		async Task AcceptLoop()
		{
			while (!stopping.IsCancellationRequested)
			{
				TcpClient client;
				try
				{
					client = await listener.AcceptTcpClientAsync(stopping.Token);
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(client));
			}
		}

		async Task Serve(TcpClient client)
		{
			Session session = null;
			try
			{
				NetworkStream stream = client.GetStream();
				if (!Handshake(stream))
				{
					client.Close();
					return;
				}
				System.Net.WebSockets.WebSocket socket = System.Net.WebSockets.WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
				session = new Session(socket);
				lock (World) World.Sessions.Add(session);
				Console.WriteLine("client connected");
				byte[] buffer = new byte[64 * 1024];
				MemoryStream message = new MemoryStream();
				while (socket.State == WebSocketState.Open)
				{
					WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), stopping.Token);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						break;
					}
					message.Write(buffer, 0, result.Count);
					if (result.EndOfMessage)
					{
						string text = Encoding.UTF8.GetString(message.ToArray());
						message.SetLength(0);
						Handle(session, text);
					}
				}
			}
			catch (Exception ex) when (ex is WebSocketException || ex is IOException || ex is OperationCanceledException || ex is ObjectDisposedException)
			{
			}
			finally
			{
				if (session != null)
				{
					lock (World)
					{
						World.Sessions.Remove(session);
						// A player who drops out leaves the room; the others see the seat freed.
						World.Games.Get(session.GameId)?.Leave(World, session);
					}
					session.Close();
					Console.WriteLine("client left");
				}
				client.Close();
			}
		}

		void Handle(Session session, string text)
		{
			lock (received) received.Add(text);
			MessageReceived?.Invoke(text);
			JObject msg;
			try
			{
				msg = JObject.Parse(text);
			}
			catch (Exception)
			{
				Console.WriteLine("not JSON: " + text);
				return;
			}
			int cmd = (int?)msg["cmd"] ?? 0;
			lock (World)
			{
				try
				{
					if (Lobby.Answer(World, session, cmd, msg))
					{
						Console.WriteLine("answered cmd " + cmd + (cmd == (int)ClientProto.command.CMD_GAME_MESSAGE ? " gameid " + msg["gameid"] + " subcmd " + msg["subcmd"] : ""));
					}
					else
					{
						Console.WriteLine("no answer for cmd " + cmd + ": " + text);
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine("cmd " + cmd + " failed: " + ex);
				}
			}
		}

		/// <summary>
		/// Ticks a second after the last tick ended, on a thread of its own: a busy thread pool can
		/// neither hold a tick back nor let missed ticks run together and cut a phase short.
		/// </summary>
		void Clock()
		{
			while (!stopping.Token.WaitHandle.WaitOne(1000))
			{
				Tick();
			}
		}

		/// <summary>Each second, every game may move its rounds on (Game.Tick).</summary>
		void Tick()
		{
			lock (World)
			{
				foreach (Games.Game game in World.Games.All)
				{
					try
					{
						game.Tick(World);
					}
					catch (Exception ex)
					{
						Console.WriteLine("game " + game.Id + " tick failed: " + ex);
					}
				}
			}
		}

		/// <summary>Reads the HTTP upgrade request and answers 101 with the WebSocket accept key.</summary>
		static bool Handshake(Stream stream)
		{
			StringBuilder head = new StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0 || head.Length > 16 * 1024)
				{
					return false;
				}
				head.Append((char)b);
			}
			string key = null;
			foreach (string line in head.ToString().Split("\r\n"))
			{
				int colon = line.IndexOf(':');
				if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
				{
					key = line.Substring(colon + 1).Trim();
				}
			}
			if (key == null)
			{
				byte[] refuse = Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\n\r\n");
				stream.Write(refuse, 0, refuse.Length);
				return false;
			}
			string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
			byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
			stream.Write(answer, 0, answer.Length);
			return true;
		}
	}
}
