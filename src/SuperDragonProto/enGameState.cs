namespace SuperDragonProto
{
	/// <summary>
	/// Init is 1 and In_CommonGame 2.
	/// </summary>
	public enum enGameState
	{
		enGameState_Init = 1,
		enGameState_In_CommonGame
	}
}
