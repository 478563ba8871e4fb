/*
 * Query with cmd only; the reply body lists SoltUnitInfo entries, each holding gameId, playerCnt
 * and privateData.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_LOBBY_QUERY_SOLTINFO
	{
		public int cmd;
	}

	[Serializable]
	public class SC_CMD_LOBBY_QUERY_SOLTINFO
	{
		public int cmd;
		public SC_CMD_LOBBY_QUERY_SOLTINFO_body body;
	}

	[Serializable]
	public class SC_CMD_LOBBY_QUERY_SOLTINFO_body
	{
		public SoltUnitInfo[] soltList;
	}
}
