/*
 * Mail sending messages: the CS_ body sends title and message strings, and the SC_ body returns
 * result and errmsg.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_SEND_MAIL
	{
		public int cmd;
		public CS_CMD_SEND_MAIL_body body;
	}

	[Serializable]
	public class CS_CMD_SEND_MAIL_body
	{
		public string title;
		public string message;
	}

	[Serializable]
	public class SC_CMD_SEND_MAIL
	{
		public int cmd;
		public SC_CMD_SEND_MAIL_body body;
	}

	[Serializable]
	public class SC_CMD_SEND_MAIL_body
	{
		public bool result;
		public string errmsg;
	}
}
