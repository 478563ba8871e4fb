/*
 * Flat query by countryType; the reply lists winNumber_Lottery entries.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_WIN_NUMBER_LOTTERY
	{
		public int cmd;
		public int countryType;
	}

	[Serializable]
	public class SC_WIN_NUMBER_LOTTERY
	{
		public int cmd;
		public winNumber_Lottery[] lists;
	}
}
