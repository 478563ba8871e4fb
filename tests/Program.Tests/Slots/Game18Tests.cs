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
            Component root = SlotClient.Build(SlotClient.Class("Game18.UIGame18Root"), SlotClient.Class("Game18.UIGame18ScrollWhirlItem"), new string[0]);
            SlotClient.Set(root, "m_ScrollWhirlScp.m_BothScrollIcon", SlotClient.Sprites(Icons));
            SlotClient.Start(root);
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
}
