using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using com.CalriTia.StateMachine;
using Xunit;
using static CardTable;

/// <summary>
/// A round of each Bandar game: the player sits through the buy page, the server's start, bets,
/// hands and results reach the root through NetworkManager, LobbyManager and GlobalEventNotify,
/// and the stake page's bet reaches the game server stand-in under the game's own id.
/// </summary>
public class BandarRoundTests
{
    static readonly string[] Children = { "Text/PokerUp", "Text/PokerDown", "Text/BigDragCardBack", "Image/PokerUp", "Image/PokerDown", "Image/BigDragCardBack", "Img/BigDragCardBack", "PokerUp", "PokerDown", "Img1", "ImgMoney/Image", "ImageAddCoin/Image", "ImageAddCoin/ImageBg", "ImageBg", "ImCD1", "Anima/70025", "Anima/70026", "SieveNum66", "SieveOne", "SieveOne (1)", "BigCardBkg", "BigDragCardBack", "BigDragCard/CardMain/Card/BigDragCardBack", "BigDragCard/CardMain/Card2", "Canvas/CuoPaiShowPuKe", "Image1" };

    /// <summary>The stake pages' chip buttons, named by their amounts.</summary>
    static readonly string[] Chips = { "1000/Image", "1000/Image1", "50000/Image", "50000/Image1" };

    /// <summary>A history row's parts: the round's id, and a cell of each table with its dice, dominoes or cards and player.</summary>
    static readonly string[] HistoryRow = new[] { "TextID/TextVoid" }.Concat(Enumerable.Range(1, 9).SelectMany(table =>
        new[] { "ImgHouse", "ImgSieve1/PokerUp", "ImgSieve1/PokerDown", "ImgSieve2/PokerUp", "ImgSieve2/PokerDown", "ImgPoker1", "ImgPoker2", "ImgPoker3", "Image3a", "TextMoney", "TextName", "TextNum", "TextVoid" }.Select(part => "Img66" + table + "/" + part))).ToArray();

    /// <summary>Each game's buy and stake pages, by the paths the roots push and pop them under.</summary>
    static readonly Dictionary<string, string[]> Pages = new Dictionary<string, string[]>
    {
        ["8"] = new[] { UGUITools.S_GAME8_UIBDDADUBUY, UGUITools.S_GAME8_UIBDDADUSTAKES },
        ["9"] = new[] { UGUITools.S_GAME9_UIBDQBUY, UGUITools.S_GAME9_UIBDQSTAKES },
        ["10"] = new[] { UGUITools.S_GAME10_UIBDBUY, UGUITools.S_GAME10_UIBDSTAKES },
        ["11"] = new[] { UGUITools.S_GAME11_UIBDSKBUY, UGUITools.S_GAME11_UIBDSKSTAKES },
    };

    static void Call(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
    }

    /// <summary>
    /// The game's root, its parts added, started as UILoadGameRoot starts it; the player sits with
    /// 20000 through the buy page (on the screen stack, as the seat pushes it; the buy closes it),
    /// the house banking at the last chair.
    /// </summary>
    static dynamic Sit(BandarTable table, int seats, Type rootType, Type buyType, Action<MonoBehaviour> parts)
    {
        new GameObject("ButtonHoom");
        dynamic root = BandarTable.Build(rootType, seats, Children);
        parts((MonoBehaviour)root);
        root.MyStart();
        dynamic buy = LobbyWorld.OnStack(Pages[table.Game.Id][0], BandarTable.Build(buyType, seats, Children));
        buy.OpenTakeCoinPage(100000L, 1000L, 50000L, "1", 1, false);
        Frames.Run(2);
        buy.InputNumPageOk(20000L);
        Click(buy, "mBuyBtn");
        BandarTable.Until(() => Field<int>(root, "myChair") == 0 && Field<Text>(root, "pGameNum").text == ":1" && Field<int>(root, "bandarId") == seats - 1);
        return root;
    }

    /// <summary>
    /// Sits with 20000 (the house banks at the last chair), bets 5000 through the stake page that
    /// the root opens at the first round's start, lets the game act on its dealt hand; the seat
    /// shows its hand, the balance and the history page the result.
    /// </summary>
    static void Round(string gameId, int seats, Type rootType, Type buyType, Type stakesType, Action<BandarTable, MonoBehaviour> dealt, Func<MonoBehaviour, int[], bool> shown, string[] peek, params Type[] peekCards)
    {
        using (BandarTable table = new BandarTable(gameId))
        {
            // The player has played a round before; the history page shows it below the new round.
            GameServer.Account player = table.Server.World.Accounts["player"];
            player.History[gameId] = new List<string> { JsonUtility.ToJson(new AduQProto.GameHistory()) };
            // The stake page's prefab as the root pushes it: on the screen stack, awake once opened.
            GameObject page = new GameObject(stakesType.Name);
            page.SetActive(false);
            MonoBehaviour stakes = LobbyWorld.OnStack(Pages[gameId][1], BandarTable.Add(page, stakesType, seats, Chips));
            new GameObject("Image1").AddComponent<Image>().transform.SetParent(page.transform, false);
            MonoBehaviour history = null;
            dynamic root = Sit(table, seats, rootType, buyType, built =>
            {
                history = BandarTable.Add(Field<GameObject>(built, "mHistoryObj"), rootType.Assembly.GetType(rootType.Name.Replace("Root", "History")), seats, HistoryRow);
                // The squeeze panels' cards, landscape and portrait, each a card face and back drawn by a material.
                for (int i = 0; i < peekCards.Length; i++)
                {
                    GameObject card = Field<GameObject>(built, peek[0] + (i == 0 ? "" : "_v")).transform.Find(peek[1]).gameObject;
                    foreach (string side in new[] { "front", "back" })
                    {
                        GameObject face = new GameObject(side);
                        face.AddComponent<MeshRenderer>().material = new Material();
                        face.transform.SetParent(card.transform, false);
                    }
                    BandarTable.Add(card, peekCards[i], seats, Children);
                }
            });
            // The live stream plays the room's address from the server.
            UMP.UniversalMediaPlayer video = Field<MonoBehaviour>((object)root, "m_LiveStream").GetComponent<UMP.UniversalMediaPlayer>();
            Assert.True(video.IsPlaying && video.Path == table.Game.StreamAddress + "/" + table.Game.RoomIds[0]);
            // The first round after sitting opens the page by itself with the seat's chips.
            BandarTable.Until(() => Field<long>(stakes, "myCoin") == 20000);
            page.SetActive(true);
            Frames.Run(2);
            ((dynamic)stakes).InputNumPageOk(5000L);
            Click(stakes, "mConfirm");
            BandarTable.Until(() => table.Sent(2) == 1);
            dealt?.Invoke(table, (MonoBehaviour)root);
            BandarTable.Until(() => player.History[gameId].Count == 2);
            // That first round gives its full betting time: it takes the bet and pays it.
            AduQProto.GameHistory round = JsonUtility.FromJson<AduQProto.GameHistory>(player.History[gameId][1]);
            Assert.Equal(1, round.uniqueId);
            long won = round.memList.Single(m => m.iChairId == 0).winJetton;
            Assert.Equal(5000, Math.Abs(won));
            BandarTable.Until(() => LoginManager.GetInstance().GetAccountBaseInfo().coin == 100000 + won);
            int each = round.dice.Length / seats;
            MonoBehaviour seat = (MonoBehaviour)Field<Array>((object)root, "curTableS").GetValue(0);
            BandarTable.Until(() => shown(seat, round.dice.Take(each).ToArray()));
            // The history page, opened from the root, shows the round from the server.
            Click(root, "history");
            Transform row = Field<Transform[]>(history, "mHistoryPageItemArray")[0];
            BandarTable.Until(() => row.Find("TextID").GetComponent<Text>().text == round.uniqueId.ToString());
            Assert.Equal((won > 0 ? "+" : "") + won.GetThousandsSeparator(), row.Find("Img661/TextMoney").GetComponent<Text>().text);
            Transform earlier = Field<Transform[]>(history, "mHistoryPageItemArray")[1];
            Assert.True(earlier.gameObject.activeSelf && earlier.Find("TextID").GetComponent<Text>().text == "0");
        }
    }

    [Fact]
    public void DaDu_round_reaches_the_root_and_its_bet_and_stop_dice_the_server_as_game_8()
    {
        Round("8", 8, typeof(UIGame8Root), typeof(UIBdDaDuBuyPage), typeof(UIBandarStakesPage), (table, root) =>
        {
            BandarTable.Until(() => Field<DaduProto.enGameState>(root, "gameState") == DaduProto.enGameState.enGameState_waitDealing);
            Call(root, "StopDice");
            BandarTable.Until(() => table.Sent(13) == 1);
        }, (seat, dice) =>
        {
            // The seat shows the last digit of its dice, a double six its own image.
            return dice[0] == 6 && dice[1] == 6 ? Field<Image>(seat, "sieveNum").transform.parent.Find("SieveNum66").gameObject.activeSelf
                : Field<Sprite[]>(seat, "sieveNums")[(dice[0] + dice[1]) % 10] == Field<Image>(seat, "sieveNum").sprite;
        }, new string[0]);
    }

    /// <summary>BandarQ's and AduQ's squeeze cards.</summary>
    static readonly string[] Cards9 = { "HandCard", "BigCardBkg" };

    /// <summary>The player hits (shows) the dominoes he was dealt, and the room sees them.</summary>
    static void HitCard(BandarTable table, MonoBehaviour root)
    {
        BandarTable.Until(() => Field<GameObject>(root, "TipsTime").activeSelf);
        Call(root, "HitCard");
        BandarTable.Until(() => table.Sent(13) == 1 && Field<List<int>>(root, "hitCardP").Contains(0));
    }

    /// <summary>The seat shows the last digit of its dominoes' pips.</summary>
    static bool ShowsPips(MonoBehaviour seat, int[] cards)
    {
        return Field<Sprite[]>(seat, "sieveNums")[cards.Sum(c => c / 10 + c % 10) % 10] == Field<Image>(seat, "sieveNum").sprite;
    }

    [Fact]
    public void BandarQ_round_reaches_the_root_and_its_bet_and_hit_card_the_server_as_game_9()
    {
        Round("9", 9, typeof(UIGame9Root), typeof(UIBdQBuyPage), typeof(UIBandarQStakesPage), HitCard, ShowsPips, Cards9, typeof(UIGame9DragCard), typeof(UIGame9DragCards));
    }

    [Fact]
    public void AduQ_round_reaches_the_root_and_its_bet_and_hit_card_the_server_as_game_10()
    {
        Round("10", 9, typeof(UIGame10Root), typeof(UIBdADQBuyPage), typeof(UIBandarADQStakesPage), HitCard, ShowsPips, Cards9, typeof(UIGame10DragCard), typeof(UIGame10DragCards));
    }

    [Fact]
    public void SaKong_round_reaches_the_root_and_its_bet_the_server_as_game_11()
    {
        Round("11", 6, typeof(UIGame11Root), typeof(UIBandarSaKongBuyPage), typeof(UIBandarSaKongStakesPage), (table, root) =>
        {
            // The seats show their cards after the 7.5 seconds of the peek; the next round waits for them.
            table.Game.ResultSeconds = 8;
        }, (seat, cards) =>
        {
            // Three tens or faces, three aces, a whole ten, else the last digit of the sum.
            int[] points = cards.Select(c => Math.Min(c % 16, 10)).ToArray();
            return points.All(p => p == 10) ? Field<GameObject>(seat, "threeKong").activeSelf
                : points.All(p => p == 1) ? Field<GameObject>(seat, "threeA").activeSelf
                : points.Sum() % 10 == 0 ? Field<Image>(seat, "sieveNum10").gameObject.activeSelf
                : Field<Sprite[]>(seat, "sieveNums")[points.Sum() % 10] == Field<Image>(seat, "sieveNum").sprite;
        }, new[] { "CuoPai", "Canvas/CuoPaiShowPuKe" }, typeof(PuKeCuoManager), typeof(PuKeCuoManagerv));
    }

    /// <summary>
    /// The seated player's requests in a round: chips added through the buy page opened again set
    /// the seat's chips; same game is turned on (the next rounds bet as the
    /// last); stand up waits for the round's end; back to the lobby, out of a round, leaves the
    /// room at once and the game returns to the lobby.
    /// </summary>
    [Theory]
    [InlineData("8", 8, typeof(UIGame8Root), typeof(UIBdDaDuBuyPage))]
    [InlineData("9", 9, typeof(UIGame9Root), typeof(UIBdQBuyPage))]
    [InlineData("10", 9, typeof(UIGame10Root), typeof(UIBdADQBuyPage))]
    [InlineData("11", 6, typeof(UIGame11Root), typeof(UIBandarSaKongBuyPage))]
    public void Add_chips_same_game_then_stand_up_at_the_rounds_end_then_back_to_the_lobby(string gameId, int seats, Type rootType, Type buyType)
    {
        using (BandarTable table = new BandarTable(gameId))
        {
            table.Game.BetSeconds = table.Game.DealSeconds = 1;
            dynamic root = Sit(table, seats, rootType, buyType, built => { });
            dynamic buy = BandarTable.Build(buyType, seats, Children);
            // As the top-up tip opens it: the player's own chair, a second stake.
            buy.OpenTakeCoinPage(100000L, 1000L, 50000L, "1", 0, true);
            Frames.Run(2);
            buy.InputNumPageOk(30000L);
            Click(buy, "mBuyBtn");
            object seat = Field<Array>((object)root, "curTableS").GetValue(0);
            BandarTable.Until(() => Field<long>(seat, "curChairJeeton") == 30000);
            Assert.Equal(":1", Field<Text>((object)root, "pGameNum").text);
            Click(root, "sameGame");
            BandarTable.Until(() => Field<bool>(root, "sameGameBet"));
            Click(root, "standUp");
            BandarTable.Until(() => Field<int>(root, "myChair") == -1);
            Assert.True(table.Sent(11) == 1 && table.Sent(3) == 1 && table.Sent(5) == 1 && table.Server.World.InRoom(gameId, table.Game.RoomIds[0]).Single().Chair == -1);
            Click(root, "renRoom");
            BandarTable.Until(() => CStateMachine.GetCurrentState() == "CStateHome");
            Assert.Empty(table.Server.World.InRoom(gameId, table.Game.RoomIds[0]));
        }
    }
}
