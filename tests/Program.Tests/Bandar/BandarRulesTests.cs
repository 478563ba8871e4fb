using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CardTable;

/// <summary>
/// The rules the Bandar rounds rest on: the stake a stake page lets the player bet, and the hands
/// whose point a seat shows as a picture of its own.
/// </summary>
public class BandarRulesTests
{
    static string Stake(object page, long typed)
    {
        page.GetType().GetMethod("InputNumPageOk").Invoke(page, new object[] { typed });
        return Field<Text>(page, "curStakes").text;
    }

    /// <summary>
    /// A typed stake is held between the room's minimum and the lower of the player's money and
    /// the room's maximum; plus and minus step by a 200th of that limit, plus stopping at the
    /// room's maximum or the player's money, whichever is lower, and minus at its minimum.
    /// </summary>
    [Theory]
    [InlineData(typeof(UIBandarStakesPage))]
    [InlineData(typeof(UIBandarQStakesPage))]
    [InlineData(typeof(UIBandarADQStakesPage))]
    [InlineData(typeof(UIBandarSaKongStakesPage))]
    public void A_stake_page_keeps_the_stake_within_the_room_and_the_players_money(Type type)
    {
        EngineLoop.Reset();
        new GameObject("Boot").AddComponent<Boot>();
        new GameObject("ButtonHoom");
        MonoBehaviour page = BandarTable.Build(type, 1, "1000/Image", "50000/Image");
        type.GetMethod("OpenStakes").Invoke(page, new object[] { 1000, 100000, 20000L, 9 });
        Frames.Run(2);
        Assert.Equal(20000L.GetThousandsSeparator(), Stake(page, 500000));
        Assert.Equal(1000L.GetThousandsSeparator(), Stake(page, 10));

        type.GetMethod("OpenStakes").Invoke(page, new object[] { 1000, 5000, 20000L, 9 });
        Stake(page, 4990);
        Field<Button>(page, "mAddBtn").onClick.Invoke();
        Assert.Equal(5000L.GetThousandsSeparator(), Field<Text>(page, "curStakes").text);
        Stake(page, 1010);
        Field<Button>(page, "mSubBtn").onClick.Invoke();
        Assert.Equal(1000L.GetThousandsSeparator(), Field<Text>(page, "curStakes").text);

        type.GetMethod("OpenStakes").Invoke(page, new object[] { 1000, 100000, 5000L, 9 });
        Stake(page, 4990);
        Field<Button>(page, "mAddBtn").onClick.Invoke();
        Assert.Equal(5000L.GetThousandsSeparator(), Field<Text>(page, "curStakes").text);
        EngineLoop.Reset();
    }

    /// <summary>
    /// The point a seat shows for its hand: DaDu's two dice the last digit of their sum, a double
    /// six its own picture; SaKong's three cards (suit times 16 plus rank, faces counting ten)
    /// three tens or faces, three aces, a whole ten, or the last digit of their sum.
    /// </summary>
    [Fact]
    public void A_seat_shows_its_hands_point_or_the_picture_of_a_special_hand()
    {
        EngineLoop.Reset();
        new GameObject("Boot").AddComponent<Boot>();
        MonoBehaviour dadu = BandarTable.Build(typeof(UIGame8Player), 1, "SieveOne", "SieveOne (1)");
        Frames.Run(1);
        Image number = Field<Image>(dadu, "sieveNum");
        Sprite[] numbers = Field<Sprite[]>(dadu, "sieveNums");
        GameObject sixes = number.transform.parent.Find("SieveNum66").gameObject;
        ((dynamic)dadu).HiddenSieves();
        ((dynamic)dadu).ShowSieveAni(false, 6, 6);
        Assert.True(sixes.activeSelf && !number.gameObject.activeSelf);
        ((dynamic)dadu).ShowSieveAni(false, 5, 6);
        Assert.True(!sixes.activeSelf && number.gameObject.activeSelf && number.sprite == numbers[1]);
        ((dynamic)dadu).ShowSieveAni(false, 2, 3);
        Assert.Equal(numbers[5], number.sprite);

        Func<int[], string> sakong = cards =>
        {
            MonoBehaviour seat = BandarTable.Build(typeof(UIGame11Player), 1, "Card1/BigDragCardBack", "Card2/BigDragCardBack", "Card3/BigDragCardBack");
            ((dynamic)seat).HiddenSieves();
            ((dynamic)seat).ShowSieveAni(cards);
            Image point = Field<Image>(seat, "sieveNum");
            return Field<GameObject>(seat, "threeKong").activeSelf ? "three kong" : Field<GameObject>(seat, "threeA").activeSelf ? "three aces"
                : Field<Image>(seat, "sieveNum10").gameObject.activeSelf ? "ten" : Array.IndexOf(Field<Sprite[]>(seat, "sieveNums"), point.sprite).ToString();
        };
        Assert.Equal("three kong", sakong(new[] { 10, 16 + 11, 32 + 13 }));
        Assert.Equal("three aces", sakong(new[] { 1, 16 + 1, 48 + 1 }));
        Assert.Equal("ten", sakong(new[] { 3, 16 + 7, 32 + 12 }));
        Assert.Equal("1", sakong(new[] { 9, 48 + 8, 4 }));
        Assert.Equal("6", sakong(new[] { 1, 2, 16 + 3 }));
        EngineLoop.Reset();
    }

    /// <summary>The squeezed card's object, with its front and back faces.</summary>
    static GameObject PeelCard()
    {
        GameObject card = new GameObject("CuoPaiShowPuKe");
        foreach (string side in new[] { "front", "back" })
        {
            GameObject face = new GameObject(side);
            face.AddComponent<MeshRenderer>().material = new Material();
            face.transform.SetParent(card.transform, false);
        }
        return card;
    }

    /// <summary>
    /// SaKong's squeezed card (the portrait one): peeled past its threshold from any edge and let
    /// go, it turns over by itself and ends showing the card's full face.
    /// </summary>
    [Theory]
    [InlineData(-1f, 0f)]
    [InlineData(1f, 0f)]
    [InlineData(0f, 1f)]
    [InlineData(0f, -1f)]
    public void A_squeezed_card_peeled_past_its_threshold_and_let_go_turns_over_to_its_full_face(float x, float y)
    {
        EngineLoop.Reset();
        GameObject card = PeelCard();
        PuKeCuoManagerv peek = (PuKeCuoManagerv)BandarTable.Add(card, typeof(PuKeCuoManagerv), 1);
        peek.Show(20);
        // The first move picks the edge, the next peels the card open.
        peek.moveCard(x, y);
        peek.moveCard(x * 300, y * 300);
        Assert.True(Frames.Until(() => Field<bool>(peek, "isEnd"), 5));
        Assert.Same(Field<Texture[]>(peek, "Poker")[16], card.transform.Find("front").GetComponent<Renderer>().material.mainTexture);
        EngineLoop.Reset();
    }

    /// <summary>
    /// A corner peel dragged back past its closed edge switches to the other corner, and both
    /// faces then fold as that corner does when chosen first (left corner 4, right corner 5).
    /// </summary>
    [Theory]
    [InlineData(typeof(PuKeCuoManagerv), "buttonL", -10f, 5f)]
    [InlineData(typeof(PuKeCuoManagerv), "buttonR", 10f, 4f)]
    [InlineData(typeof(PuKeCuoManager), "buttonL", -10f, 5f)]
    [InlineData(typeof(PuKeCuoManager), "buttonR", 10f, 4f)]
    public void A_corner_peel_dragged_past_its_closed_edge_folds_as_the_other_corner(System.Type type, string corner, float x, float mode)
    {
        EngineLoop.Reset();
        GameObject card = PeelCard();
        dynamic peek = BandarTable.Add(card, type, 1);
        peek.Show(20);
        peek.OnButtonDown(Field<GameObject>(peek, corner), null);
        peek.moveCard(1f, 0f);
        peek.moveCard(x, 0f);
        foreach (string side in new[] { "front", "back" })
        {
            Material material = card.transform.Find(side).GetComponent<Renderer>().material;
            Assert.Equal(mode, Field<System.Collections.Generic.Dictionary<string, object>>(material, "values")["_isHeng"]);
        }
        EngineLoop.Reset();
    }
}
