/*
 * Jackpot list query: the CS_ body sends gameid, and the SC_ body returns JackPotGroup entries,
 * each holding a type, a nextSaveIndex and an item array.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_JACKPOT_WINLIST
	{
		public int cmd;
		public CS_CMD_QUERY_JACKPOT_WINLIST_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_JACKPOT_WINLIST_body
	{
		public string gameid;
	}

	[Serializable]
	public class SC_CMD_QUERY_JACKPOT_WINLIST
	{
		public int cmd;
		public SC_CMD_QUERY_JACKPOT_WINLIST_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_JACKPOT_WINLIST_body
	{
		public JackPotGroup[] jackpotGroupList;
	}
}
