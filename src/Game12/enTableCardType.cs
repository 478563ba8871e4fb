/*
 * Serializable markers ascending from Start at -1 to End at 38.
 */
using System;

namespace Game12
{
	[Serializable]
	internal enum enTableCardType
	{
		Start = -1,
		Single = 0,
		BothSame = 6,
		ThreeSame = 7,
		TwoSame = 13,
		ThreeDiff = 19,
		TwoDiff = 23,
		End = 38
	}
}
