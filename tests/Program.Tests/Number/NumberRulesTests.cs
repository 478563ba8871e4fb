using System.Linq;
using Xunit;

/// <summary>
/// The rules the number tables rest on: a bet is placed only within the table's limits for its
/// cell, undo takes back the last chip and double doubles the unconfirmed bets as the server
/// answers them, unless doubling leaves a limit; and the OGLOK history page's share of each face.
/// </summary>
public class NumberRulesTests
{
    [Fact]
    public void BetsKeepToTheLimitsAndUndoAndDoubleFollowTheServer()
    {
        using (NumberTable table = NumberRoundTests.Roulette(10000, 30))
        {
            NumberTable.Until(() => !string.IsNullOrEmpty(table.Value<string>("CurUniqueId")));
            object[] eight = { "mTableChipsScp", "CurTableChipsItem", "mTableNumberChipsBtnHorizontal", 8 };
            object[] nine = { "mTableChipsScp", "CurTableChipsItem", "mTableNumberChipsBtnHorizontal", 9 };
            table.Click("mTableButtonsScp", "mBetChipsButtonsK", 1);
            table.Click(eight);
            table.Click(eight);
            NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 10000);
            // A third 5000 would take the cell over its 10000.
            table.Click(eight);
            table.Click("mTableButtonsScp", "mBetChipsButtonsK", 0);
            table.Click(nine);
            NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 11000);
            Assert.Equal(3, table.Sent(1));

            table.Click("mTableButtonsScp", "mUndoButtonH");
            NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 10000);
            // Doubling the 10000 on eight would leave its limit: nothing is sent.
            table.Click("mTableButtonsScp", "mBet2xButtonH");
            table.Click("mTableButtonsScp", "mClearButtonH");
            NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 0);
            Assert.Equal(0, table.Sent(6));

            table.Click(nine);
            table.Click(nine);
            table.Click("mTableButtonsScp", "mBet2xButtonH");
            NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 4000);
            Assert.Equal(1, table.Sent(6));
            Assert.Equal(100000, table.Value<long>("CurTotalJotten"));
        }
    }

    /// <summary>
    /// Two 5000 chips fill a cell limited to 10000: a third chip and a double send nothing. A quick
    /// triple tap on a cell of another kind (over) takes it past its limit, as each chip goes out
    /// before the last is answered; a chip within its limits on a cell of a third kind (other)
    /// leaves the confirm blocked.
    /// </summary>
    static void KeepsToTheCellsLimit(NumberTable table, int over, int other, params object[] cell)
    {
        NumberTable.Until(() => !string.IsNullOrEmpty(table.Value<string>("CurUniqueId")));
        table.Click("mTableButtonsScp", "mBetChipsButtonsK", 1);
        table.Click(cell);
        table.Click(cell);
        NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 10000);
        table.Click(cell);
        table.Click("mTableButtonsScp", "mBet2xButtonH");
        table.Click("mTableButtonsScp", "mConfirmButtonH");
        NumberTable.Until(() => table.Value<long>("CurConfirmBetChips") == 10000);
        Assert.Equal(2, table.Sent(1));
        Assert.Equal(0, table.Sent(6));

        object[] tapped = cell.Take(cell.Length - 1).Append(over).ToArray();
        table.Click(tapped);
        table.Click(tapped);
        table.Click(tapped);
        NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 15000);
        table.Click("mTableButtonsScp", "mBetChipsButtonsK", 0);
        table.Click(cell.Take(cell.Length - 1).Append(other).ToArray());
        NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 16000);
        table.Click("mTableButtonsScp", "mConfirmButtonH");
        Assert.False(Frames.Until(() => table.Sent(2) > 1, 2f));
    }

    [Fact]
    public void OglokAndSicboBetsKeepToTheCellsLimit()
    {
        using (NumberTable table = NumberRoundTests.Oglok(10000, 30))
        {
            KeepsToTheCellsLimit(table, 7, 13, "mTableChipsScp", "mTableChipsItem", "m_TableButtonH", 2);
        }
        using (NumberTable table = NumberRoundTests.Sicbo(10000, 30))
        {
            KeepsToTheCellsLimit(table, 2, 4, "mTableChipsScp", "mTableChipsItem", "m_TableButtonH", 0);
        }
    }

    [Fact]
    public void OglokHistoryShowsTheShareOfEachFace()
    {
        using (NumberTable table = NumberRoundTests.Oglok())
        {
            // The room's own ball list (none yet) comes first; the pushed one follows it.
            UnityEngine.UI.Text[] shares = NumberTable.Get<UnityEngine.UI.Text[]>(NumberTable.Get<object>(table.Started, "m_DataTableHistoryScp"), "m_PercentageTextH");
            NumberTable.Until(() => shares[0].text == "0%");
            table.Server.Push("{\"cmd\":333,\"gameid\":\"12\",\"subcmd\":13,\"body\":{\"privatedata\":\"{\\\"his\\\":[{\\\"ball\\\":[1,1,2]},{\\\"ball\\\":[6,5,4]}]}\"}}");
            NumberTable.Until(() => shares[0].text != "0%");
            Assert.Equal(new[] { "33%", "16%", "0%", "16%", "16%", "16%" }, shares.Take(6).Select(t => t.text).ToArray());
        }
    }
}
