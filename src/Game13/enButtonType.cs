/*
 * Serializable button kinds from zero; order differs from Game12's, so Payment is 4 here.
 */
using System;

namespace Game13
{
	[Serializable]
	internal enum enButtonType
	{
		CloseAll,
		History,
		Rule,
		Record,
		Payment
	}
}
