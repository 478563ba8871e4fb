// A stand-in for the game's server: one connected client, with the account it logged in to and the room it sits in.
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public sealed class Session
	{
		readonly System.Net.WebSockets.WebSocket socket;
		readonly object sending = new object();

		public Account Account;
		public string GameId;
		public string RoomId;
		public int Chair = -1;
		/// <summary>Counts up by two with each seat or round reply, as the client's ProcessLogicSeq expects.</summary>
		public int LogicSeq;

		/// <summary>A session without a socket (null) is a seat the server plays itself; what it is sent is dropped.</summary>
		public Session(System.Net.WebSockets.WebSocket socket)
		{
			this.socket = socket;
		}

		public void Send(string json)
		{
			lock (sending)
			{
				if (socket == null || socket.State != WebSocketState.Open)
				{
					return;
				}
				try
				{
					socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(json)), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
				}
				catch (Exception ex) when (ex is WebSocketException || ex is System.IO.IOException || ex is ObjectDisposedException)
				{
				}
			}
		}

		/// <summary>Sends a reply object serialised as Unity's JsonUtility would.</summary>
		public void Send(object message)
		{
			Send(Json.Write(message));
		}

		/// <summary>Sends a game's message: cmd CMD_GP_GSCENTER with gameid and subcmd, the payload as a JSON string in body.privatedata.</summary>
		public void SendGame(string gameId, int subcmd, object payload)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = new ClientProto.SC_CMD_GAME_MESSAGE();
			message.cmd = (int)ClientProto.command.CMD_GP_GSCENTER;
			message.gameid = gameId;
			message.subcmd = subcmd;
			message.body = new ClientProto.SC_CMD_GAME_MESSAGE_body();
			message.body.privatedata = payload as string ?? Json.Write(payload);
			Send(message);
		}

		public int NextLogicSeq()
		{
			LogicSeq += 2;
			return LogicSeq;
		}

		public void Close()
		{
			try
			{
				socket.Abort();
			}
			catch (Exception)
			{
			}
		}
	}
}
