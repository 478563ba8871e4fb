using System;
using System.Linq;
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

    /// <summary>The root of the new screen as its prefab holds it.</summary>
    static Component Root()
    {
        Component root = SlotClient.Build(SlotClient.Class("Game17New.UIGame17NewRoot"), SlotClient.Class("Game17New.UIGame17NewScrollWhirlItem"),
            new[] { "m_AutoSelectItemPrefabH", "m_AutoSelectItemPrefabV" },
            ("image_mask", typeof(UISpriteAnimation)), ("image_show", typeof(Image)), ("select_particle", typeof(ParticleSystem)));
        SlotClient.Set(root, "m_ScrollWhirlScp.m_BothScrollIcon", SlotClient.Sprites(Icons));
        SlotClient.Set(root, "m_ScrollWhirlScpV.m_BothScrollIcon", SlotClient.Sprites(Icons));
        SlotClient.Start(root);
        return root;
    }
}
