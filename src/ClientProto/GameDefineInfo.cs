/*
 * Game entry that pairs a string gameid with a name.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class GameDefineInfo
	{
		public string gameid;
		public string name;
	}
}
