/*
 * Serializable account record: strings for id, name, icon and token, and a long coin.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class AccountBaseInfo
	{
		public string id;
		public string name;
		public string icon;
		public long coin;
		public string token;
	}
}
