/*
 * Reconnect messages: the CS_ body sends gameid, playerId and token, and the SC_ body returns
 * result and isBindServer as two separate bools.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_RECONNECT_LOGIN
	{
		public int cmd;
		public CS_CMD_RECONNECT_LOGIN_body body;
	}

	[Serializable]
	public class CS_CMD_RECONNECT_LOGIN_body
	{
		public string gameid;
		public string playerId;
		public string token;
	}

	[Serializable]
	public class SC_CMD_RECONNECT_LOGIN
	{
		public int cmd;
		public SC_CMD_RECONNECT_LOGIN_body body;
	}

	[Serializable]
	public class SC_CMD_RECONNECT_LOGIN_body
	{
		public bool result;
		public bool isBindServer;
	}
}
