namespace SICBOProto
{
	/// <summary>
	/// Sub-commands of the SICBO game ("13"), as LobbyManager registers its handlers: the roulette
	/// numbering up to 15, then 16 for the ball history and 17 for the bet error.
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
		SUBS_QUERY_BALL_HISTORY = 16,
		SUBS_BET_ERROR = 17
	}
}
