using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Five Dragons (game 17, the new screen that GameConfig.IsNewDragon5UI picks).</summary>
public class Game17Tests
{
    static readonly string[] Icons = Enum.GetNames(typeof(enDragon_SymbolNew)).Select(k => k.Substring(4)).ToArray();

    [Fact]
    public void A_spin_reaches_the_server_and_its_reply_sets_the_reels()
    {
        using (SlotClient client = new SlotClient("17"))
        {
            Component root = Root();
            Dragons5Proto.SC_SUBS_GAME_START reply = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game17_EventArgs_GameMsg msg && msg.mStart != null) reply = msg.mStart;
            });

            SlotClient.Call(root, "SendGameStart");
            client.Until(() => reply != null);

            Assert.Equal(30, (int)client.Sent(1).Single()["LineCount"]);
            string[] reels = { "m_ScrollOne", "m_ScrollTwo", "m_ScrollThree", "m_ScrollFour", "m_ScrollFive" };
            for (int reel = 0; reel < 5; reel++)
            {
                ScrollRect scroll = (ScrollRect)SlotClient.Get(root, "m_ScrollWhirlScp." + reels[reel]);
                for (int row = 0; row < 3; row++)
                {
                    Image symbol = scroll.content.GetChild(row).GetChild(0).GetComponent<Image>();
                    Assert.Equal(Icons[int.Parse(reply.iLineBolck[row].Symbol[reel]) - 1], symbol.sprite.name);
                }
            }
        }
    }

    [Fact]
    public void A_free_game_won_lets_the_player_pick_a_dragon_and_its_free_spins_start()
    {
        using (SlotClient client = new SlotClient("17"))
        {
            // The first spin of this draw wins the free game.
            ((GameServer.Games.Game17)client.Server.World.Games.Get("17")).Draws = new System.Random(8);
            Component root = Root();
            // The scene's page root, and the dragon page pushed under it, each dragon's button a background and a name.
            new GameObject("DyUIRoot");
            Game17New.UIGame17NewChoiceDragonPage page = LotteryUi.Push((Game17New.UIGame17NewChoiceDragonPage)SlotClient.Build(typeof(Game17New.UIGame17NewChoiceDragonPage), typeof(Image), new string[0], dragons =>
            {
                foreach (Button button in ((Button[])SlotClient.Get(dragons, "m_ChoiceDragonButton")).Concat((Button[])SlotClient.Get(dragons, "m_ChoiceDragonButtonV")))
                {
                    new GameObject("image_bg").AddComponent<Image>().transform.SetParent(button.transform, false);
                    new GameObject("image_text").AddComponent<Image>().transform.SetParent(button.transform, false);
                }
            }), "UIGame17NewChoiceDragonPage");
            Dragons5Proto.SC_SUBS_GAME_START reply = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game17_EventArgs_GameMsg msg && msg.mStart != null) reply = msg.mStart;
            });

            SlotClient.Call(root, "SendGameStart");
            client.Until(() => reply != null);
            Assert.True(reply.bHaveSmallGame);
            // The reels stop and the free game's trigger plays; then the dragons are offered.
            SlotClient.Play(() => SlotClient.Get(root, "_curGameStatus").Equals(Dragons5Proto.enGameState.enGameState_In_Select_Dragons));
            ((Button[])SlotClient.Get(page, "m_ChoiceDragonButton"))[1].onClick.Invoke();
            client.Until(() => client.Sent((int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START).Any(), 30f);

            Assert.Equal("Red", (string)client.Sent((int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON).Single()["SelectWildName"]);
            Assert.Equal("Red", root.GetType().GetProperty("ChoiceDragonName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(root));
        }
    }

    /// <summary>
    /// A win line lights the cells it runs through, reel by reel, up to the first cell that is
    /// neither its symbol nor the wild: line 4 runs top, middle, bottom, middle, top, and its
    /// aces stop at the fourth reel's king.
    /// </summary>
    [Fact]
    public void A_win_line_lights_its_cells_up_to_the_first_that_breaks_it()
    {
        using (SlotClient client = new SlotClient("17"))
        {
            Component root = Root();
            string[][] rows = { new[] { "6", "8", "8", "8", "9" }, new[] { "8", "6", "8", "7", "8" }, new[] { "9", "8", "6", "8", "8" } };
            Dragons5Proto.SC_SUBS_GAME_START win = new Dragons5Proto.SC_SUBS_GAME_START
            {
                iLineBolck = rows.Select((symbols, row) => new Dragons5Proto.SymbolList { row = row, Symbol = symbols }).ToArray(),
                winPayLineInfo = new[] { new Dragons5Proto.PayLineData { iLineNum = 4, WinSymbol = "6", winScore = 5, SelectMultiplier = 1 } },
                iTotalWinScore = 50, iBet = 10, iLineCnt = 30, curJetton = 100000, logicSeq = (int)root.GetType().GetProperty("LogicSeq", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(root) + 1,
            };
            client.Server.Push(new JObject { ["cmd"] = 333, ["gameid"] = "17", ["subcmd"] = 1, ["body"] = new JObject { ["privatedata"] = JsonUtility.ToJson(win) } }.ToString());
            string[] reels = { "m_ScrollOne", "m_ScrollTwo", "m_ScrollThree", "m_ScrollFour", "m_ScrollFive" };
            // The window is a reel's last three cells, the bottom row last; a lit cell takes the first line's colour.
            Func<int, int, bool> lit = (reel, fromBottom) =>
            {
                ScrollRect scroll = (ScrollRect)SlotClient.Get(root, "m_ScrollWhirlScp." + reels[reel]);
                Image frame = scroll.content.GetChild(scroll.content.childCount - 1 - fromBottom).GetComponent<Image>();
                return frame.enabled && frame.color == new Color(0, 1, 1, 1);
            };

            SlotClient.Play(() => lit(0, 2));

            int[] line = { 2, 1, 0, 1, 2 };
            for (int reel = 0; reel < 5; reel++)
            {
                for (int fromBottom = 0; fromBottom < 3; fromBottom++)
                {
                    Assert.Equal(reel < 3 && fromBottom == line[reel], lit(reel, fromBottom));
                }
            }
        }
    }

    /// <summary>
    /// A jackpot won in a spin is started by the root, and its cards turned one by one until three
    /// show the same dragon, whose pool is paid.
    /// </summary>
    [Fact]
    public void A_jackpot_won_turns_cards_until_three_dragons_match_and_pays_their_pool()
    {
        using (SlotClient client = new SlotClient("17"))
        {
            // The first spin of this draw wins the jackpot.
            ((GameServer.Games.Game17)client.Server.World.Games.Get("17")).Draws = new System.Random(17);
            // The jackpot's twelve cards, each a button showing its dragon when turned.
            GameObject[] cards = Enumerable.Range(0, 12).Select(i => Card("card" + i)).ToArray();
            Component root = Root(table =>
            {
                SlotClient.Set(table, "m_JackpotScp.m_ItemRootH", cards);
                SlotClient.Set(table, "m_JackpotScp.m_ItemRootV", Enumerable.Range(0, 12).Select(i => Card("cardV" + i)).ToArray());
            });
            Dragons5Proto.SC_SUBS_GAME_START reply = null;
            Dragons5Proto.SC_SUBS_GAME_START_JACKPOT start = null;
            Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turned = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game17_EventArgs_GameMsg msg)
                {
                    reply = reply ?? msg.mStart;
                    start = start ?? msg.mStartJackpot;
                    turned = msg.mJackpotTurnover ?? turned;
                }
            });

            SlotClient.Call(root, "SendGameStart");
            client.Until(() => reply != null);
            Assert.True(reply.bHaveJackPot);
            // The reels stop and the jackpot's trigger plays; then the root asks for the cards.
            SlotClient.Play(() => client.Sent((int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT).Any());
            client.Until(() => start != null);
            long before = client.Server.World.Accounts["player1"].Balance;
            for (int card = 0; turned == null || !turned.bAward; card++)
            {
                Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON last = turned;
                cards[card].GetComponent<Button>().onClick.Invoke();
                client.Until(() => turned != last);
                Assert.Equal(start.showDragonSeq[card], turned.dragon);
            }
            SlotClient.Play(() => cards.Count(c => c.transform.Find("image_show").gameObject.activeSelf) == turned.dragonSeqIndex);

            Assert.Equal(3, start.showDragonSeq.Take(turned.dragonSeqIndex).Count(d => d == turned.JackPotDragon));
            Assert.Equal(3, cards.Count(c => c.transform.Find("image_show").GetComponent<Image>().sprite?.name == "m_JackpotSpts" + turned.JackPotDragon));
            Assert.Equal(before + turned.jackPotScore, client.Server.World.Accounts["player1"].Balance);
        }
    }

    /// <summary>
    /// A spin's win is offered to the gamble: starting it stakes the win again, a right colour
    /// doubles it, a wrong one loses it, and leaving pays what stands and goes back to the main game.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 0)]
    public void A_win_gambled_on_red_pays_what_stands_when_the_player_leaves(int guesses, int multiple)
    {
        using (SlotClient client = new SlotClient("17"))
        {
            // The first spin of this draw wins one line; the gamble then draws a diamond and a spade.
            ((GameServer.Games.Game17)client.Server.World.Games.Get("17")).Draws = new System.Random(97);
            Component root = Root();
            new GameObject("DyUIRoot");
            Type pageType = SlotClient.Class("Game17New.UIGame17NewGamble");
            Component page = LotteryUi.Push(SlotClient.Build(pageType, typeof(Image), new string[0]).transform, "UIGame17NewGamblePage").GetComponent(pageType.Name);
            Dragons5Proto.SC_SUBS_GAME_START reply = null;
            Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START start = null;
            Dragons5Proto.SC_SUBS_GAMBLE_SELECT select = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game17_EventArgs_GameMsg msg)
                {
                    reply = reply ?? msg.mStart;
                    start = start ?? msg.mGambleStart;
                    select = msg.mGambleSelect ?? select;
                }
            });
            Func<long> balance = () => client.Server.World.Accounts["player1"].Balance;

            SlotClient.Call(root, "SendGameStart");
            client.Until(() => reply != null);
            Assert.Single(reply.winPayLineInfo);
            // The reels stop and the win line is shown; then the gamble is offered.
            Button gamble = (Button)SlotClient.Get(root, "m_GameButtonScp.m_GambleButtonH");
            SlotClient.Play(() => gamble.gameObject.activeSelf);
            long before = balance();
            gamble.onClick.Invoke();
            client.Until(() => start != null);
            Assert.Equal(reply.iTotalWinScore, start.GambleAmount);
            Assert.Equal(before - start.GambleAmount, balance());
            Assert.Equal(Dragons5Proto.enGameState.enGameState_In_GAMBLE, SlotClient.Get(root, "_curGameStatus"));
            // The page offers what the server pays: a right colour twice the stake, a right suit four times.
            Func<string, long> shown = name => long.Parse(((Text)SlotClient.Get(page, name)).text.Replace(",", ""));
            Assert.Equal(2 * shown("m_GambleAmountText"), shown("m_GambleColorToWinText"));
            Assert.Equal(4 * shown("m_GambleAmountText"), shown("m_GambleSuitToWinText"));
            Button red = (Button)SlotClient.Get(page, "m_GambleRedButton");
            for (int guess = 0; guess < guesses; guess++)
            {
                Dragons5Proto.SC_SUBS_GAMBLE_SELECT last = select;
                red.onClick.Invoke();
                client.Until(() => select != last);
            }
            Assert.Equal(start.GambleAmount * multiple, (long)SlotClient.Get(root, "_lGambleAmount"));
            ((Button)SlotClient.Get(page, "m_GambleLeaveButton")).onClick.Invoke();
            SlotClient.Play(() => SlotClient.Get(root, "_curGameStatus").Equals(Dragons5Proto.enGameState.enGameState_In_CommonGame));

            Assert.Equal(before - start.GambleAmount + start.GambleAmount * multiple, balance());
        }
    }

    /// <summary>A card of the jackpot: a button with its turning mask, its face and its particles.</summary>
    static GameObject Card(string name)
    {
        GameObject card = new GameObject(name);
        card.AddComponent<Image>();
        card.AddComponent<Button>();
        new GameObject("image_mask").AddComponent<UISpriteAnimation>().transform.SetParent(card.transform, false);
        new GameObject("image_show").AddComponent<Image>().transform.SetParent(card.transform, false);
        new GameObject("select_particle").AddComponent<ParticleSystem>().transform.SetParent(card.transform, false);
        return card;
    }

    /// <summary>The root of the new screen as its prefab holds it.</summary>
    static Component Root(Action<Component> prepare = null)
    {
        Component root = SlotClient.Build(SlotClient.Class("Game17New.UIGame17NewRoot"), SlotClient.Class("Game17New.UIGame17NewScrollWhirlItem"),
            new[] { "m_AutoSelectItemPrefabH", "m_AutoSelectItemPrefabV" },
            ("image_mask", typeof(UISpriteAnimation)), ("image_show", typeof(Image)), ("select_particle", typeof(ParticleSystem)));
        SlotClient.Set(root, "m_ScrollWhirlScp.m_BothScrollIcon", SlotClient.Sprites(Icons));
        SlotClient.Set(root, "m_ScrollWhirlScpV.m_BothScrollIcon", SlotClient.Sprites(Icons));
        prepare?.Invoke(root);
        SlotClient.Start(root);
        return root;
    }
}
