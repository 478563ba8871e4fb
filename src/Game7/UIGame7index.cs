namespace Game7
{
	/// <summary>
	/// Cells of the table outside the numbers, by their enExternalType value: 2 to 1, the heads
	/// and the dozens are the first of a run of three, five and three cells.
	/// </summary>
	public enum UIGame7index
	{
		RED = enExternalType.Red,
		BLUE = enExternalType.Black,
		SMALL = enExternalType.Small,
		BIG = enExternalType.Big,
		DOUBLE = enExternalType.Even,
		SINGLE = enExternalType.Odd,
		TOSONE_2436 = enExternalType.TwoToOne1,
		BIG_DOUBLE = enExternalType.BigEven,
		BIG_SINGLE = enExternalType.BigOdd,
		SMALL_DOUBLE = enExternalType.SmallEven,
		SMALL_SINGLE = enExternalType.SmallOdd,
		TOSONE_50 = enExternalType.Head0,
		DOUZEN36_1 = enExternalType.FirstTwelve
	}
}
