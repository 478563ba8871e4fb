/*
 * Drives one bet panel with four type buttons, and at most one of them is highlighted at a time.
 * WriteItemOdd fills the odds labels for codes 701 to 704. A click highlights a button, reads its
 * odds back from the label and sets betType, and a second click on that button clears the choice.
 * The quick-bet page reads the choice through GetBetType and GetOddsNum and clears it with
 * ResertItemData.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game16Item2 : MonoBehaviour, IGame16ItemManager
{
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Text[] oddsT;
    //内部数据
    private int curItemId;
    private GameObject curBtn;   //侯存当前选中的片的GameObject;
    private int typeLast = -1;  //当前选中的类型
    private int betType;//下注类型
    private float odds;

    void Start()
    {
    }

    void OnEnable()
    {
        for (var i = 0; i < toogleType.Length; i++)
        {
            // Copies the index so each listener passes its own button number; capturing i directly
            // would give every button the loop's final value.
            var k = i;
            toogleType[i].onClick.AddListener(() => { OnClickTypeToggle(k); });
        }
    }

    void OnDisable()
    {
        for (var i = 0; i < toogleType.Length; i++)
        {
            // Listeners are removed on disable because OnEnable adds them again; without this,
            // each re-enable would make one click fire once more.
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

    //首先恢复需要重置的数据
    public void ClearNumData()
    {
        betType = 0;
        // typeLast is reset only when a button is remembered; after a deselect click curBtn still
        // refers to that button, so this just hides its highlight again.
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }

    void OnClickTypeToggle(int j)
    {
        // Walks four buttons so the clicked one toggles and every other one loses its highlight;
        // toogleType and oddsT need at least four entries.
        for (var i = 0; i < 4; i++)
        {
            if (j == i)
            {
                // After selecting, typeLast holds the remapped 1..4 value, not the button index, so
                // the deselect check maps j the same way as the switch below before comparing.
                if (typeLast == (j + 2) % 4 + 1)
                {
                    typeLast = -1;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().DownKeysData();
                    betType = 0;
                    odds = 0;
                }
                else
                {
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[j].gameObject;
                    // The odds come from the label text, so WriteItemOdd must have filled the
                    // labels before a click, or float.Parse throws on non-numeric text.
                    odds = float.Parse(oddsT[j].text.Substring(0, oddsT[j].text.Length));
                    UIGame40Root.GetInstance().ChangeLucklyData();
                    UIGame40Root.GetInstance().CurClickItem(curItemId);
                    UIGame40Root.GetInstance().UpKeysData();
                    switch (j)
                    {
                        case 0:
                            typeLast = 3;
                            break;
                        case 1:
                            typeLast = 4;
                            break;
                        case 2:
                            typeLast = 1;
                            break;
                        case 3:
                            typeLast = 2;
                            break;
                    }
                    // Example: button 0 sets typeLast to 3, so betType is 703, the same code whose
                    // odds WriteItemOdd put into oddsT[0].
                    betType = 700 + typeLast;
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
        // Labels are filled out of order so each button shows the odds of the code it selects: 701
        // goes to button 2, 702 to 3, 703 to 0 and 704 to 1.
        int a = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(701, 9).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[2], a);
        a = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(702, 9).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[3], a);
        a = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(703, 9).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[0], a);
        a = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(704, 9).odds;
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
