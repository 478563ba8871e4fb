/*
 * DaduProto command codes, consecutive from SUBS_SEND_HAND_CARD at 1 to SUBS_STOP_DICE at 13.
 */
namespace DaduProto
{
	public enum command
	{
		SUBS_SEND_HAND_CARD = 1,
		SUBS_SEND_BET,
		SUBS_WILL_SAME_GAME,
		SUBS_WILL_LOBBY,
		SUBS_WILL_STAND_UP,
		SUBS_COMP_CARDS_RES,
		SUBS_GAME_START,
		SUBS_GAME_STATUS,
		SUBS_GAME_STOP_BET,
		SUBS_GAME_DEALING,
		SUBS_ADD_CHIPS,
		SUBS_IS_ONLINE,
		SUBS_STOP_DICE
	}
}
