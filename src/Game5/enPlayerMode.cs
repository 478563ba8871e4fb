/*
 * Player modes 0 to 2, the same values as Game14's enPlayerMode.
 */
namespace Game5
{
	public enum enPlayerMode
	{
		enPlayerMode_Default = 0,
		enPlayerMode_Watch,
		enPlayerMode_Game
	}
}
