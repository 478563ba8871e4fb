/*
 * Jackpot tiers numbered 1 to 4, in order Grand, Major, Minor, Min.
 */
namespace BirdsPartyProto
{
	public enum enJackPotDragon
	{
		enJackPotDragon_Grand = 1,
		enJackPotDragon_Major,
		enJackPotDragon_Minor,
		enJackPotDragon_Min
	}
}
