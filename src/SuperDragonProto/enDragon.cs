namespace SuperDragonProto
{
	/// <summary>
	/// The symbol on a reel. EMPTY is 0.
	/// </summary>
	public enum enDragon
	{
		enDragon_EMPTY,
		enDragon_BLUE,
		enDragon_BLACK,
		enDragon_RED
	}
}
