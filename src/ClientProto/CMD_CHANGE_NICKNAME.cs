/*
 * Nickname change messages. The SC_ body pairs nickName with a bool result, which is false by
 * default if a deserializer leaves it unset.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_CHANGE_NICKNAME
	{
		public int cmd;
		public CS_CMD_CHANGE_NICKNAME_body body;
	}

	[Serializable]
	public class CS_CMD_CHANGE_NICKNAME_body
	{
		public string nickName;
	}

	[Serializable]
	public class SC_CMD_CHANGE_NICKNAME
	{
		public int cmd;
		public SC_CMD_CHANGE_NICKNAME_body body;
	}

	[Serializable]
	public class SC_CMD_CHANGE_NICKNAME_body
	{
		public bool result;
		public string nickName;
	}
}
