/*
 * Auto-sitdown messages, each a cmd plus a separate body class. The body field is a reference that
 * stays null until it is set or filled by a deserializer. The CS_ body holds gameid with int
 * roomType, playerCount and isFast.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_AUTO_SITDOWN
	{
		public int cmd;
		public CS_CMD_AUTO_SITDOWN_body body;
	}

	[Serializable]
	public class CS_CMD_AUTO_SITDOWN_body
	{
		public string gameid;
		public int roomType;
		public int playerCount;
		public int isFast;
	}

	[Serializable]
	public class SC_CMD_AUTO_SITDOWN
	{
		public int cmd;
		public SC_CMD_AUTO_SITDOWN_body body;
	}

	[Serializable]
	public class SC_CMD_AUTO_SITDOWN_body
	{
		public bool result;
		/// <summary>
		/// Returned beside result, so a failed sitdown can carry its text here.
		/// </summary>
		public string reason;
	}
}
