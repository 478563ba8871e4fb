/*
 * Carries one lottery draw for a periode and countryType: three winning number strings, a row of
 * bool flags, and an int shioWinBetType.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class winNumber_Lottery
	{
		public string periode;
		public string time;
		public int countryType;
		public string number1st;
		public string number2st;
		public string number3st;
		public bool d3d3d2Specail;
		public bool d4d3d2;
		public bool jitu;
		public bool bebas;
		public bool bebas2d;
		public bool naga;
		public bool shio;
		public bool tepi;
		public bool dasar;
		public bool s5050;
		public bool silangHomo;
		public bool kembangKempis;
		public bool kombinasi;
		public int shioWinBetType;
	}
}
