/*
 * Bank rule messages: the CS_ body sends an int ruleType, and the SC_ body returns result, errmsg
 * and a content string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_BANK_RULE
	{
		public int cmd;
		public CS_CMD_BANK_RULE_body body;
	}

	[Serializable]
	public class CS_CMD_BANK_RULE_body
	{
		public int ruleType;
	}

	[Serializable]
	public class SC_CMD_BANK_RULE
	{
		public int cmd;
		public SC_CMD_BANK_RULE_body body;
	}

	[Serializable]
	public class SC_CMD_BANK_RULE_body
	{
		public bool result;
		public string errmsg;
		public string content;
	}
}
