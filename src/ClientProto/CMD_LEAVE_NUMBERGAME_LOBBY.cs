/*
 * Flat messages: CS_ holds only cmd, and SC_ returns isOk, inGameId, inRoomId, roomType and the
 * long blindMin and blindMax.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_SUBS_LEAVE_NUMBERGAME_LOBBY
	{
		public int cmd;
	}

	[Serializable]
	public class SC_SUBS_LEAVE_NUMBERGAME_LOBBY
	{
		public int cmd;
		public bool isOk;
		public string inGameId;
		public int inRoomId;
		public int roomType;
		public long blindMin;
		public long blindMax;
	}
}
