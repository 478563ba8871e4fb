/*
 * RoomList holds room ids plus RoomBlind and RoomMinMax arrays, each entry keyed by a room string;
 * blinds are ints, while min and max are longs.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class RoomList
	{
		public string roomId;
		public string[] maxMemberRoomId;
		public string fastRoom;
		public RoomBlind[] blind;
		public RoomMinMax[] minMax;
	}

	[Serializable]
	public class RoomBlind
	{
		public string room;
		public int small;
		public int big;
	}

	[Serializable]
	public class RoomMinMax
	{
		public string room;
		public long min;
		public long max;
	}
}
