/*
 * Game states 1 to 3: init, common game, small game; zero names no state.
 */
namespace BirdsPartyProto
{
	public enum enGameState
	{
		enGameState_Init = 1,
		enGameState_In_CommonGame,
		enGameState_In_SmallGame
	}
}
