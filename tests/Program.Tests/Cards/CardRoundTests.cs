using System.Collections.Generic;
using System.Linq;
using UnityEngine;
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

    [Fact]
    public void Texas_round_is_dealt_to_the_table_and_its_checks_reach_the_server()
    {
        using (CardTable table = new CardTable("4"))
        {
            UIGame4Root root = CardTable.Build<UIGame4Root>(9, "SelectPoker", "jiantou", "Text", "ImageBig", "Poker0", "Poker1", "touxiang");
            UIGame4TurnBar turnBar = CardTable.Field<UIGame4TurnBar>(root, "mTurnBar");
            UIGame4TurnBarItem[] items = CardTable.Field<UIGame4TurnBarItem[]>(turnBar, "mTurnOperTapArray");
            for (int i = 0; i < TurnButtons.Length; i++)
            {
                items[i].name = TurnButtons[i];
            }
            Transform bar = CardTable.Field<Image>(turnBar, "mTurnRootImage").transform;
            Frames.Run(2);
            UITakeCoinPage take = CardTable.Build<UITakeCoinPage>(9);
            Frames.Run(2);
            take.OpenTakeCoinPage(LoginManager.GetInstance().GetAccountBaseInfo().coin, 1000, 1000000, "4", "1", UITakeCoinPage.OPENTYPE_SITDOWN, 0, true);
            CardTable.Click(take, "mBuyBtn");
            List<int> board = new List<int>();
            while (!table.Account.History.ContainsKey("4"))
            {
                CardTable.Until(() => table.Account.History.ContainsKey("4") || bar.localPosition.y == 0);
                if (bar.localPosition.y == 0)
                {
                    board.Add(CardTable.Field<List<int>>(root, "mPublicPokerList").Count);
                    int sent = table.Sent(4);
                    EventTriggerListener.Get(items[1].gameObject.activeSelf ? items[1].gameObject : items[2].gameObject).OnPointerClick(null);
                    CardTable.Until(() => table.Sent(4) > sent);
                }
            }
            Assert.Equal(new[] { 0, 3, 4, 5 }, board);
        }
    }
}
