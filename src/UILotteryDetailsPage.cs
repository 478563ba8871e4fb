/*
 * Shows the details of a lottery bet in a scrolling list, kept in two parallel layouts: the fields
 * without the S suffix and the fields with it. GetSendBetData or GetTranscationItemData fills two
 * matching cell lists, one per layout, with a title row, one row per bet and a totals row. It
 * records each row's anchored y in itemY and sets the height of both content panels. Update then
 * calls SetShowContentItem and/or SetShowContentItemS each frame. These take pooled row objects
 * from itemPool for cells entering a window around the panel's scroll position, and return cells
 * that leave a wider window to the pool. Start decides which layouts Update drives, and OnDisable
 * empties the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
// 投注詳情
public class UILotteryDetailsPage : MonoBehaviour {

	/// <summary>
	/// Row prefabs for the first layout: index 0 is the title row, and a bet row with pool type t
	/// uses objItem[t]. objItemS plays the same role for the second layout.
	/// </summary>
	[SerializeField]
	public GameObject[] objItem;

	[SerializeField]
	private Button close;

	/// <summary>
	/// Content panel that rows are parented to; its local y is read as the scroll position and its
	/// height is set from the row count.
	/// </summary>
	[SerializeField]
	private GameObject setParent;

	/// <summary>
	/// Template for the totals row and also for the one-off overall win line placed below it.
	/// </summary>
	[SerializeField]
	protected GameObject totalText;

    [SerializeField]
    private Text titleTxt;

    [SerializeField]
    public GameObject[] objItemS;

    [SerializeField]
    private Button closeS;

    [SerializeField]
    private GameObject setParentS;

    [SerializeField]
    protected GameObject totalTextS;

    [SerializeField]
    private Text titleTxtS;

	private int itemH;

	private LotteryProto.SC_SUBS_SEND_BET   gameMsgS = new LotteryProto.SC_SUBS_SEND_BET();  //游戏数据

	private Dictionary<int, GameObject> gameObj = new Dictionary<int, GameObject>();

	private long myTotalBet;

	private GameObject perableobj;

	/// <summary>
	/// Reference string from the loaded data, written to each title row's TextRef.
	/// </summary>
	private string strf = string.Empty;

	private List<GameObject> gameObjList = new List<GameObject>();

   private int curCountr;

    /// <summary>
    /// True after GetSendBetData and false after GetTranscationItemData; picks which data source
    /// every row writer is given.
    /// </summary>
    private bool isBet;

    /// <summary>
    /// Game-finished flag from the history call; it enables win summing and the overall win line.
    /// </summary>
    private bool isGamef;

    /// <summary>
    /// Set once the overall win line exists in the first layout, so it is instantiated only once
    /// per load; reset on each history load.
    /// </summary>
    private bool totalLineBuilt;

    private bool totalLineBuiltS;

	/// <summary>
	/// Sum of positive wins divided by 10000 (integer division), shown on the overall win line.
	/// </summary>
	private long total;

	private EventArgs_GameHistoryLottery his123 = new EventArgs_GameHistoryLottery();


	/// <summary>
	/// Cells for the first layout; itemBetListV holds equal cells for the second, so each layout
	/// tracks its own row objects. Both lists line up index for index with itemY.
	/// </summary>
	private List<BetListOneCell> itemBetList = new List<BetListOneCell>();

	private List<BetListOneCell> itemBetListV = new List<BetListOneCell>();

	/// <summary>
	/// Scroll windows, all relative to the panel's local y (curY). Cells are considered for showing
	/// only below curY+800, shown when an edge falls inside (curY+600, curY-1000), and recycled
	/// when neither edge falls inside the wider (curY+800, curY-1200). The 200 margin on each side
	/// keeps rows near an edge from being recycled and re-shown on alternate frames.
	/// </summary>
	private float notShowTopLenght = 800;

	private float notShowBttomLenght = 800+800;

	private float addTopLength = 0+600;

	private float addBottomLength = 0 -1000;

	private float deleteTopLenght = 0 + 800;

	private float deleteBottomLenght =0-(800+400);

	private BetListOneCell betListOneCell ;

   private BetListOneCell betListOneCellV;

	/// <summary>
	/// Status text passed to each bet row for live bets; replaced by the message's statusWord.
	/// </summary>
	private string betStatusWord = "Pending";

	/// <summary>
	/// Anchored y of each row in build order: title at -62, first bet at -178, then 100 lower per
	/// row, with the totals row last.
	/// </summary>
	private List<int> itemY = new List<int>();

	private List<int> itemIndex = new List<int>();

	private List<GameObject> gameItem = new List<GameObject>();

	/// <summary>
	/// Scratch value: the pool type of the row being shown, reused as the prefab index.
	/// </summary>
	private int roomType = 1;

	private LotteryItemPool itemPool = new LotteryItemPool();  //具体玩法物体池

	/// <summary>
	/// Header for history data, built by SetTitleData and read by WriteTitleData1.
	/// </summary>
	private TitleData title = new TitleData();

	/// <summary>
	/// Set in Start: when true, Update refreshes only one layout per frame, chosen by the Screen
	/// preference.
	/// </summary>
	private bool isGame40Page;

	/// <summary>
	/// Header fields of a bet; SetTitleData fills only countryType, roomType, periode and bet_time.
	/// </summary>
	public struct TitleData{
		public int countryType;
		public int roomType;
		public int betType;
		public string periode;
		public string betNumber;
		public int odds;
		public int odds_1;
		public int odds_2;
		public int disc;
		public long betJetton;
		public int betType_2;
		public long betActualJetton;
		public string bet_time;
	}
	public struct betHis{
		public int betType;
		public int betType2;
		public long betJetton;
		public string betNumber;
		public long actualBetJetton;
		public int odds;
		public int odds_1;
		public int odds_2;
		public int disc;
		public long win;
	};

	/// <summary>
	/// The page counts as the game-40 variant when DyUIRoot has a LotteryPage child or a
	/// UIGame40Root instance exists. The two variants enable opposite ones of UIWhirlScp and
	/// UIWhirlSet.
	/// </summary>
	void Start () {
		GameObject root = UnityEngine.GameObject.Find("DyUIRoot");

        if (root.transform.Find("LotteryPage") != null || UIGame40Root.GetInstance()!=null)
        {
            isGame40Page = true;

			transform.GetComponent<UIWhirlScp>().enabled = false;
			transform.GetComponent<UIWhirlSet>().enabled = true;
        }
        else
        {
            isGame40Page = false;

			transform.GetComponent<UIWhirlScp>().enabled = true;
			transform.GetComponent<UIWhirlSet>().enabled = false;

		}
	}

    void Update()
    {
        // In the game-40 variant only the layout matching PlayerPrefs Screen is refreshed (1
        // drives the first layout); otherwise both are refreshed every frame.
        if (isGame40Page)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                SetShowContentItem();//横版
            }
            else
            {
                SetShowContentItemS();
            }
        }
        else
        {
            SetShowContentItem();
            SetShowContentItemS();

        }

	}

	void OnEnable()
	{
		// Listeners are added on enable and removed on disable, so enabling the page again doesn't
		// stack handlers.
		close.onClick.AddListener(OnClickClose);
        closeS.onClick.AddListener(OnClickClose);
	}
	void OnDisable()
	{
		close.onClick.RemoveListener(OnClickClose);
        closeS.onClick.RemoveListener(OnClickClose);

		// Pooled row objects are dropped when the page is hidden; each data load calls
		// InitItemPool again.
		itemPool.ClearItemPool();
	}

	//具体投注
	public void GetSendBetData(LotteryProto.SC_SUBS_SEND_BET gameMsg)
	{
        // Builds cells from a live bet message. For two bets, itemY becomes -62, -178, -278, -378
        // and both panels get height 598. betLists needs at least one entry, since the title reads
        // index 0.
        Debug.Log("接收押注信息");
        isBet = true;
        titleTxt.text = "Transaction Details";
        titleTxtS.text = "Transaction Details";

		itemPool.InitItemPool();
		gameMsgS = gameMsg;
		strf = gameMsg.strRef;
		betStatusWord = gameMsg.statusWord;
		// YSet is the row anchor. X steps alongside it as each cell's first argument (0 for the
		// title, then -116, -216 and so on), always 62 above the anchor.
		int YSet = -62;
		float X = 0;
		//title
		itemY.Add(YSet);
		YSet -= 116;
		betListOneCell = new BetListOneCell(X, gameMsg.betLists[0],LotteryItemPool.itemType.Title);
         betListOneCellV = new BetListOneCell(X, gameMsg.betLists[0], LotteryItemPool.itemType.Title);
        X -=116;
		itemBetList.Add(betListOneCell);
      itemBetListV.Add(betListOneCellV);

		//add all
		long bet = 0;
		long diss = 0;
		long subb = 0;
		for (int s = 0; s < gameMsg.betLists.Length; s++) {
			itemY.Add(YSet);
			YSet -= 100;
			// Every bet row takes its pool type from the first bet's roomType: 1 or 2 map to 1,
			// and higher values map to roomType-1 (for example 5 maps to 4).
			betListOneCell = new BetListOneCell(X, gameMsg.betLists [s], (LotteryItemPool.itemType)(gameMsg.betLists [0].roomType <= 2 ? 1 : (gameMsg.betLists[0].roomType-1)));
            betListOneCellV = new BetListOneCell(X, gameMsg.betLists[s], (LotteryItemPool.itemType)(gameMsg.betLists[0].roomType <= 2 ? 1 : (gameMsg.betLists[0].roomType - 1)));
            // Totals: bet sums the stakes, subb sums the actual stakes and diss sums their
            // difference. For example, stakes 1000 and 500 with actual stakes 950 and 500 give
            // 1500, 50 and 1450.
            bet += gameMsg.betLists [s].betJetton;
			subb += gameMsg.betLists[s].betActualJetton;
            diss += gameMsg.betLists [s].betJetton - gameMsg.betLists [s].betActualJetton;
          
			itemBetList.Add(betListOneCell);
            itemBetListV.Add(betListOneCellV);
            X -=100;
		}

		// The net stake is what the title row shows as Total Bet.
		myTotalBet = subb;

		// roomType -1 marks this cell as the totals row for the show pass.
		betListOneCell = new BetListOneCell(X, bet, diss, subb, -1, LotteryItemPool.itemType.Money);
        betListOneCellV = new BetListOneCell(X, bet, diss, subb, -1, LotteryItemPool.itemType.Money);
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);
        X -=100;
		itemY.Add(YSet);
		YSet  -= 100;

        // The height is -(YSet-120). With n bets YSet ends at -278-100n, so the height is
        // 398+100n, leaving room under the totals row for the overall win line.
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596,( YSet -120)*-1);
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, (YSet - 120) * -1);


    }


	//交易詳情
	public void GetTranscationItemData(ClientProto.oneMoveListHistory_Lottery his, bool isbetlist, bool isGameFinish)
	{
        // Builds cells the same way as GetSendBetData, but from a history record. The title comes
        // from TitleData, and rows carry the record's roomType. The total-line flags are reset so
        // a finished game gets its win line again.
        Debug.Log("接收历史信息");
        titleTxt.text = "Details of Bet";
        titleTxtS.text = "Details of Bet";

        isBet = false;

		itemPool.InitItemPool();
		strf = his.strRef;
		totalLineBuilt = false;
		totalLineBuiltS = false;
		isGamef = isGameFinish; 
		int YSet = -62;
		float X = 0;

		itemY.Add(YSet);
		YSet -= 116;
		title = SetTitleData(his);
		betListOneCell = new BetListOneCell(X, his.betDetail[0], his.roomType, LotteryItemPool.itemType.Title);
        betListOneCellV = new BetListOneCell(X, his.betDetail[0], his.roomType, LotteryItemPool.itemType.Title);
		X -= 116;
		itemBetList.Add(betListOneCell);
      itemBetListV.Add(betListOneCellV);

		//重要添加數據
		long bet = 0;
		long diss = 0;
		long subb = 0;
		for (int s = 0; s < his.betDetail.Length; s++) {
			itemY.Add(YSet);
			YSet -= 100;
			betListOneCell = new BetListOneCell(X, his.betDetail[s],his.roomType, (LotteryItemPool.itemType)(his.roomType<=2?1:(his.roomType-1)));
            betListOneCellV = new BetListOneCell(X, his.betDetail[s], his.roomType, (LotteryItemPool.itemType)(his.roomType <= 2 ? 1 : (his.roomType - 1)));
            bet += his.betDetail [s].betJetton;
			subb += his.betDetail [s].actualBetJetton;
			diss += his.betDetail [s].betJetton - his.betDetail [s].actualBetJetton;
			itemBetList.Add(betListOneCell);
          itemBetListV.Add(betListOneCellV);
            X -= 100;

			// Wins count only for a finished game and only when positive. For example, a win of
			// 25000 adds 2 and a win of 9999 adds 0.
			if(isGamef &&his.betDetail[s].win>0)
				total += (his.betDetail[s].win / 10000);



		}
		myTotalBet = subb;

		betListOneCell = new BetListOneCell(X, bet, diss, subb, -1, LotteryItemPool.itemType.Money);
        betListOneCellV = new BetListOneCell(X, bet, diss, subb, -1, LotteryItemPool.itemType.Money);
        itemBetList.Add(betListOneCell);
        itemBetListV.Add(betListOneCellV);
        X -= 100;

		itemY.Add(YSet);

		YSet -= 100;
        setParentS.GetComponent<RectTransform>().sizeDelta = new Vector2(596, (YSet - 120) * -1);
        setParent.GetComponent<RectTransform>().sizeDelta = new Vector2(596, ( YSet -120)*-1);


    }


	private void OnClickClose()
	{
		// Plays the click sound, then pops the UI registered as S_GAME40_SENDBET.
		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UGUITools.Pop(UGUITools.S_GAME40_SENDBET);
	}
		
	/// <summary>
	/// Empty here; a derived class can override it.
	/// </summary>
	public virtual void WriteTranscationData(ClientProto.oneMoveListHistory_Lottery data,bool isbetlist, bool isGameFinish)
	{

	}

	public virtual void WriteAllItemData(LotteryProto.SC_SUBS_SEND_BET gameMsg)
	{

	}
	/// <summary>
	/// Copies only the header fields that the title row shows; odds, stakes and bet type keep their
	/// default values.
	/// </summary>
	TitleData SetTitleData(ClientProto.oneMoveListHistory_Lottery data)
	{
		TitleData newdata = new TitleData ();

		newdata.countryType = data.countryType; 
		newdata.roomType = data.roomType;
		newdata.periode = data.periode;
		newdata.bet_time = data.date;  

		return newdata;
	}


    /// <summary>
    /// Second-layout counterpart of SetShowContentItem, with its own cells, panel and flag. Rows
    /// are placed at x 298, title text uses size 17, and the money texts keep their prefab font
    /// size.
    /// </summary>
    void SetShowContentItemS()
    {
        float curY = setParentS.transform.localPosition.y;

        float topLength = curY + notShowTopLenght;

        // bottomLength is -(curY+1600), so the break at the end of the loop fires once a cell's y
        // exceeds curY+1600.
        float bottomLength = (curY + notShowBttomLenght) * -1;
        for (int s = 0; s < itemBetListV.Count; s++)
        {
            if (itemBetListV[s].y < topLength && itemBetListV[s].myObject == null)
            {
                bool isShow = false;

                if (itemBetListV[s].IsTopIn(curY + addTopLength, curY + addBottomLength))
                {
                    isShow = true;
                }

                if (itemBetListV[s].IsBottomIn(curY + addTopLength, curY + addBottomLength))
                {
                    isShow = true;
                }

                if (isShow)
                {
                    if (itemBetListV[s].roomType == -1)
                    {
                        //money
                        perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Money);

                        if (perableobj == null)
                        {
                            perableobj = Instantiate(totalTextS, setParentS.transform) as GameObject;
                            itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Money);
                            perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Money);
                        }
                        perableobj.transform.Find("TextBet").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetListV[s].bet);
                        perableobj.transform.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(itemBetListV[s].dis);

                        perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator( itemBetListV[s].sub);

                        // Marked at once so the overall win line is built only once. That line is
                        // not pooled and is placed 100 below the totals row.
                        if (isGamef && !totalLineBuiltS)
                        {
                            totalLineBuiltS = true;


                            var notalobj = Instantiate(totalTextS, setParentS.transform) as GameObject;
                            notalobj.transform.Find("TextBet").gameObject.SetActive(false);
                            notalobj.transform.Find("TextDis").GetComponent<Text>().text = "Total :";
                            notalobj.transform.Find("TextSub").GetComponent<Text>().text =MoneyConvert.GetThousandsSeparator( total);

                            if (total > 0)
                            {
                                notalobj.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.24f, 0.6f, 0);
                            }
                            else
                            {
                                notalobj.transform.Find("TextSub").GetComponent<Text>().color = new Color(0.87f, 0.18f, 0.18f);
                            }

                            notalobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(298, itemY[s] - 100);

                            notalobj.SetActive(true);
                        }
                    }
                    else if (itemBetListV[s].itemT == LotteryItemPool.itemType.Title)
                    {
                        perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItemS[0], setParentS.transform) as GameObject;
                            itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Title);
                            perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);

                        }

                        // The title prefab's first four children are alternatives: all are hidden,
                        // then only the one chosen by JudgeGameType is shown.
                        for (int v = 0; v < 4; v++)
                        {
                            perableobj.transform.GetChild(v).gameObject.SetActive(false);

                        }
                        if (isBet)
                        {
                            WriteTitleData(perableobj, itemBetListV[s].dataTitleCell1, 17);
                            perableobj.transform.GetChild(JudgeGameType(itemBetListV[s].dataTitleCell1.roomType)).gameObject.SetActive(true);
                        }
                        else
                        {
                            WriteTitleData1(perableobj, title, 17);
                            perableobj.transform.GetChild(JudgeGameType(title.roomType)).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        roomType = (itemBetListV[s].roomType<=2? 1: (itemBetListV[s].roomType - 1));
                        perableobj = itemPool.GetOutItemPool((LotteryItemPool.itemType)roomType);

                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItemS[roomType], setParentS.transform) as GameObject;
                            itemPool.AddItemPool(perableobj, (LotteryItemPool.itemType)roomType);
                            perableobj = itemPool.GetOutItemPool((LotteryItemPool.itemType)roomType);

                        }
                        if (isBet)
                        {
                            perableobj.GetComponent<IAllGameItem>().WriteAllData(itemBetListV[s].dataTitleCell1, betStatusWord);
                        }
                        else
                        {
                            perableobj.GetComponent<IAllGameItem>().WriteTransData(itemBetListV[s].dataTitleCell, title.roomType, false, isGamef);
                        }
                    }
                    // The cell keeps its object, so later frames skip it and the delete pass can
                    // recycle it.
                    itemBetListV[s].myObject = perableobj;
                    perableobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(298, itemY[s]);
                    perableobj.transform.localScale = new Vector3(1, 1, 1);
                    perableobj.gameObject.SetActive(true);

                }

            }
            if ((itemBetListV[s].y * -1) < bottomLength)
            {
                break;
            }

        }


        //delete
        bool realDelete = false;
        bool iscplt = false;

        // This pass assumes the shown cells form one run: after the first cell with an object, the
        // first cell without one ends the scan.
        for (int s = 0; s < itemBetListV.Count; s++)
        {
            if (itemBetListV[s].myObject != null)
            {
                iscplt = true;
                realDelete = true;

                if (itemBetListV[s].IsTopIn(curY + deleteTopLenght, curY + deleteBottomLenght))
                {
                    realDelete = false;
                }

                if (itemBetListV[s].IsBottomIn(curY + deleteTopLenght, curY + deleteBottomLenght))
                {
                    realDelete = false;
                }

                if (realDelete)
                {
                    itemBetListV[s].myObject.SetActive(false);
                    itemPool.AddItemPool(itemBetListV[s].myObject, itemBetListV[s].itemT);
                    itemBetListV[s].myObject = null;
                }
            }
            else
            {
                if (iscplt)
                    break;
            }
        }

    }

	/// <summary>
	/// Fills the first layout each frame. Pass one walks the cells top down. For each cell without
	/// an object whose top or bottom edge lies in the show window, it takes a pooled object of the
	/// cell's type, fills it and places it at (486, itemY[s]). If the pool is empty, it
	/// instantiates, pools and re-takes one. Pass two returns to the pool, under their itemT, any
	/// objects with both edges outside the wider delete window.
	/// </summary>
	void  SetShowContentItem()
	{

		float curY = setParent.transform.localPosition.y;

		float topLength = curY + notShowTopLenght;

		float bottomLength = (curY + notShowBttomLenght) * -1;
		for (int s = 0; s < itemBetList.Count;s ++) {
            // Cells at or above curY+800 are skipped, and cells already shown are left alone.
            if (itemBetList[s].y < topLength && itemBetList[s].myObject == null)
            {
                bool isShow = false;


                if (itemBetList[s].IsTopIn(curY + addTopLength, curY + addBottomLength))
                {
                    isShow = true;
                }

                if (itemBetList[s].IsBottomIn (curY + addTopLength, curY + addBottomLength))
                {
                    isShow = true;
                }

                if (isShow)
                {
                    // Totals row: the pooled money object is rewritten each time it is shown.
                    if (itemBetList[s].roomType == -1)
                    {
                        //money
                        perableobj = itemPool.GetOutItemPool (LotteryItemPool.itemType.Money);

                        if (perableobj == null) {
                            perableobj = Instantiate (totalText, setParent.transform) as GameObject;
                            itemPool.AddItemPool (perableobj, LotteryItemPool.itemType.Money);
                            perableobj = itemPool.GetOutItemPool (LotteryItemPool.itemType.Money);
                        }
                        perableobj.transform.Find ("TextBet").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator(itemBetList [s].bet);
						perableobj.transform.Find ("TextDis").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator(itemBetList [s].dis);



						perableobj.transform.Find("TextSub").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator( itemBetList[s].sub);

						// All three texts are sized from the gross stake, so they share one font
						// size.
						JudgeTextSize (perableobj.transform.Find ("TextBet").GetComponent<Text> (), itemBetList [s].bet);
						JudgeTextSize (perableobj.transform.Find ("TextDis").GetComponent<Text> (), itemBetList [s].bet);
						JudgeTextSize (perableobj.transform.Find ("TextSub").GetComponent<Text> (), itemBetList [s].bet);

						// Built once per load and never pooled. It stays at itemY[s]-100 under the
						// totals row even when that row is recycled. It is green for a positive
						// total and red for zero or less.
						if (isGamef && !totalLineBuilt) {
							totalLineBuilt = true;


							var notalobj = Instantiate (totalText, setParent.transform) as GameObject;
							notalobj.transform.Find ("TextBet").gameObject.SetActive (false);
							notalobj.transform.Find ("TextDis").GetComponent<Text> ().text = "Total :";
							notalobj.transform.Find ("TextSub").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator(total);

							if (total > 0) {
								notalobj.transform.Find ("TextSub").GetComponent<Text> ().color = new Color (0.24f, 0.6f, 0);
							} else {
								notalobj.transform.Find ("TextSub").GetComponent<Text> ().color = new Color (0.87f, 0.18f, 0.18f);
							}

							notalobj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (486, itemY [s] - 100);

							notalobj.SetActive (true);
						}
					} else if (itemBetList [s].itemT == LotteryItemPool.itemType.Title) {
                        perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                        if (perableobj == null)
                        {
                            perableobj = Instantiate(objItem[0], setParent.transform) as GameObject;
                            itemPool.AddItemPool(perableobj, LotteryItemPool.itemType.Title);
                            perableobj = itemPool.GetOutItemPool(LotteryItemPool.itemType.Title);
                         
						}

                        for(int v = 0;v<4;v++)
                        {
                            perableobj.transform.GetChild(v).gameObject.SetActive(false);
                           
                        }
                        if (isBet)
                        {
                           WriteTitleData(perableobj, itemBetList[s].dataTitleCell1,25);
                           perableobj.transform.GetChild(JudgeGameType(itemBetList[s].dataTitleCell1.roomType)).gameObject.SetActive(true);
                        }
                        else
                        {
                            WriteTitleData1(perableobj, title,25);
                            perableobj.transform.GetChild(JudgeGameType(title.roomType)).gameObject.SetActive(true);
                        }
                        
					} 
                    else
                    {
						// Maps roomType to both the pool type and the prefab index: 1 or 2 map to
						// 1, and any other value maps to roomType-1.
						roomType = (itemBetList [s].roomType<=2?1: (itemBetList [s].roomType - 1));
	
						perableobj = itemPool.GetOutItemPool ((LotteryItemPool.itemType)roomType);

						if (perableobj == null) {
							perableobj = Instantiate (objItem [roomType], setParent.transform) as GameObject;
							itemPool.AddItemPool (perableobj, (LotteryItemPool.itemType)roomType);
							perableobj = itemPool.GetOutItemPool ((LotteryItemPool.itemType)roomType);

						}

						// Live bets write from the oneBet plus the status word; history rows write
						// from their detail record with the header's roomType.
						if(isBet)
						{   
							perableobj.GetComponent<IAllGameItem>().WriteAllData(itemBetList[s].dataTitleCell1,betStatusWord);
						}
						else
						{
							perableobj.GetComponent<IAllGameItem>().WriteTransData(itemBetList[s].dataTitleCell,title.roomType,false,isGamef);
						}
					}
                   

					itemBetList[s].myObject = perableobj;
					perableobj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (486, itemY[s]);
					perableobj.transform.localScale = new Vector3(1,1,1);
					perableobj.gameObject.SetActive (true);

				}

			}
			// Stops the show scan at the first cell past curY+1600.
			if ((itemBetList [s].y * -1) < bottomLength)
			{
				break;
			}

		}


		//delete
		bool realDelete = false;
		bool iscplt = false;

		for (int s = 0; s < itemBetList.Count;s ++) {
            if (itemBetList[s].myObject != null)
            {
                iscplt = true;
                realDelete = true;

                if (itemBetList[s].IsTopIn (curY + deleteTopLenght, curY + deleteBottomLenght)) {
					realDelete = false;
				}

				if (itemBetList[s].IsBottomIn(curY + deleteTopLenght, curY + deleteBottomLenght)) {
					realDelete = false;
				}

				if (realDelete) {
					// Deactivated before pooling, so a recycled object stays hidden until it is
					// reused.
					itemBetList[s].myObject.SetActive (false);
					itemPool.AddItemPool (itemBetList[s].myObject, itemBetList[s].itemT);
					itemBetList[s].myObject = null;
				}
			}
			else
			{
				if(iscplt)
					break;
			}
		}


	}

    /// <summary>
    /// Fills a title row from a live bet: the net stake as Total Bet, then country, game type,
    /// period and bet time, plus the reference string.
    /// </summary>
    void WriteTitleData(GameObject obj,LotteryProto.oneBet data,int fontSize)
    {
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyConvert.GetThousandsSeparator(myTotalBet);
        obj.transform.Find("TextTitle").GetComponent<Text>().text =WriteAllCoinData.JudgeCountry(data.countryType) + " " + WriteAllCoinData.GetGameType(data.roomType) + "-" + data.periode + " " + data.bet_time;

        obj.transform.Find("TextRef").GetComponent<Text>().text = strf;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = fontSize;
    }

    /// <summary>
    /// Same output as WriteTitleData, but read from the history header.
    /// </summary>
    void WriteTitleData1(GameObject obj, TitleData data,int fontSize)
    {
        obj.transform.Find("TextNo").GetComponent<Text>().text = "Total Bet: " + MoneyConvert.GetThousandsSeparator(myTotalBet);
        obj.transform.Find("TextTitle").GetComponent<Text>().text = WriteAllCoinData.JudgeCountry(data.countryType) + " " + WriteAllCoinData.GetGameType(data.roomType) + "-" + data.periode + " " + data.bet_time;

        obj.transform.Find("TextRef").GetComponent<Text>().text = strf;
        obj.transform.Find("TextTitle").GetComponent<Text>().fontSize = fontSize;
    }

    /// <summary>
    /// Maps a roomType to which of the title row's four children to show: 1-2 map to 0, 3 to 1, 4-9
    /// and 13 to 2, and 10-12 to 3. Any other value is returned unchanged.
    /// </summary>
    int JudgeGameType(int type)
	{
		switch(type)
		{
		case 1:
		case 2:
			{
				type = 0;
				break;
			}
		case 3:
			{
				type = 1;
				break;
			}
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 13:
			{
				type = 2;
				break;
			}
		case 10:
		case 11:
		case 12:
			{
				type = 3;
				break;
			}
		}
		return type;
	}

	/// <summary>
	/// Shrinks the text for large amounts: above 10,000,000 it uses size 28, above 1,000,000 size
	/// 34, and otherwise 40. For example, 5,000,000 gives 34.
	/// </summary>
	public void JudgeTextSize(Text txt,long curBet)
	{
		if (curBet > 10000000) {
			txt.fontSize = 28;

			txt.fontSize = 28;

			txt.fontSize = 28;
		} else if (curBet > 1000000) {
			txt.fontSize = 34;

			txt.fontSize = 34;

			txt.fontSize = 34;
		} else {
			txt.fontSize = 40;

			txt.fontSize = 40;

			txt.fontSize = 40;
		}
	}
}
