/*
 * Serializable statistics holder using RouletteProto's historyBall; copying the struct shares its
 * arrays rather than duplicating them.
 */
using RouletteProto;
using System;

namespace Game7
{
	[Serializable]
	public struct StatisticData
	{
		public int[] quanquan;
		public int[] kuangkuang;
		public int[] allQuanquan;
		public int[] allKuangKuang;
		public int[] historys;
		public int bigVal;
		public historyBall[] evenLst;
		public historyBall[] bigLst;
	}
}
