/*
 * Transaction query: CS_ holds only cmd, and the SC_ body holds transAllInfo rows of transdate,
 * dep, wd and wl, all of them strings.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_TRANS_ALL
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_QUERY_TRANS_ALL
	{
		public int cmd;
		public SC_CMD_QUERY_TRANS_ALL_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_TRANS_ALL_body
	{
		public transAllInfo[] info;
	}

	[Serializable]
	public class transAllInfo
	{
		public string transdate;
		public string dep;
		public string wd;
		public string wl;
	}
}
