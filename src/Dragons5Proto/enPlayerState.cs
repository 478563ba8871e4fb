/*
 * Player states 1 to 9 from Init to Inited; None is declared last but equals 0, the default value.
 */
namespace Dragons5Proto
{
	public enum enPlayerState
	{
		enPlayerState_Init = 1,
		enPlayerState_Sit,
		enPlayerState_Playing_CommonGame_Show,
		enPlayerState_Playing_Small_Game_Show,
		enPlayerState_TurnOver_Dragon,
		enPlayerState_Gamble,
		enPlayerState_OffLine,
		enPlayerState_Select_Dragon,
		enPlayerState_Inited,
		enPlayerState_None = 0
	}
}
