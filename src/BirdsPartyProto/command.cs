/*
 * BirdsPartyProto command codes, all set explicitly with gaps: 3 to 6 and 11 to 14 belong to no
 * member.
 */
namespace BirdsPartyProto
{
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_GAME_SMALLGAME_START = 2,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE = 8,
		SUBS_IS_ONLINE = 9,
		SUBS_BROAD_CHANGE_BET = 10,
		SUBS_SET_AUTO_TIMES = 15,
		SUBS_GM_MESSAGE = 16,
		SUBS_QUERY_ROOM_HISTROY_DETAIL = 17,
		SUBS_REFRESH_BALANCE = 18,
		SUBS_STOP_SHOWRESULT = 19,
		SET_PLAYER_STAGE = 20
	}
}
