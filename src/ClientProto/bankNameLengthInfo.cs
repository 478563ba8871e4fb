/*
 * Pairs a bankName with an int accNumberLength.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class bankNameLengthInfo
	{
		public string bankName;
		public int accNumberLength;
	}
}
