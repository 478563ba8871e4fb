using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Five Joker (game 30): video poker, its cards drawn as a fruit (the suit) under a number (the rank).</summary>
public class Game30Tests
{
    static readonly string[] Fruits = { "cherry", "lemon", "plum", "melon", "joker" };
    static readonly string[] Ranks = Enumerable.Range(1, 13).Select(r => "rank" + r).ToArray();

    [Fact]
    public void A_deal_and_the_draw_after_a_hold_reach_the_server_and_their_cards_are_shown()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            UIGame30Root root = Table(out GameObject[] cards);
            JokerPokerProto.SC_SUBS_GAME_START deal = null;
            JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game30_EventArgs_GameMsg msg)
                {
                    deal = deal ?? msg.mGameStart;
                    draw = draw ?? msg.mHoldCard;
                }
            });
            Button dealOrDraw = (Button)SlotClient.Get(root, "dealOrDrw");
            Func<bool> turned = () => !(bool)SlotClient.Get(root, "mCardR");
            // A bet picked from the list (each button named by its level) after the page was hidden and shown again.
            root.gameObject.SetActive(false);
            root.gameObject.SetActive(true);
            ((GameObject)SlotClient.Get(root, "oddsContainer")).transform.Find("5").GetComponent<Button>().onClick.Invoke();

            dealOrDraw.onClick.Invoke();
            client.Until(() => deal != null);
            Assert.Equal(5, deal.iBet);
            SlotClient.Play(turned);
            AssertShown(cards, deal.cardList);
            // Hold the second and fourth cards, then draw.
            cards[1].GetComponent<Button>().onClick.Invoke();
            cards[3].GetComponent<Button>().onClick.Invoke();
            dealOrDraw.onClick.Invoke();
            client.Until(() => draw != null);
            SlotClient.Play(turned);

            Assert.Equal(new[] { 1, 3 }, client.Sent((int)JokerPokerProto.command.SUBS_HOLD_CARD).Single()["holdCardIndexList"].ToObject<int[]>());
            Assert.Equal(deal.cardList[1], draw.cardList[1]);
            Assert.Equal(deal.cardList[3], draw.cardList[3]);
            AssertShown(cards, draw.cardList);
        }
    }

    /// <summary>
    /// A won guess doubles the stake and leaves the gamble open until the stake is taken; a lost
    /// one ends the gamble by itself.
    /// </summary>
    [Theory]
    [InlineData(1, true)] // This shuffle draws two pair (tens and kings) when no card is held, then a nine (high) in the gamble.
    [InlineData(3, false)] // Two pair (fours and sixes), then a two (low).
    public void A_winning_hand_is_gambled_and_the_gamble_ends_with_the_stake_won(int shuffle, bool won)
    {
        using (SlotClient client = new SlotClient("30"))
        {
            ((GameServer.Games.Game30)client.Server.World.Games.Get("30")).Cards = new System.Random(shuffle);
            UIGame30Root root = Table(out GameObject[] cards);
            JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START start = null;
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT guess = null;
            bool ended = false;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game30_EventArgs_GameMsg msg)
                {
                    draw = draw ?? msg.mHoldCard;
                    start = start ?? msg.mSelectStart;
                    guess = guess ?? msg.mSelect;
                    ended |= msg.iCmd == (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW;
                }
            });
            Button gamble = (Button)SlotClient.Get(root, "btnGmable");
            DealAndDraw(client, root, () => draw != null);
            Assert.Equal((int)JokerPokerProto.enTPCardType.CT_TWO_PAIR, draw.winCardType);
            // The scene's page root, under which the gamble page is pushed.
            new GameObject("DyUIRoot");
            UIGame30Gamble page = LotteryUi.Push(GamblePage(), UGUITools.S_GAME30_5JOKERGAMBLE);

            gamble.onClick.Invoke();
            client.Until(() => start != null);
            Assert.Equal(draw.iWinScore.ToString(), ((Text)SlotClient.Get(page, "txtGambleAmountS")).text);
            ((Button)SlotClient.Get(page, "btnBig")).onClick.Invoke();
            client.Until(() => guess != null);
            SlotClient.Play(() => ((GameObject)SlotClient.Get(page, won ? "myWin" : "myLoss")).activeSelf);
            Image shown = ((GameObject)SlotClient.Get(page, "myCard")).transform.Find("0").GetComponent<Image>();
            Assert.Equal("card" + (guess.cardValue / 16 * 13 + guess.cardValue % 16), shown.sprite.name);
            Assert.Equal(won, guess.bPlayNext);
            if (won)
            {
                ((Button)SlotClient.Get(page, "btnBack")).onClick.Invoke();
            }
            client.Until(() => ended);

            Assert.Equal(draw.iWinScore, (long)client.Sent((int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_START).Single()["iBet"]);
            Assert.Equal(won ? 2 * draw.iWinScore : 0, (long)client.Sent((int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW).Single()["iBet"]);
            Assert.NotEqual(UGUITools.S_GAME30_5JOKERGAMBLE, UGUITools.GetTopStackName());
        }
    }

    /// <summary>A half stake chosen for a guess that wins is not kept: the next guess goes at the normal stake the page shows again.</summary>
    [Fact]
    public void A_half_stake_lasts_one_guess()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            // This shuffle draws two pair when no card is held, then a nine (high) in the gamble.
            ((GameServer.Games.Game30)client.Server.World.Games.Get("30")).Cards = new System.Random(1);
            UIGame30Root root = Table(out GameObject[] cards);
            JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START start = null;
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT guess = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game30_EventArgs_GameMsg msg)
                {
                    draw = draw ?? msg.mHoldCard;
                    start = start ?? msg.mSelectStart;
                    guess = guess ?? msg.mSelect;
                }
            });
            DealAndDraw(client, root, () => draw != null);
            new GameObject("DyUIRoot");
            UIGame30Gamble page = LotteryUi.Push(GamblePage(), UGUITools.S_GAME30_5JOKERGAMBLE);
            ((Button)SlotClient.Get(root, "btnGmable")).onClick.Invoke();
            client.Until(() => start != null);
            Button big = (Button)SlotClient.Get(page, "btnBig");
            Func<int[]> guesses = () => client.Sent((int)JokerPokerProto.command.SUBS_GAMBLE_SELECT).Select(m => (int)m["gambleBetType"]).ToArray();

            ((Button)SlotClient.Get(page, "btnHalfBet")).onClick.Invoke();
            big.onClick.Invoke();
            client.Until(() => guess != null);
            SlotClient.Play(() => ((GameObject)SlotClient.Get(page, "myWin")).activeSelf);
            Assert.True(guess.bPlayNext);
            big.onClick.Invoke();
            client.Until(() => guesses().Length == 2);

            Assert.Equal(new[] { (int)JokerPokerProto.enGambleBetType.enGambleBetType_Half, (int)JokerPokerProto.enGambleBetType.enGambleBetType_Normal }, guesses());
        }
    }

    /// <summary>A won hand saved with the save button (twice: the count, then its end) reaches the balance.</summary>
    [Fact]
    public void A_winning_hand_saved_reaches_the_balance()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            // This shuffle draws two pair when no card is held.
            ((GameServer.Games.Game30)client.Server.World.Games.Get("30")).Cards = new System.Random(1);
            UIGame30Root root = Table(out GameObject[] cards);
            int saved = 0;
            JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game30_EventArgs_GameMsg msg)
                {
                    draw = draw ?? msg.mHoldCard;
                    saved += msg.iCmd == (int)JokerPokerProto.command.SUBS_QUERY_SAVE_SCORE ? 1 : 0;
                }
            });
            DealAndDraw(client, root, () => draw != null);
            Button save = (Button)SlotClient.Get(root, "saveBtn");

            save.onClick.Invoke();
            client.Until(() => saved == 2 && !save.gameObject.activeSelf);

            long balance = client.Server.World.Accounts["player1"].Balance;
            Assert.Equal(100000 - draw.iBet + draw.iWinScore, balance);
            Assert.Equal(MoneyConvert.GetThousandsSeparator(balance), ((Text)SlotClient.Get(root, "textMoney")).text);
        }
    }

    /// <summary>
    /// Room data that comes back between rounds with the hold message of a lost round (a hand of
    /// no type) shows that hand, and rebuilds the portrait layout after the landscape one.
    /// </summary>
    [Fact]
    public void Room_data_after_a_lost_round_shows_its_hand_in_both_layouts()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            UIGame30Root root = Table(out GameObject[] cards);
            // An ace, three, five, eight and jack of mixed fruits: no hand.
            int[] hand = { 0x01, 0x13, 0x25, 0x38, 0x0b };
            JokerPokerProto.SC_SUBS_HOLD_CARD lost = new JokerPokerProto.SC_SUBS_HOLD_CARD { cardList = hand, iBet = 100, periode = 7 };
            ClientProto.SC_CMD_GAME_MESSAGE held = new ClientProto.SC_CMD_GAME_MESSAGE { gameid = "30", subcmd = (int)JokerPokerProto.command.SUBS_HOLD_CARD, body = new ClientProto.SC_CMD_GAME_MESSAGE_body { privatedata = JsonUtility.ToJson(lost) } };
            ClientProto.FixRoomInfo room = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo;
            JokerPokerProto.TableInfo table = JsonUtility.FromJson<JokerPokerProto.TableInfo>(room.fixRoomPrivate);
            table.gameStatus = JokerPokerProto.enGameState.enGameState_Init;
            table.gameUniqueId = 7;
            table.mLastHoldMsg = JsonUtility.ToJson(held);
            room.fixRoomPrivate = JsonUtility.ToJson(table);

            SlotClient.Call(root, "HandleUpdateRoomDataEvent", (int)GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, null);

            Assert.Equal(hand.Select(c => "card" + (c / 16 * 13 + c % 16)), cards.Select(c => c.transform.Find("poker").GetComponent<Image>().sprite.name));
            Assert.Equal("7", ((Text)SlotClient.Get(root, "roomPS")).text);
            // The table's start was the first room data; the bet levels and their buttons are still listed once.
            Assert.Equal(table.betArry.Reverse(), (System.Collections.Generic.List<int>)SlotClient.Get(root, "betArry"));
            Frames.Run(1);
            Assert.Equal(table.betArry.Length, ((GameObject)SlotClient.Get(root, "oddsContainer")).transform.childCount);
        }
    }

    /// <summary>The refresh button shows the balance the server holds now (here after a deposit made elsewhere).</summary>
    [Fact]
    public void Refresh_shows_the_balance_the_server_holds()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            UIGame30Root root = Table(out GameObject[] cards);
            lock (client.Server.World)
            {
                client.Server.World.Accounts["player1"].Balance = 123456;
            }
            Text money = (Text)SlotClient.Get(root, "textMoney");

            ((Button)SlotClient.Get(root, "refreshCoin")).onClick.Invoke();
            client.Until(() => money.text == MoneyConvert.GetThousandsSeparator(123456));

            Assert.Single(client.Sent((int)JokerPokerProto.command.SUBS_REFRESH_BALANCE));
        }
    }

    /// <summary>The record page of a played round asks the server for its log and shows the dealt and the drawn hands.</summary>
    [Fact]
    public void The_record_page_shows_a_rounds_dealt_and_drawn_cards()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            ((GameServer.Games.Game30)client.Server.World.Games.Get("30")).Cards = new System.Random(1);
            UIGame30Root root = Table(out GameObject[] cards);
            JokerPokerProto.SC_SUBS_GAME_START deal = null;
            JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game30_EventArgs_GameMsg msg)
                {
                    deal = deal ?? msg.mGameStart;
                    draw = draw ?? msg.mHoldCard;
                }
            });
            DealAndDraw(client, root, () => draw != null);
            new GameObject("DyUIRoot");
            UIGame30RecordPage page = LotteryUi.Push(RecordPage(), UGUITools.S_GAME30_GAMERECORDPAGE);
            Transform hands = (Transform)SlotClient.Get(page, "cardParent");

            page.OpenPage("1", draw.periode.ToString());
            client.Until(() => hands.childCount == 3);

            Assert.Equal(draw.periode.ToString(), ((Text)SlotClient.Get(page, "m_UniqueIdText")).text);
            foreach ((int turn, int[] shown) in new[] { (0, deal.cardList), (1, draw.cardList) })
            {
                // A hand's title, then its five cards.
                Assert.Equal(shown.Select(c => "card" + (c / 16 * 13 + c % 16)), Enumerable.Range(1, 5).Select(i => hands.GetChild(turn).GetChild(i).GetComponent<Image>().sprite.name));
            }
        }
    }

    /// <summary>The room's history page (which the lobby's room list opens) asks the server and shows the big hand won in that room.</summary>
    [Fact]
    public void The_history_page_shows_a_big_hand_won_in_the_room()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            // This shuffle draws a full house when no card is held.
            ((GameServer.Games.Game30)client.Server.World.Games.Get("30")).Cards = new System.Random(1046);
            UIGame30Root root = Table(out GameObject[] cards);
            JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game30_EventArgs_GameMsg msg) draw = draw ?? msg.mHoldCard;
            });
            DealAndDraw(client, root, () => draw != null);
            new GameObject("DyUIRoot");
            UIGame30HistoryPage page = LotteryUi.Push(HistoryPage(), UGUITools.S_GAME30_5JOKERHISTORY);

            page.SendOpenHistory(1);
            client.Until(() => SlotClient.Get(page, "mHistoryList") != null);

            Assert.Equal((int)JokerPokerProto.enTPCardType.CT_FULL_HOUSE, draw.winCardType);
            Assert.Equal("Tipe: FUL", ((Text)SlotClient.Get(page, "mTypeText")).text);
            Assert.Equal("P: " + draw.periode, ((Text)SlotClient.Get(page, "mPeriodeText")).text);
            Assert.Equal(draw.cardList.Select(c => "card" + (c / 16 * 13 + c % 16 - 1)), ((Image[])SlotClient.Get(page, "mCardImage")).Select(image => image.sprite.name));
        }
    }

    /// <summary>The table asks for the jackpot every ten seconds and shows the pools the server holds now.</summary>
    [Fact]
    public void The_jackpot_query_shows_the_pools_the_server_holds()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            UIGame30Root root = Table(out GameObject[] cards);
            lock (client.Server.World)
            {
                SlotClient.Set(client.Server.World.Games.Get("30"), "local", 23456L);
                SlotClient.Set(client.Server.World.Games.Get("30"), "online", 345678L);
            }

            SlotClient.Play(() => (int)SlotClient.Get(root, "onlineStart") == 345678);

            Assert.Equal(23456, (int)SlotClient.Get(root, "localStart"));
            Assert.NotEmpty(client.Sent((int)JokerPokerProto.command.SUBS_QUERY_JACKPOT));
        }
    }

    [Fact]
    public void Leaving_asks_first_and_takes_the_player_back_to_the_lobby()
    {
        using (SlotClient client = new SlotClient("30"))
        {
            UIGame30Root root = Table(out GameObject[] cards);
            new GameObject("DyUIRoot");
            UIMessageBoxPage box = LotteryUi.MessageBox();

            ((Button)SlotClient.Get(root, "lobby")).onClick.Invoke();
            ((Button)SlotClient.Get(box, "mOkButton")).onClick.Invoke();
            client.Until(() => com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateHome");

            Assert.Contains(client.Server.Received, m => (int)Newtonsoft.Json.Linq.JObject.Parse(m)["cmd"] == (int)ClientProto.command.CMD_ROOM_BACKLOBBY);
            Assert.DoesNotContain(client.Server.World.InRooms, s => s.GameId == "30");
        }
    }

    /// <summary>Deals, draws with no card held, and waits until the drawn hand's win is offered to gamble or save.</summary>
    static void DealAndDraw(SlotClient client, UIGame30Root root, Func<bool> drawn)
    {
        Button dealOrDraw = (Button)SlotClient.Get(root, "dealOrDrw");
        dealOrDraw.onClick.Invoke();
        client.Until(() => (bool)SlotClient.Get(root, "isDeal"));
        SlotClient.Play(() => !(bool)SlotClient.Get(root, "mCardR"));
        dealOrDraw.onClick.Invoke();
        client.Until(drawn);
        SlotClient.Play(() => ((Button)SlotClient.Get(root, "btnGmable")).gameObject.activeSelf);
    }

    /// <summary>The record page as its prefab holds it: each hand a title over five card images, its totals' labels on the page.</summary>
    static UIGame30RecordPage RecordPage()
    {
        return (UIGame30RecordPage)SlotClient.Build(typeof(UIGame30RecordPage), typeof(Image), new string[0], page =>
        {
            SlotClient.Set(page, "m_CardSprites", SlotClient.Sprites(Enumerable.Range(0, 54).Select(i => "card" + i).ToArray()));
            page.gameObject.AddComponent<Text>();
            foreach (string title in new[] { "titlePerfb", "titlePerfbV" })
            {
                ((GameObject)SlotClient.Get(page, title)).AddComponent<Text>();
            }
        }, ("card2", typeof(Image)), ("card3", typeof(Image)), ("card4", typeof(Image)), ("card5", typeof(Image)));
    }

    /// <summary>The history page as its prefab holds it: its content under "Root", each hand's button a label and a mark, each card a shadow.</summary>
    static UIGame30HistoryPage HistoryPage()
    {
        return (UIGame30HistoryPage)SlotClient.Build(typeof(UIGame30HistoryPage), typeof(Image), new string[0], page =>
        {
            new GameObject("Root").transform.SetParent(page.transform, false);
            SlotClient.Set(page, "mCardAll", SlotClient.Sprites(Enumerable.Range(0, 53).Select(i => "card" + i).ToArray()));
            foreach (Button button in (Button[])SlotClient.Get(page, "mLeftButtonArray"))
            {
                Thing("Text", button.transform);
                Thing("button_on", button.transform);
            }
            foreach (Image card in (Image[])SlotClient.Get(page, "mCardImage"))
            {
                Thing("Shadow", card.transform);
            }
        });
    }

    /// <summary>The gamble page as its prefab holds it: the drawn card's face "0" over its back "1".</summary>
    static UIGame30Gamble GamblePage()
    {
        return (UIGame30Gamble)SlotClient.Build(typeof(UIGame30Gamble), typeof(Image), new string[0], page =>
        {
            SlotClient.Set(page, "imgCard", SlotClient.Sprites(Enumerable.Range(0, 53).Select(i => "small" + i).ToArray()));
            foreach (string card in new[] { "myCard", "myCardS" })
            {
                Thing("0", ((GameObject)SlotClient.Get(page, card)).transform);
                Thing("1", ((GameObject)SlotClient.Get(page, card)).transform);
            }
            foreach ((string button, string text) stake in new[] { ("btnHalfBet", "TextHalf"), ("btnHalfBetS", "TextHalf"), ("btnDoubleBet", "TextDou"), ("btnDoubleBetS", "TextDou") })
            {
                Transform button = ((Component)SlotClient.Get(page, stake.button)).transform;
                Thing(stake.text, button);
                Thing("TextBet", button);
            }
        });
    }

    static void AssertShown(GameObject[] cards, int[] dealt)
    {
        for (int i = 0; i < 5; i++)
        {
            // A card is its suit times 16 plus its rank (1 to 13).
            Assert.Equal(Fruits[dealt[i] / 16], cards[i].transform.Find("poker").GetComponent<Image>().sprite.name);
            Assert.Equal(Ranks[dealt[i] % 16 - 1], cards[i].transform.Find("ImageA").GetComponent<Image>().sprite.name);
        }
    }

    /// <summary>
    /// The table as its prefab holds it: the root, and the card faces' script beside it, both
    /// over the same five cards (and five more for the other orientation).
    /// </summary>
    static UIGame30Root Table(out GameObject[] cards)
    {
        GameObject[] across = Enumerable.Range(0, 5).Select(i => Card("card" + i)).ToArray();
        GameObject[] upright = Enumerable.Range(0, 5).Select(i => Card("cardS" + i)).ToArray();
        Component faces = SlotClient.Build(typeof(UIGame30SitchFruits), typeof(Image), new string[0]);
        SlotClient.Set(faces, "gameCardH", across);
        SlotClient.Set(faces, "gameCardS", upright);
        SlotClient.Set(faces, "animCardH", Enumerable.Range(0, 5).Select(i => Card("anim" + i)).ToArray());
        SlotClient.Set(faces, "animCardS", Enumerable.Range(0, 5).Select(i => Card("animS" + i)).ToArray());
        SlotClient.Set(faces, "fruits", SlotClient.Sprites(Fruits));
        SlotClient.Set(faces, "cardNums", SlotClient.Sprites(Ranks));
        foreach (string button in new[] { "switchPicH", "switchPicS" })
        {
            Thing("Image", ((Component)SlotClient.Get(faces, button)).transform);
        }

        UIGame30Root root = (UIGame30Root)SlotClient.Build(typeof(UIGame30Root), typeof(Image), new string[0], table =>
        {
            SlotClient.Set(table, "fiveHold", across.Select(c => c.GetComponent<Button>()).ToArray());
            SlotClient.Set(table, "fiveHoldS", upright.Select(c => c.GetComponent<Button>()).ToArray());
            // The pay table's twelve rows, each a name and a number.
            foreach (string rows in new[] { "cardTypeOdds", "cardTypeOddsS" })
            {
                SlotClient.Set(table, rows, Enumerable.Range(0, 12).Select(i => Thing("row" + i, null, "num", "name", "Image")).ToArray());
            }
            Thing("TextNum", table.transform);
            Thing("UIarrow", ((Component)SlotClient.Get(table, "changeOdds")).transform);
            Thing("Image", ((Component)SlotClient.Get(table, "dealOrDrw")).transform);
            // The banner of the winning hand, one title for each hand type.
            Thing("WIN", ((GameObject)SlotClient.Get(table, "winCardType")).transform);
            Thing("WIN", ((GameObject)SlotClient.Get(table, "winCardTypeS")).transform);
            SlotClient.Set(table, "txtType", SlotClient.Sprites(Enum.GetNames(typeof(JokerPokerProto.enTPCardType))));
            Thing("Image", ((Component)SlotClient.Get(table, "dealOrDrwS")).transform);
            // The periode stands on a panel of its own, which hides while there is none.
            foreach (string periode in new[] { "roomP", "roomPS" })
            {
                ((Component)SlotClient.Get(table, periode)).transform.SetParent(Thing(periode + "Panel", table.transform).transform, false);
            }
            // The bet list holds only the bet buttons.
            foreach (string list in new[] { "oddsContainer", "oddsContainerS" })
            {
                Transform container = ((GameObject)SlotClient.Get(table, list)).transform;
                for (int i = 0; i < container.childCount; i++)
                {
                    container.GetChild(i).gameObject.AddComponent<Button>();
                }
            }
            foreach (Image image in (Image[])SlotClient.Get(table, "clickCard"))
            {
                image.gameObject.AddComponent<Button>();
            }
        });
        root.bigCard = SlotClient.Sprites(Enumerable.Range(0, 54).Select(i => "card" + i).ToArray());
        SlotClient.Start(root);
        cards = across;
        return root;
    }

    /// <summary>A card: a button on its frame, with its face, back, number and hold mark.</summary>
    static GameObject Card(string name)
    {
        GameObject card = Thing(name, null, "poker", "Card_back", "ImageA", "ImageC", "Button");
        card.AddComponent<Button>();
        Thing("Text", card.transform.Find("ImageC"));
        return card;
    }

    /// <summary>An image with a text and an outline, holding others by name.</summary>
    static GameObject Thing(string name, Transform parent, params string[] children)
    {
        GameObject thing = new GameObject(name);
        thing.transform.SetParent(parent, false);
        thing.AddComponent<Image>();
        thing.AddComponent<Text>();
        thing.AddComponent<Outline>();
        foreach (string child in children)
        {
            Thing(child, thing.transform);
        }
        return thing;
    }
}
