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
            Component root = SlotClient.Build(SlotClient.Class("Game17New.UIGame17NewRoot"), SlotClient.Class("Game17New.UIGame17NewScrollWhirlItem"),
                new[] { "m_AutoSelectItemPrefabH", "m_AutoSelectItemPrefabV" },
                ("image_mask", typeof(UISpriteAnimation)), ("image_show", typeof(Image)), ("select_particle", typeof(ParticleSystem)));
            SlotClient.Set(root, "m_ScrollWhirlScp.m_BothScrollIcon", SlotClient.Sprites(Icons));
            SlotClient.Set(root, "m_ScrollWhirlScpV.m_BothScrollIcon", SlotClient.Sprites(Icons));
            SlotClient.Start(root);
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
}
