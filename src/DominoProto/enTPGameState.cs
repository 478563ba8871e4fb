namespace DominoProto
{
	/// <summary>
	/// The table's gamePlayingStatus, in the order a round runs: shuffle, deal, first bets, last
	/// card and bets, check. PlayerSendCard is 2, the same as enGameState_playing.
	/// </summary>
	public enum enTPGameState
	{
		enTPGameState_WillStart = 1,
		enTPGameState_PlayerSendCard,
		enTPGameState_PublicCard,
		enTPGameState_BetingRound,
		enTPGameState_Checkcard
	}
}
