/*
 * A JackPotGroup holds a jackPotType, a nextSaveIndex and a JackPotItem array; each item holds a
 * date, a name, a long win and an int roomId.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class JackPotGroup
	{
		public int jackPotType;
		public int nextSaveIndex;
		public JackPotItem[] itemList;
	}

	[Serializable]
	public class JackPotItem
	{
		public string date;
		public string name;
		public long win;
		public int roomId;
	}
}
