/*
 * Stand-up messages: CS_ holds only cmd, and the SC_ body returns result, chair, logicSeq,
 * isSpectator and a reason string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_ROOM_STANDUP
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_ROOM_STANDUP
	{
		public int cmd;
		public SC_CMD_ROOM_STANDUP_body body;
	}

	[Serializable]
	public class SC_CMD_ROOM_STANDUP_body
	{
		public bool result;
		public int chair;
		public int logicSeq;
		public bool isSpectator;
		public string reason;
	}
}
