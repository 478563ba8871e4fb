/*
 * Jackpot push message whose body holds a long coin and a name string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_JACKPOT_PUSH
	{
		public int cmd;
		public SC_CMD_JACKPOT_PUSH_body body;
	}

	[Serializable]
	public class SC_CMD_JACKPOT_PUSH_body
	{
		public long coin;
		public string name;
	}
}
