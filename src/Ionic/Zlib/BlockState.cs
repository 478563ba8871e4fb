/*
 * Block progress states 0 to 3, from NeedMore to FinishDone.
 */
namespace Ionic.Zlib
{
	internal enum BlockState
	{
		NeedMore,
		BlockDone,
		FinishStarted,
		FinishDone
	}
}
