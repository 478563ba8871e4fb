/*
 * Per-game message whose CS_ and SC_ bodies have the same three fields, gameId, subMsgId and
 * subMsg, so the two shapes match field for field.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_SINGLG_GAME_GLOBAL_MSG
	{
		public int cmd;
		public CS_CMD_SINGLG_GAME_GLOBAL_MSG_body body;
	}

	[Serializable]
	public class CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
	{
		public string gameId;
		public int subMsgId;
		public string subMsg;
	}

	[Serializable]
	public class SC_CMD_SINGLG_GAME_GLOBAL_MSG
	{
		public int cmd;
		public SC_CMD_SINGLG_GAME_GLOBAL_MSG_body body;
	}

	[Serializable]
	public class SC_CMD_SINGLG_GAME_GLOBAL_MSG_body
	{
		public string gameId;
		public int subMsgId;
		public string subMsg;
	}
}
