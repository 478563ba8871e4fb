/*
 * History outcome codes 0 to 3; bandarWin is 0 and notPlay is 3.
 */
namespace DaduProto
{
	public enum enHistoryWinShortType
	{
		enWinShort_bandarWin = 0,
		enWinShort_bandarPlayerWin,
		enWinShort_PlayerWin,
		enWinShort_notPlay
	}
}
