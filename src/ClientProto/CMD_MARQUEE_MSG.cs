/*
 * Marquee push message: the body holds an int tmpId, a gameid and a szParamList string array.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_MARQUEE_MSG
	{
		public int cmd;
		public SC_CMD_MARQUEE_MSG_body body;
	}

	[Serializable]
	public class SC_CMD_MARQUEE_MSG_body
	{
		public int tmpId;
		public string gameid;
		public string[] szParamList;
	}
}
