namespace NostrumProto
{
	/// <summary>
	/// Sub-commands of the Nostrum Gems slot ("25") that the code names. The history detail is 17,
	/// as LobbyManager tags it; the others are the numbers the Super Dragon Deluxe root switches
	/// on (start 1, leave 8, balance 18, hold reel 19), and 7 is the room list as in the other slots.
	/// </summary>
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE = 8,
		SUBS_QUERY_ROOM_HISTROY_DETAIL = 17,
		SUBS_REFRESH_BALANCE = 18,
		SUBS_HOLD_REEL = 19
	}
}
