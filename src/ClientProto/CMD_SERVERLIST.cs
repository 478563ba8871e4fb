/*
 * The body class declares no fields, so a deserializer fills nothing in it.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_SERVERLIST
	{
		public int cmd;
		public SC_CMD_SERVERLIST_body body;
	}

	[Serializable]
	public class SC_CMD_SERVERLIST_body
	{
	}
}
