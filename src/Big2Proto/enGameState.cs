/*
 * Big2 game states numbered 1 to 5, so the default value zero matches no member.
 */
namespace Big2Proto
{
	public enum enGameState
	{
		enGameState_normal = 1,
		enGameState_playing,
		enGameState_shuffleCard,
		enGameState_sendHandCard,
		enGameState_result
	}
}
