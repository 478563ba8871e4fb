using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Birds Party (game 21): a square board of birds, six by six at most.</summary>
public class Game21Tests
{
    static readonly string[] Birds = Enum.GetNames(typeof(BirdsPartyProto.enSymbolType));

    /// <summary>
    /// A spin sets the board, and pays the groups that the root clears one at a time: four birds or
    /// more alike (the side of level 1's board), joined side by side on the board as it stands, until
    /// none is left; the win is shown and paid into the balance.
    /// </summary>
    [Fact]
    public void A_spin_reaches_the_server_and_its_reply_sets_the_board_and_pays_its_groups()
    {
        using (SlotClient client = new SlotClient("21"))
        {
            // This seed draws a board whose groups clear in a cascade.
            ((GameServer.Games.Slot)client.Server.World.Games.Get("21")).Draws = new System.Random(18);
            Component root = Board(out Image[] cells);
            long before = client.Server.World.Accounts["player1"].Balance;
            BirdsPartyProto.SC_SUBS_GAME_START reply = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game21_EventArgs_GameMsg msg && msg.mStart != null) reply = msg.mStart;
            });

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null);

            Assert.True((int)client.Sent(1).Single()["iBet"] > 0);
            // The birds past the side of a column fall in as those below clear.
            foreach (BirdsPartyProto.SymbolInfo bird in reply.allSymbol.Where(b => b.posy < 4))
            {
                Assert.Equal(Birds[bird.symbol - 1], cells[6 * bird.posx + bird.posy].sprite.name);
            }
            List<int>[] columns = Enumerable.Range(0, 4).Select(x => reply.allSymbol.Where(b => b.posx == x).OrderBy(b => b.posy).Select(b => b.symbol).ToList()).ToArray();
            // The cells joined side by side to the first, among those that the test takes.
            Func<int[], Func<int, int, bool>, int> joined = (first, takes) =>
            {
                List<int[]> group = new List<int[]> { first };
                for (int i = 0; i < group.Count; i++)
                {
                    group.AddRange(new[] { (1, 0), (-1, 0), (0, 1), (0, -1) }.Select(d => new[] { group[i][0] + d.Item1, group[i][1] + d.Item2 })
                        .Where(c => c.All(v => v >= 0 && v < 4) && takes(c[0], c[1]) && !group.Any(g => g.SequenceEqual(c))).ToArray());
                }
                return group.Count;
            };
            Assert.NotEmpty(reply.delInfo);
            foreach (BirdsPartyProto.DelSymbolList group in reply.delInfo)
            {
                Assert.True(group.allPoint.Length >= 4);
                Assert.All(group.allPoint, c => Assert.Equal(group.allPoint[0].symbol, columns[c.posx][c.posy]));
                Assert.Equal(group.allPoint.Length, joined(new[] { group.allPoint[0].posx, group.allPoint[0].posy }, (x, y) => group.allPoint.Any(c => c.posx == x && c.posy == y)));
                foreach (BirdsPartyProto.SymbolInfo c in group.allPoint.OrderByDescending(c => c.posy))
                {
                    columns[c.posx].RemoveAt(c.posy);
                }
            }
            Assert.All(Enumerable.Range(0, 16), i => Assert.True(columns[i / 4][i % 4] > 5 || joined(new[] { i / 4, i % 4 }, (x, y) => columns[x][y] == columns[i / 4][i % 4]) < 4));
            Assert.Equal(reply.delInfo.Sum(g => g.winScore), reply.iTotalWinScore);
            long balance = before - reply.iBet + reply.iTotalWinScore;
            Text won = (Text)SlotClient.Get(root, "m_UIScp.m_WinText");
            Text chips = (Text)SlotClient.Get(root, "m_PlayerInfoScp.m_PlayerChipsText");
            SlotClient.Play(() => won.text == "WIN " + reply.iTotalWinScore.GetThousandsSeparator() && chips.text == balance.GetThousandsSeparator());
            // The root has cleared the same cells.
            Func<IEnumerable<List<int>>, string> board = c => string.Join("/", c.Select(column => string.Join("", column.Take(4))));
            Assert.Equal(board(columns), board((List<int>[])SlotClient.Get(root, "m_MidSpriteScp._curShowDataCache")));
            Assert.Equal(balance, client.Server.World.Accounts["player1"].Balance);

            // The round's record page shows the win paid and the bet, and a bird with its count for each group paid.
            new GameObject("DyUIRoot");
            Component page = LotteryUi.Push(RecordPage(), "UIGame21RecordPage").GetComponent("UIGame21RecordPage");
            Text paid = (Text)SlotClient.Get(page, "m_WinScoreText");
            SlotClient.Call(page, "OpenPage", "1", reply.periode.ToString());
            client.Until(() => paid.text != "");
            Assert.Equal(reply.iTotalWinScore.GetThousandsSeparator() + " coin", paid.text);
            Assert.Equal(reply.iBet + " coin", ((Text)SlotClient.Get(page, "m_TotalBetText")).text);
            Func<Transform, IEnumerable<Transform>> children = t => Enumerable.Range(0, t.childCount).Select(t.GetChild);
            Transform item = children(((GameObject)SlotClient.Get(page, "m_DataItemPrefabGo")).transform.parent).Single(t => t.gameObject.activeSelf && t.GetComponent("UIGame21RecordPageItem") != null);
            Assert.Equal(reply.delInfo.Select(g => Birds[g.allPoint[0].symbol - 1] + " x" + g.allPoint.Length),
                children(item).Where(t => t.gameObject.activeSelf && t.Find("text_count") != null).Select(t => t.Find("image_icon").GetComponent<Image>().sprite.name + " " + t.Find("text_count").GetComponent<Text>().text));
        }
    }

    /// <summary>The bet steps down from the lowest to the highest, and the next spin bets it.</summary>
    [Fact]
    public void The_bet_steps_round_from_the_lowest_to_the_highest()
    {
        using (SlotClient client = new SlotClient("21"))
        {
            Component root = Board(out Image[] cells);
            int bet = 0;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game21_EventArgs_GameMsg msg && msg.mChangeBet != null) bet = msg.mChangeBet.bet;
            });

            ((Button)SlotClient.Get(root, "m_UIScp.m_BetReduceBtn")).onClick.Invoke();
            client.Until(() => bet != 0);
            SlotClient.Call(root, "SendGameStart");
            client.Until(() => client.Sent(1).Any());

            Assert.Equal(100, bet);
            Assert.Equal(100, (int)client.Sent(1).Single()["iBet"]);

            // The room shown again, as after a reconnect, rebuilds each bet menu instead of adding to it.
            SlotClient.Call(root, "UpdateRoom");
            EngineLoop.Step(0.1f);
            int bets = ((Button[])SlotClient.Get(root, "m_UIScp._BetMenuButtons")).Length;
            foreach (string menu in new[] { "m_UIScp.m_BetMenuRoot", "m_UIScp.m_BetMenuRootV" })
            {
                Transform each = ((GameObject)SlotClient.Get(root, menu)).transform;
                Assert.Equal(bets, Enumerable.Range(0, each.childCount).Count(i => each.GetChild(i).GetComponent<Button>() != null));
            }
        }
    }

    /// <summary>A spin that wins free games is followed, once its birds have dropped, by the free rounds the client asks for itself.</summary>
    [Fact]
    public void A_spin_that_wins_free_games_goes_on_to_play_them()
    {
        using (SlotClient client = new SlotClient("21"))
        {
            // This seed gives free games to the first spin.
            ((GameServer.Games.Game21)client.Server.World.Games.Get("21")).Draws = new System.Random(14);
            Component root = Board(out _);
            BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START free = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game21_EventArgs_GameMsg msg && msg.mFreeStart != null) free = free ?? msg.mFreeStart;
            });

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            SlotClient.Play(() => free != null);

            Assert.Equal(1, free.curUseFreeTimes);
            Assert.Equal(BirdsPartyProto.enGameState.enGameState_In_SmallGame, SlotClient.Get(root, "_curGameStatus"));
            Assert.Equal(free.curTotalFreeTimes - 1, (int)SlotClient.Get(root, "_freeGameTimes"));
        }
    }

    /// <summary>The root as its prefab holds it, its board's cells given.</summary>
    static Component Board(out Image[] cells)
    {
        Component root = SlotClient.Build(SlotClient.Class("Game21.UIGame21Root"), typeof(Image), new string[0]);
        // Each bird an image in its cell; the animations of the 36 cells, then of the 30 leaves.
        cells = InCells(36);
        SlotClient.Set(root, "m_MidSpriteScp.m_SpriteImg", cells);
        SlotClient.Set(root, "m_MidSpriteScp.m_SpriteImgV", InCells(36));
        SlotClient.Set(root, "m_MidSpriteScp.m_SpriteFrameAniScp", Animations());
        SlotClient.Set(root, "m_MidSpriteScp.m_SpriteFrameAniScpV", Animations());
        SlotClient.Set(root, "m_MidSpriteScp.m_SpriteRes", SlotClient.Sprites(Birds));
        // The leaves' frames, by their tree's colour, and those of a bird cleared, bursting and shown at the side.
        foreach (string tree in new[] { "m_FrameAniTreeGreen", "m_FrameAniTreeYellow", "m_FrameAniTreeBlue", "m_FrameAniEliminateSpts", "m_FrameAniExplosionSpts", "m_FrameAniRightWin" })
        {
            SlotClient.Set(root, "m_MidSpriteScp." + tree, SlotClient.Sprites(tree + "0", tree + "1").ToList());
        }
        SlotClient.Set(root, "m_UIScp.m_ImageForLevel", Levels());
        SlotClient.Set(root, "m_UIScp.m_ImageForLevelV", Levels());
        foreach (string text in new[] { "m_SpinButtonScp.m_TopDesText", "m_SpinButtonScp.m_BotDesText", "m_SpinButtonScpV.m_TopDesText", "m_SpinButtonScpV.m_BotDesText" })
        {
            ((Text)SlotClient.Get(root, text)).gameObject.AddComponent<Shadow>();
        }
        SlotClient.Start(root);
        return root;
    }

    /// <summary>The record page as its scene holds it: each round an item of a title, its lines and its birds, a bird an image and its count.</summary>
    static Component RecordPage()
    {
        return SlotClient.Build(SlotClient.Class("Game21.UIGame21RecordPage"), typeof(Image), new string[0], page =>
        {
            SlotClient.Set(page, "m_SpriteRes", SlotClient.Sprites(Birds));
            foreach (string side in new[] { "", "V" })
            {
                Component each = SlotClient.Build(typeof(Game21.UIGame21RecordPageItem), typeof(Image), new string[0], ("image_icon", typeof(Image)), ("text_count", typeof(Text)));
                each.transform.SetParent((Transform)SlotClient.Get(page, "m_ScrollContent" + side), false);
                SlotClient.Set(page, "m_DataItemPrefabGo" + side, each.gameObject);
            }
        });
    }

    /// <summary>The backgrounds of the three levels and of the free game.</summary>
    static IList Levels()
    {
        Type level = SlotClient.Class("Game21.UIGame21ForUI+ImageShowForLevel");
        IList levels = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(level));
        for (int i = 0; i < 4; i++)
        {
            object each = Activator.CreateInstance(level);
            SlotClient.Set(each, "m_BgImg", new List<Image>());
            levels.Add(each);
        }
        return levels;
    }

    /// <summary>The 66 animations, each on its image.</summary>
    static UISpriteAnimation[] Animations()
    {
        return SlotClient.Many<Image>(66).Select(image => image.gameObject.AddComponent<UISpriteAnimation>()).ToArray();
    }

    static Image[] InCells(int count)
    {
        Image[] images = SlotClient.Many<Image>(count);
        foreach (Image image in images)
        {
            image.transform.SetParent(new GameObject("cell").transform, false);
        }
        return images;
    }
}
