/*
 * Logout message that carries only cmd, with no body.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_LOGIN_OUT
	{
		public int cmd;
	}
}
