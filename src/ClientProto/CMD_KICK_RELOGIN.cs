/*
 * Flat message holding an int reason code and a reasonStr text.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_KICK_RELOGIN
	{
		public int cmd;
		public int reason;
		public string reasonStr;
	}
}
