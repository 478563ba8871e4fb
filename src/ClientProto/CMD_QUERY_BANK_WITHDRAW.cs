/*
 * Withdraw info message holding one bankInfo record and a long balance.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_QUERY_BANK_WITHDRAW
	{
		public int cmd;
		public SC_CMD_QUERY_BANK_WITHDRAW_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_WITHDRAW_body
	{
		public bankInfo bank;
		public long balance;
	}
}
