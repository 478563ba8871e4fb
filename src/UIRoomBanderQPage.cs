/*
 * Drives a room-list page that keeps two parallel copies of every control, one unsuffixed and one
 * ending in _v, and updates both together. Opening the page or tapping a tab sends a room-list
 * query for room type tab index plus 2. The reply arrives through GlobalEventNotify and
 * MakeRoomListData expands it into RoomInfo records, which SetData filters by the search box and
 * sorts into mRoomListCache. SetShowContentItem runs every frame and recycles a fixed pool of row
 * items over the twelve rows of that cache that the scroll position exposes. A player-count and
 * jackpot query every ten seconds refreshes the member counts of the rows on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRoomBanderQPage : MonoBehaviour
{
	/// <summary>
	/// One room row. roomId carries a two-character prefix before its number wherever sorting or
	/// member counts touch it, because those paths cut it with Substring(2).
	/// </summary>
	public class RoomInfo
	{
		public string roomId;

		public int roomtype;

		/// <summary>
		/// Set from the position of the room in the reply's maxMemberRoomId array, not from a value
		/// in the reply.
		/// </summary>
		public int maxmember;

		public int curMember;

		public long minStakes;

		public long maxStakes;

		/// <summary>
		/// Filled from the minMax entry's max, narrowed from long to int, and used as the key of
		/// the stakes sort.
		/// </summary>
		public int bdStakes;
	}

	/// <summary>
	/// Sort modes held in mNowSortType. NORMAL and ID_UP order rooms the same way, by room number
	/// descending.
	/// </summary>
	public const int TYPE_SORT_NORMAL = 0;

	public const int TYPE_SORT_ID_UP = 1;

	public const int TYPE_SORT_ID_DOWN = 2;

	public const int TYPE_SORT_JETTON_UP = 3;

	public const int TYPE_SORT_JETTON_DOWN = 4;

	public const int TYPE_SORT_PLAYER_UP = 5;

	public const int TYPE_SORT_PLAYER_DOWN = 6;

	[SerializeField]
	private Button mHomeButton;

	[SerializeField]
	private Button mCashierButton;

	[SerializeField]
	private Button mQuickStartButton;

	[SerializeField]
	private Button mRoomIDSortButton;

	[SerializeField]
	private Button mRoomStakesSortButton;

	[SerializeField]
	private Button mRoomHumanCountSortButton;

	[SerializeField]
	private Button mHomeButton_v;

	[SerializeField]
	private Button mCashierButton_v;

	[SerializeField]
	private Button mQuickStartButton_v;

	[SerializeField]
	private Button mRoomIDSortButton_v;

	[SerializeField]
	private Button mRoomStakesSortButton_v;

	[SerializeField]
	private Button mRoomHumanCountSortButton_v;

	/// <summary>
	/// Room-type tabs. Each tab GameObject's name must parse as its own index, because
	/// HandleRoomTapEvent reads the index from the name.
	/// </summary>
	[SerializeField]
	private Button[] mRoomTapArray;

	[SerializeField]
	private Button[] mRoomTapArray_v;

	[SerializeField]
	private InputField mSearchInputField;

	[SerializeField]
	private InputField mSearchInputField_v;

	[SerializeField]
	private GameObject mTableRootObj;

	[SerializeField]
	private GameObject mTableRootObj_v;

	[SerializeField]
	private ScrollRect mTableScroll;

	[SerializeField]
	private ScrollRect mTableScroll_v;

	[SerializeField]
	private Transform mTableItemObj;

	[SerializeField]
	private Transform mTableItemObj_v;

	/// <summary>
	/// Fixed pools of row views. Rows beyond the pool size are never drawn, however long the list
	/// is.
	/// </summary>
	[SerializeField]
	private UIRoomBanderQPageItem[] mItemCache;

	[SerializeField]
	private UIRoomBanderQPageItem[] mItemCache_v;

	/// <summary>
	/// Full list built from the last accepted reply. It is null until a reply arrives and is set
	/// back to null on each tab tap, which makes the sort buttons ignore clicks while a query is
	/// pending.
	/// </summary>
	private List<RoomInfo> mRoomList;

	/// <summary>
	/// Filtered and sorted view of mRoomList. The rows on screen index into this list.
	/// </summary>
	private List<RoomInfo> mRoomListCache = new List<RoomInfo>();

	private int mNowSortType;

	/// <summary>
	/// -1 means no search filter. Any other value keeps only rooms whose id ends with its decimal
	/// digits.
	/// </summary>
	private int mNowSearchRoomNumber = -1;

	/// <summary>
	/// Number of rows drawn from the scroll position onward.
	/// </summary>
	private readonly int ITEM_COUNT_MAX = 12;

	private readonly int ITEM_POSITION_LOCAL_X = 450;

	private readonly int ITEM_POSITION_LOCAL_Y = -25;

	private readonly int ITEM_POSITION_LOCAL_XS = 302;

	private readonly int ITEM_POSITION_LOCAL_YS = -35;

	/// <summary>
	/// Room type sent to the server, equal to tab index plus 2. While it is negative, Update sends
	/// no jackpot queries.
	/// </summary>
	private int mNowRoomType = 2;

	private string mGameID;

	/// <summary>
	/// Time.time after which the next player-count and jackpot query may go out. It starts at 0, so
	/// the first eligible frame sends one at once.
	/// </summary>
	private float mNextQueryJeackPotTime;

	private void Start()
	{
		// Both cashier buttons follow the same login flag, so the two layouts never disagree.
		if (LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier())
		{
			mCashierButton.gameObject.SetActive(true);
			mCashierButton_v.gameObject.SetActive(true);
		}
		else
		{
			mCashierButton.gameObject.SetActive(false);
			mCashierButton_v.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		// The search box is polled every tenth frame instead of through an input event. SearchRoom
		// re-filters only when the parsed number changes.
		if (Time.frameCount % 10 == 0)
		{
			SearchRoom();
		}
		// Example: with mNowRoomType 4 and Time.time 12.3, a query goes out and the next one waits
		// until after 22.3. OpenRoomPage sets the type to -8, which blocks queries until a reply
		// supplies a real room type.
		if (Time.time > mNextQueryJeackPotTime && mNowRoomType >= 0)
		{
			mNextQueryJeackPotTime = Time.time + 10f;
			LMMonoSingleton<LobbyManager>.GetInstance().SendQueryPlayerCountAndJackPot(mGameID, (ClientProto.enRoomType)mNowRoomType);
		}
		// Runs every frame so the row pool follows the scroll position.
		SetShowContentItem();
	}

	private void OnEnable()
	{
		mHomeButton.onClick.AddListener(HandleHomeEvent);
		mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
		mCashierButton.onClick.AddListener(HandleCashierEvent);
		mRoomIDSortButton.onClick.AddListener(HandleIDSortEvent);
		mRoomStakesSortButton.onClick.AddListener(HandleChipsSortEvent);
		mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortEvent);
		mHomeButton_v.onClick.AddListener(HandleHomeEvent);
		mQuickStartButton_v.onClick.AddListener(HandleQuickStartEvent);
		mCashierButton_v.onClick.AddListener(HandleCashierEvent);
		mRoomIDSortButton_v.onClick.AddListener(HandleIDSortEvent);
		mRoomStakesSortButton_v.onClick.AddListener(HandleChipsSortEvent);
		mRoomHumanCountSortButton_v.onClick.AddListener(HandleHumanCountSortEvent);
		// Room tabs use EventTriggerListener delegates rather than Button.onClick, so they are
		// added with += here and removed with Delegate.Remove in OnDisable.
		for (int i = 0; i < mRoomTapArray.Length; i++)
		{
			EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
		}
		// This loop is bounded by mRoomTapArray.Length while it indexes mRoomTapArray_v, so the
		// two tab arrays need the same length.
		for (int j = 0; j < mRoomTapArray.Length; j++)
		{
			EventTriggerListener.Get(mRoomTapArray_v[j].gameObject).onClick += HandleRoomTapEvent;
		}
	}

	/// <summary>
	/// Mirrors OnEnable listener for listener, so disabling and enabling again leaves one
	/// registration per button.
	/// </summary>
	private void OnDisable()
	{
		mHomeButton.onClick.RemoveListener(HandleHomeEvent);
		mQuickStartButton.onClick.RemoveListener(HandleQuickStartEvent);
		mCashierButton.onClick.RemoveListener(HandleCashierEvent);
		mRoomIDSortButton.onClick.RemoveListener(HandleIDSortEvent);
		mRoomStakesSortButton.onClick.RemoveListener(HandleChipsSortEvent);
		mRoomHumanCountSortButton.onClick.RemoveListener(HandleHumanCountSortEvent);
		mHomeButton_v.onClick.RemoveListener(HandleHomeEvent);
		mQuickStartButton_v.onClick.RemoveListener(HandleQuickStartEvent);
		mCashierButton_v.onClick.RemoveListener(HandleCashierEvent);
		mRoomIDSortButton_v.onClick.RemoveListener(HandleIDSortEvent);
		mRoomStakesSortButton_v.onClick.RemoveListener(HandleChipsSortEvent);
		mRoomHumanCountSortButton_v.onClick.RemoveListener(HandleHumanCountSortEvent);
		for (int i = 0; i < mRoomTapArray.Length; i++)
		{
			// Delegate.Remove with a new delegate on the same method removes the earlier
			// registration, as -= would.
			EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick = (EventTriggerListener.VoidDelegate)Delegate.Remove(EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick, new EventTriggerListener.VoidDelegate(HandleRoomTapEvent));
		}
		for (int j = 0; j < mRoomTapArray.Length; j++)
		{
			EventTriggerListener.Get(mRoomTapArray_v[j].gameObject).onClick = (EventTriggerListener.VoidDelegate)Delegate.Remove(EventTriggerListener.Get(mRoomTapArray_v[j].gameObject).onClick, new EventTriggerListener.VoidDelegate(HandleRoomTapEvent));
		}
	}

	private void OnDestroy()
	{
		mHomeButton = null;
		mQuickStartButton = null;
		mCashierButton = null;
		mRoomIDSortButton = null;
		mRoomStakesSortButton = null;
		mRoomHumanCountSortButton = null;
		mHomeButton_v = null;
		mQuickStartButton_v = null;
		mCashierButton_v = null;
		mRoomIDSortButton_v = null;
		mRoomStakesSortButton_v = null;
		mRoomHumanCountSortButton_v = null;
		mRoomTapArray = null;
		mRoomTapArray_v = null;
		mSearchInputField = null;
		mSearchInputField_v = null;
		// Uses the without-create accessor behind a null check, so teardown works whether or not
		// the notifier still exists.
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
		}
	}

	/// <summary>
	/// Entry point. It must run before replies can be handled, because it stores the game id that
	/// MakeRoomListData compares against and subscribes both reply handlers.
	/// </summary>
	public void OpenRoomPage(string strGameID)
	{
		mGameID = strGameID;
		// Unsubscribing before subscribing keeps repeated calls from registering a handler twice.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
		// -10 passes SelectRoomTap's length checks, and SetTapBar clamps it to highlight tab 0.
		// The query is sent with room type -8 and mNowRoomType becomes -8, so jackpot polling
		// waits for the reply's roomType.
		SelectRoomTap(mGameID, -10);
	}

	/// <summary>
	/// Highlights the tab, records the room type and requests its room list. The server reply later
	/// arrives in HandleQueryRoomListEvent.
	/// </summary>
	private void SelectRoomTap(string strGameID, int iIndex)
	{
		// Returns only when iIndex is greater than a tab array's length. Negative values pass
		// through.
		if (iIndex > mRoomTapArray.Length)
		{
			return;
		}
		if (iIndex > mRoomTapArray_v.Length)
		{
			return;
		}
		SetTapBar(iIndex);
		mNowRoomType = iIndex + 2;
		LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, iIndex + 2);
	}

	/// <summary>
	/// Resets every tab in both layouts to hidden image and black text, then marks one tab with its
	/// image and white text. A negative index selects tab 0.
	/// </summary>
	private void SetTapBar(int iIndex)
	{
		for (int i = 0; i < mRoomTapArray.Length; i++)
		{
			// A tab's visual state lives in children named "Image" and "Text".
			GameObject imageObj = mRoomTapArray[i].transform.Find("Image").gameObject;
			if (imageObj != null)
			{
				imageObj.SetActive(false);
			}
			Transform textTrans = mRoomTapArray[i].transform.Find("Text");
			if (!(textTrans != null))
			{
				continue;
			}
			Text tabText = textTrans.GetComponent<Text>();
			if (tabText != null)
			{
				tabText.color = Color.black;
			}
		}
		for (int j = 0; j < mRoomTapArray_v.Length; j++)
		{
			GameObject imageObj_v = mRoomTapArray_v[j].transform.Find("Image").gameObject;
			if (imageObj_v != null)
			{
				imageObj_v.SetActive(false);
			}
			Transform textTrans_v = mRoomTapArray_v[j].transform.Find("Text");
			if (!(textTrans_v != null))
			{
				continue;
			}
			Text tabText_v = textTrans_v.GetComponent<Text>();
			if (tabText_v != null)
			{
				tabText_v.color = Color.black;
			}
		}
		// iIndex < 0 ? 0 : iIndex maps the -10 from OpenRoomPage, or a reply room type below 2,
		// onto the first tab.
		GameObject selImageObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
		if (selImageObj != null)
		{
			selImageObj.SetActive(true);
		}
		GameObject selTextObj = mRoomTapArray[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
		if (selTextObj != null)
		{
			Text selText = selTextObj.GetComponent<Text>();
			if (selText != null)
			{
				selText.color = Color.white;
			}
		}
		GameObject selImageObj_v = mRoomTapArray_v[iIndex < 0 ? 0 : iIndex].transform.Find("Image").gameObject;
		if (selImageObj_v != null)
		{
			selImageObj_v.SetActive(true);
		}
		GameObject selTextObj_v = mRoomTapArray_v[iIndex < 0 ? 0 : iIndex].transform.Find("Text").gameObject;
		if (!(selTextObj_v != null))
		{
			return;
		}
		Text selText_v = selTextObj_v.GetComponent<Text>();
		if (selText_v != null)
		{
			selText_v.color = Color.white;
		}
	}

	/// <summary>
	/// Shows any server message first. A numeric message is treated as a localisation key and any
	/// other text is shown as it stands. The reply's room type is then adopted, and the list is
	/// reset to most players first and scrolled back to the top.
	/// </summary>
	private void HandleQueryRoomListEvent(int iEventID, object args)
	{
		// The notifier passes the reply as object, so the cast relies on this handler being
		// subscribed only to EVENT_CMD_QUERY_ROOMLIST.
		EventArgs_QueryRoomList roomListArgs = (EventArgs_QueryRoomList)args;
		ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes = roomListArgs.mQueryRoomListRes;
		if (queryRoomListRes.body.willShowMessage != null && queryRoomListRes.body.willShowMessage.Length > 0)
		{
			int langId = 0;
			string message = string.Empty;
			// Example: a message of "42" is looked up as a language key, while "Server busy" fails
			// TryParse and is shown as it is.
			if (int.TryParse(queryRoomListRes.body.willShowMessage, out langId))
			{
				message = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)langId);
			}
			else
			{
				message = queryRoomListRes.body.willShowMessage;
			}
			if (message != null && message != string.Empty)
			{
				GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
				if (messageBoxObj != null)
				{
					UIMessageBoxPage messageBox = messageBoxObj.GetComponent<UIMessageBoxPage>();
					if (messageBox != null)
					{
						messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), message, HandleMessageBoxEvent);
					}
				}
			}
		}
		// A reply for another game id leaves mRoomList as it was, and that is null after a tab
		// tap. The check below then logs an error.
		MakeRoomListData(queryRoomListRes);
		if (mRoomList != null)
		{
			mNowRoomType = queryRoomListRes.body.roomType;
			// Turns the room type back into a tab index, so a type of 3 highlights tab 1.
			SetTapBar(queryRoomListRes.body.roomType - 2);
			SetData(TYPE_SORT_PLAYER_DOWN);
			mTableScroll.verticalNormalizedPosition = 1f;
			mTableScroll_v.verticalNormalizedPosition = 1f;
			// Stores the coin total from the reply, then raises the header-chips event so other
			// views can refresh the displayed coins.
			LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(queryRoomListRes.body.allCoin);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
		}
		else
		{
			Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
		}
	}

	/// <summary>
	/// Builds mRoomList in several passes over the reply: room ids first, then max members, current
	/// members, blinds and stakes. Each later pass updates only rooms whose id string matches one
	/// already created.
	/// </summary>
	private void MakeRoomListData(ClientProto.SC_CMD_QUERY_ROOMLIST queryRoomListRes)
	{
		if (mGameID != queryRoomListRes.body.gameid)
		{
			return;
		}
		ClientProto.RoomList roomList = queryRoomListRes.body.roomList;
		if (roomList == null)
		{
			return;
		}
		if (roomList.roomId == null)
		{
			return;
		}
		// The id list is comma separated, and each entry is a single id or an inclusive numeric
		// range. Example: "3-5,9" yields rooms "3", "4", "5" and "9". Empty entries, such as the
		// one after a trailing comma, are skipped.
		string[] roomIds = roomList.roomId.Split(',');
		mRoomList = new List<RoomInfo>();
		for (int i = 0; i < roomIds.Length; i++)
		{
			if (roomIds[i] == null || roomIds[i] == string.Empty)
			{
				continue;
			}
			if (roomIds[i].IndexOf("-") >= 0)
			{
				string[] range = roomIds[i].Split('-');
				// Both range ends must parse as int, and the loop runs with int.Parse re-evaluated
				// on every pass.
				for (int j = int.Parse(range[0]); j <= int.Parse(range[1]); j++)
				{
					RoomInfo roomInfo = new RoomInfo();
					roomInfo.roomId = j.ToString();
					mRoomList.Add(roomInfo);
				}
			}
			else
			{
				RoomInfo singleRoom = new RoomInfo();
				singleRoom.roomId = roomIds[i].ToString();
				mRoomList.Add(singleRoom);
			}
		}
		// The array index k is itself the member limit. Example: maxMemberRoomId[6] = "AQ01,AQ03"
		// sets maxmember 6 on those two rooms.
		for (int k = 0; k < roomList.maxMemberRoomId.Length; k++)
		{
			string[] memberRoomIds = roomList.maxMemberRoomId[k].Split(',');
			for (int l = 0; l < memberRoomIds.Length; l++)
			{
				if (memberRoomIds[l] == null || memberRoomIds[l] == string.Empty)
				{
					continue;
				}
				if (memberRoomIds[l].IndexOf("-") >= 0)
				{
					string[] memberRange = memberRoomIds[l].Split('-');
					for (int m = int.Parse(memberRange[0]); m <= int.Parse(memberRange[1]); m++)
					{
						SetMaxMember(m.ToString(), k);
					}
				}
				else
				{
					SetMaxMember(memberRoomIds[l], k);
				}
			}
		}
		// Member counts come from a compact start-id plus count-list form, not from per-room
		// entries. See SetRoomListsCurMember.
		SetRoomListsCurMember(queryRoomListRes.body.playerCount);
		// Each blind entry applies its small and big values as minStakes and maxStakes to every
		// listed room.
		for (int n = 0; n < queryRoomListRes.body.roomList.blind.Length; n++)
		{
			roomIds = queryRoomListRes.body.roomList.blind[n].room.Split(',');
			for (int p = 0; p < roomIds.Length; p++)
			{
				if (roomIds[p] == null || roomIds[p] == string.Empty)
				{
					continue;
				}
				if (roomIds[p].IndexOf("-") >= 0)
				{
					string[] blindRange = roomIds[p].Split('-');
					for (int id = int.Parse(blindRange[0]); id <= int.Parse(blindRange[1]); id++)
					{
						SetMinMaxCoin(id.ToString(), queryRoomListRes.body.roomList.blind[n].small, queryRoomListRes.body.roomList.blind[n].big);
					}
				}
				else
				{
					SetMinMaxCoin(roomIds[p], queryRoomListRes.body.roomList.blind[n].small, queryRoomListRes.body.roomList.blind[n].big);
				}
			}
		}
		// Each minMax entry applies only its max, as bdStakes, to every listed room.
		for (int t = 0; t < queryRoomListRes.body.roomList.minMax.Length; t++)
		{
			roomIds = queryRoomListRes.body.roomList.minMax[t].room.Split(',');
			for (int u = 0; u < roomIds.Length; u++)
			{
				if (roomIds[u] == null || roomIds[u] == string.Empty)
				{
					continue;
				}
				if (roomIds[u].IndexOf("-") >= 0)
				{
					string[] stakeRange = roomIds[u].Split('-');
					for (int id = int.Parse(stakeRange[0]); id <= int.Parse(stakeRange[1]); id++)
					{
						SetBanderCoin(id.ToString(), queryRoomListRes.body.roomList.minMax[t].max);
					}
				}
				else
				{
					SetBanderCoin(roomIds[u], queryRoomListRes.body.roomList.minMax[t].max);
				}
			}
		}
	}

	/// <summary>
	/// Expands a start room id and a comma-separated count list into per-room counts. Example:
	/// startRoomId "AQ007" and count "3,,5" give start 7 and pad width 3. Room 7 becomes "AQ007"
	/// with 3 players, room 8 becomes "BQ008" with 0, and room 9 becomes "AQ009" with 5.
	/// </summary>
	private void SetRoomListsCurMember(ClientProto.RoomPlayerCount playerCount)
	{
		string[] counts = playerCount.count.Split(',');
		// The first two characters of startRoomId are dropped and the rest must parse as an int.
		int startId = int.Parse(playerCount.startRoomId.Substring(2));
		for (int roomNum = int.Parse(playerCount.startRoomId.Substring(2)); roomNum < int.Parse(playerCount.startRoomId.Substring(2)) + counts.Length; roomNum++)
		{
			if (counts[roomNum - startId] == null || counts[roomNum - startId] == string.Empty)
			{
				SetCurMember(roomNum.ToString(), 0, playerCount.startRoomId.Substring(2).Length);
			}
			else
			{
				SetCurMember(roomNum.ToString(), int.Parse(counts[roomNum - startId]), playerCount.startRoomId.Substring(2).Length);
			}
		}
	}

	/// <summary>
	/// Linear search that updates only the first room with an exactly equal id. Ids not in the list
	/// are ignored.
	/// </summary>
	private void SetBanderCoin(string roomId, long coinNum)
	{
		for (int i = 0; i < mRoomList.Count; i++)
		{
			if (mRoomList[i].roomId == roomId)
			{
				// The long value is cast to int, and values outside the int range do not survive
				// the cast.
				mRoomList[i].bdStakes = (int)coinNum;
				break;
			}
		}
	}

	private void SetMinMaxCoin(string roomId, long min, long max)
	{
		for (int i = 0; i < mRoomList.Count; i++)
		{
			if (mRoomList[i].roomId == roomId)
			{
				mRoomList[i].minStakes = min;
				mRoomList[i].maxStakes = max;
				break;
			}
		}
	}

	private void SetMaxMember(string roomId, int maxMember)
	{
		for (int i = 0; i < mRoomList.Count; i++)
		{
			if (mRoomList[i].roomId == roomId)
			{
				mRoomList[i].maxmember = maxMember;
				break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the full room id from a bare number. Even numbers take the "BQ" prefix and odd
	/// numbers "AQ", padded with zeros to len. PadLeft never shortens, so 1234 with len 3 stays
	/// "1234".
	/// </summary>
	private void SetCurMember(string roomId, int curMember, int len)
	{
		if (int.Parse(roomId) % 2 == 0)
		{
			string paddedId = roomId.PadLeft(len, '0');
			roomId = "BQ" + paddedId;
		}
		else
		{
			string paddedId = roomId.PadLeft(len, '0');
			roomId = "AQ" + paddedId;
		}
		// Member counts can arrive from the jackpot push before any room list exists, so a null
		// list is allowed here.
		if (mRoomList != null)
		{
			for (int i = 0; i < mRoomList.Count; i++)
			{
				if (mRoomList[i].roomId == roomId)
				{
					mRoomList[i].curMember = curMember;
					break;
				}
			}
		}
	}

	private void HandleMessageBoxEvent(enBoxType eType)
	{
		UGUITools.Pop(UGUITools.S_MESSAGEBOX);
	}

	private void HandleCashierEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		Debug.Log("现金兑换");
		Debug.Log("现金兑换");
		// The bank page variant depends on the application identifier and the platform. Any
		// identifier other than the live one, or a Windows player, gets the regular bank page.
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			GameObject bankPageObj = UGUITools.Push(UGUITools.S_BANKPAGE, false);
			if (bankPageObj != null)
			{
				// The regular bank page has two component types, and
				// LoginManager.IsBankRequireRule picks which one to look for on the pushed object.
				if (LoginManager.IsBankRequireRule)
				{
					UIBankPageForVertical bankPageForVertical = bankPageObj.GetComponent<UIBankPageForVertical>();
					if (bankPageForVertical != null)
					{
						bankPageForVertical.OpenBankPage(false, true, string.Empty, false);
					}
				}
				else
				{
					UIBankPage bankPage = bankPageObj.GetComponent<UIBankPage>();
					if (bankPage != null)
					{
						bankPage.OpenBankPage(false, true, string.Empty);
					}
				}
			}
		}
		else
		{
			GameObject gartaroPageObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
			if (gartaroPageObj != null)
			{
				UIBankGartaroPage gartaroPage = gartaroPageObj.GetComponent<UIBankGartaroPage>();
				if (gartaroPage != null)
				{
					gartaroPage.OpenBankPage(false, true, string.Empty);
				}
			}
		}
	}

	private void HandleHomeEvent()
	{
		Debug.Log("返回主界面");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		// Unsubscribes before closing so no reply reaches a closed page. Whichever lobby instance
		// exists closes the page, and UILobby is tried first.
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST, HandleQueryRoomListEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_PLAYERCOUNT_AND_JACKPOT, HandleJackpotAndPlayerCountPushEvent);
		}
		if (UILobby.GetInstance() != null)
		{
			UILobby.GetInstance().CloseRoomPage();
		}
		else if (UILobbyForVerticalReal.GetInstance() != null)
		{
			UILobbyForVerticalReal.GetInstance().CloseRoomPage();
		}
	}

	private void HandleQuickStartEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		GameObject seatPageObj = UGUITools.Push(UGUITools.S_GAME9_UIBDQSEATPAGE, GameConfig.GAME_NAME_BANDARDADU);
		if (seatPageObj != null)
		{
			UIBdQSeatPage seatPage = seatPageObj.GetComponent<UIBdQSeatPage>();
			if (seatPage != null)
			{
				// The seat page receives the stored game id, so OpenRoomPage must have run first.
				seatPage.OpenQuickSeatPage(mGameID);
			}
		}
	}

	private void HandleIDSortEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		// GetNowType turns the click into a concrete ascending or descending mode. The sort is
		// applied only once a room list exists, but the arrow icons change either way.
		int nowType = GetNowType(TYPE_SORT_ID_UP);
		if (mRoomList != null)
		{
			SetData(nowType);
		}
		Debug.Log("ID排序");
	}

	private void HandleChipsSortEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		int nowType = GetNowType(TYPE_SORT_JETTON_UP);
		if (mRoomList != null)
		{
			SetData(nowType);
		}
		Debug.Log("砝码排序");
	}

	private void HandleHumanCountSortEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		int nowType = GetNowType(TYPE_SORT_PLAYER_UP);
		if (mRoomList != null)
		{
			SetData(nowType);
		}
		Debug.Log("人数排序");
	}

	/// <summary>
	/// Chooses the next sort mode for a header click and sets that header's arrow icons in both
	/// layouts. ID goes to ID_DOWN when the current mode is ID_UP or NORMAL and to ID_UP otherwise.
	/// Stakes and players go to DOWN only when their UP mode is current, so each click on the same
	/// header flips the direction.
	/// </summary>
	private int GetNowType(int iWishType)
	{
		if (iWishType == TYPE_SORT_ID_UP)
		{
			// Child 1 of a sort button holds the IconArrowUp and IconArrowDown objects. These
			// lines assume that layout.
			mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
			mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
			mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
			mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
			if (mNowSortType == iWishType || mNowSortType == TYPE_SORT_NORMAL)
			{
				mRoomIDSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
				mRoomIDSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
				mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
				mRoomIDSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
				return TYPE_SORT_ID_DOWN;
			}
		}
		else if (iWishType == TYPE_SORT_JETTON_UP)
		{
			mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
			mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
			mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
			mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
			if (mNowSortType == iWishType)
			{
				mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
				mRoomStakesSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
				mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
				mRoomStakesSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
				return TYPE_SORT_JETTON_DOWN;
			}
		}
		else if (iWishType == TYPE_SORT_PLAYER_UP)
		{
			mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
			mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
			mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(true);
			mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(false);
			if (mNowSortType == iWishType)
			{
				mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
				mRoomHumanCountSortButton.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
				mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowUp").gameObject.SetActive(false);
				mRoomHumanCountSortButton_v.transform.GetChild(1).Find("IconArrowDown").gameObject.SetActive(true);
				return TYPE_SORT_PLAYER_DOWN;
			}
		}
		return iWishType;
	}

	/// <summary>
	/// Handles a tab click. It resets the sort, drops the current list and sends a new query for
	/// room type tab index plus 2. The reply sets the sort to PLAYER_DOWN.
	/// </summary>
	private void HandleRoomTapEvent(GameObject obj, PointerEventData eventData)
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		// The tab's GameObject name is parsed as its index, so it must be a plain integer.
		int tapIndex = int.Parse(obj.name);
		SetTapBar(tapIndex);
		mNowSortType = TYPE_SORT_NORMAL;
		mRoomList = null;
		mNowRoomType = tapIndex + 2;
		LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(mGameID, tapIndex + 2);
	}

	/// <summary>
	/// For the column the current sort uses, child 0 is hidden and child 1 (the arrows) is shown;
	/// the other two columns get the opposite. NORMAL counts as an ID sort.
	/// </summary>
	private void UpdateButtonAndArrow()
	{
		if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP || mNowSortType == TYPE_SORT_ID_DOWN)
		{
			mRoomIDSortButton.transform.GetChild(0).gameObject.SetActive(false);
			mRoomIDSortButton.transform.GetChild(1).gameObject.SetActive(true);
			mRoomHumanCountSortButton.transform.GetChild(0).gameObject.SetActive(true);
			mRoomHumanCountSortButton.transform.GetChild(1).gameObject.SetActive(false);
			mRoomStakesSortButton.transform.GetChild(0).gameObject.SetActive(true);
			mRoomStakesSortButton.transform.GetChild(1).gameObject.SetActive(false);
			mRoomIDSortButton_v.transform.GetChild(0).gameObject.SetActive(false);
			mRoomIDSortButton_v.transform.GetChild(1).gameObject.SetActive(true);
			mRoomHumanCountSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
			mRoomHumanCountSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
			mRoomStakesSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
			mRoomStakesSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
		}
		else if (mNowSortType == TYPE_SORT_JETTON_UP || mNowSortType == TYPE_SORT_JETTON_DOWN)
		{
			mRoomIDSortButton.transform.GetChild(0).gameObject.SetActive(true);
			mRoomIDSortButton.transform.GetChild(1).gameObject.SetActive(false);
			mRoomHumanCountSortButton.transform.GetChild(0).gameObject.SetActive(true);
			mRoomHumanCountSortButton.transform.GetChild(1).gameObject.SetActive(false);
			mRoomStakesSortButton.transform.GetChild(0).gameObject.SetActive(false);
			mRoomStakesSortButton.transform.GetChild(1).gameObject.SetActive(true);
			mRoomIDSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
			mRoomIDSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
			mRoomHumanCountSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
			mRoomHumanCountSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
			mRoomStakesSortButton_v.transform.GetChild(0).gameObject.SetActive(false);
			mRoomStakesSortButton_v.transform.GetChild(1).gameObject.SetActive(true);
		}
		else if (mNowSortType == TYPE_SORT_PLAYER_UP || mNowSortType == TYPE_SORT_PLAYER_DOWN)
		{
			mRoomIDSortButton.transform.GetChild(0).gameObject.SetActive(true);
			mRoomIDSortButton.transform.GetChild(1).gameObject.SetActive(false);
			mRoomHumanCountSortButton.transform.GetChild(0).gameObject.SetActive(false);
			mRoomHumanCountSortButton.transform.GetChild(1).gameObject.SetActive(true);
			mRoomStakesSortButton.transform.GetChild(0).gameObject.SetActive(true);
			mRoomStakesSortButton.transform.GetChild(1).gameObject.SetActive(false);
			mRoomIDSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
			mRoomIDSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
			mRoomHumanCountSortButton_v.transform.GetChild(0).gameObject.SetActive(false);
			mRoomHumanCountSortButton_v.transform.GetChild(1).gameObject.SetActive(true);
			mRoomStakesSortButton_v.transform.GetChild(0).gameObject.SetActive(true);
			mRoomStakesSortButton_v.transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds mRoomListCache from mRoomList using the current search filter and the given sort.
	/// It resizes the scroll content to row height times the filtered count, hides every pooled row
	/// and redraws the visible window.
	/// </summary>
	private void SetData(int iSordType)
	{
		mNowSortType = iSordType;
		UpdateButtonAndArrow();
		mRoomListCache.Clear();
		if (mRoomList != null)
		{
			for (int i = 0; i < mRoomList.Count; i++)
			{
				bool isMatch = false;
				if (mNowSearchRoomNumber == -1)
				{
					isMatch = true;
				}
				else if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
				{
					isMatch = true;
				}
				if (isMatch)
				{
					mRoomListCache.Add(mRoomList[i]);
				}
			}
			if (mTableRootObj != null || mTableItemObj != null)
			{
				// Example: with a row height of 64 and 30 filtered rooms, the content is 1920
				// units tall. Its width is taken from the row template.
				mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
			}
			if (mTableRootObj_v != null || mTableItemObj_v != null)
			{
				mTableRootObj_v.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y * mRoomListCache.Count);
			}
			SortRoomListCache();
			// Every pooled row is hidden first, so SetShowContentItem reassigns them all to the
			// new order instead of keeping rows from the old one.
			for (int j = 0; j < mItemCache.Length; j++)
			{
				mItemCache[j].gameObject.SetActive(false);
			}
			for (int k = 0; k < mItemCache_v.Length; k++)
			{
				mItemCache_v[k].gameObject.SetActive(false);
			}
			SetShowContentItem();
		}
		else
		{
			Debug.Log("roomList is null");
		}
	}

	/// <summary>
	/// Sorts in place by the current mode. Every comparer reads the room number from the id after
	/// its two-character prefix. Ties on stakes or players fall back to ascending room number, so
	/// equal rows keep a fixed order.
	/// </summary>
	private void SortRoomListCache()
	{
		if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
		{
			// b minus a gives descending room numbers for both NORMAL and ID_UP, and ID_DOWN below
			// is ascending.
			mRoomListCache.Sort((RoomInfo a, RoomInfo b) => int.Parse(b.roomId.Substring(2)) - int.Parse(a.roomId.Substring(2)));
		}
		else if (mNowSortType == TYPE_SORT_ID_DOWN)
		{
			mRoomListCache.Sort((RoomInfo a, RoomInfo b) => int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2)));
		}
		else if (mNowSortType == TYPE_SORT_JETTON_UP)
		{
			mRoomListCache.Sort((RoomInfo a, RoomInfo b) => (a.bdStakes != b.bdStakes) ? (a.bdStakes - b.bdStakes) : (int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2))));
		}
		else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
		{
			mRoomListCache.Sort((RoomInfo a, RoomInfo b) => (a.bdStakes != b.bdStakes) ? (b.bdStakes - a.bdStakes) : (int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2))));
		}
		else if (mNowSortType == TYPE_SORT_PLAYER_UP)
		{
			mRoomListCache.Sort((RoomInfo a, RoomInfo b) => (a.curMember != b.curMember) ? (a.curMember - b.curMember) : (int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2))));
		}
		else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
		{
			mRoomListCache.Sort((RoomInfo a, RoomInfo b) => (a.curMember != b.curMember) ? (b.curMember - a.curMember) : (int.Parse(a.roomId.Substring(2)) - int.Parse(b.roomId.Substring(2))));
		}
	}

	/// <summary>
	/// Row virtualisation for both layouts. It hides pooled rows whose room falls outside the
	/// visible window or has left the cache, then fills each window row not already shown with the
	/// first inactive pooled row.
	/// </summary>
	public void SetShowContentItem()
	{
		if (mItemCache == null || mRoomListCache == null)
		{
			return;
		}
		if (mItemCache_v == null || mRoomListCache == null)
		{
			return;
		}
		if (mTableRootObj == null || mTableItemObj == null)
		{
			return;
		}
		if (mTableRootObj_v == null || mTableItemObj_v == null)
		{
			return;
		}
		// Example: content at y 200 with rows 64 high gives (int)3.125 = 3, so rows 3 to 14 are
		// drawn. A negative y gives a negative index, and the fill loops below clamp it to 0.
		int firstIndex = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y);
		int firstIndex_v = (int)(mTableRootObj_v.transform.localPosition.y / mTableItemObj_v.GetComponent<RectTransform>().sizeDelta.y);
		int lastIndex = firstIndex + ITEM_COUNT_MAX;
		int lastIndex_v = firstIndex_v + ITEM_COUNT_MAX;
		for (int i = 0; i < mItemCache.Length; i++)
		{
			// IndexOf compares RoomInfo references, since the class defines no equality. A row
			// still holding a record from an earlier list gets -1 and is hidden.
			int index = mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo);
			if ((index < firstIndex || index >= lastIndex || index == -1) && mItemCache[i].gameObject.activeSelf)
			{
				mItemCache[i].gameObject.SetActive(false);
			}
		}
		for (int j = ((firstIndex >= 0) ? firstIndex : 0); j < lastIndex && j < mRoomListCache.Count; j++)
		{
			RoomInfo item = mRoomListCache[j];
			bool isShown = false;
			for (int k = 0; k < mItemCache.Length; k++)
			{
				if (mItemCache[k].gameObject.activeSelf && mItemCache[k].mFixRoomInfo == item)
				{
					isShown = true;
					break;
				}
			}
			if (isShown)
			{
				continue;
			}
			UIRoomBanderQPageItem freeItem = null;
			for (int l = 0; l < mItemCache.Length; l++)
			{
				if (!mItemCache[l].gameObject.activeSelf)
				{
					freeItem = mItemCache[l];
					break;
				}
			}
			if (freeItem != null)
			{
				freeItem.gameObject.name = item.roomId;
				freeItem.gameObject.SetActive(true);
				// Places the row by its list index. Row j sits j row heights below
				// ITEM_POSITION_LOCAL_Y.
				freeItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * j);
				// The row keeps the RoomInfo that SetDisplay receives. mFixRoomInfo, read above,
				// is how a later frame recognises rows already on screen.
				freeItem.SetDisplay(mGameID, item, j);
			}
		}
		for (int m = 0; m < mItemCache_v.Length; m++)
		{
			int index_v = mRoomListCache.IndexOf(mItemCache_v[m].mFixRoomInfo);
			if ((index_v < firstIndex_v || index_v >= lastIndex_v || index_v == -1) && mItemCache_v[m].gameObject.activeSelf)
			{
				mItemCache_v[m].gameObject.SetActive(false);
			}
		}
		for (int n = ((firstIndex_v >= 0) ? firstIndex_v : 0); n < lastIndex_v && n < mRoomListCache.Count; n++)
		{
			RoomInfo item_v = mRoomListCache[n];
			bool isShown_v = false;
			for (int p = 0; p < mItemCache_v.Length; p++)
			{
				if (mItemCache_v[p].gameObject.activeSelf && mItemCache_v[p].mFixRoomInfo == item_v)
				{
					isShown_v = true;
					break;
				}
			}
			if (isShown_v)
			{
				continue;
			}
			UIRoomBanderQPageItem freeItem_v = null;
			for (int q = 0; q < mItemCache_v.Length; q++)
			{
				if (!mItemCache_v[q].gameObject.activeSelf)
				{
					freeItem_v = mItemCache_v[q];
					break;
				}
			}
			if (freeItem_v != null)
			{
				freeItem_v.gameObject.name = item_v.roomId;
				freeItem_v.gameObject.SetActive(true);
				// This layout spaces rows by a fixed 64 units rather than by the _v template's
				// height, while firstIndex_v is still derived from the template height.
				freeItem_v.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_XS, ITEM_POSITION_LOCAL_YS - 64 * n);
				freeItem_v.SetDisplay(mGameID, item_v, n);
			}
		}
	}

	/// <summary>
	/// Reads the search text, with any value that is empty, non-numeric or negative meaning no
	/// filter. It re-runs SetData with the current sort only when the number changes, and nothing
	/// happens before a room list exists.
	/// </summary>
	private void SearchRoom()
	{
		if (mRoomList != null)
		{
			string searchText = null;
			// The landscape field wins whenever its text is not empty, so the vertical field is
			// read only as a fallback.
			if (!string.IsNullOrEmpty(mSearchInputField.text))
			{
				searchText = mSearchInputField.text;
			}
			else if (mSearchInputField_v.text != null)
			{
				searchText = mSearchInputField_v.text;
			}
			int searchNumber = -1;
			if (searchText == null || searchText == string.Empty)
			{
				searchNumber = -1;
			}
			else if (!int.TryParse(searchText, out searchNumber))
			{
				searchNumber = -1;
			}
			if (searchNumber < 0)
			{
				searchNumber = -1;
			}
			if (searchNumber != mNowSearchRoomNumber)
			{
				mNowSearchRoomNumber = searchNumber;
				SetData(mNowSortType);
			}
		}
	}

	/// <summary>
	/// Handles the periodic push that Update's query triggers. The room-count part updates
	/// curMember on matching rooms through SetRoomListsCurMember, and then the visible rows redraw
	/// their counts.
	/// </summary>
	private void HandleJackpotAndPlayerCountPushEvent(int iEventID, object args)
	{
		EventArgs_PlayerCountAndJackPot pushArgs = (EventArgs_PlayerCountAndJackPot)args;
		ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT playerCountAndJackpotPushRes = pushArgs.mPlayerCountAndJackpotPushRes;
		long jackpotCoin = playerCountAndJackpotPushRes.body.jackpotCoin;
		// The jackpot amount is capped at 99999999 before formatting.
		if (jackpotCoin > 99999999)
		{
			jackpotCoin = 99999999L;
		}
		string thousandsSeparator = MoneyConvert.GetThousandsSeparator(jackpotCoin);
		string jackpotName = playerCountAndJackpotPushRes.body.jackpotName;
		SetRoomListsCurMember(playerCountAndJackpotPushRes.body.roomList);
		SetPlayerCount();
	}

	/// <summary>
	/// Refreshes only active pooled rows in both layouts. Each row re-reads curMember from its
	/// RoomInfo, which SetRoomListsCurMember has just updated in place.
	/// </summary>
	private void SetPlayerCount()
	{
		for (int i = 0; i < mItemCache.Length; i++)
		{
			if (mItemCache[i].gameObject.activeSelf)
			{
				mItemCache[i].SetPlayerCount();
			}
		}
		for (int j = 0; j < mItemCache_v.Length; j++)
		{
			if (mItemCache_v[j].gameObject.activeSelf)
			{
				mItemCache_v[j].SetPlayerCount();
			}
		}
	}
}
