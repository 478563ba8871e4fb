/*
 * Shows the round history of game "9" in a horizontal and a vertical layout, switched by the z
 * rotation of "ButtonHoom". OpenHistory sends the query and subscribes HandleQueryHistoryEvent,
 * which stores the reply's JSON strings in reverse order in mHistoryList. Each shown row is then
 * parsed by ProcessHistoryItem and filled by HistoryData, which calls TableData for nine table
 * cells per row. Rows in both layouts share an index, so mHistoryPageItemArray_v must be at least
 * as long as mHistoryPageItemArray. ClosePage hides every row and the history object.
 */
using ClientProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame9History : MonoBehaviour
{
    [SerializeField]
    private Button closrBtn;
    [SerializeField]
    private Transform[] mHistoryPageItemArray;
    [SerializeField]
    private Transform[] mHistoryPageItemArray_v;
    [SerializeField]
    private Sprite[] sieve;
    [SerializeField]
    private Sprite[] bgList;
    [SerializeField]
    private Sprite[] bgList_v;

    [SerializeField]
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    /// <summary>
    /// The latest reply's entries in reversed order; row i shows entry i.
    /// </summary>
    private List<string> mHistoryList = new List<string>();

    private void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");
    }

    private void Update()
    {
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Adding the listener in OnEnable and removing it in OnDisable keeps exactly one listener
        // however often the page is toggled.
        closrBtn.onClick.AddListener(ClosePage);
    }

    void OnDisable()
    {
        closrBtn.onClick.RemoveListener(ClosePage);
    }

    private void OnDestroy()
    {
        // Drops the subscription made in OpenHistory, so the event source no longer calls into a
        // destroyed page.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        closrBtn = null;
    }

    public void OpenHistory()
    {
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        CS_CMD_QUERY_GAMEHISTORY cmdInfo = new CS_CMD_QUERY_GAMEHISTORY();
        cmdInfo.cmd = (int)command.CMD_QUERY_GAMEHISTORY;
        cmdInfo.gameid = "9";
        string jetsonStr = JsonUtility.ToJson(cmdInfo);
        NetworkManager.Send(jetsonStr, false);

        // Unsubscribing first keeps a single handler registration when the page is opened several
        // times.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }

    private void HistoryData(BandarQProto.GameHistory his, int index)
    {
        mHistoryPageItemArray[index].Find("TextID").GetComponent<Text>().text = his.uniqueId.ToString();
        mHistoryPageItemArray_v[index].Find("TextID").GetComponent<Text>().text = his.uniqueId.ToString();


        mHistoryPageItemArray[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);
        mHistoryPageItemArray_v[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);
        // Cells are the children "Img661" to "Img669", one per table position 1 to 9, filled the
        // same way in both layouts.
        for (int i = 1; i <= 9; i++)
        {
            Transform t_trans = mHistoryPageItemArray[index].Find("Img66" + i);
            Transform t_trans_v = mHistoryPageItemArray_v[index].Find("Img66" + i);
            TableData(t_trans, his, i);
            t_trans.gameObject.SetActive(true);
            TableData(t_trans_v, his, i);
            t_trans_v.gameObject.SetActive(true);
        }
    }

    private void TableData(Transform tableData, BandarQProto.GameHistory his, int curT)
    {
        // With no dice, the cell background, both dice images and the number are hidden; the
        // player section below still runs.
        if (his.dice.Length == 0 || his.dice == null)
        {
            tableData.GetComponent<Image>().enabled = false;
            tableData.Find("ImgSieve1").gameObject.SetActive(false);
            tableData.Find("ImgSieve2").gameObject.SetActive(false);
            tableData.Find("TextNum").gameObject.SetActive(false);
        }
        else
        {
            // Each position reads two consecutive dice entries: position 1 uses indexes 0 and 1,
            // and position 9 uses 16 and 17. A non-empty dice array therefore needs at least 18
            // entries.
            int curDice = curT * 2;
            // Adds the ones and tens digits of both entries and then keeps the last digit.
            // Example: 12 and 25 give 1+2+2+5 = 10, shown as 0; 13 and 4 give 8.
            int tripsNum = (his.dice[curDice - 2] % 10 + his.dice[curDice - 2] / 10 % 10) + (his.dice[curDice - 1] % 10 + his.dice[curDice - 1] / 10 % 10);
            tableData.GetComponent<Image>().enabled = false;
            tableData.Find("TextNum").gameObject.SetActive(true);
            if (tripsNum >= 10)
            {
                tripsNum %= 10;
            }
            tableData.Find("TextNum").GetComponent<Text>().text = tripsNum.ToString();
            tableData.Find("ImgSieve1").gameObject.SetActive(true);
            tableData.Find("ImgSieve2").gameObject.SetActive(true);
            UIGame9Root.GetInstance().SpliceCard(tableData.Find("ImgSieve1").GetComponent<Image>(), his.dice[curDice - 2]);
            UIGame9Root.GetInstance().SpliceCard(tableData.Find("ImgSieve2").GetComponent<Image>(), his.dice[curDice - 1]);
        }

        // Name, amount and house icon are hidden first, so a position with no matching member
        // shows only its dice.
        tableData.Find("TextMoney").gameObject.SetActive(false);
        tableData.Find("TextName").gameObject.SetActive(false);
        tableData.Find("ImgHouse").gameObject.SetActive(false);

        
        if (his.memList.Length>0)
        {
            for (int j = 0; j < his.memList.Length; j++)
            {
                // Members are matched by zero-based chair, so position curT takes chair curT-1; if
                // several members share a chair, the last one wins.
                if (his.memList[j].iChairId == curT-1)
                {
                    tableData.Find("TextName").GetComponent<Text>().text = his.memList[j].name;
                    // Names longer than 10 characters get the smaller font.
                    if (his.memList[j].name.Length>10)
                    {
                        tableData.Find("TextName").GetComponent<Text>().fontSize = 12;
                    }
                    else
                    {
                        tableData.Find("TextName").GetComponent<Text>().fontSize = 14;
                    }

                    // The font shrinks with the size of the amount: 14 above 9,999,999 in absolute
                    // value, 16 above 999,999, and 18 otherwise.
                    if (System.Math.Abs(his.memList[j].winJetton) > 9999999)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 14;
                    }
                    else if (System.Math.Abs(his.memList[j].winJetton) > 999999)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 16;
                    }
                    else
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 18;
                    }

                    // Only positive amounts get a "+" and green; zero and losses show in red with
                    // the formatter's own sign.
                    if (his.memList[j].winJetton > 0)
                    {
                        
                        tableData.Find("TextMoney").GetComponent<Text>().text = "+" + MoneyConvert.GetThousandsSeparator(his.memList[j].winJetton);
                        tableData.Find("TextMoney").GetComponent<Text>().color = new Color(0f, 1f, 0.04706f, 1f);
                    }
                    else
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().color = Color.red;
                        tableData.Find("TextMoney").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(his.memList[j].winJetton);
                    }
                   // The house icon marks the member whose chair equals the round's Button value.
                   if (his.memList[j].iChairId == his.Button)
                   {
                        tableData.Find("ImgHouse").gameObject.SetActive(true);
                   }
                   else
                   {
                        tableData.Find("ImgHouse").gameObject.SetActive(false);
                   }
                    tableData.Find("TextMoney").gameObject.SetActive(true);
                    tableData.Find("TextName").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 關閉遊戲歷史記錄頁面
    /// </summary>
    private void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLOSE));
        // Hides every row in both layouts, then disables the history object held by UIGame9Root,
        // so the next reply starts from hidden rows.
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mHistoryPageItemArray_v.Length; i++)
        {
            mHistoryPageItemArray_v[i].gameObject.SetActive(false);
        }

        UIGame9Root.GetInstance().mHistoryObj.SetActive(false);
    }

    private void HandleQueryHistoryEvent(int iEventID, object args)
    {
        // The args are cast without a check, so this event must carry an EventArgs_GameHistory.
        EventArgs_GameHistory mCbArgs = (EventArgs_GameHistory)args;
        mHistoryList.Clear();
        if (mCbArgs.historyList != null)
        {
            // Entries are copied in reverse order, down to and including index 0.
            for (int i = mCbArgs.historyList.Count - 1; i >= 0; i--)
            {
                mHistoryList.Add(mCbArgs.historyList[i]);
            }
        }

        // An empty reply leaves the rows as they were.
        if (mHistoryList.Count > 0)
        {
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(true);
                    // Rows alternate backgrounds in both layouts: even indexes use the second
                    // sprite and odd indexes the first.
                    if ((i % 2) == 0)
                    {
                        mHistoryPageItemArray[i].GetComponent<Image>().sprite = bgList[1];
                        mHistoryPageItemArray_v[i].GetComponent<Image>().sprite = bgList_v[1];
                    }
                    else
                    {
                        mHistoryPageItemArray[i].GetComponent<Image>().sprite = bgList[0];
                        mHistoryPageItemArray_v[i].GetComponent<Image>().sprite = bgList_v[0];
                    }
                    ProcessHistoryItem(i);
                }
                else
                {
                    // Rows beyond the reply's count are hidden.
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void ProcessHistoryItem(int iIndex)
    {
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            string historyItem = mHistoryList[iIndex];
            // Each entry is a JSON string parsed with JsonUtility; a null result leaves that row
            // with its previous contents.
            BandarQProto.GameHistory lineItem = JsonUtility.FromJson<BandarQProto.GameHistory>(historyItem);
            if (lineItem != null)
            {
                HistoryData(lineItem, iIndex);
            }
        }
    }
}
