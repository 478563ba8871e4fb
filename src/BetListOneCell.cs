/*
 * Holds the layout of one row in a vertical bet list: its top edge y, its height and whichever bet
 * or title data the row shows. Every constructor takes a positive downward offset and stores it
 * negated, so rows run into negative y, and sets a height of 116 or 100. The visibility checks
 * compare the row's top and bottom with a window given as top and bottom y values in that same
 * negative space.
 */
using UnityEngine;
using LotteryProto;

// 单条信息类
public class BetListOneCell
{
    /// <summary>
    /// y is the row's top edge and length its height, so the bottom is y minus length.
    /// </summary>
    public float y, length;
    public GameObject myObject;
    public UIGame40HisBetList.TitleData dataTitle;
    public UILotteryDetailsPage.TitleData dataTitle1;
    public ClientProto.oneBetHistory_Lottery dataTitleCell;
    public LotteryProto.oneBet dataTitleCell1;
    public int roomType;
    public long bet, dis, sub;
    /// <summary>
    /// Cells whose constructor does not assign itemT stay at Money.
    /// </summary>
    public LotteryItemPool.itemType itemT = LotteryItemPool.itemType.Money;

    public BetListOneCell(float offsetY, UIGame40HisBetList.TitleData dataTitle, LotteryItemPool.itemType itemT = LotteryItemPool.itemType.Title)
    {
        this.dataTitle = dataTitle;
        this.itemT = itemT;
        // An offset of 200 gives y = -200.
        this.y = offsetY * -1;
        this.length = 116;
        roomType = dataTitle.roomType;
    }

    public BetListOneCell(float offsetY, UILotteryDetailsPage.TitleData dataTitle)
    {
        this.dataTitle1 = dataTitle;
        this.y = offsetY * -1;
        this.length = 116;
        roomType = dataTitle.roomType;
    }

    public BetListOneCell(float offsetY, ClientProto.oneBetHistory_Lottery dataTitleCell, int rt, LotteryItemPool.itemType itemT)
    {
        this.dataTitleCell = dataTitleCell;
        this.itemT = itemT;
        this.y = offsetY * -1;

        this.length = 100;
        roomType = rt;
    }

    public BetListOneCell(float offsetY, LotteryProto.oneBet dataTitle, LotteryItemPool.itemType itemT)
    {
        this.dataTitleCell1 = dataTitle;
        this.itemT = itemT;
        y = offsetY * -1;

        length = 116;
        // Money bets get roomType -1, and other types get their enum value plus one, so SHIO (6)
        // gives 7.
        if (itemT == LotteryItemPool.itemType.Money)
        {
            roomType = -1;
        }
        else
        {
            roomType = (int)itemT + 1;
        }
    }

    public BetListOneCell(float offsetY, long b, long d, long s, int t = -1, LotteryItemPool.itemType itemT = LotteryItemPool.itemType.Money)
    {
        this.bet = b;
        this.dis = d;
        this.sub = s;
        this.roomType = t;
        this.y = offsetY * -1;
        this.length = 100;
    }

    public float GetNextOffsetY()
    {
        // The next row's top depends on this title's roomType, not on length. At y = -200,
        // roomType 2 gives -316 and roomType 0 gives -300. Only the first constructor sets
        // dataTitle.
        if (dataTitle.roomType > 0)
        {
            return (this.y - 116);
        }
        else
        {
            return (this.y - 100);
        }
    }

    public float GetNextOffsetY1()
    {
        // Same rule, but on dataTitle1, which only the second constructor sets.
        if (dataTitle1.roomType > 0)
        {
            return (this.y - 116);
        }
        else
        {
            return (this.y - 100);
        }
    }

    public float GetBottom()
    {
        return this.y - this.length;
    }

    public bool IsTopIn(float showTop, float showBottom)
    {
        // Both comparisons are strict, so a top lying exactly on a window edge counts as outside.
        if (this.y < showTop && this.y > showBottom)
            return true;
        else
            return false;
    }

    public bool IsBottomIn(float showTop, float showBottom)
    {
        if (this.GetBottom() < showTop && this.GetBottom() > showBottom)
            return true;
        else
            return false;
    }

    public bool isScreenInThing(float showTop, float showBottom)
    {
        // Each line asks whether one window edge falls strictly inside the row, that is, whether
        // the row straddles it. For example, y = -100 (bottom -216) with showTop -150 returns
        // true. A row lying wholly inside the window matches neither line and returns false.
        if (this.y > showTop && showTop > this.GetBottom()) return true;
        if (this.y > showBottom && showBottom > this.GetBottom()) return true;
        return false;
    }
}
