/*
 * Bank query messages: the CS_ body sends queryType, isLobby and tbcode, and the SC_ body returns
 * result, errmsg and isShowInsertBank.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_BANK
	{
		public int cmd;
		public CS_CMD_QUERY_BANK_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_BANK_body
	{
		public int queryType;
		public bool isLobby;
		public string tbcode;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK
	{
		public int cmd;
		public SC_CMD_QUERY_BANK_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_body
	{
		public bool result;
		public string errmsg;
		public bool isShowInsertBank;
	}
}
