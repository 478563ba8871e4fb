/*
 * Two table states: normal is 1, playing is 2; zero is unnamed.
 */
namespace DominoProto
{
	public enum enGameState
	{
		enGameState_normal = 1,
		enGameState_playing
	}
}
