/*
 * Gold change reasons: Bet is 1, and WIN follows as 2.
 */
namespace CashCoveProto
{
	public enum enChgGoldReason
	{
		enChgGoldReason_Bet = 1,
		enChgGoldReason_WIN
	}
}
