/*
 * Shows the recent game history in a landscape and a portrait table that are filled side by side,
 * choosing the visible one from the z rotation of "ButtonHoom". OpenHistory sends a history query
 * for game "10" and subscribes HandleQueryHistoryEvent to the reply. The reply's JSON strings are
 * stored in reverse order, and each row is parsed and filled through ProcessHistoryItem,
 * HistoryData and TableData. Each row holds a round id, a void flag and nine seat cells with a
 * dice total, two dice images, the player's name, the win or loss, and a house marker.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGame10History : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    [SerializeField]
    private Button closrBtn;
    /// <summary>
    /// 历史纪录项
    /// </summary>
    [SerializeField]
    private Transform[] mHistoryPageItemArray;
    /// <summary>
    /// 竖版的 历史纪录项
    /// </summary>
    [SerializeField]
    private Transform[] mHistoryPageItemArray_v;
    /// <summary>
    /// 骰子背景
    /// </summary>
    [SerializeField]
    private Sprite[] sieve;
    /// <summary>
    /// 历史纪录 的背景
    /// </summary>
    [SerializeField]
    private Sprite[] bgList;
    /// <summary>
    /// 竖版的 历史纪录背景
    /// </summary>
    [SerializeField]
    private Sprite[] bgList_v;

    /// <summary>
    /// 转动的屏幕
    /// </summary>
    private GameObject RenRoom;

    /// <summary>
    /// 横版内容
    /// </summary>
    [SerializeField]
    private GameObject Root_h;
    /// <summary>
    /// 竖版内容
    /// </summary>
    [SerializeField]
    private GameObject Root_v;

    /// <summary>
    /// Raw JSON of each history entry, kept in display order; row i of both tables is built from
    /// entry i.
    /// </summary>
    private List<string> mHistoryList = new List<string>();

    void Start()
    {
        // Update reads RenRoom every frame, so the object must be found here before the first
        // Update.
        RenRoom = GameObject.Find("ButtonHoom");
    }

    private void Update()
    {
        //横版(plane的z轴旋转角度)
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        //竖版(plane的z轴旋转角度)
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }

    }

    /// <summary>
    /// The close listener is added on enable and removed on disable, so each time the page is shown
    /// it has exactly one handler.
    /// </summary>
    void OnEnable()
    {
        closrBtn.onClick.AddListener(ClosePage);
    }
    void OnDisable()
    {
        closrBtn.onClick.RemoveListener(ClosePage);
    }

    void OnDestroy()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        closrBtn = null;
    }

    public void OpenHistory()
    {
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        string cmdJson = JsonUtility.ToJson(new ClientProto.CS_CMD_QUERY_GAMEHISTORY { cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY_ADUQ, gameid = "10" });

        NetworkManager.Send(cmdJson, false);
        // Unsubscribing before subscribing keeps repeated OpenHistory calls from adding the
        // handler twice; the subscription is only removed in OnDestroy.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }
    void HistoryData(AduQProto.GameHistory his, int index)
    {
        mHistoryPageItemArray[index].Find("TextID").GetComponent<Text>().text = his.uniqueId.ToString();
        mHistoryPageItemArray_v[index].Find("TextID").GetComponent<Text>().text = his.uniqueId.ToString();
        mHistoryPageItemArray[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);
        mHistoryPageItemArray_v[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);
        // Seats are numbered 1 to 9 and map to child objects "Img661" to "Img669" in both the
        // landscape and portrait rows.
        for (int curT = 1; curT <= 9; curT += 1)
        {
            Transform tableData = mHistoryPageItemArray[index].Find("Img66" + curT);
            Transform tableData_v = mHistoryPageItemArray_v[index].Find("Img66" + curT);

            TableData(tableData, his, curT);
            tableData.gameObject.SetActive(true);

            TableData(tableData_v, his, curT);
            tableData_v.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 处理数据
    /// </summary>
    /// <param name="tableData"></param>
    /// <param name="his"></param>
    /// <param name="curT"></param>
    void TableData(Transform tableData, AduQProto.GameHistory his, int curT)
    {
        // Each seat uses two consecutive dice entries: seat curT reads indices 2*curT-2 and
        // 2*curT-1, so seat 3 reads dice[4] and dice[5].
        int diceEnd = curT * 2;
        if (his.dice.Length == 0 || his.dice == null)
        {
            tableData.GetComponent<Image>().enabled = false;
            tableData.Find("ImgSieve1").gameObject.SetActive(false);
            tableData.Find("ImgSieve2").gameObject.SetActive(false);
            tableData.Find("TextNum").gameObject.SetActive(false);
            tableData.Find("ImgHouse").gameObject.SetActive(false);
        }
        else
        {
            // Adds the ones and tens digits of both values and keeps the last digit. Example: 23
            // and 14 give 3+2+4+1 = 10, shown as 0.
            int temp_sieve = his.dice[diceEnd - 2] % 10 + his.dice[diceEnd - 2] / 10 % 10 + his.dice[diceEnd - 1] % 10 + his.dice[diceEnd - 1] / 10 % 10;

            tableData.GetComponent<Image>().enabled = false;
            tableData.Find("TextNum").gameObject.SetActive(true);
            if (temp_sieve >= 10)
            {
                temp_sieve = temp_sieve % 10;
            }
            tableData.Find("TextNum").GetComponent<Text>().text = temp_sieve.ToString();
            tableData.Find("ImgSieve1").gameObject.SetActive(true);
            tableData.Find("ImgSieve2").gameObject.SetActive(true);
            UIGame10Root.GetInstance().SpliceCard(tableData.Find("ImgSieve1").GetComponent<Image>(), his.dice[diceEnd - 2]);
            UIGame10Root.GetInstance().SpliceCard(tableData.Find("ImgSieve2").GetComponent<Image>(), his.dice[diceEnd - 1]);
        }
        // Name, money and house are hidden first and shown again only if a member sits in this
        // seat, so empty seats stay blank.
        tableData.Find("TextMoney").gameObject.SetActive(false);
        tableData.Find("TextName").gameObject.SetActive(false);
        tableData.Find("ImgHouse").gameObject.SetActive(false);

        for (int j = 0; j < his.memList.Length; j++)
        {
            // Member chair ids are zero-based and seats are one-based, hence curT - 1. If several
            // members match, the last one wins.
            if (his.memList[j].iChairId == curT - 1)
            {
                tableData.Find("TextName").GetComponent<Text>().text = his.memList[j].name;
                // Names longer than 10 characters get a smaller font.
                if (his.memList[j].name.Length > 10)
                {
                    tableData.Find("TextName").GetComponent<Text>().fontSize = 12;
                }
                else
                {
                    tableData.Find("TextName").GetComponent<Text>().fontSize = 14;
                }


                // The font shrinks as the amount grows: 8 or more digits give 14, 7 digits give
                // 16, and anything shorter gives 18. Only the size of the amount counts, not its
                // sign.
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

                // Positive wins get a "+" and green text; zero and losses are red, and the
                // formatter supplies any minus sign.
                if (his.memList[j].winJetton > 0)
                {
                    tableData.Find("TextMoney").GetComponent<Text>().text = "+" + MoneyConvert.GetThousandsSeparator(his.memList[j].winJetton);
                    tableData.Find("TextMoney").GetComponent<Text>().color = new Color(0, 1, 12 / 255f);
                }
                else
                {
                    tableData.Find("TextMoney").GetComponent<Text>().color = Color.red;
                    tableData.Find("TextMoney").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(his.memList[j].winJetton);
                }
                // The house marker goes on the member whose chair equals the round's Button field.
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
    void ClosePage()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLOSE));
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < mHistoryPageItemArray_v.Length; i++)
        {
            mHistoryPageItemArray_v[i].gameObject.SetActive(false);
        }

        // Hiding mHistoryObj on the root closes the page; the rows are also hidden so stale
        // entries don't show on the next open.
        UIGame10Root.GetInstance().mHistoryObj.SetActive(false);
    }


    void HandleQueryHistoryEvent(int iEventID, object args)
    {
        EventArgs_GameHistory game_History = (EventArgs_GameHistory)args;
        // The list is rebuilt on every reply; a null list leaves it empty and no rows change.
        mHistoryList.Clear();
        if (game_History.historyList != null)
        {
            // Reversed so the newest item comes first. Every entry of the incoming list is added.
            for (int i = game_History.historyList.Count - 1; i >= 0; i--)
            {
                mHistoryList.Add(game_History.historyList[i]);
            }
        }

        if (mHistoryList.Count > 0)
        {
            // Rows past the number of entries are hidden. The portrait array is indexed with the
            // same i, so it needs at least as many items as the landscape array.
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {                
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(true);

                    // Even rows get background 1 and odd rows background 0, for alternating
                    // stripes.
                    if (i % 2 == 0)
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
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(false);
                }
            }
        }

    }

    void ProcessHistoryItem(int iIndex)
    {
        // Each entry is parsed from JSON only when its row is shown; if parsing gives null, the
        // row keeps its old contents.
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            string szHistoryInfo = mHistoryList[iIndex];
            AduQProto.GameHistory history = JsonUtility.FromJson<AduQProto.GameHistory>(szHistoryInfo);
            if (history != null)
            {
                HistoryData(history, iIndex);
            }
        }
    }
}
