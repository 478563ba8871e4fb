namespace SuperDragonProto
{
	/// <summary>
	/// Values 1 to 3 are implicit and OffLine is fixed at 7.
	/// </summary>
	public enum enPlayerState
	{
		enPlayerState_Init = 1,
		enPlayerState_Sit,
		enPlayerState_Playing_CommonGame_Show,
		enPlayerState_OffLine = 7
	}
}
