/*
 * Consecutive codes from Begin at 59 through End at 81; Red is 60 and ThirdTwelve 80.
 */
namespace Game7
{
	public enum enExternalType
	{
		Begin = 59,
		Red,
		Black,
		Small,
		Big,
		Even,
		Odd,
		TwoToOne1,
		TwoToOne2,
		TwoToOne3,
		BigEven,
		BigOdd,
		SmallEven,
		SmallOdd,
		Head0,
		Head1,
		Head2,
		Head3,
		Head4,
		FirstTwelve,
		SecondTwelve,
		ThirdTwelve,
		End
	}
}
