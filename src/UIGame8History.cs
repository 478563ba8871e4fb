/*
 * Shows the latest rounds of game 8 in a history panel that has a landscape and a portrait copy,
 * switched each frame by the z rotation of the ButtonHoom object. OpenHistory sends a history
 * query and subscribes HandleQueryHistoryEvent. When the reply event arrives, the JSON entries are
 * stored in reverse order and each row slot is shown or hidden. ProcessHistoryItem then parses one
 * entry and fills both copies of that row through HistoryData and TableData. Each row holds eight
 * tables, each showing a pair of dice, a point value and the seated player's name and winnings.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class UIGame8History : MonoBehaviour
{
    [SerializeField]
    private Button closrBtn;//关闭按钮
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


    /// <summary>
    /// Holds the raw JSON strings of the last reply, in the order the rows are filled.
    /// </summary>
    private List<string> mHistoryList=new List<string>();

    //竖屏判断
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;


    // Use this for initialization
    void Start()
    {
        // Update uses this object's z angle to choose between the landscape and portrait roots.
        RenRoom = GameObject.Find("ButtonHoom");
    }

    // Update is called once per frame
    void Update()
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

    private void OnEnable()
    {
        // The listener is added on every enable and removed on every disable, so the button holds
        // one ClosePage listener at a time.
        closrBtn.onClick.AddListener(ClosePage);
    }

    private void OnDisable()
    {
        closrBtn.onClick.RemoveListener(ClosePage);
    }

    private void OnDestroy()
    {
        //移除历史记录监听
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        closrBtn = null;
    }

    /// <summary>
    /// 打开历史记录
    /// </summary>
    public void OpenHistory()
    {
        //打开过度动画
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        // The reply is handled by HandleQueryHistoryEvent through the event subscribed below.
        ClientProto.CS_CMD_QUERY_GAMEHISTORY query = new ClientProto.CS_CMD_QUERY_GAMEHISTORY();
        query.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY;
        query.gameid = "8";
        string msg = JsonUtility.ToJson(query);
        NetworkManager.Send(msg);
        //监听历史记录
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        // Removing before adding keeps a single registration when the history is opened more than
        // once.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }


    ///<summary>
    ///显示历史记录数据;
    ///</summary>
    private void HistoryData(DaduProto.GameHistory his, int index)
    {
        #region 历史页面设置
        mHistoryPageItemArray[index].Find("TextID").GetComponent<Text>().text = his.uniqueId.ToString();
        mHistoryPageItemArray_v[index].Find("TextID").GetComponent<Text>().text = his.uniqueId.ToString();
        // The TextVoid marker under the ID is shown for voided rounds in the landscape row.
        mHistoryPageItemArray[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);
        // Tables are numbered 1..8 and are found as the row children Img661 to Img668.
        for (int j = 1; j <= 8; j++)
        {
            #region  每一局的每一张桌子的数据显示
            var tableData = mHistoryPageItemArray[index].Find("Img66" + j);
            var tableData_v = mHistoryPageItemArray_v[index].Find("Img66" + j);
            TableData(tableData, his, j);
            tableData.gameObject.SetActive(true);
            TableData(tableData_v, his, j);
            tableData_v.gameObject.SetActive(true);

            #endregion


        }

        #endregion
    }

    /// <summary>
    /// 每一张桌子的数据显示
    /// </summary>
    private void TableData(Transform tableData, DaduProto.GameHistory his, int curT)
    {
        Debug.Log("++++++++++++++++ " + tableData.name);
        // A round without dice shows the void text on the table and hides both dice, the number
        // and the table image.
        if (his.dice == null || his.dice.Length == 0)
        {
            tableData.GetComponent<Image>().enabled = false;
            //dice
            tableData.Find("TextVoid").gameObject.SetActive(true);
            tableData.Find("ImgSieve1").gameObject.SetActive(false);
            tableData.Find("ImgSieve2").gameObject.SetActive(false);
            tableData.Find("TextNum").gameObject.SetActive(false);
        }
        else
        {
            //不为空展示以下内容
            //dice
            int k = curT * 2;
            tableData.Find("TextVoid").gameObject.SetActive(false);
            Debug.Log("当前筛子为" + k + "筛子总数"+ his.dice.Length);

            //sieve
            tableData.Find("ImgSieve1").gameObject.SetActive(true);
            tableData.Find("ImgSieve2").gameObject.SetActive(true);
            // Table curT reads dice k-2 and k-1 where k = 2*curT, so table 1 uses dice[0] and
            // dice[1] and table 8 uses dice[14] and dice[15]; two sixes enable the table image
            // instead of a number.
            if (his.dice[k-1] == 6 && his.dice[k-2]== 6)
            {
                tableData.GetComponent<Image>().enabled = true;
                tableData.Find("TextNum").gameObject.SetActive(false);

            }
            else
            {
                int diceSum = his.dice[k-1] + his.dice[k - 2];
                tableData.GetComponent<Image>().enabled = false;
                tableData.Find("TextNum").gameObject.SetActive(true);
                
                // Only the last digit of the sum is shown: 4+6 shows 0 and 5+6 shows 1.
                if (diceSum >= 10)
                {
                    diceSum = diceSum - 10;
                }
                tableData.Find("TextNum").GetComponent<Text>().text = diceSum.ToString();
            }
            // Faces 1..6 select sieve[0]..sieve[5]; ImgSieve1 shows the second die of the pair.
            tableData.Find("ImgSieve1").GetComponent<Image>().sprite = sieve[his.dice[k-1] - 1];
            tableData.Find("ImgSieve2").GetComponent<Image>().sprite = sieve[his.dice[k-2] - 1];
        }
        //玩家
        tableData.Find("TextMoney").gameObject.SetActive(false);
        tableData.Find("TextName").gameObject.SetActive(false);
        tableData.Find("ImgHouse").gameObject.SetActive(false);
        if (his.memList.Length > 0 ) {
            for (int m = 0; m <his.memList.Length; m++)
            {
                // Member chairs are zero-based, so table curT matches iChairId curT-1.
                if (his.memList[m].iChairId==curT-1)
                {
                    //Name
                    tableData.Find("TextName").GetComponent<Text>().text = his.memList[m].name;
                    //win
                    if (Math.Abs(his.memList[m].winJetton)> 9999999)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 16;
                    }
                    else
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 18;

                    }
                    // Winnings above zero get a plus sign and green text; zero and losses are
                    // shown in orange with the value as formatted.
                    if (his.memList[m].winJetton > 0)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().text = "+" + MoneyConvert.GetThousandsSeparator(his.memList[m].winJetton);
                        tableData.Find("TextMoney").GetComponent<Text>().color = new Color(0f, 1f, 0.04706f, 1f);
                    }
                    else
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().color = new Color(1f, 0.4353f, 0f, 1f);
                        tableData.Find("TextMoney").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(his.memList[m].winJetton);
                    }
                    //button
                    if (his.memList[m].iChairId == his.Button)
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


    private void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLOSE));

        // Rows are hidden on close; the next reply re-enables only the rows it fills.
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mHistoryPageItemArray_v.Length; i++)
        {
            mHistoryPageItemArray_v[i].gameObject.SetActive(false);
        }
 
        UIGame8Root.GetInstance().mHistoryObj.SetActive(false);
    }

    /// <summary>
    /// 处理查询历史
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    private void HandleQueryHistoryEvent(int iEventID, object args)
    {
        EventArgs_GameHistory gameHistory = (EventArgs_GameHistory)args;
        // Each reply replaces the stored list.
        mHistoryList.Clear();
        if (gameHistory.historyList != null)
        {
            // Newest entries come first; the loop adds every entry, ending with
            // historyList[0].
            for(int i = gameHistory.historyList.Count-1; i >= 0; i--)
            {
                mHistoryList.Add(gameHistory.historyList[i]);
            }
           
        }

        // An empty reply leaves the rows as they were.
        if (mHistoryList.Count > 0)
        {
            // At most mHistoryPageItemArray.Length rows are filled, and the portrait array is
            // indexed with the same i.
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(true);
                    // Row backgrounds alternate: even indices use bputong and odd indices use
                    // bshen.
                    if (i % 2 == 0)
                    {
                        mHistoryPageItemArray[i].GetComponent<Image>().sprite = bgList[(int)enBaiBTable.bputong];
                        mHistoryPageItemArray_v[i].GetComponent<Image>().sprite = bgList_v[(int)enBaiBTable.bputong];
                    }
                    else
                    {
                        mHistoryPageItemArray[i].GetComponent<Image>().sprite = bgList[(int)enBaiBTable.bshen];
                        mHistoryPageItemArray_v[i].GetComponent<Image>().sprite = bgList_v[(int)enBaiBTable.bshen];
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

    /// <summary>
    /// 处理具体条目的数据
    /// </summary>
    /// <param name="iIndex"></param>
    private void ProcessHistoryItem(int iIndex)
    {
        // Each entry is parsed only when its row is filled, and a null parse result skips the row.
        if (mHistoryList != null && mHistoryList.Count > 0) {
            string temp = mHistoryList[iIndex];
            DaduProto.GameHistory history = JsonUtility.FromJson<DaduProto.GameHistory>(temp);
            if (history != null)
            {
                HistoryData(history, iIndex);
            }
        }
    }
}
