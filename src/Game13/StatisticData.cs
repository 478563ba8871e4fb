/*
 * Serializable statistics holder; historyBall comes from SICBOProto here, while Game7's
 * same-shaped struct uses RouletteProto's.
 */
using SICBOProto;
using System;

namespace Game13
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
