namespace Game5
{
	/// <summary>
	/// The game id that the Domino history request names; the same 5 the room is entered with.
	/// </summary>
	public enum EnGameNameType
	{
		NAME_TYPE_FIVE = 5
	}
}
