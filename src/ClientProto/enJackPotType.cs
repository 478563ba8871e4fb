/*
 * Jackpot kinds 1 to 4, each member name joining two alternatives with _or_.
 */
namespace ClientProto
{
	public enum enJackPotType
	{
		enJackPotType_RoyalFlush_or_sixGod = 1,
		enJackPotType_StraightFlush_or_twinSeries,
		enJackPotType_4OfKind_or_bigSeries,
		enJackPotType_FullHouse_or_smallSeries
	}
}
