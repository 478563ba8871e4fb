using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Nostrum Gems (game 25): three reels of gems and a wheel of multipliers.</summary>
public class Game25Tests
{
    static readonly string[] Gems = Enumerable.Range(1, 8).Select(i => "gem" + i).ToArray();

    /// <summary>
    /// A spin and its stop reach the server and the reels stop on the reply, which pays its lines: each
    /// of the root's lines showing three alike pays the gem's odds, as the root holds them, times the
    /// bet; the win is shown and paid into the balance.
    /// </summary>
    [Fact]
    public void A_spin_and_its_stop_reach_the_server_and_the_reels_stop_on_the_reply_which_pays_its_lines()
    {
        using (SlotClient client = new SlotClient("25"))
        {
            // This seed draws three alike along a diagonal.
            ((GameServer.Games.Slot)client.Server.World.Games.Get("25")).Draws = new System.Random(8);
            UIGame25Root root = Machine();
            long before = client.Server.World.Accounts["player1"].Balance;
            NostrumProto.SC_SUBS_GAME_START reply = null;
            bool stopped = false;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (id, args) =>
            {
                if (args is Game25_EventArgs_GameMsg msg)
                {
                    reply = reply ?? msg.mStart;
                    stopped |= msg.iCmd == (int)NostrumProto.command.SUBS_HOLD_REEL;
                }
            });
            Button screen = (Button)SlotClient.Get(root, "fullScrBtn");
            Text money = (Text)SlotClient.Get(root, "myMoney");

            screen.onClick.Invoke();
            client.Until(() => reply != null);
            screen.onClick.Invoke();
            client.Until(() => stopped);
            NostrumProto.LineBase[] lines = (NostrumProto.LineBase[])SlotClient.Get(root, "winLine");
            SuperDragonProto.GameOddsUnit[] odds = (SuperDragonProto.GameOddsUnit[])SlotClient.Get(root, "oddUnit");
            string[] alike = lines.Select(l => l.lineDetail.Select(p => reply.iLineBolck[p.Column].Symbol[p.reel]).ToArray()).Select((gems, i) => (line: lines[i].lineNum, gems))
                .Where(l => l.gems.Distinct().Count() == 1).Select(l => l.line + ":" + odds.Single(o => o.type == l.gems[0]).odds * reply.iBet / 10).ToArray();
            Assert.NotEmpty(alike);
            Assert.Equal(alike, reply.winPayLineInfo.Select(w => w.iLineNum + ":" + w.winScore));
            long win = reply.winPayLineInfo.Sum(w => w.winScore) * (int)reply.multipleType;
            Assert.Equal(win, reply.iTotalWinScore);
            long balance = before - reply.iBet / 10 + win;
            SlotClient.Play(() => money.text == balance.GetThousandsSeparator());
            Assert.Equal(win.GetThousandsSeparator(), ((Transform)SlotClient.Get(root, "winText")).Find("TextCoin").GetComponent<Text>().text);
            Assert.Equal(balance, client.Server.World.Accounts["player1"].Balance);

            Assert.True((int)client.Sent(1).Single()["iBet"] > 0);
            Assert.Single(client.Sent((int)NostrumProto.command.SUBS_HOLD_REEL));
            UIGame25ScrollItem[] shown = (UIGame25ScrollItem[])SlotClient.Get(root, "imgAni");
            for (int reel = 0; reel < 3; reel++)
            {
                // Items 2 to 4 of a reel stand in its window, top to bottom.
                Transform[] items = (Transform[])SlotClient.Get(shown[reel], "item");
                for (int row = 0; row < 3; row++)
                {
                    Assert.Equal(Gems[reply.iLineBolck[row].Symbol[reel] - 1], items[2 + row].Find("Image").GetComponent<Image>().sprite.name);
                }
            }

            // The round's record page shows the win paid, its lines (each line's win read in hundredths) and today's date.
            new GameObject("DyUIRoot");
            UIGame25RecordPage page = LotteryUi.Push(RecordPage(), "UIGame25RecordPage"); // UGUITools.S_GAME25_GAMERECORDPAGE, internal
            Text time = (Text)SlotClient.Get(page, "m_TimeText");
            SlotClient.Call(page, "OpenPage", "1", reply.periode.ToString());
            client.Until(() => !string.IsNullOrEmpty(time.text));
            Assert.Equal(win.ToString(), ((Text)SlotClient.Get(page, "m_WinScoreText")).text);
            Assert.StartsWith(DateTime.Now.ToString("yyyy/MM/dd"), time.text);
            Assert.Equal(reply.winPayLineInfo.Select(w => w.iLineNum - 1), Enumerable.Range(0, 5).Where(i => ((GameObject[])SlotClient.Get(page, "fiveLine"))[i].activeSelf));
            Assert.Equal(reply.winPayLineInfo.Select(w => "LINE " + w.iLineNum + " PAYS $" + reply.iBet / 10 + "*" + w.winScore * 10 / reply.iBet + "*1 =$" + w.winScore),
                ((GameObject[])SlotClient.Get(page, "lineData")).Take(reply.winPayLineInfo.Length).Select(l => l.transform.Find("Text").GetComponent<Text>().text));
        }
    }

    /// <summary>The bet steps down from the lowest to the highest of the room's bets, and the next spin bets it.</summary>
    [Fact]
    public void The_bet_steps_round_from_the_lowest_to_the_highest()
    {
        using (SlotClient client = new SlotClient("25"))
        {
            UIGame25Root root = Machine();

            ((Button)SlotClient.Get(root, "btnMinus")).onClick.Invoke();
            ((Button)SlotClient.Get(root, "fullScrBtn")).onClick.Invoke();
            client.Until(() => client.Sent(1).Any());

            Assert.Equal(100, (int)client.Sent(1).Single()["iBet"]);
        }
    }

    [Fact]
    public void Leaving_asks_first_and_takes_the_player_back_to_the_lobby()
    {
        using (SlotClient client = new SlotClient("25"))
        {
            UIGame25Root root = Machine();
            new GameObject("DyUIRoot");
            UIMessageBoxPage box = LotteryUi.MessageBox();

            ((Button)SlotClient.Get(root, "btnReturn")).onClick.Invoke();
            ((Button)SlotClient.Get(box, "mOkButton")).onClick.Invoke();
            client.Until(() => com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateHome");

            Assert.Contains(client.Server.Received, m => (int)JObject.Parse(m)["cmd"] == (int)ClientProto.command.CMD_ROOM_BACKLOBBY);
            Assert.DoesNotContain(client.Server.World.InRooms, s => s.GameId == "25");
        }
    }

    /// <summary>The root as its prefab holds it.</summary>
    static UIGame25Root Machine()
    {
        UIGame25Root root = (UIGame25Root)SlotClient.Build(typeof(UIGame25Root), typeof(Image), new string[0]);
        SlotClient.Take(root, "imgAni", 3);
        SlotClient.Take(root, "imgAniS", 3);
        // Each reel scrolls seven items, each an image of its gem.
        foreach (string reels in new[] { "imgAni", "imgAniS" })
        {
            foreach (UIGame25ScrollItem reel in (UIGame25ScrollItem[])SlotClient.Get(root, reels))
            {
                SlotClient.Set(reel, "item", Items(reel.transform, "Image"));
            }
        }
        // The wheel's object is named as the prefab names it: its end tells the root that the round is over.
        foreach (string wheel in new[] { "imgMulty", "imgMultyS" })
        {
            UIGame25MultyItem multy = (UIGame25MultyItem)SlotClient.Get(root, wheel);
            multy.gameObject.name = wheel == "imgMulty" ? "SVEnd" : "SVEndS";
            SlotClient.Set(multy, "item", Items(multy.transform, "ImageBk", "ImageBk/Image"));
        }
        // The bet buttons, each with its text.
        foreach (Button coin in ((Button[])SlotClient.Get(root, "coinBtnList")).Concat((Button[])SlotClient.Get(root, "coinBtnListS")))
        {
            new GameObject("Text").AddComponent<Text>().transform.SetParent(coin.transform, false);
        }
        // The win's board: nine cells, each a gem's frames in a box, and the multiplier gem; the banner's title and coins.
        foreach (string board in new[] { "winRewardTrs", "winRewardTrsS" })
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject cell = new GameObject("cell" + i);
                cell.AddComponent<Image>();
                cell.transform.SetParent((Transform)SlotClient.Get(root, board), false);
                foreach (string part in new[] { "Img", "ImgBox", "Image" })
                {
                    GameObject image = new GameObject(part);
                    image.transform.SetParent(cell.transform, false);
                    image.AddComponent<Image>().gameObject.AddComponent<UISpriteAnimation>();
                }
            }
        }
        foreach (string banner in new[] { "winText", "winTextS" })
        {
            Transform title = (Transform)SlotClient.Get(root, banner);
            new GameObject("ImageTitle").AddComponent<Image>().transform.SetParent(title, false);
            new GameObject("TextCoin").AddComponent<Text>().transform.SetParent(title, false);
        }
        root.mAllSmallImage = SlotClient.Sprites(Enumerable.Range(0, 64).Select(i => "small" + i).ToArray());
        root.m_BothScrollIcon = SlotClient.Sprites(Gems);
        // The wheel's six multipliers, each on its gem.
        root.m_Gem = root.m_Multiple = SlotClient.Sprites("x1", "x2", "x3", "x5", "x10", "x20");
        SlotClient.Start(root);
        return root;
    }

    /// <summary>The record page as its scene holds it: nine gems on each board, six multipliers, each win line's three gems before its text.</summary>
    static UIGame25RecordPage RecordPage()
    {
        return (UIGame25RecordPage)SlotClient.Build(typeof(UIGame25RecordPage), typeof(Image), new string[0], page =>
        {
            SlotClient.Set(page, "allImage", SlotClient.Many<Image>(9));
            SlotClient.Set(page, "allImageV", SlotClient.Many<Image>(9));
            ((UIGame25RecordPage)page).m_Multiple = ((UIGame25RecordPage)page).m_MultipleBkg = SlotClient.Sprites("x1", "x2", "x3", "x5", "x10", "x15");
            foreach (GameObject line in ((GameObject[])SlotClient.Get(page, "lineData")).Concat((GameObject[])SlotClient.Get(page, "lineDataS")))
            {
                line.transform.Find("Text").SetAsLastSibling();
            }
        }, ("Image1", typeof(Image)), ("Image2", typeof(Image)));
    }

    /// <summary>A reel's seven items, each holding the images at the given paths.</summary>
    static Transform[] Items(Transform reel, params string[] images)
    {
        return Enumerable.Range(0, 7).Select(i =>
        {
            GameObject item = new GameObject("item" + i);
            item.transform.SetParent(reel, false);
            foreach (string path in images)
            {
                GameObject image = new GameObject(path.Split('/').Last());
                image.transform.SetParent(path.Contains('/') ? item.transform.Find(path.Split('/')[0]) : item.transform, false);
                image.AddComponent<Image>();
            }
            return item.transform;
        }).ToArray();
    }
}
