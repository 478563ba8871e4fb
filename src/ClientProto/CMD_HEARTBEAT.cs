/*
 * Heartbeat with logicSeq and isInRoom; isInRoom is an int, not a bool.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_HEARTBEAT
	{
		public int cmd;
		public int logicSeq;
		public int isInRoom;
	}
}
