/*
 * Login messages. The CS_ body carries account, password, an int version, device and app fields
 * and an int language. The SC_ body returns result and errmsg, an AccountBaseInfo data record,
 * download and logo URLs, and bool display flags.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_LOGIN
	{
		public int cmd;
		public CS_CMD_LOGIN_body body;
	}

	[Serializable]
	public class CS_CMD_LOGIN_body
	{
		public string account;
		public string password;
		public int version;
		public bool isLoginTwice;
		public string deviceToken;
		public string appId;
		public bool website;
		public string media;
		public int language;
	}

	[Serializable]
	public class SC_CMD_LOGIN
	{
		public int cmd;
		public SC_CMD_LOGIN_body body;
	}

	[Serializable]
	public class SC_CMD_LOGIN_body
	{
		public bool result;
		public string errmsg;
		public string updateUrl;
		/// <summary>
		/// A reference field: it stays null if the reply leaves it out, so check it before reading
		/// the account.
		/// </summary>
		public AccountBaseInfo data;
		public string gameDownloadUrlBase;
		public bool isShowCashier;
		public bool isShowChat;
		public bool isShowChat_game5;
		/// <summary>
		/// gameId and newIconGameId are int arrays, while most other messages hold game ids as
		/// strings, so matching them needs a conversion.
		/// </summary>
		public int[] gameId;
		public bool isChips;
		public int[] newIconGameId;
		public int centerGameId;
		public string logoUrl;
	}
}
