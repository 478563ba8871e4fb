namespace RouletteProto
{
	/// <summary>
	/// Sub-commands of the roulette game ("7"), as LobbyManager registers its handlers. 11, the
	/// room list, is registered by number and not named here.
	/// </summary>
	public enum command
	{
		SUBS_SEND_BET = 1,
		SUBS_SEND_BET_CONFIRM = 2,
		SUBS_SEND_BET_UNDO = 3,
		SUBS_SEND_BET_CLEAR = 4,
		SUBS_SEND_SAME_GAME = 5,
		SUBS_SEND_BET_2X = 6,
		SUBS_GAME_RESULET = 7,
		SUBS_GAME_START = 8,
		SUBS_GAME_STOP_BET = 9,
		SUBS_GAME_DEALING = 10,
		SUBS_ROOM_BACKLOBBY = 12,
		SUBS_QUERY_HISTORY = 13,
		SUBS_QUERY_ROW_HISTORY = 14,
		SUBS_QUERY_HISTORY_Detail = 15,
		SUBS_BET_ERROR = 16
	}
}
