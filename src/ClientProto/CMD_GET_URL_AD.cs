/*
 * Flat messages: CS_ sends appId, and SC_ returns isShow and url.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_GET_URL_AD
	{
		public int cmd;
		public string appId;
	}

	[Serializable]
	public class SC_GET_URL_AD
	{
		public int cmd;
		public bool isShow;
		public string url;
	}
}
