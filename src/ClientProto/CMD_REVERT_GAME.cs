/*
 * Message that carries only cmd, with no body.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_REVERT_GAME
	{
		public int cmd;
	}
}
