/*
 * Handles one row of four type buttons for a quick bet game. WirteOdds fetches four odds from the
 * root, shows them and fills oddList. Clicking a button reads the shown odds back and builds
 * betType from the row index and the button, and clicking the selected button again clears the
 * choice. GetBetType and GetOddsNum report the current result, with 0 meaning none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item1 : MonoBehaviour, IGame16ItemManager
{

    [SerializeField] Button[] toogleType;
    [SerializeField] Text[] oddsT;
    private int curItemId;
    private GameObject curBtn;
    private int betType;
    private int itemId;
    private float odds;
    /// <summary>
    /// Odds per button index, filled by WirteOdds; the values come from integer division by 10000.
    /// </summary>
    Dictionary<int, float> oddList = new Dictionary<int, float>();
    /// <summary>
    /// Code from 1 to 4 of the selected button, or -1 when none is selected.
    /// </summary>
    int typeLast = -1;

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int j = i;
            toogleType[i].onClick.AddListener(() => { OnClickTypeToggle(j); });
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }
    public void WirteItemId(int num)
    {
        curItemId = num;
    }

    /// <summary>
    /// Forgets the choice and hides curBtn's marker; odds is left unchanged.
    /// </summary>
    public void ClearNumData()
    {
        betType = 0;
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }
    private void OnClickTypeToggle(int j)
    {
        for (int i = 0; i < 4; i++)
        {
            if (j == i)
            {
                // (j + 2) % 4 + 1 is the code that button j sets; j = 0 gives 3. So this is true
                // when the selected button is clicked again, which deselects it.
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
                    UIGame40Root.GetInstance().ChangeLucklyData();
                    UIGame40Root.GetInstance().CurClickItem(curItemId);
                    UIGame40Root.GetInstance().UpKeysData();

                    // Buttons 0 to 3 map to codes 3, 4, 1 and 2, matching the odds ids WirteOdds
                    // shows on each button.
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
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[j].gameObject;
                    // Odds are read back from the displayed text, so they follow the format
                    // WriteOddsQuickGame writes.
                    odds =float.Parse(oddsT[j].text.Substring(0, oddsT[j].text.Length));
                    // With row 2 and button 0: 2 * 4 + 800 + 3 = 811, the same id whose odds
                    // WirteOdds showed on that button.
                    betType = (itemId * 4) + (800 + typeLast);

                    // Reads oddList[j], so WirteOdds must have run before any click.
                    Debug.Log("当前的ODDS为: " + odds + " 当前字典的值" + oddList.Count + "  " + oddList[j]+"当前类型为："+betType);
                    break;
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
        
    }

    /// <summary>
    /// Ids a * 4 + 801 to 804 go to buttons 2, 3, 0 and 1. Clearing oddList first lets this run
    /// again without Add failing on existing keys.
    /// </summary>
    public void WirteOdds(List<LotteryProto.roomOdds> num, int a)
    {
        itemId = a;
        oddList.Clear();
        int oddsNum = 0;
        oddsNum = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 4 + 801, 10).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[2], oddsNum);
        oddList.Add(2,oddsNum/10000);

        oddsNum = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 4 + 802, 10).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[3], oddsNum);
        oddList.Add(3, oddsNum / 10000);

        oddsNum = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 4 + 803, 10).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[0], oddsNum);
        oddList.Add(0, oddsNum / 10000);

        oddsNum = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(a * 4 + 804, 10).odds;
        WriteAllCoinData.WriteOddsQuickGame(oddsT[1], oddsNum);
        oddList.Add(1, oddsNum / 10000);
    }

    public int GetBetType()
    {
        return betType;
    }

    public float GetOddsNum()
    {
        return odds;
    }

    /// <summary>
    /// Calls DownKeysData and zeroes odds as well as clearing the choice through ClearNumData.
    /// </summary>
    public void ResertItemData()
    {
        UIGame40Root.GetInstance().DownKeysData();
        betType = 0;
        odds = 0;
        ClearNumData();
    }
}
