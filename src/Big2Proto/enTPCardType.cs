/*
 * Hand types with explicit codes 0 to 8; CT_INVALID is zero and therefore the default.
 */
namespace Big2Proto
{
	public enum enTPCardType
	{
		CT_INVALID = 0,
		CT_SINGLE = 1,
		CT_1DOUBLE = 2,
		CT_3T = 3,
		CT_5STRAIGHT = 4,
		CT_5FLUSH = 5,
		CT_3T_1DOUBLE = 6,
		CT_4T_1 = 7,
		CT_5STRAIGHT_FLUSH = 8
	}
}
