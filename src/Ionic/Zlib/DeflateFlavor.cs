/*
 * Internal deflate variants 0 to 2: Store, Fast, then Slow.
 */
namespace Ionic.Zlib
{
	internal enum DeflateFlavor
	{
		Store,
		Fast,
		Slow
	}
}
