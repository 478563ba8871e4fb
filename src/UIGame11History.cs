/*
 * Shows the history panel for game id "11". OpenHistory sends a history query and subscribes
 * HandleQueryHistoryEvent. That handler reverses the returned JSON strings into mHistoryList and
 * fills one row slot per entry, in both the horizontal and the vertical layout. Each row is parsed
 * into a SAKONGProto.GameHistory and drawn as six areas, each with three cards, a point total, and
 * the seated member's name, winnings and house marker. Update switches between the two layouts
 * every frame, based on the rotation of an object found by name in Start, and ClosePage hides
 * every row and then the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame11History : MonoBehaviour
{
    [SerializeField] private Button closrBtn;
    #region 游戏历史纪录
    /// <summary>
    /// Row slots for the horizontal layout, where row i shows entry i of mHistoryList;
    /// HandleQueryHistoryEvent walks this array's length, so the vertical array needs at least as
    /// many slots.
    /// </summary>
    [SerializeField] private Transform[] mHistoryPageItemArray;
    /// <summary>
    /// Row slots for the vertical layout, indexed in step with mHistoryPageItemArray.
    /// </summary>
    [SerializeField] private Transform[] mHistoryPageItemArray_v;
    [SerializeField] private Sprite[] Poker;
    /// <summary>
    /// Row backgrounds: even rows take index 1 and odd rows take index 0, so bgList and bgList_v
    /// each need at least two sprites.
    /// </summary>
    [SerializeField] private Sprite[] bgList;
    [SerializeField] private Sprite[] bgList_v;
    //横屏
    [SerializeField] private GameObject Root_h;
    //竖屏
    [SerializeField] private GameObject Root_v;
    /// <summary>
    /// Object whose z rotation picks the layout; Update reads it every frame, so it depends on
    /// Start having found it.
    /// </summary>
    private GameObject RenRoom;

    //历史纪录战绩列表
    List<string> mHistoryList = new List<string>();
    #endregion
    void Start()
    {
        // GameObject.Find returns null when no active object has this name.
        RenRoom = GameObject.Find("ButtonHoom");
    }
    void Update()
    {
        // eulerAngles.z lies in 0 to 360, so only angles below 45 give the horizontal layout; 90
        // and 270 both select the vertical one.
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
        // Paired with the removal in OnDisable so that re-enabling the panel does not register
        // ClosePage a second time.
        closrBtn.onClick.AddListener(ClosePage);
    }

    void OnDisable()
    {
        closrBtn.onClick.RemoveListener(ClosePage);
    }

    void OnDestroy()
    {
        // Drops the history subscription made in OpenHistory so the event no longer reaches this
        // destroyed component.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        closrBtn = null;
    }

    #region 游戏历史纪录
    /// <summary>
    ///打开历史记录界面
    /// </summary>
    public void OpenHistory()
    {
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        ClientProto.CS_CMD_QUERY_GAMEHISTORY data = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
        {
            cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY_SAKONG,
            gameid = "11",
        };
        // JsonUtility serializes the public fields of the request object into the string that is
        // sent.
        string message = JsonUtility.ToJson(data);
        NetworkManager.Send(message, false);
        // The handler is removed before it is added again, so repeated calls do not stack
        // registrations as long as UnSubscribeEvent removes an earlier one.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }

    private void HistoryData(SAKONGProto.GameHistory his ,int index)
    {
        // ID and void marker are written to the same row index in both layouts, so whichever
        // layout Update shows has the data.
        mHistoryPageItemArray[index].Find("TextID").GetComponent<Text>().text = "" + his.uniqueId;
        mHistoryPageItemArray_v[index].Find("TextID").GetComponent<Text>().text = "" + his.uniqueId;
        mHistoryPageItemArray[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);
        mHistoryPageItemArray_v[index].Find("TextID/TextVoid").gameObject.SetActive(his.isVoid);

        //6个区域
        for (int i = 1; i <= 6; i++)
        {
            // Areas are found by the names "Img661" to "Img666"; i is passed on as curT, which
            // selects both the area's three cards and chair i - 1.
            Transform bgTbaleData = mHistoryPageItemArray[index].Find("Img66" + i);
            Transform bgTbaleData_v = mHistoryPageItemArray_v[index].Find("Img66" + i);
            TableData(bgTbaleData, his, i);
            bgTbaleData.gameObject.SetActive(true);

            TableData(bgTbaleData_v, his, i);
            bgTbaleData_v.gameObject.SetActive(true);
        }
    }

    private void TableData(Transform tableData, SAKONGProto.GameHistory his, int curT)
    {
        // Area curT owns dice entries curT*3-3 to curT*3-1, so area 1 uses 0 to 2 and area 6 uses
        // 15 to 17, and a full row needs 18 entries.
        int imgNum = curT * 3;
        if(his.dice.Length == 0 || his.dice == null)
        {
            // With no dice the area shows no cards, total or special marks, but the member details
            // below are still filled in.
            tableData.GetComponent<Image>().enabled = false;
            tableData.Find("ImgPoker1").gameObject.SetActive(false);
            tableData.Find("ImgPoker2").gameObject.SetActive(false);
            tableData.Find("ImgPoker3").gameObject.SetActive(false);
            tableData.Find("TextNum").gameObject.SetActive(false);
            tableData.Find("ImgHouse").gameObject.SetActive(false);
            tableData.Find("Image3a").gameObject.SetActive(false);
        }
        else
        {
            // Everything starts hidden, and exactly one of the area's own Image, Image3a or
            // TextNum is turned on below.
            tableData.GetComponent<Image>().enabled = false;
            tableData.Find("TextNum").gameObject.SetActive(false);
            tableData.Find("ImgPoker1").gameObject.SetActive(true);
            tableData.Find("ImgPoker2").gameObject.SetActive(true);
            tableData.Find("ImgPoker3").gameObject.SetActive(true);
            tableData.Find("Image3a").gameObject.SetActive(false);

            // Ranks from GetPokerNum are capped at 10, so ranks 10 to 13 each count 10 points and
            // an unknown id counts 0.
            int lastCardPoint = GetPokerNum(his.dice[imgNum - 1]) >= 10 ? 10 : GetPokerNum(his.dice[imgNum - 1]);
            int middleCardPoint = GetPokerNum(his.dice[imgNum - 2]) >= 10 ? 10 : GetPokerNum(his.dice[imgNum - 2]);
            int firstCardPoint = GetPokerNum(his.dice[imgNum - 3]) >= 10 ? 10 : GetPokerNum(his.dice[imgNum - 3]);
            // Three ten-point cards enable the area's background Image instead of a number, and
            // three rank-1 cards show Image3a.
            if (lastCardPoint >= 10 && middleCardPoint >= 10 && firstCardPoint >= 10)
            {
                tableData.GetComponent<Image>().enabled = true;
            }
            else if((lastCardPoint == 1) && (middleCardPoint == 1) && (firstCardPoint == 1))
            {
                tableData.Find("Image3a").gameObject.SetActive(true);
            }
            else
            {
                tableData.Find("TextNum").gameObject.SetActive(true);
            }
            // The total keeps the last digit but turns a nonzero multiple of ten into 10: 10+7+3 =
            // 20 gives 10, 10+10+5 = 25 gives 5, and 4+3+2 gives 9. The text is set even when
            // TextNum is hidden.
            int pokersSUM = lastCardPoint + middleCardPoint + firstCardPoint;
            if(pokersSUM >= 10 && pokersSUM % 10 == 0)
            {
                pokersSUM = 10;
            }
            else
            {
                pokersSUM = pokersSUM % 10;
            }
            tableData.Find("TextNum").GetComponent<Text>().text = "" + pokersSUM;
            // Sprites are looked up by the raw dice id rather than the capped point value, in dice
            // order.
            tableData.Find("ImgPoker1").GetComponent<Image>().sprite = UIGame11Root.GetInstance().GetPokerSprite(his.dice[imgNum - 3]);
            tableData.Find("ImgPoker2").GetComponent<Image>().sprite = UIGame11Root.GetInstance().GetPokerSprite(his.dice[imgNum - 2]);
            tableData.Find("ImgPoker3").GetComponent<Image>().sprite = UIGame11Root.GetInstance().GetPokerSprite(his.dice[imgNum - 1]);
        }
          #region
        // Name, money and house marker start hidden and are shown only for a member at chair curT
        // - 1, so area 1 matches chair 0; if several members match, the last one in memList is
        // what remains.
        tableData.Find("TextMoney").gameObject.SetActive(false);
        tableData.Find("TextName").gameObject.SetActive(false);
        tableData.Find("ImgHouse").gameObject.SetActive(false);
        if (his.memList.Length > 0)
        {
            for (int i = 0; i < his.memList.Length; i++)
            {
                if (his.memList[i].iChairId == curT - 1)
                {
                    tableData.Find("TextName").GetComponent<Text>().text = his.memList[i].name;
                    // Names longer than 10 characters drop to font size 12.
                    if (his.memList[i].name.Length > 10)
                    {
                        tableData.Find("TextName").GetComponent<Text>().fontSize = 12;
                    }
                    else
                    {
                        tableData.Find("TextName").GetComponent<Text>().fontSize = 14;
                    }

                    // Font size shrinks with the absolute amount: above 9,999,999 it is 14, above
                    // 999,999 it is 16, otherwise 18, so -1,500,000 gets 16.
                    if (System.Math.Abs(his.memList[i].winJetton) > 9999999)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 14;
                    }
                    else if (System.Math.Abs(his.memList[i].winJetton) > 999999)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 16;
                    }
                    else
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().fontSize = 18;
                    }

                    // Only a positive amount gets the plus sign and green color; zero is shown in
                    // red like a loss.
                    if (his.memList[i].winJetton >0)
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().text = "+" + MoneyConvert.GetThousandsSeparator(his.memList[i].winJetton);
                        tableData.Find("TextMoney").GetComponent<Text>().color = new Color(0, 1,0.04706f,1);
                    }
                    else
                    {
                        tableData.Find("TextMoney").GetComponent<Text>().color = Color.red;
                        tableData.Find("TextMoney").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(his.memList[i].winJetton);
                    }
                    // The house marker goes to the member whose chair equals the history's Button
                    // value.
                    if (his.memList[i].iChairId == his.Button)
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
        #endregion
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void ClosePage()
    {
        // After the close sound, every row in both layouts is hidden. This matters because
        // HandleQueryHistoryEvent leaves rows untouched when a response has no entries.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLOSE));
        //清除界面数据
        for(int i=0;i< mHistoryPageItemArray.Length; i++) 
        {
            mHistoryPageItemArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mHistoryPageItemArray_v.Length; i++)
        {
            mHistoryPageItemArray_v[i].gameObject.SetActive(false);
        }
        UIGame11Root.GetInstance().mHistoryObj.SetActive(false);
    }
    /// <summary>
    /// 通知战绩列表
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    private void HandleQueryHistoryEvent(int iEventID, object args)
    {
        // args must be an EventArgs_GameHistory; the cast throws for any other type.
        EventArgs_GameHistory roomInfo = (EventArgs_GameHistory)args;
        mHistoryList.Clear();
        if (roomInfo.historyList != null)
        {
            // Entries are copied in reverse, so the last string received becomes row 0; a null
            // historyList leaves the list empty.
            for(int i = roomInfo.historyList.Count-1; i >= 0; i--)
            {
                mHistoryList.Add(roomInfo.historyList[i]);
            }
        }
        // With no entries nothing is changed, so rows keep whatever state they already had.
        if (mHistoryList.Count > 0)
        {
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(true);
                    // Even rows (0, 2, ...) get bgList[1] and odd rows get bgList[0], which
                    // alternates the row backgrounds.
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
                    
                    // Slots beyond the entry count are hidden, so 3 entries in 10 slots show only
                    // rows 0 to 2.
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                    mHistoryPageItemArray_v[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void ProcessHistoryItem(int iIndex)
    {
        // The only caller passes indices below mHistoryList.Count, so iIndex is in range here.
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            var find = mHistoryList[iIndex];
            // Each entry is a JSON string; if parsing yields null, the slot is already active and
            // keeps its previous contents.
            SAKONGProto.GameHistory history = JsonUtility.FromJson<SAKONGProto.GameHistory>(find);
            if (history != null)
            {
                HistoryData(history,iIndex);
            }
        }
    }
    /// <summary>
    /// Maps server card ids in four blocks of 13 (1–13, 17–29, 33–45 and 49–61, each starting 16
    /// after the previous one) to a rank of 1 to 13. For example, 20 gives 4 and 61 gives 13; any
    /// other id, such as 0, 14 or 62, returns 0.
    /// </summary>
    private int GetPokerNum(int iServerPokerID)
    {
        int retNum = 0;
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            retNum = iServerPokerID;
            return retNum;
        }

        if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            retNum = iServerPokerID - 16;
            return retNum;
        }

        if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            retNum = iServerPokerID - 32;
            return retNum;
        }

        if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            retNum = iServerPokerID - 48;
            return retNum;
        }

        return 0;
    }
    #endregion
}
