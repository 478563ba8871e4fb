/*
 * Flat message that sends a gameid and an int sitNum, with no body.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_OPEN_INPUT_MONEY
	{
		public int cmd;
		public string gameid;
		public int sitNum;
	}
}
