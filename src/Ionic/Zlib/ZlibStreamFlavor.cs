/*
 * Stream format codes starting at 1950; DEFLATE is 1951 and GZIP 1952.
 */
namespace Ionic.Zlib
{
	internal enum ZlibStreamFlavor
	{
		ZLIB = 1950,
		DEFLATE,
		GZIP
	}
}
