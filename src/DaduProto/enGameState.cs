/*
 * Round states declared from noStart at 0, the default, to result at 4.
 */
namespace DaduProto
{
	public enum enGameState
	{
		enGameState_noStart = 0,
		enGameState_bet,
		enGameState_waitDealing,
		enGameState_dealing,
		enGameState_result
	}
}
