/*
 * Shows a player's Big2 game records. Opening the page hides the detail panels, subscribes to the
 * history-query event and sends a history query to the server. The reply's JSON strings are stored
 * in one shared list and fill two parallel sets of list items and detail panels: the plain fields
 * and the S-suffixed ones. Record 0 is shown first. Clicking a list item shows that record in both
 * sets; the click listeners are wired in OnEnable and removed in OnDisable. Seats are rotated so
 * that slot 0 holds the record's chair when that chair is non-negative.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientProto;
using Big2Proto;
using Game14;
using UnityEngine.Events;

public class UIGame14HistoryPage : MonoBehaviour
{
	[SerializeField]
	private GameObject mLeftRoot;
	[SerializeField]
	private GameObject mRightRoot;
	[SerializeField]
	private UIGame14Player[] mGame14PlayerArray;
	[SerializeField]
    private HistoryMy cardManager;

	[SerializeField]
	private Button btnClose;
	[SerializeField]
	private Text roomNum;
	[SerializeField]
	private Text gameStakes;
	[SerializeField]
	private Text pGameNum;

	[SerializeField]
	private UIGame14HistoryPageItem[] mHistoryPageItemArray;

	/// <summary>
	/// Record JSON strings in display order. Index i matches item i in both item arrays and is the
	/// index SetPageShow parses.
	/// </summary>
	private List<string> mHistoryList = new List<string>();

	/// <summary>
	/// The click delegates are kept so that OnDisEnable can remove the exact instances it added,
	/// because a newly built lambda would not match them.
	/// </summary>
	private List<UnityAction> mItemActions = new List<UnityAction>();
	private List<UnityAction> mItemActionsS = new List<UnityAction>();

	[SerializeField]
	private GameObject mLeftRootS;
	[SerializeField]
	private GameObject mRightRootS;
	[SerializeField]
	private UIGame14Player[] mGame14PlayerArrayS;
	[SerializeField]
	private HistoryMy cardManagerS;

	[SerializeField]
	private Button btnCloseS;
	[SerializeField]
	private Text roomNumS;
	[SerializeField]
	private Text gameStakesS;
	[SerializeField]
	private Text pGameNumS;

	[SerializeField]
	private UIGame14HistoryPageItem[] mHistoryPageItemArrayS;


	[SerializeField]
	private GameObject horizontalRoot;
	[SerializeField]
	private GameObject verticalRoot;

	// Use this for initialization
	void Start()
	{

	}

    // Update is called once per frame
    void Update()
	{
		// 竖屏处理
		if (Screen.width > Screen.height) {
			// A landscape screen such as 1920x1080 keeps scale 1, and a portrait screen scales the
			// vertical root by 1.2 in x and y.
			verticalRoot.transform.localScale = new Vector3 (1f, 1f, 1f);
		} else {
			verticalRoot.transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
		}
	}

	void OnEnable()
	{
		btnClose.onClick.AddListener(BtnClose);
		btnCloseS.onClick.AddListener(BtnClose);


		for (int i = 0; i < mHistoryPageItemArray.Length; i++)
		{
			// Copying the index gives each closure its own value. If the closures captured i
			// directly, every click would see the loop's final value, Length.
			int tempI = i;
			UnityAction action = ()=> {
				HandleHistoryItemEvent(mHistoryPageItemArray[tempI].gameObject);
			};
			mItemActions.Add(action);
			// Every item in both arrays needs a Button component, and the S array must be at least
			// as long as the plain one, because both are indexed with the same i.
			mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.AddListener(action);

			UnityAction actionS = () => {
				HandleHistoryItemEvent(mHistoryPageItemArrayS[tempI].gameObject);
			};
			mItemActionsS.Add(actionS);
			mHistoryPageItemArrayS[i].gameObject.GetComponent<Button>().onClick.AddListener(actionS);
		}
	}

	void OnDisable()
	{
		OnDisEnable();
	}

	/// <summary>
	/// Unity only calls OnDisable, not this name, so OnDisable calls it.
	/// </summary>
	void OnDisEnable()
	{
		btnClose.onClick.RemoveListener(BtnClose);
		btnCloseS.onClick.RemoveListener(BtnClose);


		// Both arrays are indexed by the stored count, which equals the plain array's length from
		// OnEnable.
		for (int i = 0; i < mItemActions.Count; i++)
		{
			// The delegates stored in OnEnable are removed so they match the ones added there.
			mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(mItemActions[i]);

			mHistoryPageItemArrayS[i].gameObject.GetComponent<Button>().onClick.RemoveListener(mItemActionsS[i]);

		}
		// Clearing keeps the lists aligned with the item arrays for the next OnEnable, which
		// appends a fresh set.
		mItemActions.Clear();
		mItemActionsS.Clear();
	}

    void OnDestroy()
    {
	

	    // The null check skips unsubscribing when no notifier instance is returned.
	    if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
	    {
		    GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY,
			    new EventNotify(HandleQueryHistoryEvent));
	    }

    }

	public void OpenHistoryPage()
	{
		// The detail panels stay hidden until a non-empty reply fills them, so the previous record
		// is not shown while the page waits.
		mLeftRoot.SetActive(false);
		mRightRoot.SetActive(false);

		mLeftRootS.SetActive(false);
		mRightRootS.SetActive(false);


		// Removing the handler before adding it keeps repeated opens from stacking handlers,
		// provided the notifier matches equal delegates, which are equal when they share the same
		// target and method.
		GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY,
			new EventNotify(HandleQueryHistoryEvent));

		GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY,
			new EventNotify(HandleQueryHistoryEvent));

        // The network page is popped only when the reply holds at least one record, so an empty
        // reply leaves it pushed.
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
	    var req = new CS_CMD_QUERY_GAMEHISTORY
	    {
		    cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY,
		    gameid = ((int)GameConfig.enGameName.Big2).ToString()
	    };
	    var reqJson = JsonUtility.ToJson(req);
	    NetworkManager.Send(reqJson, false);
	    print("history page send to server: " + Time.realtimeSinceStartup);
    }

	void BtnClose()
	{
		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));
        UGUITools.Pop(UGUITools.S_GAME14_BIG2HistoryPage);
	}

	void HandleQueryHistoryEvent(int iEventID, object args)
	{
		print("history page get from server time : " + Time.realtimeSinceStartup);
		EventArgs_GameHistory eventArgs = (EventArgs_GameHistory)args;
		mHistoryList.Clear();

		if (eventArgs.historyList != null)
		{
			// The server's order is reversed, so a list [a, b, c] is stored as [c, b, a] and item
			// 0 gets the server's last entry.
			for (int i = eventArgs.historyList.Count - 1; i >= 0; i--)
			{
				mHistoryList.Add(eventArgs.historyList[i]);
			}
		}
		// With an empty or null history the roots stay hidden and the network page is not popped.
		if (mHistoryList.Count > 0)
		{
			// Records beyond the item count are not displayed. With 5 items and 8 records, records
			// 5 to 7 get no item.
			for (int i = 0; i < mHistoryPageItemArray.Length; i++)
			{
				if (i < mHistoryList.Count)
				{
					mHistoryPageItemArray[i].gameObject.SetActive(true);
					mHistoryPageItemArray[i].SetDisplay(mHistoryList[i]);

					mHistoryPageItemArrayS[i].gameObject.SetActive(true);
					mHistoryPageItemArrayS[i].SetDisplay(mHistoryList[i]);

				}
				else
				{
					mHistoryPageItemArray[i].gameObject.SetActive(false);

					mHistoryPageItemArrayS[i].gameObject.SetActive(false);
				}
			}

            // Record 0 is shown by default, and this also marks item 0 as selected.
            SetPageShow(0);
			SetPageShowS(0);

			mLeftRoot.SetActive(true);
			mRightRoot.SetActive(true);

			mLeftRootS.SetActive(true);
			mRightRootS.SetActive(true);

			UGUITools.Pop(UGUITools.S_NETWORKPAGE);
		}
		print("history page open over time : " + Time.realtimeSinceStartup);
	}

	void SetPageShow(int index)
	{
		for (int i = 0; i < mHistoryPageItemArray.Length; i++)
		{
			if (i != index)
			{
				mHistoryPageItemArray[i].UnSelected();
			}
			else
			{
				mHistoryPageItemArray[i].Selected();
			}
		}


		// The record is parsed again on every call, because the list stores only strings.
		GameHistory history = JsonUtility.FromJson<GameHistory>(mHistoryList[index]);

		roomNum.text = history.roomId.ToString();
		pGameNum.text = history.uniqueId.ToString();
		gameStakes.text = history.blind.ToString();

		int tmpcur = 0;
		Debug.Log("我的座位是++++++++++++++++++++++++++" + history.chair);
		// A non-negative chair starts the seat rotation at that chair and swaps slot 0's player
		// view for the hand view.
		if (history.chair >= 0)//回放的是自己
		{
			mGame14PlayerArray[0].gameObject.SetActive(false);
			cardManager.gameObject.SetActive(true);
			tmpcur = history.chair;
		}
 		else//玩家回放的是其他人
		{
			mGame14PlayerArray[0].gameObject.SetActive(true);
			cardManager.gameObject.SetActive(false);
 		}

		// Slot j gets chair (start + j) mod 4. With chair 2 the slots hold chairs 2, 3, 0, 1, and
		// with a negative chair they hold 0, 1, 2, 3.
		for (int j = 0; j < 4; j++)
		{
			mGame14PlayerArray[j].mCurPosition = tmpcur;
			mGame14PlayerArray[j].ShowSitData(tmpcur);

			tmpcur++;
			tmpcur = (tmpcur > 3) ? 0 : tmpcur;
		}

		hisMemberInfo[] tmpMemberInfo = history.memList;
 
		// HiddenSitBtn receives true on every slot only when the chair is negative.
		for (int i = 0; i < 4; i++)
		{
	       	if (history.chair >= 0)
			{
				mGame14PlayerArray[i].HiddenSitBtn(false);
			}
			else
			{
				mGame14PlayerArray[i].HiddenSitBtn(true);
			}
		}
         
		// The member in the record's chair feeds the hand view along with the record's leftover
		// cards. Every other member goes to the slot whose mCurPosition equals their chair, so a
		// member whose chair matches no slot is not shown.
		for (int i = 0; i < tmpMemberInfo.Length; i++)
		{
			if (history.chair == tmpMemberInfo[i].iChairId)
			{
				/// init hand card
				cardManager.WriteData(history.chair, history.handLeftCard, tmpMemberInfo[i].winJetton, tmpMemberInfo[i].totalJetton, tmpMemberInfo[i].name, tmpMemberInfo[i].icon);
			}
			else
			{
				for (int j = 0; j < 4; j++)
				{
					if (mGame14PlayerArray[j].mCurPosition == tmpMemberInfo[i].iChairId)
					{
						/// init hand card
						Debug.Log("进入其他人的数据显示");
						mGame14PlayerArray[j].RemainCardNum(tmpMemberInfo[i].cardCount);
						mGame14PlayerArray[j].HeadAndIcon(tmpMemberInfo[i].winJetton, tmpMemberInfo[i].totalJetton,tmpMemberInfo[i].name,tmpMemberInfo[i].icon);
					}
				}
			}
		}
	}

	/// <summary>
	/// Repeats the steps of SetPageShow on the S-suffixed fields, reading the same record from
	/// mHistoryList.
	/// </summary>
	void SetPageShowS(int index)
	{
		for (int i = 0; i < mHistoryPageItemArrayS.Length; i++)
		{
			if (i != index)
			{
				mHistoryPageItemArrayS[i].UnSelected();
			}
			else
			{
				mHistoryPageItemArrayS[i].Selected();
			}
		}


		GameHistory history = JsonUtility.FromJson<GameHistory>(mHistoryList[index]);

		roomNumS.text = history.roomId.ToString();
		pGameNumS.text = history.uniqueId.ToString();
		gameStakesS.text = history.blind.ToString();

		int tmpcur = 0;
		Debug.Log("我的座位是++++++++++++++++++++++++++" + history.chair);
		if (history.chair >= 0)//回放的是自己
		{
			mGame14PlayerArrayS[0].gameObject.SetActive(false);
			cardManagerS.gameObject.SetActive(true);
			tmpcur = history.chair;
		}
		else//玩家回放的是其他人
		{
			mGame14PlayerArrayS[0].gameObject.SetActive(true);
			cardManagerS.gameObject.SetActive(false);
		}

		for (int j = 0; j < 4; j++)
		{
			mGame14PlayerArrayS[j].mCurPosition = tmpcur;
			mGame14PlayerArrayS[j].ShowSitData(tmpcur);

			tmpcur++;
			tmpcur = (tmpcur > 3) ? 0 : tmpcur;
		}

		hisMemberInfo[] tmpMemberInfo = history.memList;

		for (int i = 0; i < 4; i++)
		{
	     	if (history.chair >= 0)
			{
				mGame14PlayerArrayS[i].HiddenSitBtn(false);
			}
			else
			{
				mGame14PlayerArrayS[i].HiddenSitBtn(true);
			}
		}
        
		for (int i = 0; i < tmpMemberInfo.Length; i++)
		{
			if (history.chair == tmpMemberInfo[i].iChairId)
			{
				/// init hand card
				cardManagerS.WriteData(history.chair, history.handLeftCard, tmpMemberInfo[i].winJetton, tmpMemberInfo[i].totalJetton, tmpMemberInfo[i].name, tmpMemberInfo[i].icon);
			}
			else
			{
				for (int j = 0; j < 4; j++)
				{
					if (mGame14PlayerArrayS[j].mCurPosition == tmpMemberInfo[i].iChairId)
					{
						/// init hand card
						Debug.Log("进入其他人的数据显示");
						mGame14PlayerArrayS[j].RemainCardNum(tmpMemberInfo[i].cardCount);
						mGame14PlayerArrayS[j].HeadAndIcon(tmpMemberInfo[i].winJetton, tmpMemberInfo[i].totalJetton, tmpMemberInfo[i].name, tmpMemberInfo[i].icon);
					}
				}
			}
		}
	}

	void HandleHistoryItemEvent(GameObject itemObj)
	{
		SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
		// Item GameObjects must be named with their index, such as "0" or "1". Any other name
		// makes int.Parse throw, and an index past either array's length fails on access.
		int index = int.Parse(itemObj.name);

		for (int i = 0; i < mHistoryPageItemArray.Length; i++)
		{
			mHistoryPageItemArray[i].UnSelected();

			mHistoryPageItemArrayS[i].UnSelected();
		}
		mHistoryPageItemArray[index].Selected();

		mHistoryPageItemArrayS[index].Selected();

		// Both calls below repeat the selection made above, then fill each detail set from the
		// chosen record.
		SetPageShow(index);

		SetPageShowS(index);
	}
}
