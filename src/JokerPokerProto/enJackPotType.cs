/*
 * Jackpot sources 0 to 2; enJackPot_NULL is zero and the default.
 */
namespace JokerPokerProto
{
	public enum enJackPotType
	{
		enJackPot_NULL = 0,
		enJackPot_Online,
		enJackPot_Local
	}
}
