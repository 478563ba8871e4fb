/*
 * Chip action kinds numbered from MIN_BLIND at 0 to ALLIN at 6.
 */
namespace Game5
{
	public enum enChipType
	{
		MIN_BLIND = 0,
		BIG_BLIND,
		CALL,
		FOLD,
		CHECK,
		RIASE,
		ALLIN
	}
}
