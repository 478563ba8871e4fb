/*
 * Serializable holder of eight float arrays; each is null until assigned, as struct defaults are.
 */
using System;

namespace Game7
{
	[Serializable]
	public struct PayoutData
	{
		public float[] straight;
		public float[] redblack;
		public float[] smallbig;
		public float[] evenodd;
		public float[] dozen;
		public float[] head;
		public float[] evenoddbig;
		public float[] evenoddsmall;
	}
}
