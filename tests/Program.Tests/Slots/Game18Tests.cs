using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Cash Cove (game 18).</summary>
public class Game18Tests
{
    static readonly string[] Icons = Enum.GetNames(typeof(enCashcove_Symbol)).Select(k => k.Substring(4)).ToArray();

    [Fact]
    public void A_spin_reaches_the_server_and_its_reply_sets_the_reels()
    {
        using (SlotClient client = new SlotClient("18"))
        {
            Component root = Machine();
            CashCoveProto.SC_SUBS_GAME_START reply = null;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game18_EventArgs_GameMsg msg && msg.mStart != null) reply = msg.mStart;
            });

            Assert.True((bool)SlotClient.Call(root, "SendGameStart"));
            client.Until(() => reply != null);

            Assert.True((int)client.Sent(1).Single()["iBet"] > 0);
            ScrollRect[] reels = (ScrollRect[])SlotClient.Get(root, "m_ScrollWhirlScp.m_Scroll");
            foreach (CashCoveProto.SymbolInfo cell in reply.iLineBolck)
            {
                Image symbol = reels[cell.posX].content.GetChild(cell.posY).GetChild(0).GetComponent<Image>();
                Assert.Equal(Icons[int.Parse(cell.Symbol) - 1], symbol.sprite.name);
            }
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
