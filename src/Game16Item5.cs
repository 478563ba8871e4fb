/*
 * Drives one three-button bet panel of a group of three, with bet codes shifted by the panel's
 * position. WirteOdds saves that position in itemId and writes the odds for codes 1001+3·itemId
 * through 1003+3·itemId into the three labels. Clicks then select or deselect one button, copying
 * its odds and setting betType for the quick-bet page to read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game16Item5 : MonoBehaviour, IGame16ItemManager
{
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    //内部数据
    private int curItemId;
    private GameObject curBtn;   //侯存当前选中的片的GameObject;
    private int betType;//下注类型
    /// <summary>
    /// Position within the group as given to WirteOdds; it is 0 until that call.
    /// </summary>
    private int itemId = 0;
    private float odds;
    private int typeLast = -1;

    void Start()
    {
    }

    void OnEnable()
    {
        for (var i = 0; i < toogleType.Length; i++)
        {
            // Per-iteration copy so each listener passes its own button index.
            var k = i;
            toogleType[i].onClick.AddListener(() => { OnClickTypeToggle(k); });
        }
    }

    void OnDisable()
    {
        for (var i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// 当前点击的片的Item的id
    /// </summary>
    /// <param name="num"></param>
    public void WirteItemId(int num)
    {
        curItemId = num;
    }

    public void ClearNumData()
    {
        betType = 0;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }

    void OnClickTypeToggle(int j)
    {
        // Covers the three buttons: the clicked one toggles and the other two lose their
        // highlight.
        for (var i = 0; i < 3; i++)
        {
            if (j == i)
            {
                if (typeLast == j)
                {
                    typeLast = -1;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                    betType = 0;
                    odds = 0;
                    UIGame40Root.GetInstance().DownKeysData();
                }
                else
                {
                    typeLast = j;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[j].gameObject;
                    // Example: itemId 2 and button 2 give 2*3+1001+2 = 1009, the same code whose
                    // odds went to oddsT[2]; the three panels thus cover 1001 through 1009 without
                    // overlap.
                    betType = itemId * 3 + (1001 + typeLast);
                    // The odds are parsed from the label, so WirteOdds must have filled it first.
                    odds = float.Parse(oddsT[j].text.Substring(0, oddsT[j].text.Length));
                    UIGame40Root.GetInstance().ChangeLucklyData();
                    UIGame40Root.GetInstance().CurClickItem(curItemId);
                    UIGame40Root.GetInstance().UpKeysData();
                }

            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Empty; odds reach this panel through WirteOdds.
    /// </summary>
    public void WriteItemOdd(LotteryProto.oneRoom roomData)
    {
    }

    public void WirteOdds(List<LotteryProto.roomOdds> num, int a)
    {
        itemId = a;
        int i = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 3 + 1001, 12).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[0], i);
        i = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 3 + 1002, 12).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[1], i);
        i = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 3 + 1003, 12).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[2], i);

    }

    public int GetBetType()
    {
        return betType;
    }

    public float GetOddsNum()
    {
        return odds;
    }

    public void ResertItemData()
    {
        UIGame40Root.GetInstance().DownKeysData();
        betType = 0;
        ClearNumData();
    }
}
