/*
 * Lists the player's lottery bets, grouped by round, in a scroll view that keeps scene objects
 * only for rows near the visible area. InitCountryName fills both country dropdowns and the key
 * list cnType. Update turns a dropdown change into OpenHistory, which clears earlier rows and
 * sends a history query. HandleQueryHistoryEvent builds itemBetList from the reply: one title
 * cell, one cell per bet and one totals cell per round, plus matching positions in itemY. Each
 * frame, SetShowContentItem or its S twin takes pooled objects for cells near the viewport and
 * returns distant ones to itemPool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame40HisBetList : MonoBehaviour
{
    #region 变量声明
    [SerializeField] private Dropdown dpCountry = null;
    [SerializeField] public GameObject[] objItem = null;
    [SerializeField] private Button close = null;
    [SerializeField] private GameObject setParent = null;
    [SerializeField] private GameObject allJetton = null;

    [SerializeField] private Dropdown dpCountryS = null;
    [SerializeField] public GameObject[] objItemS = null;
    [SerializeField] private Button closeS = null;
    [SerializeField] private GameObject setParentS = null;
    [SerializeField] private GameObject allJettonS = null;
    /// <summary>
    /// Scratch reference to the object being placed during the current show pass; it means nothing
    /// between frames.
    /// </summary>
    GameObject perableobj = null;

    /// <summary>
    /// Country key of the shown list. It holds a value taken from cnType, not a dropdown index.
    /// </summary>
    int curCountr = 0;

    BetListOneCell betListOneCell = null;
    List<GameObject> gameObjList = new List<GameObject>();
    EventArgs_GameHistoryLottery his = new EventArgs_GameHistoryLottery();
    /// <summary>
    /// One cell per row in display order. Index i matches itemY[i], and a cell's myObject is
    /// non-null only while a pooled object displays it.
    /// </summary>
    List<BetListOneCell> itemBetList = new List<BetListOneCell>();

    /// <summary>
    /// noTopy is topy + 800 and noBottomy is -(topy + 1600); together they bound the scan in the
    /// show pass.
    /// </summary>
    float notShowTopLenght = 800f;//物体在滚动框上剔除距离
    float notShowBttomLenght = 1600f;//物体在滚动框下剔除距离

    /// <summary>
    /// Band in which a cell receives an object: from topy + 600 down to topy - 1000.
    /// </summary>
    float addTopLength = 600f;
    float addBottomLength = -1000f;

    /// <summary>
    /// Wider band used for returning objects: topy + 800 down to topy - 1200. A cell shown inside
    /// the add band keeps its object until it leaves this band, so a row near an edge is not
    /// created and returned on alternate frames.
    /// </summary>
    float deleteTopLenght = 800f;
    float deleteBottomLenght = -1200f;

    /// <summary>
    /// Anchored y of each row, filled by HandleQueryHistoryEvent in the same order as itemBetList.
    /// </summary>
    List<int> itemY = new List<int>();
    List<int> itemIndex = new List<int>();
    List<GameObject> gameItem = new List<GameObject>();

    /// <summary>
    /// Scratch prefab index for the bet row being placed; it is overwritten on every use.
    /// </summary>
    int roomType = 1;

    TitleData title = new TitleData();
    LotteryItemPool itemPool = new LotteryItemPool();

    /// <summary>
    /// Country keys in dropdown option order, so cnType[dropdown.value] is the key of the selected
    /// option. The list is empty until InitCountryName receives a dictionary.
    /// </summary>
    List<int> cnType = new List<int>();

    #endregion
    
    #region 结构体
    /// <summary>
    /// Header data for one round, copied from a history entry by SetTitleData. actualBetJetton
    /// holds the sum over that round's bets.
    /// </summary>
    public struct TitleData
    {
        public string date;
        public string strRef;
        public int countryType;
        public int roomType;
        public string periode;
        public int balance;
        public string resultNumber_1;
        public string resultNumber_2;
        public string resultNumber_3;
        public long actualBetJetton;
    }

    public struct betHis
    {
        public int betType;  // RoundBetType
        public int betType2; // D6DiceNumberType
        public long betJetton;
        public string betNumber;
        public long actualBetJetton;
        public int odds;   //赔率
        public int odds_1; //赔率1
        public int odds_2; //赔率2
        public int disc;   //折扣
        public long win;
        
    }

    #endregion
    #region 继承方法

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The dropdowns are read only once countries are known. Choosing another country reloads
        // the list for that country's key.
        if(cnType.Count > 0)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                if (curCountr != cnType[dpCountry.value])
                {
                    curCountr = cnType[dpCountry.value];
                    OpenHistory(curCountr);
                }
            }
            else
            {
                if (curCountr != cnType[dpCountryS.value])
                {
                    curCountr = cnType[dpCountryS.value];
                    OpenHistory(curCountr);
                }
            }
        }
        
        // Only the layout chosen by "Screen" is culled each frame. Both layouts share itemBetList
        // and itemPool.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            SetShowContentItem();
        }
        else
        {
            SetShowContentItemS();
        }
    }

    /// <summary>
    /// Listeners are paired with the removals in OnDisable, so enabling the panel again does not
    /// add duplicates.
    /// </summary>
    void OnEnable()
    {
        close.onClick.AddListener(OnClickCloseBtn);
        closeS.onClick.AddListener(OnClickCloseBtn);
    }


    void OnDisable()
    {
        close.onClick.RemoveListener(OnClickCloseBtn);
        closeS.onClick.RemoveListener(OnClickCloseBtn);
    }

    void OnDestroy()
    {
        // The history subscription outlives OnDisable and is dropped only when the object is
        // destroyed.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
    }


    /// <summary>
    /// With isShow true, both dropdowns are hidden and ctry is queried. Otherwise ctry is ignored
    /// and curCountr, the dropdown's country, is used.
    /// </summary>
    public void OpenHistory(int ctry = 0, bool isShow = false)
    {
        Debug.Log("查询BETLIST 信息");

        itemPool.InitItemPool();

        // Unsubscribing before subscribing keeps exactly one handler registered across repeated
        // calls.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);

        // Old rows are cleared only when a list was built before. Destroy takes effect at the end
        // of the frame, so the children stay in place and indexing up to childCount inside the
        // loop reaches each one.
        if (itemBetList.Count > 0)
        {
            itemBetList.Clear();
            itemY.Clear();
            if (setParentS.transform.childCount > 0)
            {
                for (int i = 0; i < setParentS.transform.childCount; i++)
                {
                    Destroy(setParentS.transform.GetChild(i).gameObject);
                }
            }
            if (setParent.transform.childCount > 0)
            {
                for (int i = 0; i < setParent.transform.childCount; i++)
                {
                    Destroy(setParent.transform.GetChild(i).gameObject);
                }
            }
            itemPool.ClearItemPool();
        }

        ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY reqPb = new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY();
        reqPb.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY_LOTTERY;
        if (isShow)
        {
            dpCountry.gameObject.SetActive(false);
            dpCountryS.gameObject.SetActive(false);
            reqPb.countryType = ctry;
        }
        else
        {
            reqPb.countryType = curCountr;
        }
        // Requests the bet-list form of the history. UIGame40HisTrans sends the same command with
        // false.
        reqPb.isBetList = true;

        string json = JsonUtility.ToJson(reqPb);
        NetworkManager.Send(json, false);
       
    }
    void HandleQueryHistoryEvent(int iEventID, object args)
    {
        Debug.Log("显示当前的betlist");

        // The event argument must be an EventArgs_GameHistoryLottery, or this cast throws.
        his = (EventArgs_GameHistoryLottery)args;

        UGUITools.Pop(UGUITools.S_WAITPAGE);


        // Entries are laid out from the end of historyList backwards, starting at y = -62. A title
        // row takes 116 units, and each bet row and the totals row take 100. Example: one entry
        // with two bets gives itemY -62, -178, -278, -378 and leaves y at -478.
        int y = -62;
        for (int i = his.historyList.Count - 1; i >= 0; i--)
        {
            //显示title
            itemY.Add(y);
            y -= 116;

            for (int j = 0; j < his.historyList[i].betDetail.Length; j++)
            {
                //显示每个子的信息
                itemY.Add(y);
                y -= 100;
            }

            //显示round信息

            itemY.Add(y);
            y -= 100;
        }

        // Content height is the used depth plus 120; in the example that is (-478 - 120) * -1 =
        // 598. Width is fixed at 596 for both layouts.
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596, (y - 120) * -1);
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, (y - 120) * -1);

        // Cells are built in the same order and with the same steps as itemY, but yy starts at 0.
        // Each cell.y therefore sits 62 above its itemY entry (0, -116, -216, -316 in the
        // example). Culling uses cell.y; placement uses itemY.
        float yy = 0f;
        for (int i = his.historyList.Count - 1; i >= 0; i--)
        {
            //显示title
            betListOneCell = new BetListOneCell(yy, SetTitleData(his.historyList[i]), LotteryItemPool.itemType.Title);
            yy -= 116;
            itemBetList.Add(betListOneCell);

            // Per-round totals, accumulated over that round's bet rows.
            long allBet = 0;
            float subMoney = 0;
            long allBetActual = 0;

            for (int j = 0; j < his.historyList[i].betDetail.Length; j++)
            {
                //显示每个子的信息
                int perType = his.historyList[i].roomType <= 2 ? 1 : his.historyList[i].roomType - 1;
                // The prefab kind comes from roomType: 1 and 2 share kind 1, and larger values map
                // to roomType - 1, so roomType 4 uses kind 3.
                betListOneCell = new BetListOneCell(yy, his.historyList[i].betDetail[j], his.historyList[i].roomType,(LotteryItemPool.itemType)perType);

                //计算余额
                allBet += his.historyList[i].betDetail[j].betJetton;
                allBetActual += his.historyList[i].betDetail[j].actualBetJetton;

                itemBetList.Add(betListOneCell);
                yy -= 100;
            }

            // Example: bets of 1000 and 500 with actual 900 and 450 give totals 1500 and 1350 and
            // a gap of 150. The -1 passed as roomType is how the show passes recognise a totals
            // row.
            subMoney = Mathf.Abs(allBet- allBetActual);
            //显示round信息
            betListOneCell = new BetListOneCell(yy, allBet, (long)subMoney, allBetActual, -1, LotteryItemPool.itemType.Money);
            itemBetList.Add(betListOneCell);
            yy -= 100;
        }
    }

    void OnClickCloseBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UGUITools.Pop(UGUITools.S_GAME40_BETLIST);
    }

    /// <summary>
    /// Copies the header fields and sums actualBetJetton over the round's bets. WriteTitleData
    /// shows that sum as "Total Bet".
    /// </summary>
    TitleData SetTitleData(ClientProto.oneMoveListHistory_Lottery data)
    {
        TitleData dataTitle = new TitleData();
        dataTitle.date = data.date;
        dataTitle.strRef = data.strRef;
        dataTitle.countryType = data.countryType;
        dataTitle.roomType = data.roomType;
        dataTitle.periode = data.periode;
        dataTitle.balance = data.balance;
        dataTitle.resultNumber_1 = data.resultNumber_1;
        dataTitle.resultNumber_2 = data.resultNumber_2;
        dataTitle.resultNumber_3 = data.resultNumber_3;

        for (int i = 0; i < data.betDetail.Length; i++)
        {
            dataTitle.actualBetJetton += data.betDetail[i].actualBetJetton;
        }
        return dataTitle;
    }

    /// <summary>
    /// S-layout twin of SetShowContentItem, differing in parent, prefab set, x = 298 and title font
    /// size 18. A first pass gives objects to cells entering the add band; a second pass returns
    /// objects of cells outside the delete band.
    /// </summary>
    void SetShowContentItemS()
    {
        // Every band in both passes is an offset from the content's current local y.
        float topy = setParentS.transform.localPosition.y;

        float noTopy = topy + notShowTopLenght;
        float noBottomy = (topy + notShowBttomLenght) * -1;

        bool isOne = false;
        for (int i = 0; i < itemBetList.Count; i++)
        {
            // Only cells with y below topy + 800 that have no object yet are candidates.
            if (itemBetList[i].y < noTopy)
            {
                if (itemBetList[i].myObject == null)
                {
                    isOne = false;
                    // A cell gets an object if either IsTopIn or IsBottomIn passes for the add
                    // band.
                    if (itemBetList[i].IsTopIn(topy + addTopLength, topy + addBottomLength))
                    {
                        isOne = true;
                    }

                    if (itemBetList[i].IsBottomIn(topy + addTopLength, topy + addBottomLength))
                    {
                        isOne = true;
                    }

                    if (isOne)
                    {
                        if (itemBetList[i].roomType == -1)
                        {
                            // The pool is tried first. When GetOutItemPool returns null, a fresh
                            // copy is instantiated under the content, added to the pool and taken
                            // back out, so every placed object passes through the pool.
                            perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Money);
                            if (perableobj == null)
                            {
                                perableobj = Instantiate(allJettonS, setParentS.transform);
                                itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Money);
                                perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Money);
                            }
                            perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetList[i].bet);
                            perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetList[i].dis);
                            perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetList[i].sub);
                        }
                        else
                        {
                            // Title cells are recognised by a positive dataTitle.roomType. Of the
                            // first four children of the title prefab, only the one chosen by
                            // JudgeGameType stays active.
                            if (itemBetList[i].dataTitle.roomType > 0)
                            {
                                perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                                if (perableobj == null)
                                {
                                    perableobj = Instantiate(objItemS[0], setParentS.transform);
                                    itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Title);
                                    perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                                }
                                for (int j = 0; j < 4; j++)
                                {
                                    perableobj.transform.GetChild(j).gameObject.SetActive(false);
                                }
                                perableobj.transform.GetChild(JudgeGameType(itemBetList[i].dataTitle.roomType)).gameObject.SetActive(true);
                                WriteTitleData(perableobj, itemBetList[i].dataTitle,18);
                            }
                            else
                            {
                                // WriteTransData gets 1 for kind 1 and kind + 1 otherwise. That
                                // restores roomType above 2 (kind 3 gives 4), while roomType 1 and
                                // 2 both pass 1.
                                roomType = itemBetList[i].roomType <= 2 ? 1 : itemBetList[i].roomType - 1;

                                perableobj = itemPool.GetOutItemPool((LotteryItemPool.itemType)roomType);
                                if (perableobj == null)
                                {
                                    perableobj = Instantiate(objItemS[roomType], setParentS.transform);
                                    itemPool.AddItemPool(perableobj, (LotteryItemPool.itemType)roomType);
                                    perableobj = itemPool.GetOutItemPool((LotteryItemPool.itemType)roomType);
                                }
                                perableobj.GetComponent<IAllGameItem>().WriteTransData(itemBetList[i].dataTitleCell, (roomType == 1 ? roomType : roomType + 1), true, false);
                            }
                        }
                        
                        // Recording the object makes later frames skip this cell and lets the
                        // return pass find it.
                        itemBetList[i].myObject = perableobj;

                        // x = 298 is half the 596 content width; y comes from itemY at the same
                        // index.
                        perableobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(298, itemY[i]);
                        perableobj.transform.localScale = new Vector3(1, 1, 1);
                        perableobj.gameObject.SetActive(true);
                    }
                }
            }
            // The scan stops at the first cell whose y exceeds topy + 1600, because -y < -(topy +
            // 1600) is the same test.
            if (itemBetList[i].y * -1 < noBottomy)
                break;
        }
        // Return pass: an object whose cell passes neither check for the delete band is hidden and
        // pushed back into the pool under the cell's itemT kind.
        bool isOk = false;
        bool topny = false;
        for (int i = 0; i < itemBetList.Count; i++)
        {
            if (itemBetList[i].myObject != null)
            {
                topny = true;
                isOk = true;
                if (itemBetList[i].IsTopIn(topy + deleteTopLenght, topy + deleteBottomLenght))
                {
                    isOk = false;
                }
                if (itemBetList[i].IsBottomIn(topy + deleteTopLenght, topy + deleteBottomLenght))
                {
                    isOk = false;
                }

                if (isOk)
                {
                    itemBetList[i].myObject.SetActive(false);
                    itemPool.AddItemPool(itemBetList[i].myObject, itemBetList[i].itemT);
                    itemBetList[i].myObject = null;
                }
            }
            else
            {
                // After the first cell with an object, the next cell without one ends the scan, so
                // only the first contiguous run of shown cells is checked.
                if (topny)
                    break;
            }
        }
    }
    /// <summary>
    /// textSize affects only TextTitle; the plain layout passes 25 and the S layout 18.
    /// </summary>
    void WriteTitleData(GameObject obj, TitleData data,int textSize)
    {
        obj.transform.Find("TextRef").GetComponent<Text>().text = "Ref: " + data.strRef;
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyConvert.GetThousandsSeparator(data.actualBetJetton);
        obj.transform.Find("TextTitle").GetComponent<Text>().text =
            WriteAllCoinData.JudgeCountry(data.countryType) + " " + WriteAllCoinData.GetGameType(data.roomType) + "-" + data.periode + " " + data.date;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = textSize;
    }

    /// <summary>
    /// Maps a lottery type to the header child index: 2D kinds to 0, 3D to 1, 6D and D6 kinds to 2,
    /// the other 3D variants to 3. A type not listed is returned unchanged and used as the child
    /// index as is.
    /// </summary>
    int JudgeGameType(int type)
    {
        switch (type)
        {
            case (int)enLotteryType.lottery2D:
            case (int)enLotteryType.lottery2DNm:
                type = 0;
                break;
            case (int)enLotteryType.lottery3D:
                type = 1;
                break;
            case (int)enLotteryType.lottery6D:
            case (int)enLotteryType.lottery6DCol:
            case (int)enLotteryType.lottery6DRow:
            case (int)enLotteryType.lottery6DTwoMissile:
            case (int)enLotteryType.lottery6DThreeMissile:
            case (int)enLotteryType.lottery6DFourMissile:
            case (int)enLotteryType.lotteryD6NM:
                type = 2;
                break;
            case (int)enLotteryType.lottery3DIgnoreShape:
            case (int)enLotteryType.lottery3DCombination:
            case (int)enLotteryType.lottery3DBlend:
                type = 3;
                break;
        }
        return type;
    }
    /// <summary>
    /// Plain-layout twin of SetShowContentItemS, using setParent, objItem, allJetton, x = 495 and
    /// title font size 25. Any change to the culling logic must be made in both methods.
    /// </summary>
    void SetShowContentItem()
    {
        float topy = setParent.transform.localPosition.y;

        float noTopy = topy + notShowTopLenght;
        float noBottomy = (topy + notShowBttomLenght) * -1;

        bool isOne = false;
        for (int i = 0; i < itemBetList.Count; i++)
        {
            if (itemBetList[i].y < noTopy)
            {
                if (itemBetList[i].myObject == null)
                {
                    isOne = false;
                    if (itemBetList[i].IsTopIn(topy + addTopLength, topy + addBottomLength))
                    {
                        isOne = true;
                    }

                    if (itemBetList[i].IsBottomIn(topy + addTopLength, topy + addBottomLength))
                    {
                        isOne = true;
                    }

                    if (isOne)
                    {
                        if (itemBetList[i].roomType == -1)
                        {
                            perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Money);
                            if (perableobj == null)
                            {
                                perableobj = Instantiate(allJetton, setParent.transform);
                                itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Money);
                                perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Money);
                            }
                            perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetList[i].bet);
                            perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetList[i].dis);
                            perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetList[i].sub);
                        }
                        else
                        {
                            if (itemBetList[i].dataTitle.roomType > 0)
                            {
                                perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                                if (perableobj == null)
                                {
                                    perableobj = Instantiate(objItem[0], setParent.transform);
                                    itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Title);
                                    perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                                }
                                for (int j = 0; j < 4; j++)
                                {
                                    perableobj.transform.GetChild(j).gameObject.SetActive(false);
                                }
                                perableobj.transform.GetChild(JudgeGameType(itemBetList[i].dataTitle.roomType)).gameObject.SetActive(true);
                                WriteTitleData(perableobj, itemBetList[i].dataTitle,25);
                            }
                            else
                            {
                                roomType = itemBetList[i].roomType <= 2 ? 1 : itemBetList[i].roomType - 1;

                                perableobj = itemPool.GetOutItemPool((LotteryItemPool.itemType)roomType);
                                if (perableobj == null)
                                {
                                    perableobj = Instantiate(objItem[roomType], setParent.transform);
                                    itemPool.AddItemPool(perableobj, (LotteryItemPool.itemType)roomType);
                                    perableobj = itemPool.GetOutItemPool((LotteryItemPool.itemType)roomType);
                                }
                                perableobj.GetComponent<IAllGameItem>().WriteTransData(itemBetList[i].dataTitleCell,(roomType == 1 ? roomType : roomType + 1), true, false);
                            }
                        }

                        itemBetList[i].myObject = perableobj;

                        // This layout places rows at x = 495, while the S layout uses 298.
                        perableobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(495, itemY[i]);
                        perableobj.transform.localScale = new Vector3(1, 1, 1);
                        perableobj.gameObject.SetActive(true);
                    }
                }
            }
            if (itemBetList[i].y * -1 < noBottomy)
                break;
        }
        bool isOk = false;
        bool topny = false;
        for (int i = 0; i < itemBetList.Count; i++)
        {
            if (itemBetList[i].myObject != null)
            {
                topny = true;
                isOk = true;
                if (itemBetList[i].IsTopIn(topy + deleteTopLenght, topy + deleteBottomLenght))
                {
                    isOk = false;
                }
                if (itemBetList[i].IsBottomIn(topy + deleteTopLenght, topy + deleteBottomLenght))
                {
                    isOk = false;
                }
                if (isOk)
                {
                    itemBetList[i].myObject.SetActive(false);
                    itemPool.AddItemPool(itemBetList[i].myObject, itemBetList[i].itemT);
                    itemBetList[i].myObject = null;
                }
            }
            else
            {
                if (topny)
                    break;
            }
        }
    }

    /// <summary>
    /// Dictionary enumerates Keys and Values in matching order, so option k's label and cnType[k]
    /// refer to the same entry. A null argument changes nothing. Keys are appended to cnType.
    /// Because curCountr is set to the first key, Update sees no change while the dropdown stays on
    /// option 0.
    /// </summary>
    public void InitCountryName(Dictionary<int,string> countryName = null)
    {
        if (countryName != null)
        {
            List<string> cnN = new List<string>();
            foreach (var item in countryName.Values)
            {
                cnN.Add(item);
            }
            foreach (var item in countryName.Keys)
            {
                cnType.Add(item);
            }
            dpCountry.ClearOptions();
            dpCountry.AddOptions(cnN);

            dpCountryS.ClearOptions();
            dpCountryS.AddOptions(cnN);
            curCountr = cnType[0];
        }
    }
    #endregion
}
