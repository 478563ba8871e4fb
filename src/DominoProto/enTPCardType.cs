/*
 * Hand types 0 to 5; CT_INVALID is zero and therefore the default.
 */
namespace DominoProto
{
	public enum enTPCardType
	{
		CT_INVALID = 0,
		CT_SINGLE = 1,
		CT_BIG_CARDS = 2,
		CT_SMALL_CARDS = 3,
		CT_TWIN_CARDS = 4,
		CT_SIX_DEVIL = 5
	}
}
