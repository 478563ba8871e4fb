/*
 * Hand types with explicit codes 0 to 12, from CT_NORMAL to CT_IS_FIVE_JOKERS; zero is the
 * default.
 */
namespace JokerPokerProto
{
	public enum enTPCardType
	{
		CT_NORMAL = 0,
		CT_ACE_PAIR = 1,
		CT_TWO_PAIR = 2,
		CT_3T = 3,
		CT_5STRAIGHT = 4,
		CT_5FLUSH = 5,
		CT_3T_1DOUBLE = 6,
		CT_FULL_HOUSE = 7,
		CT_4T_SINGLE = 8,
		CT_5STRAIGHT_FLUSH = 9,
		CT_5T = 10,
		CT_5STRAIGHT_FLUSH_RROYAL = 11,
		CT_IS_FIVE_JOKERS = 12
	}
}
