/*
 * Registration messages. The CS_ body shares account, password, website, version, media and
 * language with the login body, adds email and phone, and spells appid in lowercase where the
 * login body has appId. The SC_ body returns result and errmsg.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_REGISTER
	{
		public int cmd;
		public CS_CMD_REGISTER_body body;
	}

	[Serializable]
	public class CS_CMD_REGISTER_body
	{
		public string account;
		public string password;
		public string email;
		public string phone;
		public bool website;
		public string appid;
		public int version;
		public string media;
		public int language;
	}

	[Serializable]
	public class SC_CMD_REGISTER
	{
		public int cmd;
		public SC_CMD_REGISTER_body body;
	}

	[Serializable]
	public class SC_CMD_REGISTER_body
	{
		public bool result;
		public string errmsg;
	}
}
