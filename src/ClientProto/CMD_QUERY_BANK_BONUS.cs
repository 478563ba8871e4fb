/*
 * Bonus list message whose body holds bankBonusInfo entries, each made of a time string with a
 * long amount and a long bonus.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_QUERY_BANK_BONUS
	{
		public int cmd;
		public SC_CMD_QUERY_BANK_BONUS_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_BONUS_body
	{
		public bankBonusInfo[] bonus;
	}

	[Serializable]
	public class bankBonusInfo
	{
		public string time;
		public long amount;
		public long bonus;
	}
}
