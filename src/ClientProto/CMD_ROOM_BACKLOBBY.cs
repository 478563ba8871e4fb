/*
 * Back-to-lobby messages: CS_ holds only cmd, and the SC_ body returns result, reason and a long
 * jetton.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_ROOM_BACKLOBBY
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_ROOM_BACKLOBBY
	{
		public int cmd;
		public SC_CMD_ROOM_BACKLOBBY_body body;
	}

	[Serializable]
	public class SC_CMD_ROOM_BACKLOBBY_body
	{
		public bool result;
		public string reason;
		public long jetton;
	}
}
