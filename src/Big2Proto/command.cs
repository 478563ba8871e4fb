/*
 * Big2Proto command codes counting up from 1 to 12, then SUBS_IS_ONLINE set explicitly to 15,
 * leaving 13 and 14 unnamed.
 */
namespace Big2Proto
{
	public enum command
	{
		SUBS_SEND_HAND_CARD = 1,
		SUBS_NOTICE_BET,
		SUBS_SEND_BET,
		SUBS_COMP_CARDS_RES,
		SUBS_GAME_START,
		SUBS_GAME_STATUS,
		SUBS_WILL_LOBBY,
		SUBS_WILL_STAND_UP,
		SUBS_QUERY_ROOMLISTS,
		SUBS_QUERY_ROOM_DETAIL,
		SUBS_CANCEL_AUTOPLAY,
		SUBS_LOBBY_WORD_7POKER,
		SUBS_IS_ONLINE = 15
	}
}
