/*
 * Head icon change messages whose bodies each hold only a headicon string. Unlike the nickname and
 * password replies, the SC_ body has no result flag.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_CHANGE_HEAD
	{
		public int cmd;
		public CS_CMD_CHANGE_HEAD_body body;
	}

	[Serializable]
	public class CS_CMD_CHANGE_HEAD_body
	{
		public string headicon;
	}

	[Serializable]
	public class SC_CMD_CHANGE_HEAD
	{
		public int cmd;
		public SC_CMD_CHANGE_HEAD_body body;
	}

	[Serializable]
	public class SC_CMD_CHANGE_HEAD_body
	{
		public string headicon;
	}
}
