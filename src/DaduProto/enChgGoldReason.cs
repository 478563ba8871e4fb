/*
 * Gold change reasons start at 3: BET is 3 and WIN is 4.
 */
namespace DaduProto
{
	public enum enChgGoldReason
	{
		enChgGoldReason_BET = 3,
		enChgGoldReason_WIN
	}
}
