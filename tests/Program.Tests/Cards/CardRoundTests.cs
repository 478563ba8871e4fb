using System;
using com.CalriTia.StateMachine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A round of each card game: the player sits, the server's messages reach the game's root
/// through NetworkManager, LobbyManager and GlobalEventNotify, and the player's plays reach the
/// game server stand-in.
/// </summary>
public class CardRoundTests
{
    static readonly string[] TurnButtons = { "BetButton", "CheckButton", "CallButton", "FoldButton", "AllInButton", "RaiseButton" };

    /// <summary>
    /// Sits the player in the chair asked for (0 unless given) through the take-coin page, then,
    /// at each turn that the server gives it, waits for the turn bar to open and checks (or calls)
    /// there, until the round is kept in the history; returns what observe read at each turn.
    /// play, when given, acts at each turn (by its index) in place of the check.
    /// </summary>
    static List<int> CheckEveryTurn(CardTable table, MonoBehaviour turnBar, Func<int> observe, Action<int, Component[]> play = null, int chair = 0)
    {
        Component[] items = CardTable.Field<Component[]>(turnBar, "mTurnOperTapArray");
        for (int i = 0; i < TurnButtons.Length; i++)
        {
            items[i].name = TurnButtons[i];
        }
        Transform bar = CardTable.Field<Image>(turnBar, "mTurnRootImage").transform;
        Frames.Run(2);
        UITakeCoinPage take = CardTable.Build<UITakeCoinPage>(1, new string[0]);
        Frames.Run(2);
        long coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        take.OpenTakeCoinPage(coin, 1000, coin / 4, table.GameId, "1", UITakeCoinPage.OPENTYPE_SITDOWN, chair, true);
        CardTable.Click(take, "mBuyBtn");
        List<int> seen = new List<int>();
        while (!table.Account.History.ContainsKey(table.GameId))
        {
            CardTable.Until(() => table.Account.History.ContainsKey(table.GameId) || bar.localPosition.y == 0);
            if (bar.localPosition.y == 0)
            {
                seen.Add(observe());
                int sent = table.Sent(4);
                (play ?? ((turn, all) => Tap(all[all[1].gameObject.activeSelf ? 1 : 2])))(seen.Count - 1, items);
                CardTable.Until(() => table.Sent(4) > sent);
            }
        }
        return seen;
    }

    static void Tap(Component item)
    {
        EventTriggerListener.Get(item.gameObject).OnPointerClick(null);
    }

    /// <summary>
    /// The Texas round, at the chair asked for: the player raises before the flop through the
    /// confirm page (opening it tells the server, GM 4/11), checks on the flop and the turn and
    /// folds on the river; the result shows its pot before the next round is dealt, and the history
    /// page shows the round's table and blinds; then buys the jackpot, adds chips and stands up,
    /// each reply shown on the table.
    /// </summary>
    [Fact]
    public void Texas_round_is_dealt_to_the_table_and_its_raise_checks_and_fold_reach_the_server()
    {
        using (CardTable table = new CardTable("4"))
        {
            UIGame4Root root = CardTable.Build<UIGame4Root>(9, new[] { "SelectPoker", "jiantou", "Text", "ImageBig", "Poker0", "Poker1", "touxiang" });
            // The chips a seat wins fly on the table, which holds them.
            foreach (UIGame4GetChipsAnimation chips in root.GetComponentsInChildren<UIGame4GetChipsAnimation>(true))
            {
                CardTable.Set(chips, "mFather", root.transform);
            }
            List<int> board = CheckEveryTurn(table, CardTable.Field<UIGame4TurnBar>(root, "mTurnBar"), () => CardTable.Field<List<int>>(root, "mPublicPokerList").Count, (turn, items) =>
            {
                if (turn == 0)
                {
                    UIGame4ConfirmPage confirm = LobbyWorld.OnStack(UGUITools.S_GAMECONFIRMPAGE, CardTable.Build<UIGame4ConfirmPage>(9, new[] { "Text" }));
                    CardTable.Field<Button>(confirm, "mAllInButton").transform.Find("Text").gameObject.AddComponent<UGUILocText>();
                    Tap(items[5]);
                    CardTable.Until(() => table.Sent(11) == 1);
                    CardTable.Click(confirm, "mConfirmButton");
                }
                else
                {
                    Tap(items[turn == 3 ? 3 : 1]);
                }
            }, 3);
            Assert.Equal(new[] { 0, 3, 4, 5 }, board);
            Assert.Equal(3, LobbyManager.GetInstance().GetMasterChairIDReal());
            // The result shows its hands, then its pot, before the next round is dealt.
            UIGameResultControl result = CardTable.Field<UIGameResultControl>(root, "mGameResultControl");
            Text round = CardTable.Field<Text>(root, "mRoomUniqueId");
            CardTable.Until(() => CardTable.Field<int>(result, "mStepIndex") == 1);
            Assert.Equal("1", round.text);
            CardTable.Until(() => round.text == "2");
            string[] bets = table.Server.Received.Where(m => m.Contains("\"subcmd\":4,")).Select(m => System.Text.RegularExpressions.Regex.Match(m, @"betType\\"":(\d+)").Groups[1].Value).ToArray();
            Assert.Equal(new[] { "8", "2", "2", "1" }, bets);
            UIHistoryPage history = CardTable.Build<UIHistoryPage>(9, new[] { "SelectPoker", "jiantou", "Text", "ImageBig", "Poker0", "Poker1", "touxiang" });
            history.OpenHistoryPage();
            CardTable.Until(() => CardTable.Field<Text>(history, "mRoomInfoValueText").text == "50/100");
            Assert.Equal(LocManager.GetInstance().GetText(enLanguage.KEY_GAME4_TABLE) + LocManager.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST) + " 001", CardTable.Field<Text>(history, "mRoomInfoIDText").text);

            UIGame4BuyJackpot jackpot = CardTable.Field<UIGame4BuyJackpot>(root, "mGame4BuyJackpot");
            // The built panel's twin (mSyncAnotherBuyScript, here its child) listened last: the table's own listens in its place.
            CardTable.Field<UIGame4BuyJackpot>(jackpot, "mSyncAnotherBuyScript").gameObject.SetActive(false);
            jackpot.gameObject.SetActive(false);
            jackpot.gameObject.SetActive(true);
            CardTable.Click(jackpot, "m500Button");
            CardTable.Until(() => CardTable.Field<Image>(jackpot, "m500CheckImg").gameObject.activeSelf);

            UITakeCoinPage add = LobbyWorld.OnStack(UGUITools.S_TAKECOINPAGE, CardTable.Build<UITakeCoinPage>(1, new string[0]));
            Frames.Run(2);
            CardTable.Click(root, "mAddChipsButton");
            CardTable.Click(add, "mBuyBtn");
            CardTable.Until(() => table.Sent(14) == 1 && table.Account.Balance == 0 && LoginManager.GetInstance().GetAccountBaseInfo().coin == 0);

            CardTable.Click(CardTable.Build<UIGame4BackPage>(1, new string[0]), "mStandOprButton");
            CardTable.Until(() => LobbyManager.GetInstance().GetMasterChairIDReal() < 0);
            Assert.Equal(1, table.SentCmd(30));
        }
    }

    /// <summary>The children that the parts of a Domino table (2D or 3D) look up by name.</summary>
    static readonly string[] DominoParts = { "SelectPoker", "jiantou", "Text", "Image", "touxiang", "PokerUp", "PokerDown", "Card", "Root", "bkg", "FrontLine", "ChipsCount", "TableImage5", "Chips", "Chips (1)", "Chips (2)", "Chips (3)", "Chips (4)", "Chips (5)", "Chips (6)", "Chips (7)" };

    [Fact]
    public void Domino_rounds_are_dealt_to_the_table_with_a_second_player_settled_and_listed_in_the_history_and_its_checks_last_tile_stand_up_and_leave_reach_the_server()
    {
        using (CardTable table = new CardTable("5"))
        {
            // A second player, seated by the server without a client (as its house seats are) and played from here.
            GameServer.World world = table.Server.World;
            GameServer.Games.Game game = world.Games.Get("5");
            GameServer.Session other = new GameServer.Session(null) { Account = new GameServer.Account { Id = "other", NickName = "other", Balance = world.StartBalance } };
            Func<int> rounds = () => table.Account.History.TryGetValue("5", out List<string> kept) ? kept.Count : 0;

            UIGame5Root root = CardTable.Prepare<UIGame5Root>(7, DominoParts, ("mFlyingChips", 3), ("mUnOpenPokerArray", 4), ("mUserBarItemArray", 8), ("mStartTf", 2), ("mEndTf", 2));
            // The first seat is the player's, named as the seat and its tiles read their names; its big tile is a drag card.
            Game5.UIGame5Player seat = CardTable.Field<Game5.UIGame5Player[]>(root, "mGame4PlayerArray")[0];
            seat.name = "PlayerInfo_0 (0)";
            Game5.UIGame5PlayerPoker mine = CardTable.Field<Game5.UIGame5PlayerPoker>(seat, "mUIGame4PlayerPokerGame");
            mine.name = "PokerGame";
            // Each tile point's text sits in a bubble of its own, which the tiles show and hide.
            foreach (Text point in CardTable.Field<Text[]>(mine, "mCardPointText"))
            {
                Transform bubble = new GameObject("CardPoint").transform;
                bubble.SetParent(mine.transform, false);
                point.transform.SetParent(bubble, false);
            }
            Button bigTile = CardTable.Part<UIGame5DragCard>(1, new string[0]).gameObject.AddComponent<Button>();
            CardTable.Set(mine, "mBigCardGo", bigTile.gameObject);
            root.gameObject.SetActive(true);
            Game5.UIGame5TurnBar turnBar = CardTable.Field<Game5.UIGame5TurnBar>(root, "mTurnBar");
            Func<int> tiles = () => CardTable.Field<List<int>>(mine, "mHandCardFromServer").Count;
            List<int> hand = CheckEveryTurn(table, turnBar, tiles, (turn, items) =>
            {
                if (turn == 0)
                {
                    // The second player sits (at chair 3, the player at 2) once the player's first round is dealt, and plays from the next round on.
                    lock (world)
                    {
                        game.Enter(world, other, "1", 0);
                        game.SitDown(world, other, game.MinGold * 10, 3);
                    }
                    // A double tap on the check, a tenth of a second apart: it is sent once.
                    Tap(items[items[1].gameObject.activeSelf ? 1 : 2]);
                    Frames.Run(6);
                }
                if (turn == 1)
                {
                    // The fourth tile is revealed to the player alone; a double tap on it shows it to the table (GM 5/16), and the reply throws it on the table.
                    CardTable.Until(() => bigTile.gameObject.activeSelf);
                    bigTile.onClick.Invoke();
                    float first = Time.realtimeSinceStartup;
                    CardTable.Until(() => Time.realtimeSinceStartup > first);
                    bigTile.onClick.Invoke();
                    CardTable.Until(() => table.Sent(16) == 1 && !bigTile.gameObject.activeSelf && CardTable.Field<object>(mine, "enCurHandleType").ToString() == "paizhuozi");
                }
                Tap(items[items[1].gameObject.activeSelf ? 1 : 2]);
            }, 2);
            Assert.Equal(hand.Count, table.Sent(4));
            // The next two rounds, with the second player: the player checks (or calls) at its turns, the second player after it, and its
            // call settles the round. The server deals the next round only once the result is shown (its 11.5 s, here taken in frames
            // of a second): its end gives each seat the chips the server settled; after the third round the second player stands up.
            Transform bar = CardTable.Field<Image>(turnBar, "mTurnRootImage").transform;
            Component[] turn = CardTable.Field<Component[]>(turnBar, "mTurnOperTapArray");
            Dictionary<GameServer.Session, long> stacks = CardTable.Field<Dictionary<GameServer.Session, long>>(game, "Stacks");
            Game5.UIGame5ResultControl result = CardTable.Field<Game5.UIGame5ResultControl>(root, "mGameResultControl");
            Func<GameServer.Session, string> chips = s => CardTable.Field<Text>(CardTable.Field<object>(CardTable.Field<List<Game5.UIGame5Player>>(root, "mGamePlayerList")[s.Chair], "mUIGame4PlayerPokerGame"), "mChipsText").text;
            for (int played = 2; played <= 3; played++)
            {
                Assert.True(Frames.Until(() =>
                {
                    if (bar.localPosition.y == 0)
                    {
                        hand.Add(tiles());
                        int sent = table.Sent(4);
                        Tap(turn[turn[1].gameObject.activeSelf ? 1 : 2]);
                        CardTable.Until(() => table.Sent(4) > sent);
                    }
                    lock (world)
                    {
                        game.Message(world, other, 4, "{\"betType\":4}");
                    }
                    return rounds() == played;
                }, 30));
                GameServer.Session[] seats;
                string[] settled;
                lock (world)
                {
                    seats = stacks.Keys.OrderBy(s => s.Chair).ToArray();
                    settled = seats.Select(s => MoneyConvert.GetThousandsSeparator(stacks[s])).ToArray();
                }
                CardTable.Until(() =>
                {
                    Frames.Run(1, 1f);
                    return !CardTable.Field<bool>(result, "mIsDoTing") && seats.Select(chips).SequenceEqual(settled);
                });
            }
            lock (world)
            {
                game.StandUp(world, other);
            }
            // The last result's pot is written in the move history as won by the player.
            Assert.Contains(CardTable.Field<List<string>>(root, "moveHistory"), line => line.StartsWith(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_WIN_LASTPOT + " player "));
            Assert.Equal(new[] { 3, 4, 3, 4, 3, 4 }, hand);
            Assert.All(table.Account.History["5"].Skip(1), round => Assert.Contains("\"name\":\"other\"", round));

            Game5.UIGame5HistoryPage history = CardTable.Build<Game5.UIGame5HistoryPage>(10, DominoParts, ("mGame5PlayerArray", 7));
            history.OpenHistoryPage();
            CardTable.Until(() => CardTable.Field<System.Collections.IList>(history, "mHistoryList").Count == 3);
            // Each round's row, and the first seat of the newest round's table, show the player's seat, read at its chair among all the table's.
            IEnumerable<Game5.UIGame5Player> rows = CardTable.Field<Game5.UIGame5HistoryPageItem[]>(history, "mHistoryPageItemArray").Take(3).Select(item => CardTable.Field<Game5.UIGame5Player>(item, "mPlayer"));
            Assert.All(rows.Append(CardTable.Field<Game5.UIGame5Player[]>(history, "mGame5PlayerArray")[0]), row => Assert.Equal(table.Account.NickName,
                CardTable.Field<Text>(CardTable.Field<object>(row, "mUIGame4PlayerPokerGame"), "mNickName").text));

            // Standing up, then leaving, through the back page: the stand-up reply slides the page away, the leave's takes the client to the lobby.
            Game5.UIGame5BackPage back = CardTable.Build<Game5.UIGame5BackPage>(1, new string[0]);
            RectTransform slide = CardTable.Field<Image>(back, "mRootImage").rectTransform;
            Frames.Run(2);
            back.OpenGame4BackPage();
            CardTable.Click(back, "mStandOprButton");
            CardTable.Until(() => LobbyManager.GetInstance().GetMasterChairIDReal() < 0 && slide.anchoredPosition.y == -888);
            UIMessageBoxPage box = LobbyWorld.Box();
            CardTable.Click(back, "mBackToRoomButton");
            CardTable.Click(box, "mOkButton");
            CardTable.Until(() => CStateMachine.GetCurrentState() == "CStateHome");
            Assert.Equal(new[] { 1, 1 }, new[] { table.SentCmd(30), table.SentCmd(32) });
        }
    }

    /// <summary>
    /// A short stack at a Domino (or Texas) table: the smallest raise (4,000 + 2,000) is above the
    /// 5,000 chips the player holds, so the raise page opens at the stack, stays there on the pot
    /// and on all-in, and raises by the stack. open opens the page built on the table; TLocText is
    /// the label of its all-in button and pot the name of its pot button.
    /// </summary>
    static void RaiseShortStack<TLocText>(CardTable table, MonoBehaviour page, Action<string, TexaspokerProto.SC_SUBS_NOTICE_BET> open, string pot = "mOnePotButton") where TLocText : Component
    {
        page.gameObject.AddComponent<Canvas>();
        CardTable.Field<Button>(page, "mAllInButton").transform.Find("Text").gameObject.AddComponent<TLocText>();
        Text total = CardTable.Field<Text>(page, "mTotalText");
        open("RaiseButton", new TexaspokerProto.SC_SUBS_NOTICE_BET { iMyJetton = 5000, iAllInMost = 5000, iCurTurnMaxJetton = 4000, iRaiseLeast = 2000, iPot = 3000, bCanPot1 = true, iFullPot = 3000, bCanFullPot = true });
        Assert.Equal("5,000", total.text);
        CardTable.Click(page, pot);
        Assert.Equal("5,000", total.text);
        CardTable.Click(page, "mAllInButton");
        Assert.Equal("5,000", total.text);
        int sent = table.Sent(4);
        CardTable.Click(page, "mConfirmButton");
        CardTable.Until(() => table.Sent(4) > sent);
        Assert.Contains("betCount\\\":5000}", table.Server.Received.Last(m => m.Contains("\"subcmd\":4,")));
    }

    [Fact]
    public void Domino_raise_page_raises_a_short_stack_by_the_stack()
    {
        using (CardTable table = new CardTable("5"))
        {
            CardTable.Build<UIGame5Root>(7, DominoParts, ("mFlyingChips", 3), ("mUnOpenPokerArray", 4), ("mUserBarItemArray", 8), ("mStartTf", 2), ("mEndTf", 2));
            Game5.UIGame5ConfirmPage page = CardTable.Build<Game5.UIGame5ConfirmPage>(9, new[] { "Text" });
            RaiseShortStack<UGUIGame5LocText>(table, page, page.OpenConfirmPage);
        }
    }

    [Fact]
    public void Domino_3D_raise_page_raises_a_short_stack_by_the_stack()
    {
        using (CardTable table = new CardTable("5"))
        {
            CardTable.Build<RootForIxlaRio>(4, DominoParts, ("m_FakeCardInMid", 28), ("m_CardMesh", 28), ("m_ChipsMesh", 33), ("mUserBarItemArray", 8), ("mTurnOperTapArray", 6),
                ("mGame4PlayerArray", 7), ("mGame5AllinChipsRoot", 7), ("mGame5AllinChipsText", 7), ("mPlayerFivePtn", 5), ("mPlayerSevenPtn", 7), ("mTableNum", 7), ("mTableNumGo", 7), ("mPkGoTf", 7), ("mPkTxtTf", 7),
                ("m_CardItems", 7), ("m_PlayerChipsItems", 7), ("m_SendChipsItems", 7), ("m_PoolChipsItems", 7), ("m_PlayerInfoItems", 7));
            IxlaRio.UIPointConfirmPage page = CardTable.Build<IxlaRio.UIPointConfirmPage>(9, new[] { "Text" });
            RaiseShortStack<UGUIGame5LocText>(table, page, page.OpenConfirmPage);
        }
    }

    [Fact]
    public void Texas_raise_page_raises_a_short_stack_by_the_stack()
    {
        using (CardTable table = new CardTable("4"))
        {
            CardTable.Build<UIGame4Root>(9, new[] { "SelectPoker", "jiantou", "Text", "ImageBig", "Poker0", "Poker1", "touxiang" });
            UIGame4ConfirmPage page = CardTable.Build<UIGame4ConfirmPage>(9, new[] { "Text" });
            RaiseShortStack<UGUILocText>(table, page, page.OpenConfirmPage, "mFullPotButton");
        }
    }

    [Fact]
    public void Domino_3D_round_is_dealt_to_the_table_and_its_checks_reach_the_server()
    {
        using (CardTable table = new CardTable("5"))
        {
            RootForIxlaRio root = CardTable.Prepare<RootForIxlaRio>(4, DominoParts, ("m_FakeCardInMid", 28), ("m_CardMesh", 28), ("m_ChipsMesh", 33), ("mUserBarItemArray", 8), ("mTurnOperTapArray", 6),
                ("mGame4PlayerArray", 7), ("mGame5AllinChipsRoot", 7), ("mGame5AllinChipsText", 7), ("mPlayerFivePtn", 5), ("mPlayerSevenPtn", 7), ("mTableNum", 7), ("mTableNumGo", 7), ("mPkGoTf", 7), ("mPkTxtTf", 7),
                ("m_CardItems", 7), ("m_PlayerChipsItems", 7), ("m_SendChipsItems", 7), ("m_PoolChipsItems", 7), ("m_PlayerInfoItems", 7));
            CardTable.Part<IxlaRio.UGUIHelper>(1, new string[0]);
            root.gameObject.SetActive(true);
            List<int> hand = CheckEveryTurn(table, CardTable.Field<IxlaRio.UIPointTurnBar>(root, "mTurnBar"), () =>
            {
                // The player's own tiles on the 3D table.
                object mine = CardTable.Field<object[]>(CardTable.Field<object>(root, "m_3DController"), "m_CardItems")[0];
                return CardTable.Field<int[]>(mine, "_cardHandCache").Length;
            });
            Assert.Equal(new[] { 3, 4 }, hand);
        }
    }

    [Fact]
    public void Seven_poker_round_is_bet_card_by_card_won_saved_and_paid_then_folded_listed_and_left_its_rooms_listed_and_its_coin_and_full_set_reach_the_server()
    {
        using (CardTable table = new CardTable("6"))
        {
            // The shuffle is seeded: the first round's seven cards hold a full house (three 2s and two aces).
            ((GameServer.Games.Game6)table.Server.World.Games.Get("6")).Cards = new System.Random(28);
            UIGame6Root root = CardTable.Build<UIGame6Root>(10, new[] { "Text" });
            Game6.UIGame6Chips chips = CardTable.Field<Game6.UIGame6Chips>(root, "mGameChips");
            CardTable.Cells(CardTable.Field<GameObject>(chips, "mJackPotRoot"), 10, "Mask");
            Frames.Run(2);
            root.MyStart();
            Game6.UIGame6UserBar bar = CardTable.Field<Game6.UIGame6UserBar>(root, "mUserBar");
            Image betButton = CardTable.Field<Button>(bar, "mBetButton").GetComponent<Image>();
            CardTable.Click(bar, "mCoinInButton");
            CardTable.Until(() => table.Sent(1) == 1 && root.mCurChipsCount == 100);
            List<int> hand = new List<int>();
            for (int bet = 1; bet <= 4; bet++)
            {
                // The bet button is bound (shown at full alpha) once the cards of the last bet are dealt.
                CardTable.Until(() => betButton.color.a == 1);
                hand.Add(root.CurCard.Length);
                CardTable.Click(bar, "mBetButton");
                CardTable.Until(() => table.Sent(4) == bet);
            }
            Assert.Equal(new[] { 3, 4, 5, 6 }, hand);

            // The full house is shown on its row of the pay table, 20 for one bet paying 80 for the four; the bet button turns into
            // the save button, whose save adds the win to the credit and counts it up there; stop win starts the next round.
            Text betText = betButton.GetComponentInChildren<Text>(true);
            CardTable.Until(() => betText.text == LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUTTON_SAVE) && betButton.color.a == 1);
            Text fullHouse = CardTable.Field<Text[]>(chips, "mJappyValueTexts")[(int)Game6.UIGame6Chips.enJoppyType.FullHouse];
            Assert.Equal(("80", Color.red), (fullHouse.text, fullHouse.color));
            long credit = root.mCurChipsCount;
            Text creditText = CardTable.Field<Text>(chips, "mTFCrditText").GetComponentsInChildren<Text>()[1];
            CardTable.Click(bar, "mBetButton");
            CardTable.Until(() => table.Account.History.ContainsKey("6") && root.mCurChipsCount == credit + 80 && creditText.text == (credit + 80).ToString() && CardTable.Field<Button>(root, "mStopWinButoon").gameObject.activeSelf);
            Assert.Contains("\"tipe\":\"FUL\"", table.Account.History["6"][0]);
            CardTable.Click(root, "mStopWinButoon");
            CardTable.Until(() => table.Sent(14) == 1 && betButton.color.a == 1 && root.CurCard.Length == 3);

            // Set full (as its edit page sends it), coin out and refresh: each reply shown on the table.
            root.SendFulText(3);
            CardTable.Until(() => CardTable.Field<int>(root, "CurFulVal") == 3);
            credit = root.mCurChipsCount;
            CardTable.Click(bar, "mCoinInButton");
            CardTable.Until(() => root.mCurChipsCount == credit + 100);
            CardTable.Click(bar, "mCoinOutButton");
            CardTable.Until(() => root.mCurChipsCount == credit && root.mCurCashCount == table.Account.Balance);
            table.Account.Balance += 500;
            CardTable.Click(bar, "mCashRefreshButton");
            CardTable.Until(() => root.mCurCashCount == table.Account.Balance);

            // A round folded after one bet is kept, the history page listing both.
            CardTable.Until(() => betButton.color.a == 1);
            CardTable.Click(bar, "mBetButton");
            CardTable.Until(() => betButton.color.a == 1 && table.Sent(4) == 5);
            CardTable.Click(bar, "mFoldButton");
            // The next round is dealt after the fold (and the coin out before it) with no revert asked (cmd 51).
            CardTable.Until(() => table.Account.History["6"].Count == 2 && root.CurCard.Length == 3 && betButton.color.a == 1);
            Assert.Equal(0, table.SentCmd(51));
            Game6.UIGame6HistoryPage history = CardTable.Build<Game6.UIGame6HistoryPage>(10, new string[0]);
            history.OpenHistoryPage(6, 1);
            CardTable.Until(() => CardTable.Field<List<Game6.UIGame6HistoryPage.HistoryItem>>(history, "historyItemsLst")?.Count == 2);

            // Leaving after the confirmation: the credit, with the win, goes back to the balance, and the client is back in the lobby with it.
            Game6.UIGame6TishiPage confirm = LobbyWorld.OnStack(Game6.UIGame6Config.S_GAME6_TISHIPAGE, CardTable.Build<Game6.UIGame6TishiPage>(1, new[] { "Text" }));
            CardTable.Click(root, "mExitButton");
            CardTable.Click(confirm, "mOkButton");
            CardTable.Until(() => CStateMachine.GetCurrentState() == "CStateHome" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Lobby" && LoginManager.GetInstance().GetAccountBaseInfo().coin == table.Account.Balance);
            Assert.Equal(1, table.SentCmd(32));
            Assert.Equal(table.Server.World.StartBalance + 500 - 40 + 80 - 10, table.Account.Balance);

            // The lobby's room page asks for the rooms (cmd 28, answered with game message 6/12) and shows a row for each.
            UIRoomSevenPage rooms = CardTable.Prepare<UIRoomSevenPage>(3, new[] { "Text", "Image", "Text/IconSort", "Bkg" });
            foreach (UIRoomSevenPageItem item in CardTable.Field<UIRoomSevenPageItem[]>(rooms, "mItemCatch"))
            {
                item.gameObject.AddComponent<Button>();
            }
            rooms.gameObject.SetActive(true);
            Frames.Run(2);
            rooms.OpenRoomPage("6");
            CardTable.Until(() => CardTable.Field<UIRoomSevenPageItem[]>(rooms, "mItemCatch").Where(item => item.gameObject.activeSelf).Select(item => item.gameObject.name).OrderBy(name => name).SequenceEqual(table.Server.World.Games.Get("6").RoomIds));
        }
    }

    /// <summary>
    /// The Big Two round against the house: the player sits through a seat, plays, passes and asks to stand up, and
    /// is stood up at the round's end, the table's chips following the round; then back to the
    /// lobby, where the room page lists the rooms with who sits there, finds one and enters it.
    /// </summary>
    [Fact]
    public void Big_two_round_is_played_against_the_house_to_its_end_and_its_play_and_passes_reach_the_server()
    {
        using (CardTable table = new CardTable("14"))
        {
            string[] parts = { "Image", "Image1", "ImgMask", "ImgArrow", "Card", "Single", "double", "double/Card", "ImgBtn", "Mask", "Text", "Text (1)" };
            UIGame14Root root = CardTable.Prepare<UIGame14Root>(4, parts, ("objButton", 5), ("objButtonS", 5));
            CardManager hand = root.cardManager;
            CardDataManager data = CardTable.Part<CardDataManager>(4, new string[0]);
            foreach (string layout in new[] { "", "S" })
            {
                CardTable.Cells(CardTable.Field<Transform>(hand, "cardNormal" + layout).gameObject, 13, "back");
                CardTable.Cells(CardTable.Field<Transform>(hand, "groupCard" + layout).gameObject, 6, Enumerable.Range(1, 5).Select(i => "Image" + i + "/back").ToArray());
                CardTable.Set(data, "cardNormal" + layout, CardTable.Field<Transform>(hand, "cardNormal" + layout));
                CardTable.Set(data, "groupCard" + layout, CardTable.Field<Transform>(hand, "groupCard" + layout));
                CardTable.Set(data, "groupBtn" + layout, CardTable.Field<Button>(hand, "group" + layout));
            }
            // A seat's chair number sits in a frame of its own, which the seat shows and hides.
            foreach (Game14.UIGame14Player seat in root.mGame14PlayerArray.Concat(root.mGame14PlayerArrayS))
            {
                Transform frame = new GameObject("SitTable").transform;
                frame.SetParent(seat.transform, false);
                CardTable.Field<Image>(seat, "sitTableNum").transform.SetParent(frame, false);
            }
            root.gameObject.SetActive(true);
            Frames.Run(2);
            root.MyStart();
            // With under 2,000 coins (a buy-in step of 0) the buy-in bar still sets the amount: 1,500 at a small stake of 20 gives 740 to 1,500.
            UIGame14BuyIn small = CardTable.Prepare<UIGame14BuyIn>(1, new string[0]);
            small.OpenTakeCoinPage(1500, 20, "1", 0);
            small.gameObject.SetActive(true);
            Frames.Run(2);
            CardTable.Field<Scrollbar>(small, "mScrollbar").value = 0.5f;
            Assert.Equal("1,120", CardTable.Field<Text>(small, "curMoney").text);
            // The first chair's sit button opens the buy-in page for this room, whose buy sits the player there.
            UIGame14BuyIn buy = LobbyWorld.OnStack(UGUITools.S_GAME14_BIG2BuyIn, CardTable.Build<UIGame14BuyIn>(1, new string[0]));
            Frames.Run(2);
            CardTable.Click(root.mGame14PlayerArray.First(p => p.mCurPosition == 0), "sit");
            CardTable.Click(buy, "mBuyBtn");
            CardTable.Until(() => hand.myCardNum == 13 && CardTable.Field<bool>(hand, "mySendCard"));
            Assert.Contains("\"roomid\":\"1\"", table.Server.Received.Single(m => m.StartsWith("{\"cmd\":" + (int)ClientProto.command.CMD_ROOM_SITDOWN + ",")));
            CardTable.Click(hand, "hint");
            Assert.True(CardTable.Field<Button>(hand, "play").enabled);
            CardTable.Click(hand, "play");
            CardTable.Until(() => hand.myCardNum == 12);
            Assert.Equal(1, table.Sent(3));
            Assert.Equal(12, data.handCardCount);

            // The house, seated second, beats the lead; the player passes and must then beat the house's new lead.
            GameServer.Session me = table.Server.World.InRooms.First(s => s.Account == table.Account);
            Func<int, bool> answered = seq => me.LogicSeq >= seq && CardTable.Field<int>(root, "mLogicSeq") == me.LogicSeq && CardTable.Field<bool>(hand, "mySendCard");
            CardTable.Until(() => answered(0));
            int before = me.LogicSeq;
            CardTable.Click(hand, "pass");
            CardTable.Until(() => answered(before + 6));
            Assert.Equal(2, table.Sent(3));
            Assert.True(CardTable.Field<Button>(hand, "pass").enabled);

            // Standing up in the round: the server answers that the player will stand up at its end.
            before = me.LogicSeq;
            CardTable.Click(root, "standUpBtn");
            CardTable.Until(() => CardTable.Field<Button>(root, "standUpBtn").transform.Find("Image1").gameObject.activeSelf && answered(before + 1));
            Assert.Equal(0, LobbyManager.GetInstance().GetMasterChairIDReal());

            // Passing on, the house goes out with its last single: the round is kept, the player stood up,
            // the table's chips (the player's and the house's) and the coin follow the round, and the history page lists it.
            while (!table.Account.History.ContainsKey("14"))
            {
                before = me.LogicSeq;
                CardTable.Click(hand, "pass");
                CardTable.Until(() => table.Account.History.ContainsKey("14") || answered(before + 6));
            }
            GameServer.Account house = table.Server.World.InRooms.First(s => s.Account.Id == "house1").Account;
            Text houseChips = CardTable.Field<Text>(root.mGame14PlayerArray.First(p => p.mCurPosition == 1), "coin");
            CardTable.Until(() => LobbyManager.GetInstance().GetMasterChairIDReal() < 0 && CardTable.Field<Text>(hand, "stakes").text == MoneyConvert.GetThousandsSeparator(table.Account.Balance)
                && houseChips.text == MoneyConvert.GetThousandsSeparator(house.Balance) && LoginManager.GetInstance().GetAccountBaseInfo().coin == table.Account.Balance);
            Assert.True(table.Account.Balance < table.Server.World.StartBalance);
            UIGame14HistoryPage history = CardTable.Prepare<UIGame14HistoryPage>(4, parts.Append("TextBet").ToArray());
            foreach (UIGame14HistoryPageItem item in CardTable.Field<UIGame14HistoryPageItem[]>(history, "mHistoryPageItemArray").Concat(CardTable.Field<UIGame14HistoryPageItem[]>(history, "mHistoryPageItemArrayS")))
            {
                item.gameObject.AddComponent<Button>();
            }
            foreach (string layout in new[] { "", "S" })
            {
                CardTable.Cells(CardTable.Field<Transform>(CardTable.Field<HistoryMy>(history, "cardManager" + layout), "cardNormal").gameObject, 13);
            }
            history.gameObject.SetActive(true);
            history.OpenHistoryPage();
            CardTable.Until(() => CardTable.Field<System.Collections.IList>(history, "mHistoryList").Count == 1);

            // Cancel autoplay, then back to the lobby between rounds: the server takes the player out of the room at once.
            GameObject hosting = CardTable.Field<GameObject>(root, "hosting");
            hosting.SetActive(true);
            CardTable.Click(root, "trusteeshipBtn");
            CardTable.Until(() => !hosting.activeSelf);
            UIGame14Options options = CardTable.Build<UIGame14Options>(1, new string[0]);
            UIMessageBoxPage box = LobbyWorld.Box();
            CardTable.Click(options, "mBackToRoomButton");
            CardTable.Click(box, "mOkButton");
            CardTable.Until(() => CStateMachine.GetCurrentState() == "CStateHome" && SceneManager.GetActiveScene().name == "Lobby" && LoginManager.GetInstance().GetAccountBaseInfo().coin == table.Account.Balance);
            Assert.Equal(1, table.Sent(7));
            Assert.Null(me.RoomId);

            // The room page lists the rooms (GM 14/9), the house still seated in the first; a search keeps the room asked for, and its row enters it.
            UIBig2RoomPage rooms = CardTable.Build<UIBig2RoomPage>(4, new[] { "Image", "Text", "Icon", "People", "People/Text", "People/Image" });
            rooms.OpenRoomPage("14", 0);
            Func<string[]> rows = () => rooms.mItemCache.Where(item => item.gameObject.activeSelf).Select(item => item.name).OrderBy(name => name).ToArray();
            CardTable.Until(() => rows().SequenceEqual(new[] { "1", "2", "3" }));
            Assert.Equal("house", rooms.mItemCache.First(item => item.name == "1").transform.Find("mTableMemberCount1/People/Text").GetComponent<Text>().text);
            CardTable.Field<InputField>(rooms, "mSearchInputField").text = "2";
            CardTable.Until(() => rows().SequenceEqual(new[] { "2" }));
            CardTable.Click(rooms.mItemCache.First(item => item.name == "2"), "mRoomPageItemButton");
            CardTable.Until(() => me.RoomId == "2" && CStateMachine.GetCurrentState() == CStateGame.s_stateName);
        }
    }
}
