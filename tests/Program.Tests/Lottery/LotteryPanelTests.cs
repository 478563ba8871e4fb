using System;
using System.Collections.Generic;
using System.Linq;
using LotteryProto;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The bet panels: what is typed into each becomes bets that reach the game server stand-in, and its reply the root.</summary>
public class LotteryPanelTests
{
    /// <summary>Taps a row's button (the index-th of an array of them), then the keys on the pad.</summary>
    static void Tap(Component row, string button, int index, params int[] keys)
    {
        (index < 0 ? LotteryUi.Get<Button>(row, button) : LotteryUi.Get<Button[]>(row, button)[index]).onClick.Invoke();
        foreach (int key in keys)
        {
            UIGame40Root.GetInstance().CurClickNum(key);
        }
    }

    /// <summary>Presses a key of the landscape key pad.</summary>
    static void Key(string key)
    {
        LotteryUi.Get<Button>(LotteryUi.Get<GameObject>(UIGame40Root.GetInstance(), "keysObj").GetComponent<UIGame40Keys>(), key).onClick.Invoke();
    }

    /// <summary>
    /// Country 1 entered in the play mode given, with room type roomType (the quick bet: its five
    /// rooms), and its panel TPanel (rows TRow) at the prefab index given (else roomType): type fills
    /// it, the player confirms, and the bets sent come back as roomType/betType/betNumber/betJetton
    /// once the server's reply has reached the root; after, if given, sees the panel once it is cleared.
    /// </summary>
    static string[] Bets<TPanel, TRow>(int roomType, Action<TPanel, TRow[]> type, int prefab = -1, int mode = 0, Action<TPanel> prepare = null, Func<TPanel> make = null, int item = -1, string rowsField = "objItem", long discount = -1, Action<TPanel, TRow[]> after = null) where TPanel : GameIDManager where TRow : Component
    {
        using (LotteryClient client = roomType == (int)gameType.quickBet ? new LotteryClient(1, 8, 9, 10, 11, 12) : new LotteryClient(1, roomType))
        {
            TPanel template = make != null ? make() : LotteryUi.Panel<TPanel, TRow>(rowsField);
            prepare?.Invoke(template);
            UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager> { { prefab < 0 ? roomType : prefab, template } });
            client.Enter(mode);
            root.SetGameId(roomType);
            LotteryUi.Get<Dropdown>(root, "dropDown").value = item < 0 ? root.currentItem : item;
            Frames.Run(1);
            TPanel panel = LotteryUi.Get<List<GameObject>>(root, "allGame")[root.currentItem].GetComponent<TPanel>();
            TRow[] rows = LotteryUi.Get<GameObject[]>(panel, rowsField).Select(r => r.GetComponent<TRow>()).ToArray();
            type(panel, rows);
            UIMessageBoxPage box = LotteryUi.MessageBox();
            Key("confirm");
            LotteryUi.Get<Button>(box, "mOkButton").onClick.Invoke();
            Assert.True(Frames.Until(() => LotteryUi.Get<Text>(root, "myCoin").text != "100,000"));
            Assert.Equal(MoneyConvert.GetThousandsSeparator(client.Balance), LotteryUi.Get<Text>(root, "myCoin").text);
            if (discount >= 0)
            {
                // After the wheel's three seconds the panel is cleared and the reply's tickets show, with their discount.
                UILotteryDetailsPage details = LotteryUi.Push(LotteryUi.Make<UILotteryDetailsPage>(), UGUITools.S_GAME40_SENDBET);
                Frames.Run(200);
                Assert.Equal("Transaction Details", LotteryUi.Get<Text>(details, "titleTxt").text);
                Assert.Equal(discount, LotteryUi.Get<List<BetListOneCell>>(details, "itemBetList").Last().dis);
            }
            if (after != null)
            {
                // The panel is cleared after the wheel's three seconds.
                Frames.Run(200);
                after(panel, rows);
            }
            JObject sent = client.Server.Received.Select(JObject.Parse).Last(m => (int?)m["subcmd"] == 1);
            return JsonUtility.FromJson<CS_SUBS_SEND_BET>((string)sent["body"]["privatedata"]).betLists.Select(b => b.roomType + "/" + b.betType + "/" + b.betNumber + "/" + b.betJetton).ToArray();
        }
    }

    /// <summary>Each row has its four digit buttons, and its odds text the places of the special odds, as the prefab's.</summary>
    static void Rows4D<TRow>(GameIDManager panel) where TRow : Component
    {
        foreach (GameObject row in LotteryUi.Get<GameObject[]>(panel, "objItem"))
        {
            LotteryUi.Set(row.GetComponent<TRow>(), "numsBtn", LotteryUi.Get<Button[]>(row.GetComponent<TRow>(), "numsBtn").Take(4).ToArray());
            LotteryUi.Path(LotteryUi.Get<Text>(row.GetComponent<TRow>(), "txtOdds").transform, "TextOdds2");
            LotteryUi.Path(LotteryUi.Get<Text>(row.GetComponent<TRow>(), "txtOdds").transform, "TextOdds3");
        }
    }

    [Fact]
    public void The4DPanelsBetTheDigitsTypedInEitherPlayMode()
    {
        // Game1 takes a digit a tap: 4D 9081 for 3 and 2D rear 56 for 12 (thousand), at the room's odds, less their discount.
        Assert.Equal(new[] { "1/1/9081/3000", "1/5/56/12000" }, Bets<Game1, Game1Item>(1, (panel, rows) =>
        {
            for (int i = 0; i < 4; i++) Tap(rows[1], "numsBtn", i, new[] { 9, 0, 8, 1 }[i]);
            Tap(rows[1], "payBet", -1, 3);
            Tap(rows[2], "numsBtn", 2, 5);
            Tap(rows[2], "numsBtn", 3, 6);
            Tap(rows[2], "payBet", -1, 1, 2);
            Assert.Equal(new[] { "3000x", "1,020", "70x", "8,520" }, rows.Skip(1).Take(2).SelectMany(r => new[] { LotteryUi.Get<Text>(r, "txtOdds").text, LotteryUi.Get<Text>(r, "txtSubtotal").text }));
            Assert.Equal(new long[] { 1020, 8520 }, rows.Skip(1).Take(2).Select(r => r.CurBetData().betActualJetton));
        }, 0, prepare: Rows4D<Game1Item>, after: (panel, rows) =>
        {
            // Charged once, and every row emptied: a second confirm finds nothing to send.
            Assert.Equal("90,460", LotteryUi.Get<Text>(UIGame40Root.GetInstance(), "myCoin").text);
            Assert.All(rows, r => Assert.Equal(0, r.CurNumType() + r.CurBetNum()));
            UIMessageBoxPage box = LotteryUi.MessageBox();
            Key("confirm");
            Assert.Equal("Please check again the detail ", LotteryUi.Get<Text>(box, "mContentText").text);
            // A stake typed again before any digit has no type, so no discount yet.
            Tap(rows[2], "payBet", -1, 5);
            Assert.Equal("0", LotteryUi.Get<Text>(rows[2], "txtDiscount").text);
        }));
        // Game2Special (mode B, bet types shifted by 20) moves on to the next place itself.
        // The 4D stake of 5 pays 5000 less the room's 66%.
        Assert.Equal(new[] { "2/21/1234/5000" }, Bets<Game2Special, Game2Item>(2, (panel, rows) =>
        {
            Tap(rows[1], "numsBtn", 0, 1, 2, 3, 4, 5);
            Assert.Equal(1700, rows[1].CurBetData().betActualJetton);
        }, 0, 1, Rows4D<Game2Item>, after: (panel, rows) =>
        {
            // Cleared, the row has no type, so a stake typed again has no discount yet.
            Tap(rows[1], "payBet", -1, 5);
            Assert.Equal("0", LotteryUi.Get<Text>(rows[1], "txtDiscount").text);
        }));
    }

    [Fact]
    public void TheColokPanelsBetTheirNumbersAndAnimals()
    {
        // Colok bebas bets the row's digit, bebas 2D two digits, naga three; the Shio row's animal comes from the room's list.
        Assert.Equal(new[] { "4/201/2/5000" }, Bets<Game6ColokBebas, Game6Item>(4, (panel, rows) => Tap(rows[2], "payBet", -1, 5), discount: 500));
        Assert.Equal(new[] { "5/301/12/5000" }, Bets<Game7ColokBebas2D, Game7Item>(5, (panel, rows) => { Tap(rows[1], "numsBtn", 0, 1, 2); Tap(rows[1], "payBet", -1, 5); }));
        Assert.Equal(new[] { "6/401/123/5000" }, Bets<Game8Naga, Game8Item>(6, (panel, rows) => Tap(rows[1], "numsBtn", 0, 1, 2, 3, 5)));
        Assert.Equal(new[] { "7/503/0/5000" }, Bets<Game9ColokShio, Game9Item>(7, (panel, rows) =>
        {
            LotteryUi.Get<Dropdown>(rows[1], "type").value = 3;
            Frames.Run(1);
            Tap(rows[1], "payBet", -1, 5);
        }, prepare: panel =>
        {
            foreach (GameObject row in LotteryUi.Get<GameObject[]>(panel, "objItem"))
            {
                LotteryUi.Get<Dropdown>(row.GetComponent<Game9Item>(), "type").AddOptions(Enumerable.Range(0, 13).Select(i => "?").ToList());
            }
        }));
    }

    [Fact]
    public void ThePickPanelsAndTheQuickBetBetTheKindPicked()
    {
        // Tengah-tepi, Dasar and 50-50 rows pick one of two kinds; Silang-homo and Kembang-kempis rows are a kind each.
        Assert.Equal(new[] { "8/602/0/5000", "8/601/0/3000" }, Bets<Game10ColokTengaHtepi, Game10Item>(8, (panel, rows) =>
        {
            Tap(rows[1], "toogleType", 1);
            Tap(rows[1], "payBet", -1, 5);
            Tap(rows[2], "toogleType", 0);
            Tap(rows[2], "payBet", -1, 3);
        }, after: (panel, rows) =>
        {
            // Every row emptied, its kind too: a second confirm finds nothing to send.
            UIMessageBoxPage box = LotteryUi.MessageBox();
            Key("confirm");
            Assert.Equal("Please check again the detail ", LotteryUi.Get<Text>(box, "mContentText").text);
        }));
        Assert.Equal(new[] { "9/702/0/5000" }, Bets<Game11Dasar, Game11Item>(9, (panel, rows) => { Tap(rows[1], "toogleType", 1); Tap(rows[1], "payBet", -1, 5); }));
        Assert.Equal(new[] { "10/808/0/5000" }, Bets<Game1250, Game12Item>(10, (panel, rows) => { Tap(rows[1], "toogleType", 1); Tap(rows[1], "payBet", -1, 5); }));
        Assert.Equal(new[] { "11/903/0/5000" }, Bets<Game13SilangHomo, Game13Item>(11, (panel, rows) => Tap(rows[1], "payBet", -1, 5)));
        Assert.Equal(new[] { "12/1004/0/5000" }, Bets<Game14KembangKempis, Game14Item>(12, (panel, rows) => Tap(rows[1], "payBet", -1, 5)));
        // The quick bet sends at once, without asking.
        Assert.Equal(new[] { "9/704/0/5000" }, Bets<Game16QuickBet, Transform>(14, (panel, rows) => Tap(rows[4].GetComponent<Game16Item2>(), "toogleType", 1, 5), make: LotteryUi.QuickBet));
    }

    [Fact]
    public void TheCombinationPanelsSendEachBetTheyMade()
    {
        // The 3D orders of 123, and the even small rear pairs, each for a stake of 1 (thousand).
        string[] orders = Bets<Game3Combinations, Game3Item>(1, (panel, rows) =>
        {
            Tap(panel, "numCombination", -1, 1, 2, 3);
            Tap(panel, "curBet", -1, 1);
            LotteryUi.Get<Toggle[]>(panel, "toggleComb")[1].isOn = true;
            Tap(panel, "generate", -1);
        }, 1, item: 2);
        Assert.Equal(new[] { "123", "132", "213", "231", "312", "321" }, orders.Select(b => b.Split('/')[2]).OrderBy(n => n));
        Assert.All(orders, b => Assert.Matches("^1/2/.*/1000$", b));
        string[] pairs = Bets<Game4DDCOMBINATIONS, Game4Item>(1, (panel, rows) =>
        {
            Tap(panel, "betNums", -1, 1);
            Tap(panel, "toogleType", 2);
            Tap(panel, "oddEvent", 1);
            Tap(panel, "bigSmall", 0);
            Tap(panel, "Generate", -1);
        }, 2, item: 3);
        Assert.Equal(25, pairs.Length);
        Assert.Contains("1/5/48/1000", pairs);
    }

    [Fact]
    public void TheSlipsOfTheColokRoomsSendTheirLines()
    {
        Action<Component> add = panel => Key("AddSlip");
        // A slip line shows the bet's digits, one a slot.
        Func<int, Action<Component>> slots = digits => panel =>
        {
            foreach (GameObject line in LotteryUi.Get<GameObject[]>(panel, "objSlip"))
            {
                LotteryUi.Set(line.GetComponent<GameSlipItem>(), "itemNum", LotteryUi.Get<GameObject[]>(line.GetComponent<GameSlipItem>(), "itemNum").Take(digits).ToArray());
            }
        };
        // Colok jitu: a digit in one of the four places, then the stake.
        Assert.Equal(new[] { "3/103/7/5000" }, Bets<AddToSlipJituGame, GameSlipItem>(3, (panel, rows) => { Tap(panel, "numsBtn", 2, 7, 5); add(panel); }, rowsField: "objSlip"));
        Assert.Equal(new[] { "5/301/12/5000" }, Bets<AddToSlipBebas2DGame, GameSlipItem>(5, (panel, rows) => { Tap(panel, "numsBtn", 0, 1, 2, 5); add(panel); }, rowsField: "objSlip", prepare: slots(2)));
        Assert.Equal(new[] { "6/401/123/5000" }, Bets<AddToSlipNagaGame, GameSlipItem>(6, (panel, rows) => { Tap(panel, "numsBtn", 0, 1, 2, 3, 5); add(panel); }, rowsField: "objSlip", prepare: slots(3)));
        Assert.Equal(new[] { "7/503/0/5000" }, Bets<AddToSlipShioGame, GameSlipItem>(7, (panel, rows) =>
        {
            LotteryUi.Get<Dropdown>(panel, "type").value = 3;
            Frames.Run(1);
            Tap(panel, "payBet", -1, 5);
            add(panel);
        }, rowsField: "objSlip", prepare: panel =>
        {
            LotteryUi.Get<Dropdown>(panel, "type").AddOptions(Enumerable.Range(0, 13).Select(i => "?").ToList());
            LotteryUi.Get<Dropdown>(panel, "type").captionText = LotteryUi.Get<Text>(panel, "txtType");
            // The slip's lines start hidden, as the prefab holds them.
            foreach (GameObject line in LotteryUi.Get<GameObject[]>(panel, "objSlip"))
            {
                line.SetActive(false);
            }
        }));
    
        // Kombinasi: two picks (Kop small, Ekor even here) make one bet of both types; a pick changed afterwards keeps its place.
        Assert.Equal(new[] { "13/2002/0/5000" }, Bets<AddToSlipKombinasiGame, GameSlipItem>(13, (panel, rows) =>
        {
            LotteryUi.Get<Dropdown[]>(panel, "typeObj")[0].value = 0;
            LotteryUi.Get<Dropdown[]>(panel, "typeObj")[3].value = 3;
            LotteryUi.Get<Dropdown[]>(panel, "typeObj")[0].value = 1;
            Tap(panel, "payBet", -1, 5);
            add(panel);
        }, rowsField: "objList", prepare: panel =>
        {
            foreach (Dropdown pick in LotteryUi.Get<Dropdown[]>(panel, "typeObj"))
            {
                pick.AddOptions(new List<string> { "BIG", "SMALL", "ODD", "EVEN", "?" });
            }
            foreach (GameObject line in LotteryUi.Get<GameObject[]>(panel, "objList"))
            {
                line.SetActive(false);
            }
        }));
    }
}
