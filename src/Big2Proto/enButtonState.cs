/*
 * Button states numbered 1 to 3: pass only, pass or play, play only.
 */
namespace Big2Proto
{
	public enum enButtonState
	{
		enButtonState_justPass = 1,
		enButtonState_passAndPlay,
		enButtonState_justPlay
	}
}
