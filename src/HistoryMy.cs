/*
 * Fills one player's row in a history list: a signed bet badge with an arrow, the coin total,
 * name, head icon, seat-number image and the player's hand. WriteData is the entry point. It
 * passes the server card ids to InitCardData, which converts them into client codes (suit group ×
 * 100 + rank) and stores them in the shared originalCard list. WeiterData then sorts that list and
 * moves Aces and then 2s to the right end. Finally WirteNormalData maps each code back to its
 * server id to pick the sprite for each of up to 13 card slots.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class HistoryMy : MonoBehaviour {

    [SerializeField]
    private GameObject jetton;
    [SerializeField]
    private Image head;
    [SerializeField]
    private Text myCoin;
    [SerializeField]
    private Text myName;
    [SerializeField]
    private Transform cardNormal;
    [SerializeField]
    private Image Arrow;
    [SerializeField]
    private Image sitNum;

    [SerializeField]
    Sprite[] numImg;
    //原始牌数据
    List<int> originalCard = new List<int>();
    void Start() {

    }
    void Update() {

    }

    /// <summary>
    /// sirN indexes numImg directly, so it must lie within that array. An empty card array hides
    /// the whole hand; a non-empty one is copied into a list first.
    /// </summary>
    public void WriteData(int sirN, int[] array, long jetton1, long myCoin1, string name1, int icon = 0) {

        List<int> arrayTemp = new List<int>();

        // Zero counts as non-negative and gets the first arrow sprite.
        if (jetton1 >= 0) {
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
        } else {
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
        }
        // The label is reset to the origin before the shift below, so repeated calls don't keep
        // adding 20 units to its x.
        jetton.transform.Find("TextBet").localPosition = new Vector3(0, 0, 0);
        jetton.transform.Find("TextBet").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(jetton1);
        // preferredWidth is read after the text is set, so it measures this amount's formatted
        // string.
        float size = jetton.transform.Find("TextBet").GetComponent<Text>().preferredWidth;
        jetton.transform.Find("TextBet").localPosition = new Vector3(jetton.transform.Find("TextBet").localPosition.x + 20,
            jetton.transform.Find("TextBet").localPosition.y, 0f);
        // Example: a label width of 100 gives a badge 160 wide, with the label at x=20, Image at
        // x=-46 and ImgArrow at x=-70.
        jetton.GetComponent<RectTransform>().sizeDelta = new Vector2(size + 60f, 25f);
        jetton.transform.Find("Image").localPosition = new Vector3(-((size) / 2 - 4), 0, 0);
        jetton.transform.Find("ImgArrow").localPosition = new Vector3(-((size) / 2 + 20), 0, 0);
        myCoin.text = MoneyConvert.GetThousandsSeparator(myCoin1);
        myName.text = name1;
        head.sprite = UGUITools.GetHeadSprite(icon);
        Debug.Log("我的座位是+++++++++++" + sirN);
        sitNum.sprite = numImg[sirN];
        if (array.Length == 0) {
            cardNormal.gameObject.SetActive(false);
        } else {
            cardNormal.gameObject.SetActive(true);
            for (int i = 0; i < array.Length; i++) {
                arrayTemp.Add(array[i]);
            }
            InitCardData(arrayTemp);
        }

    }

    /// <summary>
    /// 初始化牌值
    /// </summary>
    private void InitCardData(List<int> num) {
        // Clearing first keeps cards from an earlier WriteData call out of this hand. An unknown
        // server id is stored as -1.
        originalCard.Clear();
        for (int i = 0; i < num.Count; i++) {
            originalCard.Add(GetPokerNum(num[i]));
        }
        WeiterData();
    }

    /// <summary>
    /// 排序数据
    /// </summary>
    private void WeiterData() {
        // SortNormal sorts the list in place and returns the same list.
        originalCard = SortNormal(originalCard);
        PullAor2Right(1);//将A 拉到 右边
        PullAor2Right(2);
        //填充牌值数据
        WirteNormalData(originalCard);
    }

    /// <summary>
    /// 对现阶段牌型大的进行排序
    /// </summary>
    private List<int> SortNormal(List<int> cardSort) {
        //对数据进行排序 牌值 +颜色
        for (int i = 0; i < cardSort.Count - 1; i++)      //==>共需进行：数组-1轮比较
        {
            for (int j = 0; j < (cardSort.Count - 1 - i); j++)//==>每轮比较：数组-1-i次；
            {
                // First pass: a bubble sort by rank only (code % 100).
                if (cardSort[j] % 100 > cardSort[j + 1] % 100) {
                    int temp = cardSort[j];
                    cardSort[j] = cardSort[j + 1];
                    cardSort[j + 1] = temp;
                }
            }
        }

        for (int i = 0; i < cardSort.Count - 1; i++)      //==>共需进行：数组-1轮比较
        {
            for (int j = 0; j < (cardSort.Count - 1 - i); j++)//==>每轮比较：数组-1-i次；
            {
                // This pass swaps only neighbours of equal rank, ordering them by suit group. For
                // example, [304, 102, 204] becomes [102, 304, 204] after the first pass and [102,
                // 204, 304] after this one.
                if (cardSort[j] % 100 == cardSort[j + 1] % 100 && cardSort[j] / 100 > cardSort[j + 1] / 100) {
                    int temp = cardSort[j];
                    cardSort[j] = cardSort[j + 1];
                    cardSort[j + 1] = temp;
                }
            }
        }
        return cardSort;
    }

    /// <summary>
    /// 如果存在 A或2 将 其拉到右边没存在，不移动
    /// </summary>
    private void PullAor2Right(int a) {
        for (int i = 0; i < originalCard.Count - 1; i++)      //==>共需进行：数组-1轮比较
        {
            for (int j = 0; j < (originalCard.Count - 1 - i); j++)//==>每轮比较：数组-1-i次；
            {
                // Each card of rank a is rotated to the end while the rest shift left, and the
                // outer loop repeats the scan so that every match is moved. Example: [101, 103,
                // 202] becomes [103, 202, 101] for a=1, then [103, 101, 202] for a=2.
                if (originalCard[j] % 100 == a && originalCard[j] / 10 % 10 == 0) {
                    int temp = originalCard[j];
                    for (int k = j; k < originalCard.Count - 1; k++) {
                        originalCard[k] = originalCard[k + 1];
                    }
                    originalCard[originalCard.Count - 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 获取服务器牌值数据，转换为客户端数据
    /// </summary>
    /// <returns>The poker number.</returns>
    public int GetPokerNum(int iServerPokerID) {
        int temp = 0;
        //方块
        if (iServerPokerID >= 1 && iServerPokerID <= 13) {
            temp = iServerPokerID;
            return temp + 100;
        }
        //梅花
        if (iServerPokerID >= 17 && iServerPokerID <= 29) {
            temp = iServerPokerID - 16;
            return temp + 300;
        }
        //红桃
        if (iServerPokerID >= 33 && iServerPokerID <= 45) {
            temp = iServerPokerID - 32;
            return temp + 200;
        }
        //黑桃
        if (iServerPokerID >= 49 && iServerPokerID <= 61) {
            temp = iServerPokerID - 48;
            return temp + 400;
        }
        // Ids outside the four ranges return -1. Because -1 / 100 is 0 and matches no case in
        // WirteNormalData, such a slot is shown with its previous sprite.
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
        return -1;
    }

    private void WirteNormalData(List<int> origCard) {
        if (origCard == null)
            origCard = originalCard;
        //显示纸牌
        for (int i = 0; i < 13; i++) {
            // The slots are children named "1" to "13". Slots past the hand size are hidden, and
            // any cards beyond 13 are not shown.
            if (i >= origCard.Count) {
                cardNormal.Find((i + 1).ToString()).gameObject.SetActive(false);
            } else {
                cardNormal.Find((i + 1).ToString()).gameObject.SetActive(true);
                // Each case reverses GetPokerNum, so the sprite is looked up by the original
                // server id; for example, 304 becomes 4 + 16 = 20.
                switch (origCard[i] / 100) {
                    case 1:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100);
                        break;
                    case 2:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100 + 32);
                        break;
                    case 3:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100 + 16);
                        break;
                    case 4:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100 + 48);
                        break;
                }
            }
        }
    }
}
