using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Cash Cove (game 18).</summary>
public class Game18Tests
{
    static readonly string[] Icons = Enum.GetNames(typeof(enCashcove_Symbol)).Select(k => k.Substring(4)).ToArray();

    /// <summary>
    /// A spin sets the reels, and pays its ways: each symbol of the first reel (but the wind, which
    /// stands for any) with the cells that show it or the wind on three reels or more in a row from
    /// the first; the win, as the root reckons the ways, is shown and paid into the balance. The
    /// round's record page shows that win and its ways; the next round, which wins nothing, shows as a loss.
    /// </summary>
    [Fact]
    public void A_spin_reaches_the_server_and_its_reply_sets_the_reels_and_pays_its_ways()
    {
        using (SlotClient client = new SlotClient("18"))
        {
            // This seed draws a board that wins, then one that does not.
            ((GameServer.Games.Slot)client.Server.World.Games.Get("18")).Draws = new System.Random(3);
            Component root = Machine();
            CashCoveProto.SC_SUBS_GAME_START reply = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game18_EventArgs_GameMsg msg && msg.mStart != null) reply = msg.mStart;
            });
            long before = client.Server.World.Accounts["player1"].Balance;

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null);

            Assert.True((int)client.Sent(1).Single()["iBet"] > 0);
            ScrollRect[] reels = (ScrollRect[])SlotClient.Get(root, "m_ScrollWhirlScp.m_Scroll");
            foreach (CashCoveProto.SymbolInfo cell in reply.iLineBolck)
            {
                Image symbol = reels[cell.posX].content.GetChild(cell.posY).GetChild(0).GetComponent<Image>();
                Assert.Equal(Icons[int.Parse(cell.Symbol) - 1], symbol.sprite.name);
            }
            Func<IEnumerable<CashCoveProto.SymbolInfo>, string> cells = list => string.Join(" ", list.Select(c => c.posX + "," + c.posY));
            string[] ways = reply.iLineBolck.Where(c => c.posX == 0 && c.Symbol != "11").Select(c => c.Symbol).Distinct()
                .Select(s => Enumerable.Range(0, 5).Select(reel => reply.iLineBolck.Where(c => c.posX == reel && (c.Symbol == s || c.Symbol == "11")).ToArray()).TakeWhile(c => c.Any()).ToArray())
                .Where(run => run.Length >= 3).Select(run => cells(run.SelectMany(c => c))).ToArray();
            Assert.NotEmpty(ways);
            Assert.Equal(ways, reply.winPayLineInfo.Select(w => cells(w.symbolList)));
            Assert.Equal((long)SlotClient.Call(root, "GetCurRoundWin", reply.winPayLineInfo, 1), reply.iTotalWinScore);
            long balance = before - reply.iBet / 10 + reply.iTotalWinScore;
            Text won = (Text)SlotClient.Get(root, "m_GameTextScp.m_GameTotalWinText");
            Text chips = (Text)SlotClient.Get(root, "m_PlayerInfoScp.m_PlayerChipsText");
            SlotClient.Play(() => won.text == reply.iTotalWinScore.GetThousandsSeparator() && chips.text == balance.GetThousandsSeparator());
            Assert.Equal(balance, client.Server.World.Accounts["player1"].Balance);

            // The round's record page shows the win paid, its ways' first symbols and their cells lit.
            new GameObject("DyUIRoot");
            Game18.UIGame18RecordPage page = LotteryUi.Push(RecordPage(), "UIGame18RecordPage"); // UGUITools.S_GAME18_GAMERECORDPAGE
            Text shown = (Text)SlotClient.Get(page, "m_WinScoreText");
            Text[] info = (Text[])SlotClient.Get(page, "m_BaseGameItem.m_WinInfoText");
            SlotClient.Call(page, "OpenPage", "1", reply.periode.ToString());
            client.Until(() => shown.text != "");
            Assert.Equal(reply.iTotalWinScore.GetThousandsSeparator() + " coin", shown.text);
            int betMul = reply.iBet / 100;
            string paid = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_WIN), reply.iTotalWinScore / betMul, betMul, reply.iTotalWinScore);
            Assert.Equal(paid + string.Concat(reply.winPayLineInfo.Select(w => ", " + w.symbolList[0].Symbol)), info[0].text);
            Image[] lit = (Image[])SlotClient.Get(page, "m_BaseGameItem.m_ScrollWinImgs");
            Assert.Equal(reply.winPayLineInfo.SelectMany(w => w.symbolList).Select(c => c.posX + c.posY * 5).Distinct().OrderBy(i => i), Enumerable.Range(0, 15).Where(i => lit[i].enabled));

            // A round that wins nothing shows as a loss.
            reply = null;
            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null);
            Assert.Empty(reply.winPayLineInfo);
            SlotClient.Call(page, "OpenPage", "1", reply.periode.ToString());
            client.Until(() => shown.text == "0 coin");
            Assert.Equal(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0), info[0].text);
        }
    }

    /// <summary>A spin that wins free games is followed, once its reels stop, by the free rounds the client asks for itself.</summary>
    [Fact]
    public void A_spin_that_wins_free_games_goes_on_to_play_them()
    {
        using (SlotClient client = new SlotClient("18"))
        {
            // This seed gives free games to the first spin.
            ((GameServer.Games.Game18)client.Server.World.Games.Get("18")).Draws = new System.Random(14);
            Component root = Machine();
            CashCoveProto.SC_SUBS_GAME_SMALLGAME_START free = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game18_EventArgs_GameMsg msg && msg.mFreeGame != null) free = free ?? msg.mFreeGame;
            });

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            SlotClient.Play(() => free != null);

            Assert.Equal(1, free.curUseFreeTimes);
            Assert.Equal(CashCoveProto.enGameState.enGameState_In_SmallGame, SlotClient.Get(root, "_curGameStatus"));
            Assert.Equal(free.curTotalFreeTimes - 1, (int)SlotClient.Get(root, "_iFreeTimes"));
        }
    }

    /// <summary>
    /// A winning spin that the player skips while its reels roll lands them and settles once, and
    /// each fish of its ways plays its own colour's animation in its cell.
    /// </summary>
    [Fact]
    public void A_winning_spin_skipped_while_its_reels_roll_settles_once_and_its_fish_play_their_own_animations()
    {
        using (SlotClient client = new SlotClient("18"))
        {
            // This seed draws ways that hold a green fish (2) and a purple fish (4).
            ((GameServer.Games.Slot)client.Server.World.Games.Get("18")).Draws = new System.Random(1);
            Component root = Machine();
            // The scene's animation over each of the fifteen cells, in its frame.
            UISpriteAnimation[] anis = Enumerable.Range(0, 15).Select(i =>
            {
                GameObject frame = new GameObject("frame" + i);
                frame.AddComponent<Image>();
                GameObject ani = new GameObject("ani" + i);
                ani.transform.SetParent(frame.transform, false);
                return ani.AddComponent<UISpriteAnimation>();
            }).ToArray();
            SlotClient.Set(root, "m_FrameAniScp.m_ScrollAni", anis);
            CashCoveProto.SC_SUBS_GAME_START reply = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game18_EventArgs_GameMsg msg && msg.mStart != null) reply = msg.mStart;
            });
            object reels = SlotClient.Get(root, "m_ScrollWhirlScp");
            int settled = 0;
            Action<object> counted = state => settled += state.ToString() == "Settlement" ? 1 : 0;
            System.Reflection.FieldInfo onStatus = reels.GetType().GetField("onScrollStatusChangeEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null && SlotClient.Get(reels, "_enCurWhirlStatus").ToString() == "Scrolling");
            System.Linq.Expressions.ParameterExpression status = System.Linq.Expressions.Expression.Parameter(onStatus.FieldType.GetMethod("Invoke").GetParameters()[0].ParameterType);
            onStatus.SetValue(reels, Delegate.Combine((Delegate)onStatus.GetValue(reels), System.Linq.Expressions.Expression.Lambda(onStatus.FieldType, System.Linq.Expressions.Expression.Invoke(System.Linq.Expressions.Expression.Constant(counted), System.Linq.Expressions.Expression.Convert(status, typeof(object))), status).Compile()));
            SlotClient.Call(root, "HandleSpinSortClick");
            int frames = 0;
            SlotClient.Play(() => settled > 0 && ++frames > 30);

            Assert.Equal(1, settled);
            CashCoveProto.SymbolInfo[] fish = reply.winPayLineInfo.SelectMany(w => w.symbolList).Where(c => c.Symbol == "2" || c.Symbol == "4").ToArray();
            Assert.Contains(fish, c => c.Symbol == "2");
            Assert.Contains(fish, c => c.Symbol == "4");
            Assert.All(fish, c => Assert.Equal(c.Symbol == "2" ? "m_GreenFish0" : "m_PurpleFish0", anis[c.posX * 3 + c.posY].SpriteFrames[0].name));
        }
    }

    /// <summary>The record page as its prefab holds it: each round's item a board of fifteen symbols over fifteen win marks.</summary>
    static Game18.UIGame18RecordPage RecordPage()
    {
        return (Game18.UIGame18RecordPage)SlotClient.Build(typeof(Game18.UIGame18RecordPage), typeof(Image), new string[0], page =>
        {
            SlotClient.Set(page, "m_ScorllIconSprites", SlotClient.Sprites(Icons));
            foreach (string item in new[] { "m_BaseGameItem", "m_BaseGameItemV" })
            {
                SlotClient.Set(page, item + ".m_ScrollIconImgs", SlotClient.Many<Image>(15));
                SlotClient.Set(page, item + ".m_ScrollWinImgs", SlotClient.Many<Image>(15));
            }
        });
    }

    /// <summary>The root as its prefab holds it: the main and free games' roots each in a panel of its own, which their scenes show and hide.</summary>
    static Component Machine()
    {
        Component root = SlotClient.Build(SlotClient.Class("Game18.UIGame18Root"), SlotClient.Class("Game18.UIGame18ScrollWhirlItem"), new string[0], machine =>
        {
            foreach (string scene in new[] { "m_MainGameRoot", "m_MainGameRootV", "m_FreeGameRoot", "m_FreeGameRootV" })
            {
                GameObject panel = new GameObject(scene + "Panel");
                panel.transform.SetParent(machine.transform, false);
                ((GameObject)SlotClient.Get(machine, scene)).transform.SetParent(panel.transform, false);
            }
        });
        SlotClient.Set(root, "m_ScrollWhirlScp.m_BothScrollIcon", SlotClient.Sprites(Icons));
        SlotClient.Start(root);
        return root;
    }
}
