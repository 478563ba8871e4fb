/*
 * Flush modes 0 to 4, None being the default and Finish the last.
 */
namespace Ionic.Zlib
{
	public enum FlushType
	{
		None,
		Partial,
		Sync,
		Full,
		Finish
	}
}
