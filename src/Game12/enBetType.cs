namespace Game12
{
	/// <summary>
	/// Bet kinds as a history row shows them; the values are those of OGLOKProto.enOddsType.
	/// </summary>
	internal enum enBetType
	{
		CHANGE = 0,     //one face
		TRIPE,          //any triple
		TRIPE_N,        //a given triple
		DOUBLE,         //a given double
		COMBO,          //three of four faces, betStart holds four digits
		COMBO_N         //two different faces, betStart holds two digits
	}

	/// <summary>
	/// SICBO bet kinds as a history row shows them; the values are those of SICBOProto.enOddsType,
	/// sumPointsN being the kind of value N.
	/// </summary>
	internal enum enBetType13
	{
		one = 0,
		three,
		threePoint,
		two,
		BigAndSmall,
		OddAndEven,
		same,
		sumPoints7,
		sumPoints20 = 20
	}

	//the betStart of a SICBO big/small bet
	internal enum enBetType13_4
	{
		small = 4,
		big = 17
	}

	//the betStart of a SICBO odd/even bet
	internal enum enBetType13_5
	{
		odd = 5,
		even = 6
	}
}
