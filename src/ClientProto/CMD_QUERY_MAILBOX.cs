/*
 * Mailbox query: both bodies carry isInBox, and the SC_ body adds a MailItem array that may be
 * null or empty.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_MAILBOX
	{
		public int cmd;
		public CS_CMD_QUERY_MAILBOX_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_MAILBOX_body
	{
		public bool isInBox;
	}

	[Serializable]
	public class SC_CMD_QUERY_MAILBOX
	{
		public int cmd;
		public SC_CMD_QUERY_MAILBOX_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_MAILBOX_body
	{
		public bool isInBox;
		public MailItem[] mailList;
	}
}
