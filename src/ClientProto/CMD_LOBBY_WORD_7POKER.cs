/*
 * Flat pair: CS_ holds just cmd, and SC_ returns one word string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_SUBS_LOBBY_WORD_7POKER
	{
		public int cmd;
	}

	[Serializable]
	public class SC_SUBS_LOBBY_WORD_7POKER
	{
		public int cmd;
		public string word;
	}
}
