/*
 * Serializable history row holding strings, plus amount and balance as long values.
 */
using System;

namespace Game7
{
	[Serializable]
	public struct HistoryData
	{
		public string game;
		public string periode;
		public string type;
		public long amount;
		public long balance;
		public bool isAdd;
		public int roomId;
	}
}
