namespace OGLOKProto
{
	/// <summary>
	/// Sub-commands of the OGLOK game ("12"), as LobbyManager registers its handlers; they follow
	/// the roulette numbering but for 13, the ball list.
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
		SUBS_QUERY_BALL_LIST = 13,
		SUBS_QUERY_ROW_HISTORY = 14,
		SUBS_QUERY_HISTORY_Detail = 15,
		SUBS_BET_ERROR = 16
	}
}
