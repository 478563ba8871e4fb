/*
 * Win and lose history query. The CS_ body sends queryDate and an int hal. The SC_ body returns
 * both of those again, plus totalrec and an array of transWinloseInfo rows.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_TRANS_WINLOSE
	{
		public int cmd;
		public CS_CMD_QUERY_TRANS_WINLOSE_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_TRANS_WINLOSE_body
	{
		public string queryDate;
		public int hal;
	}

	[Serializable]
	public class SC_CMD_QUERY_TRANS_WINLOSE
	{
		public int cmd;
		public SC_CMD_QUERY_TRANS_WINLOSE_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_TRANS_WINLOSE_body
	{
		public string queryDate;
		public int hal;
		public int totalrec;
		public transWinloseInfo[] info;
	}

	/// <summary>
	/// Every column, including before, change and after, is a string, so any arithmetic on them
	/// needs parsing first, and text that does not parse must be handled.
	/// </summary>
	[Serializable]
	public class transWinloseInfo
	{
		public string time;
		public string periode;
		public string table;
		public string chair;
		public string category;
		public string before;
		public string change;
		public string after;
		public string refStr;
		public string card;
	}
}
