/*
 * Withdraw messages: the CS_ body holds only a long withdrawAmount, and the SC_ body reports
 * result and errmsg, like the deposit reply.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_DOING_BANK_WITHDRAW
	{
		public int cmd;
		public CS_CMD_DOING_BANK_WITHDRAW_body body;
	}

	[Serializable]
	public class CS_CMD_DOING_BANK_WITHDRAW_body
	{
		public long withdrawAmount;
	}

	[Serializable]
	public class SC_CMD_DOING_BANK_WITHDRAW
	{
		public int cmd;
		public SC_CMD_DOING_BANK_WITHDRAW_body body;
	}

	[Serializable]
	public class SC_CMD_DOING_BANK_WITHDRAW_body
	{
		public bool result;
		public string errmsg;
	}
}
