/*
 * Bank account record; accNumber is a string, so leading zeros are kept.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class bankInfo
	{
		public string bankName;
		public string accNumber;
		public string accName;
	}
}
