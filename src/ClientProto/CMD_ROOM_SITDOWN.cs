/*
 * Sit-down messages: the CS_ body sends roomid, chair and takeInJetton, and the SC_ body returns
 * result, chair, logicSeq, a RoomMember and isPlaying.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_ROOM_SITDOWN
	{
		public int cmd;
		public CS_CMD_ROOM_SITDOWN_body body;
	}

	[Serializable]
	public class CS_CMD_ROOM_SITDOWN_body
	{
		public string roomid;
		public int chair;
		public long takeInJetton;
	}

	[Serializable]
	public class SC_CMD_ROOM_SITDOWN
	{
		public int cmd;
		public SC_CMD_ROOM_SITDOWN_body body;
	}

	[Serializable]
	public class SC_CMD_ROOM_SITDOWN_body
	{
		public bool result;
		public int chair;
		public int logicSeq;
		public RoomMember member;
		public bool isPlaying;
	}
}
