/*
 * Flat lottery history messages. The reply repeats countryType and isBetList beside isOK, error
 * and a betList of oneMoveListHistory_Lottery.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_SUBS_QUERY_LOTTERY_HISTORY
	{
		public int cmd;
		public int countryType;
		public bool isBetList;
	}

	[Serializable]
	public class SC_SUBS_QUERY_LOTTERY_HISTORY
	{
		public int cmd;
		public bool isOK;
		public string error;
		public int countryType;
		public bool isBetList;
		public oneMoveListHistory_Lottery[] betList;
	}
}
