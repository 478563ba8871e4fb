using System.Collections.Generic;
using System.IO;
using com.CalriTia.StateMachine;
using UnityEngine.SceneManagement;
using Xunit;
using command = ClientProto.command;

public class LobbyTests
{
    // The Texas room page asks for its lowest tier's rooms and lists the rooms of the reply.
    [Fact]
    public void TheRoomPageListsTheRoomsOfItsTier()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("fay");
            UIRoomPage page = LobbyWorld.Page<UIRoomPage>("mRoomTapArray", LobbyWorld.Tabs<UnityEngine.UI.Button>(5));
            Frames.Run(1);
            var query = world.Await((int)command.CMD_QUERY_ROOMLIST, () => page.OpenRoomPage("4", 0));
            Assert.Equal(2, (int)query["body"]["roomtype"]);
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "mRoomList") != null));
            Assert.NotEmpty((System.Collections.IList)LobbyWorld.Get(page, "mRoomList"));
        }
    }

    // Entering a room changes to the game with the room's body; sitting down and standing up are
    // raised to the game's root, and going back to the lobby returns to the lobby.
    [Fact]
    public void EnteringSittingStandingAndLeavingARoom()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.Install("4");
            world.LogIn("gus");
            LobbyManager lobby = LobbyManager.GetInstance();
            lobby.SendRoomEnter("4", "1", 0);
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "4"));
            Assert.Equal("CStateGame", CStateMachine.GetCurrentState());
            Assert.Equal("1", lobby.roomEnterBody.roomid);

            UITakeCoinPage take = LobbyWorld.Page<UITakeCoinPage>();
            take.OpenTakeCoinPage(LoginManager.GetInstance().GetAccountBaseInfo().coin, 100, 10000, "4", "1", UITakeCoinPage.OPENTYPE_SITDOWN, 0);
            var sit = (EventArgs_SitDown)LobbyWorld.Event(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, () => ((UnityEngine.UI.Button)LobbyWorld.Get(take, "mBuyBtn")).onClick.Invoke());
            Assert.Equal("gus", sit.sitdownInfo.member.name);
            var stand = (EventArgs_StandUp)LobbyWorld.Event(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, () => NetworkManager.Send("{\"cmd\":30}"));
            Assert.Equal(sit.sitdownInfo.chair, stand.standUpInfo.chair);

            world.Await((int)command.CMD_ROOM_BACKLOBBY, () => NetworkManager.Send("{\"cmd\":32}"));
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Lobby"));
        }
    }

    // A game tile opens its room page, which asks for the rooms; the tile of a game not on the
    // device first downloads the game's bundle from the login's download address. A bundle missing
    // there gives the failure tip and the tile may download again; once downloaded, the tile shows
    // the game as there and a room of it can be entered.
    [Fact]
    public void AGameTileOpensItsRoomPageOrDownloadsTheGame()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            string site = Path.Combine(world.DataPath, "site");
            Directory.CreateDirectory(site);
            world.Server.World.DownloadUrl = new System.Uri(site).AbsoluteUri;
            world.LogIn("ida");
            UnityEngine.GameObject big2 = LobbyWorld.Page("UIDoItemDownScp").gameObject;
            big2.name = "14";
            UILobbyForVerticalReal lobby = LobbyWorld.Page<UILobbyForVerticalReal>("mRoomPage", null, "mDuononoRoomPage", null, "mGameIconRoot", big2.transform.parent.gameObject, "mBig2SelectGo", big2, "mBig2SelectGoV", null);
            LobbyWorld.OnStack(UGUITools.S_ROOMPAGE_TEXAS, LobbyWorld.Page<UIRoomPage>("mRoomTapArray", LobbyWorld.Tabs<UnityEngine.UI.Button>(5)));

            var query = world.Await((int)command.CMD_QUERY_ROOMLIST, () => lobby.OpenRoomPageByRoomIndex("4"));
            Assert.Equal("4", (string)query["body"]["gameid"]);
            UnityEngine.UI.Text tip = (UnityEngine.UI.Text)LobbyWorld.Get(LobbyWorld.OnStack(UGUITools.S_TIPSPAGE, LobbyWorld.Page<UITipsPage>()), "mContentText");
            lobby.OpenRoomPageByRoomIndex("14");
            Assert.True(Frames.Until(() => tip.text == "Sorry. Game download failed. Please try again."));
            Assert.Equal("NeedDownload", LobbyWorld.Get(big2.GetComponent("UIDoItemDownScp"), "_enCurItemStatus").ToString());

            File.WriteAllBytes(Path.Combine(site, GameConfig.GAME_NAME_BIG2), new byte[] { 1 });
            lobby.OpenRoomPageByRoomIndex("14");
            Assert.True(Frames.Until(() => File.Exists(Path.Combine(world.DataPath, "AssetBundles", GameConfig.GAME_NAME_BIG2))));
            UnityEngine.Component tile = LobbyWorld.Page("UIDoItemDownScp");
            tile.gameObject.name = "14";
            LobbyWorld.Call(tile, "Init");
            Assert.Equal("HavenDownload", LobbyWorld.Get(tile, "_enCurItemStatus").ToString());
            LobbyManager.GetInstance().SendRoomEnter("14", world.Server.World.Games.Get("14").RoomIds[0], 0);
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "14"));
            Assert.Equal("CStateGame", CStateMachine.GetCurrentState());
        }
    }

    // Going to the lobby asks whether the player still sits at a table, and the server's yes
    // enters that room again.
    [Fact]
    public void TheLobbyRejoinsTheTableThePlayerSitsAt()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.Install("4");
            world.LogIn("jay");
            LobbyManager.GetInstance().SendRoomEnter("4", "2", 0);
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "4"));

            LoginManager.GetInstance().GoToLobby();
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Lobby"));
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "4"));
            Assert.Equal("2", LobbyManager.GetInstance().roomEnterBody.roomid);
            Assert.Equal(2, world.Sent((int)command.CMD_ROOM_ENTER).Length);
        }
    }

    // The table's back-to-room button leaves the game after its confirmation, and the lobby
    // reopens the Texas room page at the tier of the table left.
    [Fact]
    public void LeavingATableForTheRoomPageReopensItsTier()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.Install("4");
            world.LogIn("kim");
            LobbyManager.GetInstance().SendRoomEnter("4", "1", 0);
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "4"));
            int tier = LobbyManager.GetInstance().roomEnterBody.roomInfo.roomtype;

            UIGame4BackPage back = LobbyWorld.Page<UIGame4BackPage>();
            UIMessageBoxPage box = LobbyWorld.Box();
            LobbyWorld.Call(back, "HandleBackRoomEvent");
            world.Await((int)command.CMD_ROOM_BACKLOBBY, () => ((UnityEngine.UI.Button)LobbyWorld.Get(box, "mOkButton")).onClick.Invoke());
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Lobby"));

            LobbyWorld.OnStack(UGUITools.S_ROOMPAGE_TEXAS, LobbyWorld.Page<UIRoomPage>("mRoomTapArray", LobbyWorld.Tabs<UnityEngine.UI.Button>(5)));
            var query = world.Await((int)command.CMD_QUERY_ROOMLIST, () => LobbyWorld.Page<UILobbyForVerticalReal>("mRoomPage", null, "mDuononoRoomPage", null));
            Assert.Equal(tier, (int)query["body"]["roomtype"]);
        }
    }

    // The lobby page shows the jackpot at once and polls it every 10 s, polls the balance every
    // 11 s, and asks whether mail is unread, showing the unread count in a box.
    [Fact]
    public void TheLobbyPageTicksTheJackpotAndPollsTheBalance()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("hal");
            world.Server.World.Jackpot = 1234567;
            world.Server.World.SendMail(world.Server.World.ServiceAccount, "hal", "Hi", "Hello");
            UnityEngine.UI.Text unread = (UnityEngine.UI.Text)LobbyWorld.Get(LobbyWorld.Box(), "mContentText");
            UILobbyForVerticalReal lobby = LobbyWorld.Page<UILobbyForVerticalReal>("mRoomPage", null, "mDuononoRoomPage", null);
            UnityEngine.UI.Text jackpot = (UnityEngine.UI.Text)LobbyWorld.Get(lobby, "mJackpotVlaueText");
            Assert.True(Frames.Until(() => jackpot.text == "1,234,567"));
            Assert.Single(world.Sent((int)command.CMD_LOBBY_QUERY_MAIL_ISREAD));
            Assert.True(Frames.Until(() => unread.text == "KEY_UNREAD_MESSAGE_CONTENT 1"));

            world.Server.World.Accounts["hal"].Balance = 777;
            Frames.Run(11 * 60 + 5);
            Assert.Equal(2, world.Sent((int)command.CMD_QUERY_JACKPOT).Length);
            Assert.True(Frames.Until(() => LoginManager.GetInstance().GetAccountBaseInfo().coin == 777));
        }
    }

    // The quick-seat page asks for the open tables and its search, for the tier picked, seats the
    // player at a table of that tier, which enters the game; a balance below the tables' minimum
    // is refused as such.
    [Fact]
    public void QuickSeatEntersAnOpenTable()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.Install("4");
            world.LogIn("ida");
            UIQuickSeatPage page = LobbyWorld.Page<UIQuickSeatPage>("mTableLimitTapBar", LobbyWorld.Tabs<UnityEngine.UI.Button>(5),
                "mPlayerLimitTapBar", LobbyWorld.Tabs<UnityEngine.UI.Button>(8), "mSpeedLimitTapBar", LobbyWorld.Tabs<UnityEngine.UI.Button>(2));
            page.OpenQuickSeatPage("4");
            Assert.True(Frames.Until(() => LobbyManager.GetInstance().mQuickSeatInfo != null));
            ((UnityEngine.UI.Button[])LobbyWorld.Get(page, "mTableLimitTapBar"))[2].onClick.Invoke();
            // A tip first closes the tip page on top: the lowest one goes, the top one shows it.
            LobbyWorld.OnStack(UGUITools.S_TIPSPAGE, LobbyWorld.Page<UITipsPage>());
            UITipsPage tip = LobbyWorld.OnStack(UGUITools.S_TIPSPAGE, LobbyWorld.Page<UITipsPage>());
            world.Server.World.Accounts["ida"].Balance = 300;
            ((UnityEngine.UI.Button)LobbyWorld.Get(page, "mSearchBtn")).onClick.Invoke();
            Assert.True(Frames.Until(() => ((UnityEngine.UI.Text)LobbyWorld.Get(tip, "mContentText")).text == "the balance is below the room's minimum of 1000"));
            world.Server.World.Accounts["ida"].Balance = 100000;
            ((UnityEngine.UI.Button)LobbyWorld.Get(page, "mSearchBtn")).onClick.Invoke();
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "4"));
            Assert.Equal("4", LobbyManager.GetInstance().roomEnterBody.gameid);
            Assert.Equal(4, LobbyManager.GetInstance().roomEnterBody.roomInfo.roomtype);
        }
    }

    // The winners page asks for the Texas jackpot winners; the room page's landscape copy asks
    // for the player counts and jackpot of its tier every 10 s.
    [Fact]
    public void TheWinnersPageAndThePlayerCountsAreQueried()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("jim");
            UIJackpotPage winners = LobbyWorld.Page<UIJackpotPage>("mTapBar", LobbyWorld.Tabs<UnityEngine.Transform>(4),
                "mTexasItemButton", LobbyWorld.Tabs<UnityEngine.UI.Button>(1, "Value")[0], "mDuominoButton", LobbyWorld.Tabs<UnityEngine.UI.Button>(1, "Value")[0]);
            winners.OpenJackpotPage();
            Assert.True(Frames.Until(() => LobbyWorld.Get(winners, "mShowData") != null));

            UIRoomPage room = LobbyWorld.Page<UIRoomPage>("mRoomTapArray", LobbyWorld.Tabs<UnityEngine.UI.Button>(5));
            room.gameObject.name = "RoomPageH";
            room.OpenRoomPage("4", 1);
            var counts = (EventArgs_PlayerCountAndJackPot)LobbyWorld.Event(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, () => Frames.Run(11 * 60));
            Assert.Equal(world.Server.World.Jackpot, counts.mPlayerCountAndJackpotPushRes.body.jackpotCoin);
            Assert.Equal(3, (int)world.Sent((int)command.CMD_QUERY_ROOMPLAYERCOUNT)[0]["body"]["roomtype"]);
        }
    }

    // A broadcast and a big-win marquee from the server are queued for the lobby's ticker, which
    // scrolls the first.
    [Fact]
    public void BroadcastsAndMarqueesAreQueuedForTheTicker()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("kim");
            world.Server.Push("{\"cmd\":48,\"body\":{\"msg\":\"0Welcome\"}}");
            world.Server.Push("{\"cmd\":27,\"body\":{\"tmpId\":208,\"gameid\":\"0\",\"szParamList\":[\"lee\",\"7\",\"5000\"]}}");
            Assert.True(Frames.Until(() => LobbyManager.GetInstance().msgQueue.Count == 2));

            UIBroadcastForVertical ticker = LobbyWorld.Page<UIBroadcastForVertical>("mCurGameId", "0");
            Frames.Run(10);
            Assert.Equal("Welcome", ((UnityEngine.UI.Text)LobbyWorld.Get(ticker, "m_ValueTextH")).text);
            Assert.Equal("0KEY_MARQUEE_MSG_WINBIG lee 7 5000 ^", LobbyManager.GetInstance().msgQueue.Peek());

            // A number game's notice with its text alone is queued as it is.
            world.Server.Push("{\"cmd\":27,\"body\":{\"tmpId\":-1,\"gameid\":\"7\",\"szParamList\":[\"Draw at 8\"]}}");
            Assert.True(Frames.Until(() => LobbyManager.GetInstance().msgQueue.Contains("7Draw at 8^")));
        }
    }

    // The history page asks for the Texas rounds and lists them.
    [Fact]
    public void TheHistoryPageListsThePlayersRounds()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("lou");
            world.Server.World.Accounts["lou"].History["4"] = new List<string> { "{}" };
            UIHistoryPage page = LobbyWorld.Page<UIHistoryPage>();
            var history = (EventArgs_GameHistory)LobbyWorld.Event(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, page.OpenHistoryPage);
            Assert.Single(history.historyList);
        }
    }
}
