using System;

namespace LotteryProto
{
	//one bet line: odds are scaled by 10000, disc by 10000 (2950 is 29.5%)
	[Serializable]
	public class oneBet
	{
		public int countryType;
		public int roomType;
		public int betType;
		public int betType_2;		//the second pick of a kombinasi bet
		public string betNumber;
		public int odds;
		public int odds_1;
		public int odds_2;
		public int disc;
		public long betJetton;
		public long betActualJetton;	//the stake less the discount
		public string periode;
		public string bet_time;
	}

	//the odds of one bet type of a room
	[Serializable]
	public class roomOdds
	{
		public int betType;
		public int odds;
		public int odds_1;
		public int odds_2;
	}

	//the discounts of a room, by kind of bet
	[Serializable]
	public class roomDisc
	{
		public int disc_normal;
		public int disc_4d;
		public int disc_3d;
		public int disc_2d;
	}

	//one number with odds of its own
	[Serializable]
	public class specalNumOdds
	{
		public string specalNum;
		public int odds;
	}

	//the numbers of one bet type that have odds of their own (or are blocked)
	[Serializable]
	public class specalNumRoomOdds
	{
		public int betType;
		public specalNumOdds[] detail;
	}

	//one room (a kind of game) of a country
	[Serializable]
	public class oneRoom
	{
		public int roomType;
		public int multiple;
		public int minBet;
		public int maxBet;
		public roomDisc disc;
		public roomOdds[] odds;
		public specalNumRoomOdds[] specailOdds;
		public specalNumRoomOdds[] blockNum;
	}

	//the room state, sent in fixRoomPrivate of the room enter
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int logicSeq;
		public int countryType;
		public bool isPlayModeA;
		public string gameUniqueId;
		public string dateStr;
		public oneRoom[] roomLists;
	}

	//bet
	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public oneBet[] betLists;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int logicSeq;
		public string playerid;
		public bool isOk;
		public string error;
		public long totalJetton;
		public string strRef;
		public string statusWord;
		public oneBet[] betLists;
	}

	//leave
	[Serializable]
	public class SC_SUBS_ROOM_BACKLOBBY
	{
		public bool result;
		public string levelPlayerId;
		public long jetton;
		public string reason;
	}

	//one country of the country list
	[Serializable]
	public class oneCountry
	{
		public int countryType;
		public string showName;
		public int[] roomTypeList;
		public bool betIsOpen;
		public int openLeftSecond;
		public string openShowStr;
		public string notOpenShowStr;
		public string notOpenShowDate;
	}

	//one live draw of the country list
	[Serializable]
	public class oneVeido
	{
		public int countryType;
		public string countryName;
		public enVedioButtonType videoStatus;
		public string timeVedioAddress;
		public string[] timeVedioTime;
	}

	public enum enVedioButtonType
	{
		haveVideo = 1,
		haveImage
	}

	[Serializable]
	public class SC_SUBS_QUERY_COUNTRYLIST
	{
		public bool result;
		public string reason;
		public int[] haveCountryTypes;
		public oneCountry[] countryList;
		public oneVeido[] vidioShow;
	}

	//balance
	[Serializable]
	public class SC_SUBS_REFRESH_BALANCE
	{
		public int logicSeq;
		public long allPacketJetton;
	}

	//the game message ids, as the sender names them
	public static class lottery_game_message_id
	{
		public const int CS_SUBS_SEND_BET = (int)command.SUBS_BET;
	}
}
