/*
 * Pre-selected actions with explicit codes 0 to 6; enSelectNull is zero and the default.
 */
namespace DominoProto
{
	public enum enPreSelection
	{
		enSelectNull = 0,
		enFold = 1,
		enCheckAndFold = 2,
		enCheck = 3,
		enCallAny = 4,
		enCall = 5,
		enAllIn = 6
	}
}
