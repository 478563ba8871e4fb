/*
 * Flat messages with no body wrapper: CS_ carries productId, receipt and transactionID, and SC_
 * returns addMoney and balance as longs.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_SUBS_ADD_CHIPS
	{
		public int cmd;
		public string productId;
		public string receipt;
		public string transactionID;
	}

	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int cmd;
		public long addMoney;
		public long balance;
	}
}
