/*
 * Shared zlib limits and status codes: zero means success, positive values signal progress,
 * negative values errors.
 */
namespace Ionic.Zlib
{
	public static class ZlibConstants
	{
		/// <summary>
		/// 15 window bits give a window of 32768 bytes.
		/// </summary>
		public const int WindowBitsMax = 15;

		public const int WindowBitsDefault = 15;

		public const int Z_OK = 0;

		public const int Z_STREAM_END = 1;

		public const int Z_NEED_DICT = 2;

		public const int Z_STREAM_ERROR = -2;

		public const int Z_DATA_ERROR = -3;

		public const int Z_BUF_ERROR = -5;

		public const int WorkingBufferSizeDefault = 16384;

		public const int WorkingBufferSizeMin = 1024;
	}
}
