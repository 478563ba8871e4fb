/*
 * Command codes; QUERY_SAVE_SCORE (17) is declared before GM_MESSAGE (16).
 */
namespace JokerPokerProto
{
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_HOLD_CARD,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE,
		SUBS_IS_ONLINE,
		SUBS_GAMBLE_SELECT_START = 12,
		SUBS_GAMBLE_SELECT,
		SUBS_GAMBLE_SELECT_CLOSE_WINDOW,
		SUBS_QUERY_ROOM_HISTROY_DETAIL,
		SUBS_QUERY_SAVE_SCORE = 17,
		SUBS_GM_MESSAGE = 16,
		/// <summary>
		/// The explicit 18 restarts counting, so QUERY_JACKPOT is 19 and QUERY_ROOM_GAME_LOG is 20.
		/// </summary>
		SUBS_REFRESH_BALANCE = 18,
		SUBS_QUERY_JACKPOT,
		SUBS_QUERY_ROOM_GAME_LOG
	}
}
