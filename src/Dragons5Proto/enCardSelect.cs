/*
 * Selection codes 1 to 6; the first four match enCardType's names and values.
 */
namespace Dragons5Proto
{
	public enum enCardSelect
	{
		enCardSelect_FANGKUAI = 1,
		enCardSelect_HONGXIN,
		enCardSelect_MEIHUA,
		enCardSelect_HEITAO,
		enCardSelect_BLACK,
		enCardSelect_RED
	}
}
