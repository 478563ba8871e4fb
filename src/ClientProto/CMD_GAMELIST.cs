/*
 * Game list message whose body holds a GameDefineInfo array that may be null or empty.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_GAMELIST
	{
		public int cmd;
		public SC_CMD_GAMELIST_body body;
	}

	[Serializable]
	public class SC_CMD_GAMELIST_body
	{
		public GameDefineInfo[] gamelist;
	}
}
