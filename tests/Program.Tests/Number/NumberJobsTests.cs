using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The table's other jobs after a round, each through the root's buttons to the game server
/// stand-in and back: same bet as the last round, double, undo and clear, a confirm with nothing
/// to confirm (the server's bet error), the payment history and the detail of its row, the table's
/// own pages, and leaving the table for the lobby with the balance the server settled.
/// </summary>
public class NumberJobsTests
{
    static void AfterARound(NumberTable table, object[] cell, string payment, object page, object detail, Action pages = null)
    {
        NumberTable.Rows(page, page is Game7.UIGame7DataHistory ? 1 : 0);
        NumberRoundTests.Round(table, cell);
        string round = table.Value<string>("CurUniqueId");
        NumberTable.Until(() => table.Value<string>("CurUniqueId") != round);
        Func<long> unconfirmed = () => table.Value<long>("CurUnConfirmChips");
        table.Click("mTableButtonsScp", "mSameButtonH");
        NumberTable.Until(() => unconfirmed() == 5000);
        table.Click(cell);
        NumberTable.Until(() => unconfirmed() == 10000);
        table.Click("mTableButtonsScp", "mBet2xButtonH");
        NumberTable.Until(() => unconfirmed() == 20000);
        table.Click("mTableButtonsScp", "mUndoButtonH");
        NumberTable.Until(() => unconfirmed() == 10000);
        table.Click("mTableButtonsScp", "mClearButtonH");
        NumberTable.Until(() => unconfirmed() == 0);

        Text tip = NumberTable.Get<Text>(NumberTable.Get<object>(table.Started, "mTableTipsScp"), "mInfoText");
        table.Click("mTableButtonsScp", "mConfirmButtonH");
        NumberTable.Until(() => tip.text == "Nothing to confirm, or the balance is short.");

        // The round's row (history id 1) opens its detail.
        Transform rows = NumberTable.Get<GameObject>(page, "mContentH").transform;
        table.Click("mTableButtonsScp", payment);
        NumberTable.Until(() => rows.Find("1") != null);
        Text title = NumberTable.Get<Text>(detail, "mTitleText");
        rows.Find("1").GetComponent<Button>().onClick.Invoke();
        NumberTable.Until(() => title.text.Length > 0);
        // The row is typed by the round's outcome for the player, and its detail lists the bet.
        Assert.Equal(table.Server.World.Accounts["player1"].Balance > 100000 ? "WIN" : "BET", rows.Find("1").Find("text_type").GetComponent<Text>().text);
        Assert.Equal(1, NumberTable.Get<GameObject>(detail, "mValueContent").transform.childCount);
        pages?.Invoke();

        table.Click("mTableButtonsScp", "mLeaveButton");
        table.Click("mBoxInfoScp", "mButtonOk");
        NumberTable.Until(() => com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateHome");
        Assert.Equal(table.Server.World.Accounts["player1"].Balance, LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin);
    }

    [Fact]
    public void RouletteJobs()
    {
        using (NumberTable table = NumberRoundTests.Roulette())
        {
            Game7.UIGame7DataHistory page = NumberTable.Get<Component>(table.Started, "mDataBaseScp").GetComponentsInChildren<Game7.UIGame7DataHistory>(true)[0];
            NumberTable.Scrolled(page, typeof(ScrollRect), "mContentH", "mContentV");
            Component pages = NumberTable.Get<Component>(table.Started, "mDataBaseScp");
            AfterARound(table, new object[] { "mTableChipsScp", "CurTableChipsItem", "mTableNumberChipsBtnHorizontal", 8 }, "mHistoryButton", page, NumberTable.Get<object>(table.Started, "mHistoryDetail"), () =>
            {
                // The statistics show the round's ball in the last balls and at the head of the odd/even road; the payout page lists the kinds that the table pays.
                table.Click("mTableButtonsScp", "mStatisticButton");
                Game7.UIGame7DataStatistic statistic = pages.GetComponentsInChildren<Game7.UIGame7DataStatistic>()[0];
                string ball = NumberTable.Get<Text[]>(statistic, "mHistoryTestsH")[0].text;
                Assert.InRange(int.Parse(ball), 1, 24);
                Assert.Equal(ball, NumberTable.Get<GameObject[,]>(statistic, "mKuangKuang")[0, 0].GetComponentInChildren<Text>().text);
                table.Click("mTableButtonsScp", "mPayoutButton");
                // The 24-ball table pays on six kinds: no dozens and no heads.
                Assert.Equal(6, NumberTable.Get<GameObject>(pages.GetComponentsInChildren<Game7.UIGame7DataPayout>()[0], "mContentH").transform.childCount);
            });
        }
    }

    [Fact]
    public void OglokJobs()
    {
        using (NumberTable table = NumberRoundTests.Oglok())
        {
            AfterARound(table, new object[] { "mTableChipsScp", "mTableChipsItem", "m_TableButtonH", 2 }, "m_PaymentButton", NumberTable.Get<object>(table.Started, "m_DataHishtoryScp"), NumberTable.Get<object>(table.Started, "mHistoryDetail"));
        }
    }

    [Fact]
    public void SicboJobs()
    {
        using (NumberTable table = NumberRoundTests.Sicbo())
        {
            // SICBO's own pages: the dice of the last rounds (the first round, 1001, among them) and the roads of their sums.
            Transform rounds = NumberTable.Get<GameObject>(NumberTable.Get<object>(table.Started, "m_DataHishtoryScp"), "mContentH").transform;
            GameObject road = NumberTable.Get<GameObject[,]>(NumberTable.Get<object>(table.Started, "m_DataRecordScp"), "mKuangKuang")[0, 0];
            AfterARound(table, new object[] { "mTableChipsScp", "mTableChipsItem", "m_TableButtonH", 0 }, "m_PaymentButton", NumberTable.Get<object>(table.Started, "m_DataHishtorysScp"), NumberTable.Get<object>(table.Started, "mHistoryDetail"), () =>
            {
                table.Click("mTableButtonsScp", "m_HistoryButton");
                NumberTable.Until(() => rounds.childCount > 0 && rounds.GetChild(0).GetComponent<Text>().text == "1001");
                table.Click("mTableButtonsScp", "m_RecordButton");
                NumberTable.Until(() => road.activeSelf && int.Parse(road.GetComponentInChildren<Text>().text) >= 3);
            });
        }
    }
}
