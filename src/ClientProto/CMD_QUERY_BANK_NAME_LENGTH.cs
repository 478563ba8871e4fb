/*
 * Bank name length query: the reply body holds result, errmsg and bankNameLengthInfo entries, each
 * pairing a bankName with an int accNumberLength.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_BANK_NAME_LENGTH
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_NAME_LENGTH
	{
		public int cmd;
		public SC_CMD_QUERY_BANK_NAME_LENGTH_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_BANK_NAME_LENGTH_body
	{
		public bool result;
		public string errmsg;
		public bankNameLengthInfo[] bank;
	}
}
