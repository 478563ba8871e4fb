/*
 * Countdown push message whose body holds isCancel, an int time and a logicSeq.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_ROOM_COUNTDOWN
	{
		public int cmd;
		public SC_CMD_ROOM_COUNTDOWN_body body;
	}

	[Serializable]
	public class SC_CMD_ROOM_COUNTDOWN_body
	{
		public bool isCancel;
		public int time;
		public int logicSeq;
	}
}
