/*
 * Deposit info message holding two bankInfo records, yourBank and transToBan, plus a date string
 * and a long depositAmount.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_QUERY_BANK_DEPOSIT
	{
		public int cmd;
		public SC_CMD_QUERY_BANK_DEPOSIT_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_DEPOSIT_body
	{
		public bankInfo yourBank;
		public bankInfo transToBan;
		public string date;
		public long depositAmount;
	}
}
