/*
 * Quick seat query: the CS_ body sends gameid, and the SC_ body lists QuickSeatOpenThing entries
 * of roomType, maxPlayer and isFast.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUICKSEAT_INFO
	{
		public int cmd;
		public CS_CMD_QUICKSEAT_INFO_body body;
	}

	[Serializable]
	public class CS_CMD_QUICKSEAT_INFO_body
	{
		public string gameid;
	}

	[Serializable]
	public class SC_CMD_QUICKSEAT_INFO
	{
		public int cmd;
		public SC_CMD_QUICKSEAT_INFO_body body;
	}

	[Serializable]
	public class SC_CMD_QUICKSEAT_INFO_body
	{
		public QuickSeatOpenThing[] openThings;
	}

	[Serializable]
	public class QuickSeatOpenThing
	{
		public int roomType;
		public int maxPlayer;
		/// <summary>
		/// A bool here, while CS_CMD_AUTO_SITDOWN_body.isFast is an int, so copying an entry into
		/// that body needs an explicit conversion.
		/// </summary>
		public bool isFast;
	}
}
