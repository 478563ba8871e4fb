using Xunit;

/// <summary>
/// A round of each number game played with the table's buttons: the server's start, bet, confirm
/// and result reach the game's root through NetworkManager, LobbyManager and GlobalEventNotify,
/// and the confirmed bet reaches the game server stand-in, which settles it into the balance that
/// the root shows.
/// </summary>
public class NumberRoundTests
{
    internal static NumberTable Roulette(long maxBet = 1000000, int betSeconds = 4)
    {
        NumberTable table = new NumberTable("7", maxBet, betSeconds);
        table.Root<Game7.UIGame7Root>(root =>
        {
            NumberTable.Part<Game7.UIGame7DataPayout>(root, "mDataBaseScp");
            NumberTable.Part<Game7.UIGame7DataPayout>(root, "mDataBaseScp");
            NumberTable.Part<Game7.UIGame7DataHistory>(root, "mDataBaseScp");
            Game7.UIGame7DataStatistic statistic = NumberTable.Part<Game7.UIGame7DataStatistic>(root, "mDataBaseScp");
            NumberTable.Cells(statistic, "mKuangkuangRoot", 96);
            NumberTable.Cells(statistic, "mQuanQuanRoot", 96);
            NumberTable.Layouts(NumberTable.Get<UnityEngine.Component>(root, "mTableChipsScp"), "mTableChipsItem24", "mTableChipsItem36", "mTableChipsItem50");
        });
        return table;
    }

    internal static NumberTable Oglok(long maxBet = 1000000, int betSeconds = 4)
    {
        NumberTable table = new NumberTable("12", maxBet, betSeconds);
        table.Root<Game12.UIGame12Root>(root =>
        {
            NumberTable.Layouts(NumberTable.Get<UnityEngine.Component>(root, "mTableChipsScp"), "mTableChipsItem");
            NumberTable.Scrolled(NumberTable.Get<object>(root, "m_DataTableHistoryScp"), typeof(UIGame12CustomizeSlide), "mContentH", "mContentV");
            NumberTable.Scrolled(NumberTable.Get<object>(root, "m_DataHishtoryScp"), typeof(UnityEngine.UI.ScrollRect), "mContentH", "mContentV");
        });
        return table;
    }

    internal static NumberTable Sicbo(long maxBet = 1000000, int betSeconds = 4)
    {
        NumberTable table = new NumberTable("13", maxBet, betSeconds);
        table.Root<Game13.UIGame13Root>(root =>
        {
            NumberTable.Layouts(NumberTable.Get<UnityEngine.Component>(root, "mTableChipsScp"), "mTableChipsItem");
            NumberTable.Scrolled(NumberTable.Get<object>(root, "m_DataHishtorysScp"), typeof(UnityEngine.UI.ScrollRect), "mContentH", "mContentV");
            object record = NumberTable.Get<object>(root, "m_DataRecordScp");
            foreach (string cells in new[] { "mKuangkuangRoot", "mKuangkuangRootV", "mQuanQuanRoot", "mQuanQuanRootV" })
            {
                NumberTable.Cells(record, cells, 96);
            }
        });
        return table;
    }

    /// <summary>A 5000 chip on one cell, confirmed, then the result.</summary>
    internal static void Round(NumberTable table, params object[] cell)
    {
        NumberTable.Until(() => !string.IsNullOrEmpty(table.Value<string>("CurUniqueId")));
        table.Click("mTableButtonsScp", "mBetChipsButtonsK", 1);
        table.Click(cell);
        NumberTable.Until(() => table.Value<long>("CurUnConfirmChips") == 5000);
        table.Click("mTableButtonsScp", "mConfirmButtonH");
        NumberTable.Until(() => table.Value<long>("CurConfirmBetChips") == 5000);
        Assert.Equal(1, table.Sent(2));
        GameServer.Account account = table.Server.World.Accounts["player1"];
        Assert.Equal(95000, account.Balance);
        NumberTable.Until(() => table.Value<long>("CurWinLose") != 0 || account.Balance != 95000);
        NumberTable.Until(() => table.Value<long>("CurTotalJotten") == account.Balance);
        Assert.Equal(account.Balance - 100000, table.Value<long>("CurWinLose"));
    }

    [Fact]
    public void RouletteRound()
    {
        using (NumberTable table = Roulette())
        {
            Round(table, "mTableChipsScp", "CurTableChipsItem", "mTableNumberChipsBtnHorizontal", 8);
        }
    }

    [Fact]
    public void OglokRound()
    {
        using (NumberTable table = Oglok())
        {
            Round(table, "mTableChipsScp", "mTableChipsItem", "m_TableButtonH", 2);
        }
    }

    [Fact]
    public void SicboRound()
    {
        using (NumberTable table = Sicbo())
        {
            Round(table, "mTableChipsScp", "mTableChipsItem", "m_TableButtonH", 0);
        }
    }
}
