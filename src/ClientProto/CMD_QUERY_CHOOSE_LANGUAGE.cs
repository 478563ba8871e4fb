/*
 * Flat message holding an int language beside cmd.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_LANGUAGE_CHOOSE
	{
		public int cmd;
		public int language;
	}
}
