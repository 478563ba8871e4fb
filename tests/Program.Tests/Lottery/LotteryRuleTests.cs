using System.Collections.Generic;
using System.Linq;
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the bet panels rest on: odds and discounts, and the bets the combination panels make.</summary>
public class LotteryRuleTests
{
    /// <summary>
    /// Reads the arguments as bet type and odds pairs; with an odd count, the last value is dropped
    /// by the integer halving.
    /// </summary>
    static roomOdds[] Odds(params int[] typeAndOdds)
    {
        return Enumerable.Range(0, typeAndOdds.Length / 2).Select(i => new roomOdds { betType = typeAndOdds[2 * i], odds = typeAndOdds[2 * i + 1] }).ToArray();
    }

    /// <summary>
    /// Discounts and odds are scaled integers: disc_4d 6600 removes 66% of a stake, and odds are
    /// divided by 10000 for display, so 20000000 reads as 2000.
    /// </summary>
    static readonly oneRoom FourD = new oneRoom
    {
        roomType = 1, multiple = 1000, minBet = 1000, maxBet = 1000000,
        disc = new roomDisc { disc_4d = 6600, disc_3d = 5900, disc_2d = 2900 },
        odds = Odds(1, 30000000, 2, 4000000, 3, 700000, 4, 700000, 5, 700000),
        specailOdds = new[] { new specalNumRoomOdds { betType = 1, detail = new[] { new specalNumOdds { specalNum = "1234", odds = 20000000 } } } },
        blockNum = new specalNumRoomOdds[0],
    };

    static readonly oneRoom Jitu = new oneRoom
    {
        roomType = 3, multiple = 1000, minBet = 1000, maxBet = 1000000, disc = new roomDisc { disc_normal = 1000 },
        odds = Odds(101, 80000, 103, 80000), specailOdds = new specalNumRoomOdds[0], blockNum = new specalNumRoomOdds[0],
    };

    /// <summary>The client in country 1, play mode A, with the 4D room (1234 pays its own odds) and the colok jitu room, without a server.</summary>
    static void InRoom()
    {
        // The status is serialized into fixRoomPrivate, which is where the room-enter body carries
        // the game's rooms and play mode.
        SC_SUBS_GAME_STATUS status = new SC_SUBS_GAME_STATUS { countryType = 1, isPlayModeA = true, gameUniqueId = "100", dateStr = "2024-01-01", roomLists = new[] { FourD, Jitu } };
        LotteryUi.Managers();
        LoginManager.GetInstance().mAccountBaseInfo = new AccountBaseInfo { id = "1", name = "player", icon = "" };
        // The single member's 100000 jetton is the starting balance.
        LobbyManager.GetInstance().roomEnterBody = new SC_CMD_ROOM_ENTER_body { roomInfo = new FixRoomInfo { fixRoomPrivate = JsonUtility.ToJson(status) }, memberlist = new[] { new RoomMember { jetton = 100000 } } };
    }

    [Fact]
    public void TheDiscountFollowsTheDigitsOfA4DBetAndTheRoomOtherwiseAndSpecialNumbersPayTheirOwnOdds()
    {
        InRoom();
        UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager>());

        root.SetGameId(1);
        oneBet special = root.CurBetData(FourD, "1234", "2", 1);
        // Stake 2 times multiple 1000 gives 2000; 1234 takes its special odds 20000000, and the 4D
        // discount 6600 leaves 2000 × 0.34 = 680 to pay.
        Assert.Equal(new long[] { 1, 20000000, 6600, 2000, 680 }, new long[] { special.roomType, special.odds, special.disc, special.betJetton, special.betActualJetton });
        Assert.Equal(30000000, root.CurBetData(FourD, "5678", "2", 1).odds);
        // The discount follows the number's digit count: with stake 1, three digits leave 1000 ×
        // 0.41 = 410 under disc_3d 5900, two digits leave 710 under disc_2d 2900, and bet type 9
        // keeps the full 1000.
        Assert.Equal(410, root.CurBetData(FourD, "123", "1", 2).betActualJetton);
        Assert.Equal(710, root.CurBetData(FourD, "56", "1", 5).betActualJetton);
        Assert.Equal(1000, root.CurBetData(FourD, "56", "1", 9).betActualJetton);
        // The special odds are read scaled down, 20000000 / 10000 = 2000; a number not on the list
        // gives 0.
        Assert.Equal(2000.0, root.WriteCurGameSpecialOdds(1, "1234"));
        Assert.Equal(0.0, root.WriteCurGameSpecialOdds(1, "4321"));

        root.SetGameId(3);
        oneBet colok = root.CurBetData(Jitu, "7", "5", 103);
        // Colok rooms use disc_normal for every bet: stake 5 makes 5000, less 10% gives 4500.
        Assert.Equal(new long[] { 3, 80000, 1000, 5000, 4500 }, new long[] { colok.roomType, colok.odds, colok.disc, colok.betJetton, colok.betActualJetton });
        // The discount amount itself, 5000 × 0.1 = 500; with odds of -2 it becomes 1000 × (-2 + 1)
        // × 0.1 = -100.
        Assert.Equal(500.0, root.WriteCurGameDisc(103, 5000, 1, 3), 3);
        // With negative odds the discount is taken from the stake times (odds + 1).
        Assert.Equal(-100.0, root.WriteCurGameDisc(103, 1000, -2, 3), 3);
        // A zero stake gives a zero discount.
        Assert.Equal(0.0, root.WriteCurGameDisc(103, 0, 1, 3));
    }

    [Fact]
    public void Game3CombinationsBetsEveryOrderOfTheDigitsOnce()
    {
        InRoom();
        UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager> { { 1, LotteryUi.Panel<Game3Combinations, Game3Item>() } });
        LotteryUi.Get<Dropdown>(root, "dropDown").value = 2;
        Frames.Run(2);
        Game3Combinations panel = LotteryUi.Get<List<GameObject>>(root, "allGame")[2].GetComponent<Game3Combinations>();
        Toggle[] kinds = LotteryUi.Get<Toggle[]>(panel, "toggleComb");
        List<string> bets = LotteryUi.Get<List<string>>(panel, "allTNums1");

        // Each call resets the panel, types the digits and a stake of 1 (thousand), switches on
        // the chosen kinds and returns how many bets the generate button left in the panel's list.
        int Generate(string digits, params int[] kindsOn)
        {
            panel.ClearGameData();
            LotteryUi.Get<Button>(panel, "numCombination").onClick.Invoke();
            foreach (char digit in digits)
            {
                root.CurClickNum(digit - '0');
            }
            LotteryUi.Get<Button>(panel, "curBet").onClick.Invoke();
            root.CurClickNum(1);
            foreach (int kind in kindsOn)
            {
                kinds[kind].isOn = true;
            }
            LotteryUi.Get<Button>(panel, "generate").onClick.Invoke();
            // 1123 has 4! / 2! = 12 distinct orders, because the repeated 1 halves the 24.
            return bets.Count;
        }

        // 4D of 1123: a repeated digit gives 12 orders, not 24.
        Assert.Equal(12, Generate("1123", 0));
        // 3D and front 2D of 123: 6 orders each, the 2D ones marked by their place.
        Assert.Equal(12, Generate("123", 1, 2));
        // The front 2D orders carry an F suffix, which keeps them apart from the 3D orders in the
        // same list.
        Assert.Contains("21F", bets);
        // Two digits make no 4D or 3D bet: refused.
        Assert.Equal(0, Generate("12", 0, 1));
    }

    [Fact]
    public void Game4DDCombinationsNarrowsTheHundredPairsByOddEvenAndBigSmall()
    {
        InRoom();
        UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager> { { 2, LotteryUi.Panel<Game4DDCOMBINATIONS, Game4Item>() } });
        LotteryUi.Get<Dropdown>(root, "dropDown").value = 3;
        Frames.Run(2);
        Game4DDCOMBINATIONS panel = LotteryUi.Get<List<GameObject>>(root, "allGame")[3].GetComponent<Game4DDCOMBINATIONS>();
        List<string> bets = LotteryUi.Get<List<string>>(panel, "myNumsBet");
        Button generate = LotteryUi.Get<Button>(panel, "Generate");

        LotteryUi.Get<Button>(panel, "betNums").onClick.Invoke();
        root.CurClickNum(1);
        generate.onClick.Invoke();
        // Without a type picked, generate makes nothing.
        Assert.Empty(bets);
        LotteryUi.Get<Button[]>(panel, "toogleType")[2].onClick.Invoke();
        generate.onClick.Invoke();
        // The third type button yields all 100 two-digit pairs, and each filter halves them: 100,
        // 50, then 25 once both odd/even and big/small are set; the first pair left is 51.
        Assert.Equal(100, bets.Count);
        LotteryUi.Get<Button[]>(panel, "oddEvent")[0].onClick.Invoke();
        generate.onClick.Invoke();
        Assert.Equal(50, bets.Count);
        LotteryUi.Get<Button[]>(panel, "bigSmall")[1].onClick.Invoke();
        generate.onClick.Invoke();
        Assert.Equal(25, bets.Count);
        Assert.Equal("51", bets[0]);
    }

    [Fact]
    public void Game15KombinasiTakesTwoPicksALineAndSendsThemAsOneBet()
    {
        using (LotteryClient client = new LotteryClient(1, 13))
        {
            UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager> { { 13, LotteryUi.Panel<Game15Kombinasi, Game15Item>() } });
            client.Enter(0);
            root.SetGameId(13);
            GameObject[] lines = LotteryUi.Get<GameObject[]>(LotteryUi.Get<List<GameObject>>(root, "allGame")[root.currentItem].GetComponent<Game15Kombinasi>(), "objItem");
            foreach (Dropdown pick in lines.SelectMany(l => LotteryUi.Get<Dropdown[]>(l.GetComponent<Game15Item>(), "typeObj")))
            {
                pick.AddOptions(new List<string> { "BIG", "SMALL", "ODD", "EVEN", "?" });
                // Option 4 is the placeholder, so every pick starts unset.
                pick.value = 4;
            }
            Frames.Run(1);
            Dropdown[] picks = LotteryUi.Get<Dropdown[]>(lines[0].GetComponent<Game15Item>(), "typeObj");
            UITipsPage tips = LotteryUi.Push(LotteryUi.Make<UITipsPage>(), UGUITools.S_TIPSPAGE);

            // Kop small, then a stake: one pick is not a line.
            picks[1].value = 1;
            LotteryUi.Get<Button>(lines[0].GetComponent<Game15Item>(), "payBet").onClick.Invoke();
            root.CurClickNum(2);
            root.ConfirmBet();
            // A stake on a line with only one pick is refused with this tip, and the tip page is
            // popped before the next step.
            Assert.Equal("Line 1 has the wrong type", LotteryUi.Get<Text>(tips, "mContentText").text);
            UGUITools.Pop(UGUITools.S_TIPSPAGE);

            // With Ekor even as the second pick the other places are shut.
            picks[3].value = 3;
            // Once the line has its second pick, the remaining places are disabled.
            Assert.False(picks[0].enabled);
            UIMessageBoxPage box = LotteryUi.MessageBox();
            root.ConfirmBet();
            LotteryUi.Get<Button>(box, "mOkButton").onClick.Invoke();
            // Stake 2 is charged as 1800 against the starting 100000.
            Assert.True(Frames.Until(() => client.Balance == 100000 - 1800));
            // The bet sits as a JSON string inside the message, so its quotes appear escaped; both
            // picks travel in one bet as betType and betType_2.
            Assert.Contains(client.Server.Received, m => m.Contains("\\\"betType\\\":2006") && m.Contains("\\\"betType_2\\\":2016"));
        }
    }
}
