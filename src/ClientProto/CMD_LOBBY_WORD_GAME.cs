/*
 * Word query for one game: the CS_ body sends gameId and the SC_ body returns word.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_LOBBY_WORD_GAME
	{
		public int cmd;
		public CS_CMD_LOBBY_WORD_GAME_body body;
	}

	[Serializable]
	public class CS_CMD_LOBBY_WORD_GAME_body
	{
		/// <summary>
		/// Spelled gameId, with a capital I, unlike gameid in most other bodies; serializers that
		/// match on field names treat the two spellings as different keys.
		/// </summary>
		public string gameId;
	}

	[Serializable]
	public class SC_CMD_LOBBY_WORD_GAME
	{
		public int cmd;
		public SC_CMD_LOBBY_WORD_GAME_body body;
	}

	[Serializable]
	public class SC_CMD_LOBBY_WORD_GAME_body
	{
		public string word;
	}
}
