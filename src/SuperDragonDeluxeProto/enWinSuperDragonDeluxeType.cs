namespace SuperDragonDeluxeProto
{
	/// <summary>
	/// NONE is 0. A win type indexes the odds list at winType - 1.
	/// </summary>
	public enum enWinSuperDragonDeluxeType
	{
		enWinSuperDragonDeluxeType_NONE,
		enWinSuperDragonDeluxeType_BLUE,
		enWinSuperDragonDeluxeType_BLACK,
		enWinSuperDragonDeluxeType_RED,
		enWinSuperDragonDeluxeType_ANY,
		enWinSuperDragonDeluxeType_GOLD,
		enWinSuperDragonDeluxeType_GOLD1_ANY
	}
}
