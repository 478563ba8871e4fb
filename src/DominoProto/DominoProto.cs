using System;
using System.Collections.Generic;

namespace DominoProto
{
	// The Domino table reads the TexaspokerProto messages; these are the ones that protocol lacks.

	//the room's fixed settings: the JSON held in roomInfo.fixRoomPrivate of a Texas or Domino room
	[Serializable]
	public class FixRoomTexasInfo
	{
		public long minGold;
		public long maxGold;
		public int smallStake;
		public int buyjackpot1;
		public int buyjackpot2;
		public int buyjackpot3;
		public int royalFlushTimes;
		public int straightFlushTimes;
		public int fourKindTimes;
		public int fullHouseTimes;
		public TexaspokerProto.SC_SUBS_GAME_STATUS gameStatus;
	}

	//show the last card
	[Serializable]
	public class CS_SUBS_SHOW_LAST_CARD
	{
	}

	[Serializable]
	public class SC_SUBS_SHOW_LAST_CARD
	{
		public int iCharId;
		public int card;
	}

	//the seats' countdowns of one step of the round; a struct, so a room countdown that carries
	//none reads as type 0 with no sections
	[Serializable]
	public struct CountDownInfo
	{
		public int countDownType; //an enTPGameState
		public List<CountDownSection> countDownSectionList;
	}

	//one seat's countdown
	[Serializable]
	public class CountDownSection
	{
		public int chairId;
		/// <summary>
		/// Hundredths of a second.
		/// </summary>
		public int countDownTime;
	}
}
