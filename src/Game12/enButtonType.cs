/*
 * Serializable button kinds counted from zero, CloseAll being the default.
 */
using System;

namespace Game12
{
	[Serializable]
	internal enum enButtonType
	{
		CloseAll,
		Payment,
		History,
		Rule
	}
}
