namespace SuperDragonDeluxeProto
{
	/// <summary>
	/// The symbol on a reel. EMPTY is 0 and GOLD 4.
	/// </summary>
	public enum enDragon
	{
		enDragon_EMPTY,
		enDragon_BLUE,
		enDragon_BLACK,
		enDragon_RED,
		enDragon_GOLD
	}
}
