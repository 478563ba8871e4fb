/*
 * Chat messages whose body wraps a chatContent of type and tent; the SC_ body also carries a
 * playerId.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_CHAT
	{
		public int cmd;
		public CS_CMD_CHAT_body body;
	}

	[Serializable]
	public class CS_CMD_CHAT_body
	{
		public chatContent content;
	}

	[Serializable]
	public class SC_CMD_CHAT
	{
		public int cmd;
		public SC_CMD_CHAT_body body;
	}

	[Serializable]
	public class SC_CMD_CHAT_body
	{
		public string playerId;
		public chatContent content;
	}

	[Serializable]
	public class chatContent
	{
		/// <summary>
		/// Stored as an int, not as chatType, so compare with a cast such as
		/// (int)chatType.CHAT_TYPE_MSG; values other than 2 and 3 also fit.
		/// </summary>
		public int type;
		public string tent;
	}

	public enum chatType
	{
		CHAT_TYPE_MSG = 2,
		CHAT_TYPE_EMOTION = 3
	}
}
