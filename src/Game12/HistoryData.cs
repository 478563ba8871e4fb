/*
 * Serializable history record; copying it shares its two array references rather than duplicating
 * them.
 */
using System;

namespace Game12
{
	[Serializable]
	internal struct HistoryData
	{
		internal int[,] balls;
		internal int[] percontage;
		internal int count;
		internal bool isAdd;
		internal int roomId;
	}
}
