/*
 * Player states 1 to 4, then OffLine set explicitly to 7, leaving 5 and 6 unnamed.
 */
namespace BirdsPartyProto
{
	public enum enPlayerState
	{
		enPlayerState_Init = 1,
		enPlayerState_Sit,
		enPlayerState_Playing_CommonGame_Show,
		enPlayerState_Playing_Small_Game_Show,
		enPlayerState_OffLine = 7
	}
}
