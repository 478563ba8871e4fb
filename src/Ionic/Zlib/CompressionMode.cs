/*
 * Stream direction: Compress is 0, the default; Decompress is 1.
 */
namespace Ionic.Zlib
{
	public enum CompressionMode
	{
		Compress,
		Decompress
	}
}
