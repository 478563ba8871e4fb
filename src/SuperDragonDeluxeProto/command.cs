namespace SuperDragonDeluxeProto
{
	/// <summary>
	/// Shares 1 to 18 with the BirdsParty and Dragons5 commands. HOLD_REEL takes 19, the code the
	/// others give to STOP_SHOWRESULT.
	/// </summary>
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE = 8,
		SUBS_IS_ONLINE = 9,
		SUBS_BROAD_CHANGE_BET = 10,
		SUBS_SET_AUTO_TIMES = 15,
		SUBS_GM_MESSAGE = 16,
		SUBS_QUERY_ROOM_HISTROY_DETAIL = 17,
		SUBS_REFRESH_BALANCE = 18,
		SUBS_HOLD_REEL = 19
	}
}
