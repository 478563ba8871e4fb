/*
 * Carries only cmd, so the message type is its whole content.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_JACKPOT_BUY_FALSE
	{
		public int cmd;
	}
}
