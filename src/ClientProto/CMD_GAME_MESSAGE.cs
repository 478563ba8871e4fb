/*
 * Game message envelope: cmd, gameid and subcmd sit beside the body, and in both the CS_ and SC_
 * forms that body holds only the privatedata string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_GAME_MESSAGE
	{
		public int cmd;
		public string gameid;
		public int subcmd;
		public CS_CMD_GAME_MESSAGE_body body;
	}

	[Serializable]
	public class CS_CMD_GAME_MESSAGE_body
	{
		public string privatedata;
	}

	[Serializable]
	public class SC_CMD_GAME_MESSAGE
	{
		public int cmd;
		public string gameid;
		public int subcmd;
		public SC_CMD_GAME_MESSAGE_body body;
	}

	[Serializable]
	public class SC_CMD_GAME_MESSAGE_body
	{
		public string privatedata;
	}
}
