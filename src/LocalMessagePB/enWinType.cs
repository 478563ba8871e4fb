namespace LocalMessagePB
{
	/// <summary>
	/// The first pot's winNoticeType. SHOWDOWN is 0, the value on which the 2D Domino table also
	/// skips the PK banner.
	/// </summary>
	public enum enWinType
	{
		SHOWDOWN = 0
	}
}
