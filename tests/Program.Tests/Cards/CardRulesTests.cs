using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The card rules the card games rest on: the Domino hand types that the 2D table (Game5) and the
/// 3D table (IxlaRio) name in their results, Big Two's check of a play against the last one, and
/// the size of the Texas table's win label.
/// </summary>
public class CardRulesTests
{
    [Theory]
    [InlineData(new[] { 15, 24, 33, 6 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD)]
    [InlineData(new[] { 33, 33, 33, 33 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD)]
    [InlineData(new[] { 11, 22, 44, 55 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES)]
    [InlineData(new[] { 66, 56, 55, 46 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES)]
    [InlineData(new[] { 0, 1, 12, 13 }, enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES)]
    [InlineData(new[] { 12, 34, 56, 1 }, enLanguage_Domino.KEY_NONE)]
    public void BothDominoTablesNameTheHandAlike(int[] tiles, enLanguage_Domino expected)
    {
        Assert.Equal(expected, Game5.UIGame5CardTypeJudgeLogic.GetCardType(tiles));
        Assert.Equal(expected, IxlaRio.UIPointCardTypeJudgeLogic.GetCardType(tiles));
    }

    /// <summary>
    /// CardDataManager judges the picked cards of the hand (server numbers: rank, plus 16 for each
    /// suit) and CardManager lets them be played only when they beat the last play: a higher rank
    /// (2 over A over K), the suit at equal rank, a stronger five-card hand, the same kind otherwise,
    /// and the card the round must open with.
    /// </summary>
    [Theory]
    [InlineData(new[] { 5 }, new[] { 0 }, pokerType.zero, new int[0], 0, true)]
    [InlineData(new[] { 3, 21 }, new[] { 0, 1 }, pokerType.zero, new int[0], 0, false)]
    [InlineData(new[] { 6 }, new[] { 0 }, pokerType.single, new[] { 5 }, 0, true)]
    [InlineData(new[] { 2 }, new[] { 0 }, pokerType.single, new[] { 1 }, 0, true)]
    [InlineData(new[] { 1 }, new[] { 0 }, pokerType.single, new[] { 2 }, 0, false)]
    [InlineData(new[] { 53 }, new[] { 0 }, pokerType.single, new[] { 5 }, 0, true)]
    [InlineData(new[] { 5 }, new[] { 0 }, pokerType.single, new[] { 53 }, 0, false)]
    [InlineData(new[] { 9, 25 }, new[] { 0, 1 }, pokerType.single, new[] { 3 }, 0, false)]
    [InlineData(new[] { 7, 23, 39, 4, 20 }, new[] { 0, 1, 2, 3, 4 }, pokerType.straight, new[] { 3, 20, 5, 22, 7 }, 0, true)]
    [InlineData(new[] { 4, 21, 6, 23, 8 }, new[] { 0, 1, 2, 3, 4 }, pokerType.straight, new[] { 3, 20, 5, 22, 7 }, 0, true)]
    [InlineData(new[] { 3, 20, 5, 22, 7 }, new[] { 0, 1, 2, 3, 4 }, pokerType.straight, new[] { 4, 21, 6, 23, 8 }, 0, false)]
    [InlineData(new[] { 1, 17, 33, 13, 29 }, new[] { 0, 1, 2, 3, 4 }, pokerType.fullHouse, new[] { 3, 19, 35, 4, 20 }, 0, true)]
    [InlineData(new[] { 1, 17, 13, 29, 45 }, new[] { 0, 1, 2, 3, 4 }, pokerType.fullHouse, new[] { 3, 19, 35, 4, 20 }, 0, true)]
    [InlineData(new[] { 1, 17, 33, 49, 13 }, new[] { 0, 1, 2, 3, 4 }, pokerType.fourKind, new[] { 3, 19, 35, 51, 4 }, 0, true)]
    [InlineData(new[] { 19, 5 }, new[] { 1 }, pokerType.zero, new int[0], 303, false)]
    [InlineData(new[] { 19, 5 }, new[] { 0 }, pokerType.zero, new int[0], 303, true)]
    public void BigTwoPlaysOnlyWhatBeatsTheLastPlay(int[] hand, int[] picked, pokerType lastType, int[] last, int mustCard, bool allowed)
    {
        try
        {
            CardDataManager cards = CardTable.Part<CardDataManager>(1, new[] { "Image", "Text" });
            cards.InitCardData(hand.ToList());
            cards.ClickCard1New(picked.ToList());
            cards.IfGreaterLast(lastType, last.ToList(), mustCard);
            Assert.Equal(allowed, cards.isOutOfLastCard);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    /// <summary>
    /// Big Two's hand as the table lays it out (the root's card faces, the hand's 13 card slots and
    /// 6 group slots in both layouts), dealt the cards given (server numbers) and sorted.
    /// </summary>
    static CardDataManager BigTwoHand(params int[] cards)
    {
        // Boot starts the managers (the sound of a group or an ungroup among them).
        new GameObject("Boot").AddComponent<Boot>();
        Frames.Run(1);
        string[] parts = { "Image", "Image1", "ImgMask", "ImgArrow", "Card", "Single", "double", "double/Card", "ImgBtn", "Mask", "Text", "Text (1)" };
        UIGame14Root root = CardTable.Prepare<UIGame14Root>(4, parts, ("objButton", 5), ("objButtonS", 5));
        CardDataManager hand = CardTable.Part<CardDataManager>(4, new[] { "Image", "Text" });
        foreach (string layout in new[] { "", "S" })
        {
            Transform slots = CardTable.Field<Transform>(root.cardManager, "cardNormal" + layout);
            slots.name = "CardNormal" + layout;
            CardTable.Cells(slots.gameObject, 13, "back");
            CardTable.Cells(CardTable.Field<Transform>(root.cardManager, "groupCard" + layout).gameObject, 6, Enumerable.Range(1, 5).SelectMany(i => new[] { "Image" + i, "Image" + i + "/back" }).ToArray());
            CardTable.Set(hand, "cardNormal" + layout, slots);
            CardTable.Set(hand, "groupCard" + layout, CardTable.Field<Transform>(root.cardManager, "groupCard" + layout));
        }
        root.gameObject.SetActive(true);
        hand.InitCardData(cards.ToList());
        hand.WeiterData();
        return hand;
    }

    /// <summary>
    /// Two pairs grouped, then the first ungrouped: the five loose cards are sorted with the ace
    /// last, still an ace, drawn as one, played as one and taken from the hand when the server says
    /// it was played.
    /// </summary>
    [Fact]
    public void BigTwoUngroupingToFiveLooseCardsKeepsTheAce()
    {
        try
        {
            CardDataManager hand = BigTwoHand(1, 3, 19, 5, 21, 8, 9);
            hand.ClickCard1New(new List<int> { 0, 1 });
            hand.ClickGroup();
            hand.ClickCard1New(new List<int> { 0, 1 });
            hand.ClickGroup();
            hand.ClickCard2New(1);
            hand.ClickGroup();
            hand.ClickCard1New(new List<int> { 4 });
            Assert.Equal(new[] { 101 }, hand.BtnPlay());
            Assert.Equal(UIGame14Root.GetInstance().GetPokerSprite(1), CardTable.Field<Transform>(hand, "cardNormal").Find("5").GetComponent<Image>().sprite);
            hand.RemoveCard(new[] { 1 });
            Assert.Equal(4, hand.handCardCount);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    /// <summary>
    /// A grouped flush with an ace, raised and checked against a previous straight: it may be
    /// played, is played with the ace as an ace and leaves the hand when the server says so.
    /// </summary>
    [Fact]
    public void BigTwoRaisedGroupWithAnAceIsPlayedAndTakenFromTheHand()
    {
        try
        {
            CardDataManager hand = BigTwoHand(1, 3, 5, 7, 9, 20, 38);
            hand.ClickCard1New(new List<int> { 0, 2, 4, 5, 6 });
            hand.ClickGroup();
            hand.ClickCard2New(1);
            hand.IfGreaterLast(pokerType.straight, new List<int> { 3, 20, 5, 22, 7 });
            Assert.True(hand.isOutOfLastCard);
            Assert.Equal(new[] { 101, 103, 105, 107, 109 }, hand.BtnPlay().OrderBy(card => card));
            hand.RemoveCard(new[] { 1, 3, 5, 7, 9 });
            Assert.Empty(hand.cardGroup);
            Assert.Equal(2, hand.handCardCount);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    /// <summary>
    /// With five spades and five hearts in the hand, the flush hint offers the spades and then the
    /// hearts, each five of one suit; with the spades grouped, it offers the group too.
    /// </summary>
    [Fact]
    public void BigTwoFlushHintOffersEachSuitsFlush()
    {
        try
        {
            CardDataManager hand = BigTwoHand(3, 5, 7, 9, 11, 52, 54, 56, 58, 60, 20, 38, 24);
            List<int> suits = new List<int>();
            for (int hint = 0; hint < 2; hint++)
            {
                hand.ClearHandCard();
                hand.ReciveData(pokerType.flush, new List<int>(), pokerType.zero, false);
                List<int> play = hand.BtnPlay();
                Assert.Equal(5, play.Count);
                Assert.Single(play.Select(card => card / 100).Distinct());
                suits.Add(play[0] / 100);
            }
            Assert.Equal(new[] { 1, 4 }, suits);

            // The spades grouped: against a flush up to the ten of diamonds the hearts are
            // offered, then the spades' group, up to its jack.
            hand.ClickCard1New(new List<int> { 0, 3, 6, 9, 11 });
            hand.ClickGroup();
            suits.Clear();
            for (int hint = 0; hint < 2; hint++)
            {
                hand.ClearHandCard();
                hand.ReciveData(pokerType.flush, new List<int> { 19, 20, 21, 22, 26 }, pokerType.flush, false);
                suits.Add(hand.BtnPlay()[0] / 100);
            }
            Assert.Equal(new[] { 4, 1 }, suits);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    /// <summary>
    /// Against a straight up to the king of hearts, the straight hint offers the hand's straight
    /// from ten to ace, the ace counting above the king.
    /// </summary>
    [Fact]
    public void BigTwoStraightHintOffersTheStraightUpToTheAce()
    {
        try
        {
            CardDataManager hand = BigTwoHand(10, 27, 12, 13, 1, 20, 38);
            hand.ReciveData(pokerType.straight, new List<int> { 57, 58, 59, 60, 61 }, pokerType.straight, false);
            Assert.Equal(new[] { 101, 110, 112, 113, 311 }, hand.BtnPlay().OrderBy(card => card));
        }
        finally
        {
            EngineLoop.Reset();
        }
    }

    /// <summary>
    /// The Texas table's win label shrinks from the prefab's font size the more, the longer it is:
    /// "Winner" keeps it, "Main Pot Winner" (code 6, 15 letters) loses 8 and "Split Main Pot
    /// Winner" (code 7, 21 letters) loses 12.
    /// </summary>
    [Fact]
    public void TexasWinLabelShrinksTheMoreTheLongerItIs()
    {
        try
        {
            UIGame4PlayerResult result = CardTable.Part<UIGame4PlayerResult>(1, new string[0]);
            UnityEngine.UI.Text label = CardTable.Field<UnityEngine.UI.Text>(result, "mWinText");
            label.fontSize = 40;
            int[] sizes = new[] { 1, 6, 7 }.Select(code =>
            {
                result.PlaySingleWin(code);
                return label.fontSize;
            }).ToArray();
            Assert.Equal(new[] { 40, 32, 28 }, sizes);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }
}
