/*
 * Gold change reasons 1 to 5, ending with gamble win and gamble bet.
 */
namespace JokerPokerProto
{
	public enum enChgGoldReason
	{
		enChgGoldReason_Bet = 1,
		enChgGoldReason_WIN,
		enChgGoldReason_WIN_JACKPOT,
		enChgGoldReason_WIN_Gamble_WIN,
		enChgGoldReason_WIN_Gamble_BET
	}
}
