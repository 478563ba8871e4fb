namespace DominoProto
{
	/// <summary>
	/// FOLD is 1 and RAISE is 8.
	/// </summary>
	public enum enTPBetState
	{
		enTPBetState_FOLD = 1,
		enTPBetState_CHECK,
		enTPBetState_ALLIN,
		enTPBetState_CALL,
		enTPBetState_BET,
		enTPBetState_BIGBLIND,
		enTPBetState_SMALLBLIND,
		enTPBetState_RAISE
	}
}
