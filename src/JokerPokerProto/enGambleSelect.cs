/*
 * Gamble picks 1 to 3: Small, Big, Joker.
 */
namespace JokerPokerProto
{
	public enum enGambleSelect
	{
		enGambleSelect_Small = 1,
		enGambleSelect_Big,
		enGambleSelect_Joker
	}
}
