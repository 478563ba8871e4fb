/*
 * Game states 1 to 4, from Init to In_GAMBOL.
 */
namespace JokerPokerProto
{
	public enum enGameState
	{
		enGameState_Init = 1,
		enGameState_In_DRAW,
		enGameState_In_RESULT,
		enGameState_In_GAMBOL
	}
}
