/*
 * Jackpot query: CS_ holds only cmd, and the SC_ body returns a long jackpot and a name.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_JACKPOT
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_QUERY_JACKPOT
	{
		public int cmd;
		public SC_CMD_QUERY_JACKPOT_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_JACKPOT_body
	{
		public long jackpot;
		public string name;
	}
}
