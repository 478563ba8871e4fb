/*
 * Room query messages: the CS_ body sends gameid, and the SC_ body returns isInRoom with gameid
 * and roomid. Here roomid is a string, while CS_CMD_QUERY_GAMEHISTORY_POKER7 holds roomid as an
 * int.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_CURRENTFIXROOM
	{
		public int cmd;
		public CS_CMD_QUERY_CURRENTFIXROOM_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_CURRENTFIXROOM_body
	{
		public string gameid;
	}

	[Serializable]
	public class SC_CMD_QUERY_CURRENTFIXROOM
	{
		public int cmd;
		public SC_CMD_QUERY_CURRENTFIXROOM_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_CURRENTFIXROOM_body
	{
		public bool isInRoom;
		public string gameid;
		public string roomid;
	}
}
