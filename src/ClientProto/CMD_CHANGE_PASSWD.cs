/*
 * Password change messages: the CS_ body holds oldpasswd and newpasswd as plain strings, and the
 * SC_ body reports result with an errmsg string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_CHANGE_PASSWD
	{
		public int cmd;
		public CS_CMD_CHANGE_PASSWD_body body;
	}

	[Serializable]
	public class CS_CMD_CHANGE_PASSWD_body
	{
		public string oldpasswd;
		public string newpasswd;
	}

	[Serializable]
	public class SC_CMD_CHANGE_PASSWD
	{
		public int cmd;
		public SC_CMD_CHANGE_PASSWD_body body;
	}

	[Serializable]
	public class SC_CMD_CHANGE_PASSWD_body
	{
		public bool result;
		public string errmsg;
	}
}
