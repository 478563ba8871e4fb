/*
 * Table codes stepping by two: T24 is 0, T36 is 2, T50 is 4.
 */
namespace Game7
{
	public enum enTableType
	{
		T24 = 0,
		T36 = 2,
		T50 = 4
	}
}
