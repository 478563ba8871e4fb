/*
 * Gold change reasons numbered consecutively from ALLIN at 3 through JACKPOT at 9.
 */
namespace DominoProto
{
	public enum enChgGoldReason
	{
		enChgGoldReason_ALLIN = 3,
		enChgGoldReason_CALL,
		enChgGoldReason_BETORRAISE,
		enChgGoldReason_BIGBLIND,
		enChgGoldReason_SMALLBLIND,
		enChgGoldReason_WIN,
		enChgGoldReason_JACKPOT
	}
}
