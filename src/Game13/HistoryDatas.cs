/*
 * Serializable history record; copying it shares the balls and periodes arrays.
 */
using System;

namespace Game13
{
	[Serializable]
	internal struct HistoryDatas
	{
		internal int[,] balls;
		internal int[] periodes;
		internal int count;
		internal bool isAdd;
		internal int roomId;
	}
}
