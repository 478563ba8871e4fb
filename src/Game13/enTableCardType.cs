/*
 * Serializable markers ascending from Start at -1 to End at 52.
 */
using System;

namespace Game13
{
	[Serializable]
	internal enum enTableCardType
	{
		Start = -1,
		SmallAndBig = 0,
		OddAndEven = 2,
		Twin = 4,
		Triplets = 10,
		Tripletsany = 16,
		Total = 17,
		Two = 31,
		Single = 46,
		End = 52
	}
}
