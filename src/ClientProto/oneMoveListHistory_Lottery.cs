/*
 * Carries one entry of a player's lottery history: its reference, period and room, the round's
 * three result numbers and an array of bet details.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class oneMoveListHistory_Lottery
	{
		public string strRef;
		public string date;
		public string periode;
		public int countryType;
		public int roomType;
		public int balance;
		public string resultNumber_1;
		public string resultNumber_2;
		public string resultNumber_3;
		public oneBetHistory_Lottery[] betDetail;
	}
}
