/*
 * Two long values, grandJackpot and majorJackPot; note the differing case of the two names.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class Dragon5SoltInfo
	{
		public long grandJackpot;
		public long majorJackPot;
	}
}
