/*
 * Gold change reasons 1 to 5, covering bet, win, jackpot and gamble outcomes.
 */
namespace Dragons5Proto
{
	public enum enChgGoldReason
	{
		enChgGoldReason_Bet = 1,
		enChgGoldReason_WIN,
		enChgGoldReason_WIN_JACKPOT,
		enChgGoldReason_WIN_Gamble_WIN,
		enChgGoldReason_WIN_Gamble_Fail
	}
}
