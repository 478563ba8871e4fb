namespace Poker7Proto
{
	/// <summary>
	/// The steps of a round in order: four betting steps, each followed by its cards, then the
	/// compare. CompareCard_2 is the compare after a save.
	/// </summary>
	public enum enGameState
	{
		enGameState_noStart = 0,
		enGameState_waitStart,
		enGameState_waitBet_1,
		enGameState_sendCard_1,
		enGameState_waitBet_2,
		enGameState_sendCard_2,
		enGameState_waitBet_3,
		enGameState_sendCard_3,
		enGameState_waitBet_4,
		enGameState_sendCard_4,
		enGameState_waitCompareCard,
		enGameState_CompareCard,
		enGameState_CompareCard_2
	}
}
