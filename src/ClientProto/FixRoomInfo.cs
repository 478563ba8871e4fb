/*
 * Room record: a string roomId, int roomtype and maxmember, long minGold and maxGold, and a
 * fixRoomPrivate string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class FixRoomInfo
	{
		public string roomId;
		public int roomtype;
		public int maxmember;
		public long minGold;
		public long maxGold;
		public string fixRoomPrivate;
	}
}
