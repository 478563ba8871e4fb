namespace TexaspokerProto
{
	/// <summary>
	/// Sub-commands of the Texas game ("4") that the code names; the rest are used by number.
	/// </summary>
	public enum command
	{
		SUBS_SEND_BET = 4
	}
}
