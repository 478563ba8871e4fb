/*
 * Serializable record shaped like HistoryDatas but without a periodes array.
 */
using System;

namespace Game13
{
	[Serializable]
	internal struct RecordData
	{
		internal int[,] balls;
		internal int count;
		internal bool isAdd;
		internal int roomId;
	}
}
