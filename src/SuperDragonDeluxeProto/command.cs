namespace SuperDragonDeluxeProto
{
	/// <summary>
	/// Sub-commands of the Super Dragon Deluxe slot ("20") that the code names. The history
	/// detail is 17, as LobbyManager tags it; the others are the numbers its root switches on
	/// (start 1, leave 8, bet 10, auto times 15, balance 18, hold reel 19), and 7 is the room list
	/// as in the other slots.
	/// </summary>
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE = 8,
		SUBS_BROAD_CHANGE_BET = 10,
		SUBS_SET_AUTO_TIMES = 15,
		SUBS_QUERY_ROOM_HISTROY_DETAIL = 17,
		SUBS_REFRESH_BALANCE = 18,
		SUBS_HOLD_REEL = 19
	}
}
