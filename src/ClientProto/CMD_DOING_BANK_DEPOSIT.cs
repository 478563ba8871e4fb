/*
 * Deposit messages: the CS_ body sends depositAmount as a long and date as a free-form string, and
 * the SC_ body answers with result and errmsg.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_DOING_BANK_DEPOSIT
	{
		public int cmd;
		public CS_CMD_DOING_BANK_DEPOSIT_body body;
	}

	[Serializable]
	public class CS_CMD_DOING_BANK_DEPOSIT_body
	{
		public long depositAmount;
		public string date;
	}

	[Serializable]
	public class SC_CMD_DOING_BANK_DEPOSIT
	{
		public int cmd;
		public SC_CMD_DOING_BANK_DEPOSIT_body body;
	}

	[Serializable]
	public class SC_CMD_DOING_BANK_DEPOSIT_body
	{
		public bool result;
		public string errmsg;
	}
}
