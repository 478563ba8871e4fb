using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Super Dragon (game 19) and SD Deluxe (game 20): three reels of dragons, drawn as frames of each dragon's art.</summary>
public class DragonReelsTests
{
    static readonly string[] Dragons = { null, "m_DragonSptBlue", "m_DragonSptGray", "m_DragonSptRed", "m_DragonSptGold" };

    /// <summary>Auto spins set to two spin twice, each counted down by the server, and then stop.</summary>
    [Fact]
    public void Auto_spins_run_their_count_and_stop()
    {
        using (SlotClient client = new SlotClient("19"))
        {
            Component root = Reels("19", out Image[] tiles);
            int left = -1;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, msg) =>
            {
                SuperDragonProto.SC_SUBS_GAME_START start = msg is Game19_EventArgs_GameMsg game ? game.mStart : null;
                left = start != null ? start.autoTimes : left;
            });

            System.Reflection.PropertyInfo whirling = root.GetType().GetProperty("IsWhirlingNow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            SlotClient.Call(root, "SendAutoTimes", 2);
            client.Until(() => left == 0 && !(bool)whirling.GetValue(root), 30f);

            Assert.Equal(2, client.Sent((int)SuperDragonProto.command.SUBS_SET_AUTO_TIMES).Single()["autoTimes"].ToObject<int>());
            Assert.Equal(new[] { true, true }, client.Sent(1).Select(spin => (bool)spin["bIsAuto"]));
            Assert.False((bool)SlotClient.Get(root, "_bIsAuto"));
        }
    }

    /// <summary>A reel held while the reels spin stops before the others.</summary>
    [Theory]
    [InlineData("19")]
    [InlineData("20")]
    public void A_held_reel_stops_first(string game)
    {
        using (SlotClient client = new SlotClient(game))
        {
            Component root = Reels(game, out Image[] tiles);
            Array status = (Array)SlotClient.Get(root, "m_ScrollWhirlScp.m_NewAniForScroll2._curRealStatus");
            Func<int, bool> stopped = reel => status.GetValue(reel).ToString() == "ScrollEnd";
            bool held = false;
            Type args = SlotClient.Class($"Game{game}_EventArgs_GameMsg");
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, msg) =>
            {
                held |= msg.GetType() == args && SlotClient.Get(msg, "mHoldReel") != null;
            });

            SlotClient.Call(root, "SendGameStart");
            client.Until(() => (bool)root.GetType().GetProperty("IsWhirlingNow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(root));
            ((Button[])SlotClient.Get(root, "m_GameButtonScp.m_HoldButton"))[1].onClick.Invoke();
            client.Until(() => held);
            SlotClient.Play(() => stopped(1));

            Assert.Equal(1, client.Sent((int)SuperDragonProto.command.SUBS_HOLD_REEL).Single()["reel"].ToObject<int>());
            Assert.False(stopped(0) || stopped(2));
        }
    }

    /// <summary>
    /// A room list that comes in shows its rooms by number, lowest first, as the arrow it resets
    /// says; Birds Party's room page is the Deluxe page too.
    /// </summary>
    [Theory]
    [InlineData("19", "Game19.UIRoomSuperDragonPage")]
    [InlineData("20", "Game20.UIRoomSDDeluxePage")]
    [InlineData("21", "Game21.UIRoomBirdsPartyPage")]
    public void A_room_list_shows_its_rooms_by_number(string game, string page)
    {
        using (SlotClient client = new SlotClient(game))
        {
            // Each sort button holds its arrow inside an icon.
            Component rooms = SlotClient.Build(SlotClient.Class(page), typeof(Image), new[] { "m_TranButton", "m_TranButtonV" }, p =>
            {
                foreach (string sort in new[] { "m_SortNoButton", "m_SortNameButton", "m_SortNoButtonV", "m_SortNameButtonV" })
                {
                    Transform icon = new GameObject("icon").transform;
                    icon.SetParent(((Button)SlotClient.Get(p, sort)).transform, false);
                    new GameObject("arrow").transform.SetParent(icon, false);
                }
            });
            object args = Activator.CreateInstance(SlotClient.Class($"EventArgs_QueryRoomList_Game{game}"));
            SlotClient.Set(args, "mQueryRoomListRes", new SuperDragonProto.SC_SUBS_QUERY_ROOMLIST { roomList = new[] { 3, 1, 2 }.Select(id => new SuperDragonProto.RoomUnit { roomId = id, playerName = "" }).ToArray() });

            SlotClient.Call(rooms, "HandleQueryRoomListEvent", 0, args);

            Assert.Equal(new[] { "1", "2", "3" }, ((System.Collections.IEnumerable)SlotClient.Get(rooms, "_roomInfoItemLst")).Cast<object>().Take(3).Select(row => ((Text)SlotClient.Get(row, "m_NumText")).text));
        }
    }

    /// <summary>The root of game 19 or 20 as its prefab holds it: three reels of three tiles.</summary>
    static Component Reels(string game, out Image[] tiles)
    {
        Component root = SlotClient.Build(SlotClient.Class($"Game{game}.UIGame{game}Root"), SlotClient.Class($"Game{game}.UIGame{game}ScrollWhirlItem"), new string[0]);
        tiles = SlotClient.Many<Image>(9);
        SlotClient.Set(root, "m_ScrollWhirlScp.m_NewAniForScroll2.m_ScrollImg", tiles);
        SlotClient.Set(root, "m_ScrollWhirlScp.m_NewAniForScroll2.m_ScrollImgV", SlotClient.Many<Image>(9));
        SlotClient.Take(root, "m_ScrollWhirlScp.m_Scroll", 3);
        SlotClient.Take(root, "m_ScrollWhirlScp.m_ScrollV", 3);
        if (game == "19")
        {
            // Two fires for each of the four win types, each under an object of its own.
            foreach (string fires in new[] { "m_FrameAniScp.m_FireAni", "m_FrameAniScpV.m_FireAni" })
            {
                UISpriteAnimation[] fire = SlotClient.Many<UISpriteAnimation>(8);
                Array.ForEach(fire, f => f.transform.SetParent(new GameObject("fire").transform, false));
                SlotClient.Set(root, fires, fire);
            }
        }
        SlotClient.Start(root);
        return root;
    }

    /// <summary>
    /// A spin sets the reels, and pays its middle row, the line the root lights: three alike win their
    /// dragon's type (three gold the gold type), paying its odds as the root holds them times the bet;
    /// the win is shown and paid into the balance.
    /// </summary>
    [Theory]
    [InlineData("19")]
    [InlineData("20")]
    public void A_spin_reaches_the_server_and_its_reply_sets_the_reels_and_pays_its_middle_row(string game)
    {
        using (SlotClient client = new SlotClient(game))
        {
            // This seed draws three alike on the middle row: red dragons in 19, gold ones in 20.
            ((GameServer.Games.Slot)client.Server.World.Games.Get(game)).Draws = new System.Random(6);
            Component root = Reels(game, out Image[] tiles);
            long before = client.Server.World.Accounts["player1"].Balance;
            object reply = null;
            Type args = SlotClient.Class($"Game{game}_EventArgs_GameMsg");
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, msg) =>
            {
                if (msg.GetType() == args) reply = reply ?? SlotClient.Get(msg, "mStart");
            });

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null);
            Array status = (Array)SlotClient.Get(root, "m_ScrollWhirlScp.m_NewAniForScroll2._curRealStatus");
            SlotClient.Play(() => status.Cast<object>().All(s => s.ToString() == "ScrollEnd"));

            Assert.True((int)client.Sent(1).Single()["iBet"] > 0);
            Array lines = (Array)SlotClient.Get(reply, "iLineBolck");
            for (int reel = 0; reel < 3; reel++)
            {
                for (int row = 0; row < 3; row++)
                {
                    // The tiles of a reel run bottom to top; an empty cell off the middle row is drawn as any dragon.
                    int symbol = ((int[])SlotClient.Get(lines.GetValue(row), "Symbol"))[reel];
                    Image tile = tiles[3 * reel + 2 - row];
                    if (symbol != 0)
                    {
                        Assert.StartsWith(Dragons[symbol], tile.sprite.name);
                    }
                    else if (row != 1)
                    {
                        Assert.True(tile.enabled);
                    }
                }
            }
            int[] middle = (int[])SlotClient.Get(lines.GetValue(1), "Symbol");
            int winType = (int)SlotClient.Get(reply, "winType");
            Assert.Single(middle.Distinct());
            Assert.Equal(middle[0] == 4 ? 5 : middle[0], winType);
            long win = (long)SlotClient.Get(reply, "iTotalWinScore") / 100;
            Assert.Equal((int)SlotClient.Get(((Array)SlotClient.Get(root, "_oddsCache")).GetValue(winType - 1), "odds") * (int)SlotClient.Get(reply, "iBet") / 10, win);
            long balance = before - (int)SlotClient.Get(reply, "iBet") / 10 + win;
            Text won = (Text)SlotClient.Get(root, "m_GameTextScp.m_GameTotalWinText");
            Text chips = (Text)SlotClient.Get(root, "m_PlayerInfoScp.m_PlayerChipsText");
            SlotClient.Play(() => won.text == win.GetThousandsSeparator() && chips.text == balance.GetThousandsSeparator());
            Assert.Equal(balance, client.Server.World.Accounts["player1"].Balance);

            // The round's record page, as its scene holds it, shows the win paid, its line and today's date.
            new GameObject("DyUIRoot");
            Component page = LotteryUi.Push(SlotClient.Build(SlotClient.Class($"Game{game}.UIGame{game}RecordPage"), typeof(Image), new string[0]), $"UIGame{game}RecordPage").GetComponent($"UIGame{game}RecordPage");
            Func<string, string> shown = name => ((Text)SlotClient.Get(page, name)).text;
            SlotClient.Call(page, "OpenPage", "1", SlotClient.Get(reply, "periode").ToString());
            client.Until(() => shown("m_WinScoreText") != "");
            string line = game == "19" ? LocManager.GetInstance().GetText(enLanguage_SUPERDRAGON.KEY_GAME19_RECORDS_BASEGAME_WIN) : LocManager.GetInstance().GetText(enLanguage_SDDELUXE.KEY_GAME20_RECORDS_BASEGAME_WIN);
            Assert.Equal(win.GetThousandsSeparator() + " coin", shown("m_WinScoreText"));
            int bet = (int)SlotClient.Get(reply, "iBet") / 10;
            Assert.Equal(string.Format(line, bet, win / bet, win), shown("m_GameWinText"));
            Assert.StartsWith(DateTime.Now.ToString("yyyy/MM/dd"), shown("m_TimeText"));

            // The next spin of this seed loses: its page shows a loss.
            reply = null;
            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null);
            SlotClient.Call(page, "OpenPage", "1", SlotClient.Get(reply, "periode").ToString());
            client.Until(() => shown("m_UniqueIdText") == SlotClient.Get(reply, "periode").ToString());
            Assert.Equal(0, (int)SlotClient.Get(reply, "winType"));
            Assert.Equal("0 coin", shown("m_WinScoreText"));
            Assert.Equal(string.Format(LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0), shown("m_GameWinText"));
        }
    }
}
