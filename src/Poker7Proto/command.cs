namespace Poker7Proto
{
	/// <summary>
	/// Sub-commands of the Seven Poker game ("6") that the code names, with the numbers
	/// LobbyManager registers their handlers under.
	/// </summary>
	public enum command
	{
		SUBS_SEND_BET = 4,
		SUBS_SEND_BET_FOLD = 5,
		SUBS_SEND_HAND_CARD = 6,
		SUBS_COMP_CARDS_RES = 7,
		SUBS_COMP_CARDS_SAVE = 8,
		SUBS_GAME_START = 9,
		SUBS_ROOM_BACKLOBBY = 13,
		SUBS_REFRESH_BALANCE = 15
	}
}
