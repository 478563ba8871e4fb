using Xunit;

/// <summary>
/// The Domino hand types that the 2D table (Game5) and the 3D table (IxlaRio) name in their
/// results: the first rule a four-tile hand meets wins, six gods before twins before the series.
/// </summary>
public class CardRulesTests
{
    [Theory]
    [InlineData(new[] { 15, 24, 33, 6 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD)]
    [InlineData(new[] { 33, 33, 33, 33 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD)]
    [InlineData(new[] { 11, 22, 44, 55 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES)]
    [InlineData(new[] { 66, 56, 55, 46 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES)]
    [InlineData(new[] { 0, 1, 12, 13 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES)]
    [InlineData(new[] { 12, 34, 56, 1 }, enLanguage_Domino.KEY_NONE)]
    public void BothDominoTablesNameTheHandAlike(int[] tiles, enLanguage_Domino expected)
    {
        Assert.Equal(expected, Game5.UIGame5CardTypeJudgeLogic.GetCardType(tiles));
        Assert.Equal(expected, IxlaRio.UIPointCardTypeJudgeLogic.GetCardType(tiles));
    }
}
