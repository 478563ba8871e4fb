/*
 * Broadcast push message whose body holds a single msg string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_ROLLING_BROADMSG
	{
		public int cmd;
		public SC_CMD_ROLLING_BROADMSG_body body;
	}

	[Serializable]
	public class SC_CMD_ROLLING_BROADMSG_body
	{
		public string msg;
	}
}
