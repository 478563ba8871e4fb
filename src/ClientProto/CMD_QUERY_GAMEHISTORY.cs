/*
 * History queries in two forms: a plain one with gameid and a POKER7 one that adds an int roomid.
 * The SC_ reply body holds a hisList string array.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_GAMEHISTORY
	{
		public int cmd;
		public string gameid;
	}

	[Serializable]
	public class CS_CMD_QUERY_GAMEHISTORY_POKER7
	{
		public int cmd;
		public string gameid;
		public int roomid;
	}

	[Serializable]
	public class SC_CMD_QUERY_GAMEHISTORY
	{
		public int cmd;
		public SC_CMD_QUERY_GAMEHISTORY_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_GAMEHISTORY_body
	{
		public string[] hisList;
	}
}
