/*
 * Room member record: id, name, icon and ip strings, an int chair, a long jetton and bReady.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class RoomMember
	{
		public string id;
		public string name;
		public string icon;
		public string ip;
		public int chair;
		public long jetton;
		public bool bReady;
	}
}
