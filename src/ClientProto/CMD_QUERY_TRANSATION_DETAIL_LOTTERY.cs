/*
 * Flat detail query by refStr; the reply holds isGameFinish and a betList of
 * oneMoveListHistory_Lottery.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL
	{
		public int cmd;
		public string refStr;
	}

	[Serializable]
	public class SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL
	{
		public int cmd;
		public bool isGameFinish;
		public oneMoveListHistory_Lottery[] betList;
	}
}
