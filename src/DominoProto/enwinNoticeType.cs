/*
 * Win notice kinds numbered consecutively 1 to 8, from NoSidePotWin to SidePotOnlyOne.
 */
namespace DominoProto
{
	public enum enwinNoticeType
	{
		enwinNoticeType_NoSidePotWin = 1,
		enwinNoticeType_NoSidePotSplitWin,
		enwinNoticeType_BigChipWin,
		enwinNoticeType_SidePotWin,
		enwinNoticeType_SldePotSplitWin,
		enwinNoticeType_HaveSidePotWin,
		enwinNoticeType_HaveSidePotSplitMainWin,
		enwinNoticeType_SidePotOnlyOne
	}
}
