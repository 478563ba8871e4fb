/*
 * CashCoveProto command codes set explicitly; 3 to 6 and 12 to 14 are unassigned, and
 * REFRESH_BALANCE is 17 here, unlike BirdsPartyProto's 18.
 */
namespace CashCoveProto
{
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_GAME_SMALLGAME_START = 2,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE = 8,
		SUBS_IS_ONLINE = 9,
		SUBS_BROAD_CHANGE_BET = 10,
		SUBS_BROAD_CHANGE_LINE = 11,
		SUBS_SET_AUTO_TIMES = 15,
		SUBS_GM_MESSAGE = 16,
		SUBS_REFRESH_BALANCE = 17,
		SUBS_STOP_SHOWRESULT = 18,
		SUBS_QUERY_ROOM_HISTROY_DETAIL = 19
	}
}
