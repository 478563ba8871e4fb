/*
 * Both fields are strings, so count must be parsed before any arithmetic.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class RoomPlayerCount
	{
		public string startRoomId;
		public string count;
	}
}
