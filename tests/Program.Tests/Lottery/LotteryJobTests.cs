/*
 * Runs the lottery client end to end against the server held in client.Server. Each test opens a
 * LotteryClient in a using block, builds pages and the game root through LotteryUi, and adds any
 * child objects the page code looks up by path. It then presses buttons or sends game messages
 * directly, and waits with Frames.Until until the reply has changed the UI or the client's
 * balance. Draws are made directly on the server's world, so settlement can be checked straight
 * after. Money figures are traced from a 100,000 start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The lottery's jobs, each through the client's own path to the game server stand-in and back.</summary>
public class LotteryJobTests
{
    /// <summary>
    /// Reads the Text on the child at a slash-separated path below the component; a missing path
    /// gives a null Transform, so the GetComponent call throws rather than returning null.
    /// </summary>
    static Text Text(Component at, string path)
    {
        // Transform.Find searches relative to this transform, so the path must start below it,
        // e.g. "Image/TextTime" under a country button.
        return at.transform.Find(path).GetComponent<Text>();
    }

    /// <summary>
    /// Covers the country list's countdowns and the choice between play modes A and B for a country
    /// that offers both.
    /// </summary>
    [Fact]
    public void TheCountryListCountsDownAndTheChosenPlayModeOpensTheCountrysRooms()
    {
        // Disposing the client at the end of the block ends the session before the next test
        // starts.
        using (LotteryClient client = new LotteryClient(1, 2, 3))
        {
            // The text children written by the page are added to every country button of both
            // layouts before the page is shown, so the later Text lookups find them.
            UILotteryPage page = LotteryUi.Make<UILotteryPage>();
            Button[] countries = LotteryUi.Get<Button[]>(page, "countryBtn");
            foreach (Button country in countries.Concat(LotteryUi.Get<Button[]>(page, "countryBtnS")))
            {
                LotteryUi.Path(country.transform, "Image/TextTime");
                LotteryUi.Path(country.transform, "Image/TextTotal");
            }
            // The page must be active before OpenRoomPage, or its coroutines and frame updates
            // would not run.
            page.gameObject.SetActive(true);
            // An empty prefab map is enough here: only the root's country, mode and option state
            // is checked, not a bet panel.
            UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager>());

            page.OpenRoomPage("40");
            // The list arrives asynchronously, so the test waits until it has filled the seventh
            // button; the eighth must stay hidden.
            Assert.True(Frames.Until(() => countries[6].gameObject.activeSelf));
            Assert.False(countries[7].gameObject.activeSelf);
            Assert.StartsWith("PERIODE ", Text(countries[1], "Image/TextTotal").text);
            string left = Text(countries[1], "Image/TextTime").text;
            // Seventy frames are run so the once-a-second countdown text has time to change.
            Frames.Run(70);
            Assert.NotEqual(left, Text(countries[1], "Image/TextTime").text);

            // Country 1 offers both play modes: the player is asked, and B opens its special 4D room.
            countries[1].onClick.Invoke();
            // Clicking a country with two modes shows the choose page instead of entering at once.
            Assert.True(LotteryUi.Get<GameObject>(page, "choosePage").activeSelf);
            LotteryUi.Get<Button>(page, "typeB").onClick.Invoke();
            // Entering is asynchronous, so the test waits until the root holds country 1.
            Assert.True(Frames.Until(() => root.curCountryId == 1));
            // Mode B sets speace4D to 2; mode A sets it to 1, as the next country shows.
            Assert.Equal(2, root.speace4D);
            // Mode B's dropdown options, in this order.
            Assert.Equal(new[] { "QUICK BET", "4D/3D/2D SPECIAL", "4D/3D/2D KOMBINASI", "2D KOMBINASI", "COLOK JITU" }, LotteryUi.Get<List<string>>(root, "options"));
            // The panel at index 1 shows the country's name and draw time.
            Assert.Equal("INDOLOTERE 11.30", LotteryUi.Get<List<GameObject>>(root, "allGame")[1].GetComponent<GameIDManager>().ctry.text);

            // Country 2 offers mode A only: it is entered at once.
            countries[2].onClick.Invoke();
            // Country 2 enters without the choose page and sets mode 1.
            Assert.True(Frames.Until(() => root.curCountryId == 2));
            Assert.Equal(1, root.speace4D);

            // A new list: country 1's betting closes in a second, country 2's in a minute. Only that
            // countdown ends: its time is hidden, the game's time runs on, and country 2's counts down.
            LotteryProto.SC_SUBS_QUERY_COUNTRYLIST list = new LotteryProto.SC_SUBS_QUERY_COUNTRYLIST { result = true, haveCountryTypes = new[] { 1, 2 } };
            // Country 1's openLeftSecond is 1 and country 2's is 60, so only country 1's countdown
            // ends within the next 90 frames.
            list.countryList = new[] { 1, 2 }.Select(c => new LotteryProto.oneCountry { countryType = c, showName = "C" + c, roomTypeList = new[] { 1 }, betIsOpen = true, openLeftSecond = c == 1 ? 1 : 60, openShowStr = "PERIODE " + c }).ToArray();
            // The list is posted through GlobalEventNotify, as if the server had sent
            // SUBS_QUERY_COUNTRYLISTS.
            GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, new Game40_EventArgs_GameMsg { iCmd = (int)LotteryProto.command.SUBS_QUERY_COUNTRYLISTS, mRoomList = list });
            Frames.Run(90);
            // An ended countdown hides the country's Image child, which holds both texts.
            Assert.False(countries[1].transform.Find("Image").gameObject.activeSelf);
            // Time.timeScale stays 1, so the ended countdown must not pause the game.
            Assert.Equal(1f, Time.timeScale);
            left = Text(countries[2], "Image/TextTime").text;
            Frames.Run(70);
            Assert.NotEqual(left, Text(countries[2], "Image/TextTime").text);
        }
    }

    /// <summary>
    /// Covers a Colok panel's validation and sending, and the coin refresh.
    /// </summary>
    [Fact]
    public void APanelsBetsReachTheServerAndTheReplyReachesTheRoot()
    {
        using (LotteryClient client = new LotteryClient(1, 3))
        {
            // Prefab index 3 maps to a Game5Colok panel whose rows are Game5ColokItem.
            UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager> { { 3, LotteryUi.Panel<Game5Colok, Game5ColokItem>() } });
            // Enters in mode 0 (A).
            client.Enter(0);
            root.SetGameId(3);
            // One frame lets the root instantiate the panel for game 3 into allGame.
            Frames.Run(1);
            // The rows are the instantiated panel's own objItem entries, not the template's.
            GameObject[] rows = LotteryUi.Get<GameObject[]>(LotteryUi.Get<List<GameObject>>(root, "allGame")[root.currentItem].GetComponent<Game5Colok>(), "objItem");

            // A stake with no number is refused before anything is sent.
            UITipsPage tips = LotteryUi.Push(LotteryUi.Make<UITipsPage>(), UGUITools.S_TIPSPAGE);
            root.CurClickItem(1);
            // Tapping the stake of row index 1 with no number picked leaves the line without a
            // type.
            LotteryUi.Get<Button>(rows[1].GetComponent<Game5ColokItem>(), "payBet").onClick.Invoke();
            root.CurClickNum(5);
            root.ConfirmBet();
            Assert.Equal("Line 2 has the wrong type", LotteryUi.Get<Text>(tips, "mContentText").text);
            // Popping the tips page lets the next confirm open the message box instead.
            UGUITools.Pop(UGUITools.S_TIPSPAGE);

            // Kepala 7 for a stake of 5 (thousand), then the rest of line 2.
            root.CurClickItem(0);
            // Picks the third place button of row 0, then digit 7 and a stake of 5 on it.
            LotteryUi.Get<Button[]>(rows[0].GetComponent<Game5ColokItem>(), "numsBtn")[2].onClick.Invoke();
            root.CurClickNum(7);
            LotteryUi.Get<Button>(rows[0].GetComponent<Game5ColokItem>(), "payBet").onClick.Invoke();
            root.CurClickNum(5);
            root.CurClickItem(1);
            LotteryUi.Get<Button[]>(rows[1].GetComponent<Game5ColokItem>(), "numsBtn")[0].onClick.Invoke();
            root.CurClickNum(3);
            // The message box must exist before ConfirmBet, which asks before sending; pressing OK
            // sends.
            UIMessageBoxPage box = LotteryUi.MessageBox();
            root.ConfirmBet();
            LotteryUi.Get<Button>(box, "mOkButton").onClick.Invoke();

            // 5000 + 5000 staked less the room's 10% discount.
            Assert.True(Frames.Until(() => LotteryUi.Get<Text>(root, "myCoin").text == "91,000"));
            // The server's balance agrees with the shown coin.
            Assert.Equal(91000, client.Balance);

            // The refresh button asks for the balance, changed meanwhile by the bank.
            client.Server.World.Accounts["lottery"].Balance = 50000;
            // The refresh asks the server and shows its balance, not the locally tracked one.
            LotteryUi.Get<Button>(root, "refershCoin").onClick.Invoke();
            Assert.True(Frames.Until(() => LotteryUi.Get<Text>(root, "myCoin").text == "50,000"));
        }
    }

    /// <summary>
    /// Covers the 2D/3D/4D slip: adding lines, the totals, clearing a line and sending the rest.
    /// </summary>
    [Fact]
    public void TheSlipAddsRemovesAndTotalsItsLinesThenSendsThem()
    {
        using (LotteryClient client = new LotteryClient(1))
        {
            AddToSlip2D3D4DGame template = LotteryUi.Panel<AddToSlip2D3D4DGame, GameSlipItem>("objSlip");
            // Each slip line keeps only four digit slots, matching a 4D number.
            foreach (GameObject line in LotteryUi.Get<GameObject[]>(template, "objSlip"))
            {
                GameSlipItem item = line.GetComponent<GameSlipItem>();
                LotteryUi.Set(item, "itemNum", LotteryUi.Get<GameObject[]>(item, "itemNum").Take(4).ToArray());
            }
            // Prefab index 0 serves game id 1.
            UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager> { { 0, template } });
            client.Enter(0);
            root.SetGameId(1);
            Frames.Run(1);
            AddToSlip2D3D4DGame slip = LotteryUi.Get<List<GameObject>>(root, "allGame")[root.currentItem].GetComponent<AddToSlip2D3D4DGame>();
            Button[] digits = LotteryUi.Get<Button[]>(slip, "numsBtn");
            // allJetton holds the slip's count, discount and subtotal texts.
            Transform totals = LotteryUi.Get<GameObject>(slip, "allJetton").transform;

            // 4D 1234 for 2 and 2D (rear) 56 for 1: each digit moves on to the next slot, the last to the stake.
            digits[0].onClick.Invoke();
            foreach (int key in new[] { 1, 2, 3, 4, 2 })
            {
                root.CurClickNum(key);
            }
            root.AddToSlip();
            // digits[2] selects the 2D rear, whose two digits are followed by a stake of 1.
            digits[2].onClick.Invoke();
            foreach (int key in new[] { 5, 6, 1 })
            {
                root.CurClickNum(key);
            }
            root.AddToSlip();
            // The 4D stake of 2,000 takes a 1,320 (66%) discount and the 2D stake of 1,000 takes
            // 290 (29%): 3,000 staked, 1,610 off, 1,390 to pay.
            Assert.Equal(new[] { "3,000", "1,610", "1,390" }, new[] { Text(totals, "TextNum").text, Text(totals, "TextDis").text, Text(totals, "TextSubtotal").text });

            // Clearing the first line leaves only the 2D line: 1,000 less 290 is 710.
            LotteryUi.Get<Button>(LotteryUi.Get<GameObject[]>(slip, "objSlip")[0].GetComponent<GameSlipItem>(), "clear").onClick.Invoke();
            Assert.Equal(new[] { "1,000", "290", "710" }, new[] { Text(totals, "TextNum").text, Text(totals, "TextDis").text, Text(totals, "TextSubtotal").text });

            // No OK is pressed here, yet the slip's confirm still sends, and 100,000 less 710
            // gives 99,290.
            root.ConfirmBet();
            Assert.True(Frames.Until(() => LotteryUi.Get<Text>(root, "myCoin").text == "99,290"));
        }
    }

    /// <summary>
    /// Covers settlement after a draw and the history, winning-number and winner pages that read it
    /// back.
    /// </summary>
    [Fact]
    public void BetHistoryWinningNumbersAndTheirWinnersComeFromTheServer()
    {
        using (LotteryClient client = new LotteryClient(1, 3))
        {
            client.Enter(0);
            // Bets are sent as raw game messages to game "40", bypassing the panels; the Colok
            // jitu bet is room 3, type 103.
            LotteryProto.oneBet bet = new LotteryProto.oneBet { countryType = 1, roomType = 3, betType = 103, betNumber = "7", betJetton = 5000 };
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET { betLists = new[] { bet } }));
            // 5,000 less its 10% (500) leaves 95,500.
            Assert.True(Frames.Until(() => client.Balance == 95500));
            // A 2D rear 81 for 2000 and a 4D 1234 for 1000, less their discount; a number of the wrong length is refused.
            LotteryProto.oneBet[] lines = { new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 5, betNumber = "81", betJetton = 2000 }, new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 1, betNumber = "1234", betJetton = 1000 } };
            // The line with an empty number is sent on its own and must cost nothing, as the next
            // balance shows.
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET { betLists = new[] { new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 5, betNumber = "", betJetton = 2000 } } }));
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET { betLists = lines }));
            // 2,000 less 29% is 1,420 and 1,000 less 66% is 340, so 1,760 off 95,500 leaves
            // 93,740.
            Assert.True(Frames.Until(() => client.Balance == 93740));

            // The periode is drawn with first prize 9081: the rear 81 wins 70 times its stake, the 4D loses, Colok jitu stays pending.
            GameServer.Games.Game40 lottery = (GameServer.Games.Game40)client.Server.World.Games.Get("40");
            // The draw runs on the server's world while holding its lock, and settles at once, so
            // the balance is checked without waiting for frames.
            lock (client.Server.World)
            {
                lottery.Draw(client.Server.World, 1, GameServer.Games.Game40.Periode(1), "9081");
            }
            // Rear 81 pays 70 x 2,000 = 140,000, so 93,740 becomes 233,740.
            Assert.Equal(233740, client.Balance);

            UIGame40HisBetList history = LotteryUi.Make<UIGame40HisBetList>();
            history.gameObject.SetActive(true);
            history.OpenHistory(1, true);
            List<BetListOneCell> cells = LotteryUi.Get<List<BetListOneCell>>(history, "itemBetList");
            // The history fills asynchronously with seven cells, the ticket title cells mixed with
            // their lines.
            Assert.True(Frames.Until(() => cells.Count == 7));
            Assert.Equal(103, cells[1].dataTitleCell.betType);
            // The Colok jitu line: 5,000 staked, 500 discount, 4,500 paid.
            Assert.Equal(new long[] { 5000, 500, 4500 }, new[] { cells[2].bet, cells[2].dis, cells[2].sub });
            // The pending Colok title shows "Pending"; the two later cells show an empty status
            // and the raw win field, nonzero only for the won line.
            Assert.Equal(new[] { "Pending/0", "/1400000000", "/0" }, new[] { cells[1], cells[4], cells[5] }.Select(c => c.dataTitleCell.wlShow + "/" + c.dataTitleCell.win));

            UIGame40LotteryNumber numbers = LotteryUi.Make<UIGame40LotteryNumber>();
            GameObject[] rows = LotteryUi.Get<GameObject[]>(numbers, "obj");
            foreach (GameObject row in rows.Concat(LotteryUi.Get<GameObject[]>(numbers, "objS")))
            {
                // Each row, in both layouts, gets its NumberItem filled through LotteryUi.Fill
                // before the page opens.
                LotteryUi.Fill(row.AddComponent<NumberItem>(), 1);
            }
            numbers.gameObject.SetActive(true);
            numbers.OpenWinnerNumber(1, true);
            // The periode drawn at start, then this one, shown newest first.
            Assert.True(Frames.Until(() => rows[1].activeSelf));
            Assert.False(rows[2].activeSelf);
            Text periode = LotteryUi.Get<Text>(rows[0].GetComponent<NumberItem>(), "periode");
            // The periode text joins the country name and draw time with the periode id.
            Assert.Equal("INDOLOTERE 11.30-" + GameServer.Games.Game40.Periode(1), periode.text);

            // Its winners are the players of its won 2D bets.
            UIGame40LotteryNumberDetails winners = LotteryUi.Push(LotteryUi.Make<UIGame40LotteryNumberDetails>(), UGUITools.S_GAME40_NUMBETDETAILS);
            // The newest row's details button asks the server for that periode's winners.
            LotteryUi.Get<Button>(rows[0].GetComponent<NumberItem>(), "details").onClick.Invoke();
            Assert.True(Frames.Until(() => LotteryUi.Get<Text>(winners, "txtTitle").text == periode.text + " Winner"));
            GameObject[] listed = LotteryUi.Get<GameObject[]>(winners, "winner");
            Assert.Equal("lottery", listed[0].transform.Find("TextName").GetComponent<Text>().text);
            // Only one player won, so the second winner row stays hidden.
            Assert.False(listed[1].activeSelf);
        }
    }

    /// <summary>
    /// Covers the live-draw panel, the portrait setting and leaving the country.
    /// </summary>
    [Fact]
    public void TheLiveDrawShowsItsTimesTheSettingTurnsTheScreenAndBackLeavesTheCountry()
    {
        using (LotteryClient client = new LotteryClient(1, 3))
        {
            UILotteryPage page = LotteryUi.Make<UILotteryPage>();
            foreach (Button country in LotteryUi.Get<Button[]>(page, "countryBtn").Concat(LotteryUi.Get<Button[]>(page, "countryBtnS")))
            {
                LotteryUi.Path(country.transform, "Image/TextTime");
                LotteryUi.Path(country.transform, "Image/TextTotal");
            }
            // The live stream object gets a RawImage, which the page draws the stream into.
            LotteryUi.Get<UILotteryLiveStream>(page, "m_LiveStream").gameObject.AddComponent<RawImage>();
            Transform draw = LotteryUi.Get<GameObject>(page, "indoImage").transform;
            LotteryUi.Path(draw, "Image1");
            LotteryUi.Path(draw, "Image2/Text2");
            page.gameObject.SetActive(true);
            page.OpenRoomPage("40");
            // The button's stand-in object starts active: the country list has come when its videos are kept.
            Assert.True(Frames.Until(() => LotteryUi.Get<object>(page, "gameMsg1") != null && LotteryUi.Get<Button>(page, "openVideo").gameObject.activeSelf));

            // The live panel starts on the first draw: country 1 shows its draw time as an image.
            UILotteryLiveInit live = LotteryUi.Make<UILotteryLiveInit>();
            // The live panel reads its data from the page through its lp field.
            LotteryUi.Set(live, "lp", page);
            LotteryUi.Path(LotteryUi.Get<Button>(live, "cn1").transform, "ImageCheck");
            LotteryUi.Path(LotteryUi.Get<Button>(live, "cn2").transform, "ImageCheck");
            live.gameObject.SetActive(true);
            Frames.Run(2);
            // Country 1's first draw time is written to Image2/Text2, and Image1 is hidden.
            Assert.Equal("11:30", Text(draw, "Image2/Text2").text);
            Assert.False(draw.Find("Image1").gameObject.activeSelf);

            UIGame40Root root = LotteryUi.Root(new Dictionary<int, GameIDManager>());
            foreach (string path in new[] { "GameM/TitleData/TextPool", "GameM/TitleData/TextDate", "GameM/TitleData/pID" })
            {
                // The portrait title's text children are added under gamePageS.
                LotteryUi.Path(LotteryUi.Get<GameObject>(root, "gamePageS").transform, path);
            }
            UIWhirlSet whirl = LotteryUi.Make<UIWhirlSet>();
            whirl.gameObject.SetActive(true);
            client.Enter(0);
            UILotteryGamePage rooms = LotteryUi.Get<UILotteryGamePage>(root, "smallGamePage");

            // The setting turns the game to portrait, where the title shows the country's draw.
            LotteryUi.Get<Button>(rooms, "setting").onClick.Invoke();
            // The setting stores 2 under the "Screen" key and switches the whirl page to its
            // vertical view.
            Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
            Assert.True(LotteryUi.Get<GameObject>(whirl, "m_VerticalGo").activeSelf);
            Assert.Equal("INDOLOTERE 11.30", Text(LotteryUi.Get<GameObject>(root, "gamePageS").transform, "GameM/TitleData/TextPool").text);

            LotteryUi.Get<Button>(rooms, "returnGame").onClick.Invoke();
            // The state machine has to be stepped by hand inside the wait until the home state is
            // current.
            Assert.True(Frames.Until(() =>
            {
                com.CalriTia.StateMachine.CStateMachine.Update();
                return com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateHome";
            }));
            // Leaving has also removed the player from every server room.
            Assert.Empty(client.Server.World.InRooms);
        }
    }

    /// <summary>
    /// Covers the transactions page and, after a draw, the bank's win/lose records and the detail
    /// they open.
    /// </summary>
    [Fact]
    public void TheTransactionsPageAndTheBankRecordsRowOfATicketComeFromTheServer()
    {
        using (LotteryClient client = new LotteryClient(1, 3))
        {
            client.Enter(0);
            // A ticket of 3D 835 x2, 2D front 35 x4, 2D middle 83 x5 and 2D rear 35 x1, less their discount.
            LotteryProto.oneBet[] lines =
            {
                new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 2, betNumber = "835", betJetton = 2000 },
                new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 3, betNumber = "35", betJetton = 4000 },
                new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 4, betNumber = "83", betJetton = 5000 },
                new LotteryProto.oneBet { countryType = 1, roomType = 1, betType = 5, betNumber = "35", betJetton = 1000 },
            };
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET { betLists = lines }));
            // Stakes total 12,000: the 3D 2,000 takes 1,180 (59%) and the 10,000 of 2D takes 2,900
            // (29%), so 7,920 is paid and 92,080 is left.
            Assert.True(Frames.Until(() => client.Balance == 92080));

            UIGame40HisTrans transactions = LotteryUi.Make<UIGame40HisTrans>();
            GameObject[] rows = LotteryUi.Get<GameObject[]>(transactions, "obj");
            foreach (GameObject row in rows.Concat(LotteryUi.Get<GameObject[]>(transactions, "objS")))
            {
                LotteryUi.Fill(row.AddComponent<UIGame40HisTransItem>(), 1);
            }
            transactions.gameObject.SetActive(true);
            transactions.OpenHistory();
            Text reference = LotteryUi.Get<Text>(rows[0].GetComponent<UIGame40HisTransItem>(), "txtRef");
            // The transaction row's reference arrives asynchronously and starts with "GL".
            Assert.True(Frames.Until(() => reference.text.StartsWith("Ref: GL")));
            Assert.False(rows[1].activeSelf);
            // One transaction row, showing the balance after the ticket.
            Assert.Equal("92,080", LotteryUi.Get<Text>(rows[0].GetComponent<UIGame40HisTransItem>(), "txtBalance").text);

            // The periode is drawn with first prize 2835: the 3D, the 2D middle and the 2D rear win.
            GameServer.Games.Game40 lottery = (GameServer.Games.Game40)client.Server.World.Games.Get("40");
            lock (client.Server.World)
            {
                lottery.Draw(client.Server.World, 1, GameServer.Games.Game40.Periode(1), "2835");
            }

            // The bank's win/lose records list the ticket and its wins; the newest row asks for the ticket's detail.
            UIBankRecordPage bank = LotteryUi.Make<UIBankRecordPage>();
            GameObject template = LotteryUi.Get<GameObject>(bank, "mWlItemTemplate");
            // The win/lose template's cells are added by name so every cloned record row has them.
            foreach (string field in new[] { "time", "periode", "table", "sit", "category", "before", "change", "after", "ref", "card" })
            {
                LotteryUi.Path(template.transform, field);
            }
            foreach (string field in new[] { "deposit", "withdraw", "winlose" })
            {
                LotteryUi.Path(LotteryUi.Get<GameObject>(bank, "mBottleTotal").transform, field);
            }
            bank.gameObject.SetActive(true);
            LobbyManager.GetInstance().SendQueryTransWl(67, "", 1);
            Transform list = LotteryUi.Get<GameObject>(bank, "mWlItemContent").transform;
            // Four rows: the ticket plus its three winning lines.
            Assert.True(Frames.Until(() => list.childCount == 4));
            // The bank row's ref is the transaction reference without its "Ref: " prefix.
            Assert.Equal(reference.text, "Ref: " + Text(list.GetChild(0), "ref").text);
            // The details page is pushed under the key the bank row opens.
            UILotteryDetailsPage details = LotteryUi.Push(LotteryUi.Make<UILotteryDetailsPage>(), UGUITools.S_GAME40_SENDBET);
            // The 4D room's line row has four digit slots, in either layout.
            foreach (string rowsField in new[] { "objItem", "objItemS" })
            {
                // Row 1 of each layout gets a 4D line component trimmed to four digit slots.
                DetailsDataItem4DC line = LotteryUi.Get<GameObject[]>(details, rowsField)[1].AddComponent<DetailsDataItem4DC>();
                LotteryUi.Fill(line, 1);
                LotteryUi.Set(line, "itemNum", LotteryUi.Get<GameObject[]>(line, "itemNum").Take(4).ToArray());
            }
            list.GetChild(0).GetComponent<Button>().onClick.Invoke();
            Assert.True(Frames.Until(() => LotteryUi.Get<Text>(details, "titleTxt").text == "Details of Bet"));
            // The detail repeats the paid total, 12,000 less 4,080.
            Assert.Equal(7920, LotteryUi.Get<long>(details, "myTotalBet"));
            Assert.Equal(4080, LotteryUi.Get<List<BetListOneCell>>(details, "itemBetList").Last().dis);
            // The drawn ticket's total win: 800,000 + 350,000 + 70,000.
            Transform sheet = LotteryUi.Get<GameObject>(details, "setParent").transform;
            Assert.True(Frames.Until(() => sheet.GetComponentsInChildren<Text>().Any(t => t.text == "Total :")));
            // 3D 835 pays 2,000 x 400 = 800,000, middle 83 pays 5,000 x 70 = 350,000, rear 35 pays
            // 1,000 x 70 = 70,000; front 35 loses against 28.
            Assert.Equal("1,220,000", Text(sheet.GetComponentsInChildren<Text>().First(t => t.text == "Total :").transform.parent, "TextSub").text);
            // Off the lottery's own page both layouts are filled, and the portrait sheet shows the same total.
            Transform sheetS = LotteryUi.Get<GameObject>(details, "setParentS").transform;
            Assert.True(Frames.Until(() => sheetS.GetComponentsInChildren<Text>().Any(t => t.text == "Total :")));
            Assert.Equal("1,220,000", Text(sheetS.GetComponentsInChildren<Text>().First(t => t.text == "Total :").transform.parent, "TextSub").text);
        }
    }
}
