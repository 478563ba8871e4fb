/*
 * Drives a two-button bet panel whose buttons map to bet codes 601 and 602. WriteItemOdd writes
 * the odds for those codes into the labels. A click highlights one button, copies its odds and
 * sets betType, and clicking the selected button again clears the choice; the quick-bet page reads
 * and resets this state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game16Item3 : MonoBehaviour, IGame16ItemManager
{
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    //内部数据
    private int curItemId;
    private GameObject curBtn;   //侯存当前选中的片的GameObject;
    private int typeLast = -1;
    private float odds;
    private int betType;//下注类型

    void Start()
    {
    }

    void OnEnable()
    {
        for (var i = 0; i < toogleType.Length; i++)
        {
            // Copies the index so each listener gets its own button number.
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
        // typeLast is cleared even when no button is remembered, so the next click always counts
        // as a fresh selection.
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }

    void OnClickTypeToggle(int j)
    {
        // Only the first two buttons take part; every button but the clicked one has its highlight
        // hidden.
        for (var i = 0; i < 2; i++)
        {
            if (j == i)
            {
                // typeLast holds the raw button index here, so a second click on the same button
                // deselects it.
                if (typeLast == j)
                {
                    typeLast = -1;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().DownKeysData();
                    betType = 0;
                    odds = 0;
                }
                else
                {
                    typeLast = j;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[j].gameObject;
                    // Example: button 1 gives betType 602, matching the code whose odds were
                    // written to oddsT[1].
                    betType = 601 + typeLast;
                    // Odds are read back from the label, so WriteItemOdd must run before the first
                    // click.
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

    public void WriteItemOdd(LotteryProto.oneRoom roomData)
    {
        int a = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(601, 8).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[0], a);
        a = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(602, 8).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[1], a);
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
