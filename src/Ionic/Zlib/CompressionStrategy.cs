/*
 * Strategy codes 0 to 2: Default, Filtered, then HuffmanOnly.
 */
namespace Ionic.Zlib
{
	public enum CompressionStrategy
	{
		Default = 0,
		Filtered = 1,
		HuffmanOnly = 2
	}
}
