/*
 * Hand types 0 to 3; CT_INVALID is zero and therefore the default.
 */
namespace DaduProto
{
	public enum enTPCardType
	{
		CT_INVALID = 0,
		CT_SINGLE = 1,
		CT_9 = 2,
		CT_66 = 3
	}
}
