/*
 * Four card type codes, numbered 1 to 4; zero is unnamed.
 */
namespace Dragons5Proto
{
	public enum enCardType
	{
		enCardType_FANGKUAI = 1,
		enCardType_HONGXIN,
		enCardType_MEIHUA,
		enCardType_HEITAO
	}
}
