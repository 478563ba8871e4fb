/*
 * Bet states starting at zero, so WAIT is also the enum's default value.
 */
namespace Big2Proto
{
	public enum enTPBetState
	{
		enTPBetState_WAIT,
		enTPBetState_PASS,
		enTPBetState_PLAY
	}
}
