/*
 * Bet record: roomType, betType, odds, odds_1, odds_2 and disc are ints; betJetton,
 * actualBetJetton and win are longs; betNumber and wlShow are strings.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class oneBetHistory_Lottery
	{
		public int roomType;
		public int betType;
		public string betNumber;
		public long betJetton;
		public long actualBetJetton;
		public int odds;
		public int odds_1;
		public int odds_2;
		public int disc;
		public long win;
		public string wlShow;
	}
}
