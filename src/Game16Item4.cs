/*
 * Drives one two-button bet panel of a group of three, where the panel's position in the group
 * shifts its bet codes. WirteOdds stores that position in itemId and labels the buttons with the
 * odds for codes 901+2·itemId and 902+2·itemId. A click then highlights a button, copies its odds
 * and sets the matching betType, and a second click on it clears the choice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game16Item4 : MonoBehaviour, IGame16ItemManager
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
    /// Position within the group, set by WirteOdds; it stays 0 until then, so bet codes start at
    /// 901.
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
        // typeLast is reset only when a button is remembered; after a deselect click curBtn still
        // refers to it, so this hides its highlight again.
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }

    void OnClickTypeToggle(int j)
    {
        // Handles the first two buttons only, hiding the highlight of whichever was not clicked.
        for (var i = 0; i < 2; i++)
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
                    // Example: with itemId 1, button 1 gives 1*2+901+1 = 904, the code whose odds
                    // WirteOdds wrote to oddsT[1].
                    betType = itemId * 2 + (901 + typeLast);
                    // The label must already hold a number from WirteOdds, otherwise float.Parse
                    // throws.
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
    /// Left empty; this panel's labels are filled through WirteOdds instead.
    /// </summary>
    public void WriteItemOdd(LotteryProto.oneRoom roomData)
    {
    }

    public void WirteOdds(List<LotteryProto.roomOdds> num,int a)
    {
        itemId = a;
//寻找id为11的所需倍率
        int i = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 2 + 901, 11).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[0], i);
        i = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 2 + 902, 11).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[1], i);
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
