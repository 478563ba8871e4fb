/*
 * Bank insert messages: the CS_ body carries a bankInfo of bankName, accNumber and accName, and
 * the SC_ body returns result and errmsg.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_INSERT_BANK
	{
		public int cmd;
		public CS_CMD_INSERT_BANK_body body;
	}

	[Serializable]
	public class CS_CMD_INSERT_BANK_body
	{
		public bankInfo bank;
	}

	[Serializable]
	public class SC_CMD_INSERT_BANK
	{
		public int cmd;
		public SC_CMD_INSERT_BANK_body body;
	}

	[Serializable]
	public class SC_CMD_INSERT_BANK_body
	{
		public bool result;
		public string errmsg;
	}
}
