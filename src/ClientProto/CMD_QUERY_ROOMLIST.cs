/*
 * Room list query. The reply body bundles allCoin, a RoomList, a RoomPlayerCount, jackpot fields
 * and a willShowMessage string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_ROOMLIST
	{
		public int cmd;
		public CS_CMD_QUERY_ROOMLIST_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_ROOMLIST_body
	{
		public string gameid;
		/// <summary>
		/// Lowercase roomtype here, but roomType in the SC_ body; serializers that match on field
		/// names treat these as different keys.
		/// </summary>
		public int roomtype;
	}

	[Serializable]
	public class SC_CMD_QUERY_ROOMLIST
	{
		public int cmd;
		public SC_CMD_QUERY_ROOMLIST_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_ROOMLIST_body
	{
		public string gameid;
		public int roomType;
		public long allCoin;
		public RoomList roomList;
		public RoomPlayerCount playerCount;
		public bool haveJackpot;
		public long jackpotCoin;
		public string jackpotName;
		public string willShowMessage;
	}
}
