/*
 * Per-game record: gameId, an int playerCnt and a privateData string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SoltUnitInfo
	{
		public string gameId;
		public int playerCnt;
		public string privateData;
	}
}
