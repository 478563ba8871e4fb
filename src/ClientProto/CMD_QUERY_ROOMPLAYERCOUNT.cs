/*
 * Player count query with the same gameid and roomtype body as the room list query. The SC_ body
 * returns a RoomPlayerCount, held in a field named roomList, plus jackpotCoin and jackpotName.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_ROOM_PLAYER_COUNT
	{
		public int cmd;
		public CS_CMD_QUERY_ROOM_PLAYER_COUNT_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_ROOM_PLAYER_COUNT_body
	{
		public string gameid;
		public int roomtype;
	}

	[Serializable]
	public class SC_CMD_QUERY_ROOM_PLAYER_COUNT
	{
		public int cmd;
		public SC_CMD_QUERY_ROOM_PLAYER_COUNT_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_ROOM_PLAYER_COUNT_body
	{
		public RoomPlayerCount roomList;
		public long jackpotCoin;
		public string jackpotName;
	}
}
