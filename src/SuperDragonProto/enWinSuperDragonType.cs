namespace SuperDragonProto
{
	/// <summary>
	/// NONE is 0. A win type indexes the odds list at winType - 1.
	/// </summary>
	public enum enWinSuperDragonType
	{
		enWinSuperDragonType_NONE,
		enWinSuperDragonType_BLUE,
		enWinSuperDragonType_BLACK,
		enWinSuperDragonType_RED,
		enWinSuperDragonType_ANY
	}
}
