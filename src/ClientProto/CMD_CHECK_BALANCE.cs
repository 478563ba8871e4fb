/*
 * Balance check: CS_ has only cmd, and SC_ returns a long balance inside its body.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_CHECK_BALANCE
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_CHECK_BALANCE
	{
		public int cmd;
		public SC_CMD_CHECK_BALANCE_body body;
	}

	[Serializable]
	public class SC_CMD_CHECK_BALANCE_body
	{
		public long balance;
	}
}
