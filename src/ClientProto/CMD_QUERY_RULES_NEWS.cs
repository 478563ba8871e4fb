/*
 * Rules or news query: the CS_ body sends isRules, and the SC_ body returns isRules again along
 * with result and content.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_RULES_NEWS
	{
		public int cmd;
		public CS_CMD_RULES_NEWS_body body;
	}

	[Serializable]
	public class CS_CMD_RULES_NEWS_body
	{
		public bool isRules;
	}

	[Serializable]
	public class SC_CMD_RULES_NEWS
	{
		public int cmd;
		public SC_CMD_RULES_NEWS_body body;
	}

	[Serializable]
	public class SC_CMD_RULES_NEWS_body
	{
		public bool result;
		public bool isRules;
		public string content;
	}
}
