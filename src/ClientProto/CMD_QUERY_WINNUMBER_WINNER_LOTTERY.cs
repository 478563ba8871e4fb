/*
 * Winner query by periode and countryType. The reply repeats both and adds winnerDetail_Lottery
 * rows made of gameShow and winner strings.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_WIN_WINNER_Lottery
	{
		public int cmd;
		public string periode;
		public int countryType;
	}

	[Serializable]
	public class SC_WIN_WINNER_LOTTERY
	{
		public int cmd;
		public string periode;
		public int countryType;
		public winnerDetail_Lottery[] detail;
	}

	[Serializable]
	public class winnerDetail_Lottery
	{
		public string gameShow;
		public string winner;
	}
}
