/*
 * Mail read messages: the CS_ body sends mailId and isRead, and the SC_ body returns both of them
 * with result and errmsg, so a reply can be matched by mailId.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_READ_MAIL
	{
		public int cmd;
		public CS_CMD_READ_MAIL_body body;
	}

	[Serializable]
	public class CS_CMD_READ_MAIL_body
	{
		public string mailId;
		public bool isRead;
	}

	[Serializable]
	public class SC_CMD_READ_MAIL
	{
		public int cmd;
		public SC_CMD_READ_MAIL_body body;
	}

	[Serializable]
	public class SC_CMD_READ_MAIL_body
	{
		public bool result;
		public string errmsg;
		public string mailId;
		public bool isRead;
	}
}
