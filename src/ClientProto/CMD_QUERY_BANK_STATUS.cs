/*
 * Status list message. Each bankStatusInfo holds time, ket, nominal and status, all as strings, so
 * nothing here parses numbers.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_QUERY_BANK_STATUS
	{
		public int cmd;
		public SC_CMD_QUERY_BANK_STATUS_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_STATUS_body
	{
		public bankStatusInfo[] trans;
	}

	[Serializable]
	public class bankStatusInfo
	{
		public string time;
		public string ket;
		public string nominal;
		public string status;
	}
}
