/*
 * Gamble stake kinds 1 to 3: Normal, Half, Double.
 */
namespace JokerPokerProto
{
	public enum enGambleBetType
	{
		enGambleBetType_Normal = 1,
		enGambleBetType_Half,
		enGambleBetType_Double
	}
}
