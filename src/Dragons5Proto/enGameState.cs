/*
 * Game states 1 to 6, from Init to In_GAMBLE; zero is unnamed.
 */
namespace Dragons5Proto
{
	public enum enGameState
	{
		enGameState_Init = 1,
		enGameState_In_CommonGame,
		enGameState_In_SmallGame,
		enGameState_In_Select_Dragons,
		enGameState_In_TURNOVER_DRAGON,
		enGameState_In_GAMBLE
	}
}
