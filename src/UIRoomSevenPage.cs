/*
 * Drives a room-list lobby page in Unity for one poker game, turning a server room-list response
 * into a sortable, searchable, virtualized scrolling table. OpenRoomPage subscribes to the
 * room-list and lobby-message events and sends the first query. Each response passes through
 * HandleQueryRoomListEvent into SetData, which rebuilds mRoomAllLst and its working view
 * mRoomCatchLst. SetDefaultSort then reapplies the stored column sort. Every frame, Update fills a
 * small pool of row items (mItemCatch) with only the rows near the scroll position. A full pool
 * rebuild happens in place of the incremental one on the frame after any sort. Sort, search and
 * room-type buttons all rewrite mRoomCatchLst or request new data, and the pool is redrawn from
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ClientProto;
using Poker7Proto;

public class UIRoomSevenPage : MonoBehaviour
{
    #region Component Variable
    [SerializeField]
    UIRoomSevenPageItem[] mItemCatch; // UI RoomItem Array
    [SerializeField]
    GameObject mTableItemObj; // Item Prefab
    [SerializeField]
    GameObject mTableRootObj; // Table Content Parent Object

    [SerializeField]
    Button[] mRoomTypeButton; // Room Type Button (beginner, medium, high-end)
    [SerializeField]
    Button[] mSortButton; // Table Title Sort Button
    [SerializeField]
    Button mCashierButton; // Cashier Button
    [SerializeField]
    Button mRefreshButton; // Refresh Button
    [SerializeField]
    Button mHomeButton; // Home Button
    [SerializeField]
    InputField mSearchInput; // Room Search Input



    #endregion

    #region Private Variable
    [SerializeField]
    int ITEM_COUNT_MAX = 13; // A page display item's max number. if scroll view has 15 items, with the minimum and maximum are visible. so total = 13 + 2
    [SerializeField]
    float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;
    /// <summary>
    /// Rows above the visible top that are still kept filled, so rows are ready before they scroll
    /// into view.
    /// </summary>
    [SerializeField]
    int READ_AHEAD_COUNT = 2;
    /// <summary>
    /// Local X given to every pooled row when it is placed in the content.
    /// </summary>
    [SerializeField]
    int ITEM_POSITION_LOCAL_X = 540;
    /// <summary>
    /// Local Y of row 0; row i sits one item height lower per index.
    /// </summary>
    [SerializeField]
    int ITEM_POSITION_LOCAL_Y = -25;

    List<RoomInfo> mRoomCatchLst; // Current Exist Room List
    /// <summary>
    /// Unfiltered room list from the last response, and the source that SearchRoom filters from.
    /// </summary>
    List<RoomInfo> mRoomAllLst;
    /// <summary>
    /// Localized history labels, filled in Start in a fixed key order.
    /// </summary>
    List<string> historyStrLst; // History String 
    /// <summary>
    /// Offset between a room-type button index and the server room type: button 0 maps to type 2.
    /// </summary>
    private int HideTypeButton = 2; // 显示按钮从第几个开始
    /// <summary>
    /// Parsed from the game id in OpenRoomPage and passed to each row's SetDisplay.
    /// </summary>
    int mGameId = 6; // Game Id
    /// <summary>
    /// Set by a sort so that the next Update rebuilds the whole pool instead of patching it.
    /// </summary>
    bool isSortRefreash = false; // ind sort page component is refreash after sort
    /// <summary>
    /// Button index of the current room type, reused by the refresh button to re-query the same
    /// type.
    /// </summary>
    int CurRoomIndex = 0;

    /// <summary>
    /// Sort button index and direction (1 means the icon is rotated), kept so SetDefaultSort can
    /// reapply them after new data arrives.
    /// </summary>
    int CurSortIndex = 0;

    int CurSortType = 0;
    #endregion

    #region Other variable

    #endregion

    /// <summary>
    /// Value type, so List.IndexOf in SetShowContentItem compares rooms by field equality. The two
    /// array fields compare by reference.
    /// </summary>
    public struct RoomInfo
    {
        public int roomNo; // Room No
        public string nickName; // Room owner
        public long royalNum; // Royal Flush
        public long fiveKNum; // Five K
        public long strNum; // Straight
        public long fourKNum; // Four of a Kind
        public int[] hisToday;
        public int[] hisYsday;
    }

    static HandleMessageBoxDelegate akd = null;

    /// <summary>
    /// The cashier button follows GetIsShowCashier, but IsShowStore can force it visible even when
    /// that returns false.
    /// </summary>
    void Awake()
    {
        // Show & hide cashier button
        if (LoginManager.GetInstance().GetIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }

        if (LoginManager.GetInstance().IsShowStore)
        {
            mCashierButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Row items are initialised before listeners are attached, and sort titles are sized before
    /// any data arrives.
    /// </summary>
    void Start()
    {
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; ++i)
            {
                mItemCatch[i].Init();
            }
        }

        AddButtonListener();

        SetTitleTextWidth();

        historyStrLst = new List<string>
        {
            LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_MROYAL),
            LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_MROYALF),
            LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_ROYAL),
            LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_ROYALF),
             LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_5K),
              LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_5Kf),
               LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_mSTR),
                LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_mSTRF),
                 LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_STR),
                  LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_STRf),
                  LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_m4K),
                  LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_m4Kf),
                   LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_4K),
                    LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_4Kf),
                    LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_FUL),
        };

        // In non-vertical mode every room-type button starts hidden. SetData later shows the ones
        // the server lists.
        if (!LoginManager.IsVerticalMode)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                mRoomTypeButton[i].gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Listeners are removed before the button references are nulled, because RemoveButtonListener
    /// dereferences every button. RemoveData clears both lists and hides the pooled rows, and
    /// DeleteEvent drops the global subscriptions last.
    /// </summary>
    void OnDestroy()
    {
        RemoveButtonListener();
        RemoveData();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mRoomTypeButton = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mRoomCatchLst = null;
        mHomeButton = null;
        mSearchInput = null;
        mRoomAllLst = null;
        historyStrLst = null;       
        DeleteEvent();
    }

    /// <summary>
    /// Destroy all event
    /// </summary>
    public void DeleteEvent()
    {
        Debug.LogError("Destory:" + (GlobalEventNotify.GetInstanceWithoutCreate() != null) + ":" + gameObject.name);
        // GetInstance is reached only after GetInstanceWithoutCreate shows an instance exists, so
        // teardown does not depend on the notifier still being alive.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME6, HandleQueryRoomListEvent);
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        }
    }

    /// <summary>
    /// Runs each frame. It either patches the pool for the current scroll position, or, once after
    /// a sort, clears the flag and rebuilds every visible row.
    /// </summary>
    void Update()
    {

        if (!isSortRefreash)
        {
            SetShowContentItem();
        }
        else
        {

            isSortRefreash = false;
            SetShowContentItemForSort();
        }

    }

    #region ********** Component Script **********
    /// <summary>
    /// Set Show Room item
    /// </summary>
    void SetData(Poker7Proto.SC_SUBS_QUERY_ROOMLIST roomList)
    {
        // A response without a room list leaves the previous lists and buttons untouched.
        if (roomList.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }
       
        // Server room types start at 2, so type 3 selects button 1. The button's name is then
        // parsed as the index to highlight.
        CurRoomIndex = roomList.roomType - 2;
        SetTypeButtonBkg(mRoomTypeButton[CurRoomIndex].name);
        // Walks buttons in order against a pointer into roomTypeList, so the list must be
        // ascending. Example with types {2,4} and three buttons: button 0 matches 2 and is shown,
        // button 1 (type 3) does not match 4 and is hidden, and button 2 matches 4 and is shown.
        if (roomList.roomTypeList != null && roomList.roomTypeList.Length > 0)
        {
            int nIndex = 0;
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                if ((nIndex < roomList.roomTypeList.Length) && i + 2 == roomList.roomTypeList[nIndex])
                {
                    mRoomTypeButton[i].gameObject.SetActive(true);
                    nIndex++;
                }
                else
                {
                    mRoomTypeButton[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Without a type list, the first HideTypeButton buttons are hidden and the rest are
            // shown.
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                if (i < HideTypeButton)
                {
                    mRoomTypeButton[i].gameObject.SetActive(false);
                }
                else
                {
                    mRoomTypeButton[i].gameObject.SetActive(true);
                }
            }
        }

        // Both lists are replaced, not cleared, so a filtered view from an earlier search is
        // dropped and the whole list is shown again.
        mRoomAllLst = new List<RoomInfo>();
        mRoomCatchLst = new List<RoomInfo>();
        for (int i = 0; i < roomList.roomList.Length; ++i)
        {
            mRoomAllLst.Add(new RoomInfo
            {
                roomNo = roomList.roomList[i].roomId,
                nickName = roomList.roomList[i].nowName,
                royalNum = roomList.roomList[i].royal,
                fiveKNum = roomList.roomList[i].k5,
                strNum = roomList.roomList[i].str,
                fourKNum = roomList.roomList[i].k4,
                hisToday = roomList.roomList[i].hisToday,
                hisYsday = roomList.roomList[i].hisYesterday
            });
        }

        mRoomAllLst.ForEach(x =>
        {
            mRoomCatchLst.Add(x);
        });

        // Content height is item height times row count; for example, 20 rooms with 50-unit rows
        // give a 1000-unit scrollable content.
        if (mTableRootObj != null || mTableItemObj != null)
        {
            // Init Parent Content Witdh & Height
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }

        // Rows are filled immediately instead of waiting for the next Update.
        SetShowContentItem();

        ((RectTransform)mTableItemObj.transform.parent.transform).anchorMin = Vector2.zero;
        ((RectTransform)mTableItemObj.transform.parent.transform).anchorMax = Vector2.one;
    }

    /// <summary>
    /// Remove Data
    /// </summary>
    void RemoveData()
    {
        // Lists are cleared in place, and pooled rows are only hidden, not destroyed.
        if (mRoomAllLst != null)
        {
            mRoomAllLst.Clear();
        }

        if (mRoomCatchLst != null)
        {
            mRoomCatchLst.Clear();
        }

        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Set Show Room Item
    /// </summary>
    void SetShowContentItem()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        // Get curve content start line
        int nStartIndex = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        // Get curve content end line
        int nEndIndex = nStartIndex + ITEM_COUNT_MAX;
        // Hide item out of start line and end line
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            // IndexOf returns -1 when the item's room is no longer in the working list, for
            // example after a search, so that item is hidden too.
            int index = mRoomCatchLst.IndexOf(mItemCatch[i].mCurRoomInfo);
            if (index < nStartIndex || index >= nEndIndex || index == -1)
            {
                if (mItemCatch[i].gameObject.activeSelf)
                {
                    mItemCatch[i].gameObject.SetActive(false);
                }
            }
        }

        // Move item display in visual region
        for (int i = (nStartIndex >= 0) ? nStartIndex : 0; i < nEndIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo tempInfo = mRoomCatchLst[i];

            // If the item is already open, continue
            bool isExist = false;
            // A row already shown by an active item, matched by room number, is left where it is,
            // so only newly entered rows are placed.
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf)
                {
                    if (mItemCatch[j].mCurRoomInfo.roomNo == tempInfo.roomNo)
                    {
                        isExist = true;
                        break;
                    }
                }
            }

            // If don't exist, Open a item and process it
            if (!isExist)
            {
                UIRoomSevenPageItem tempItem = null;
                // Takes the first inactive pool item. If all are busy, the row stays empty this
                // frame and is retried on the next Update.
                for (int j = 0; j < mItemCatch.Length; j++)
                {
                    if (!mItemCatch[j].gameObject.activeSelf)
                    {
                        tempItem = mItemCatch[j];
                        break;
                    }
                }

                if (tempItem != null)
                {
                    tempItem.gameObject.name = tempInfo.roomNo.ToString();
                    tempItem.gameObject.SetActive(true);
                    // Row i goes at ITEM_POSITION_LOCAL_Y minus i row heights; row 3 with 50-unit
                    // rows lands at −25 − 150 = −175.
                    tempItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                    tempItem.SetDisplay(mGameId, tempInfo);
                    // Even rows and odd rows get different backgrounds, giving the table its
                    // stripes.
                    tempItem.SetBkgImg(i % 2 == 0);
                }
            }
        }
    }

    /// <summary>
    /// Used after a sort, when rooms have moved to new indices and every placed row's position is
    /// stale. It hides the whole pool and refills the window from scratch with the same window math
    /// as SetShowContentItem.
    /// </summary>
    void SetShowContentItemForSort()
    {
       
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        // Get curve content start line
        int nStartIndex = (int)(mTableRootObj.transform.localPosition.y / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y - READ_AHEAD_COUNT);
        // Get curve content end line
        int nEndIndex = nStartIndex + ITEM_COUNT_MAX;

        // Hide item out of start line and end line
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        // Move item display in visual region
        for (int i = (nStartIndex >= 0) ? nStartIndex : 0; i < nEndIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo tempInfo = mRoomCatchLst[i];

            // Open a Item  
            UIRoomSevenPageItem tempItem = null;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (!mItemCatch[j].gameObject.activeSelf)
                {
                    tempItem = mItemCatch[j];
                    break;
                }
            }

            // ...and process it
            if (tempItem != null)
            {
                tempItem.gameObject.name = tempInfo.roomNo.ToString();
                tempItem.gameObject.SetActive(true);
                tempItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y- mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i);
                tempItem.SetDisplay(mGameId, tempInfo);
                tempItem.SetBkgImg(i % 2 == 0);
            }
        }
    }
    #endregion

    #region ********** Script **********
    /// <summary>
    /// Select Room Tap
    /// </summary>
    /// <param name="strGameID"></param>
    /// <param name="iIndex"></param>
    void SelectRoomTap(string strGameID, int iIndex)
    {
        // Only indexes above the button count are rejected. A negative index such as the −10 from
        // OpenRoomPage passes, SetTapBar clamps it to 0, and the query is sent with room type −10
        // + 2 = −8.
        if (iIndex > mRoomTypeButton.Length)
        {
            return;
        }

        SetTapBar(iIndex);
        // Button index i requests server room type i + HideTypeButton, which SetData maps back
        // with roomType − 2.
        LobbyManager.GetInstance().SendQueryRoomList(strGameID, iIndex + HideTypeButton);
    }

    /// <summary>
    /// Start Open Page
    /// </summary>
    /// <param name="strGameID"></param>
    public void OpenRoomPage(string strGameID, bool isSendMsg = true)
    {
        if (isSendMsg)
        {
            SendBoxShowRequest();
        }

        SetTitleTextWidth();

        // int.Parse throws if the id is not numeric.
        mGameId = int.Parse(strGameID);
        // Each handler is removed before it is added, so reopening the page is meant to leave a
        // single registration for each event.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME6, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME6, HandleQueryRoomListEvent);
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);

        if (isSendMsg)
        {
            SelectRoomTap(strGameID, -10);
        }
        
        // The entry tip shows unless the store flag is set and one of the two skins is active.
        if (!LoginManager.GetInstance().IsShowStore ||
            !(LoginManager.IsSkin6 || LoginManager.IsSkin23()))
        {
            GameObject goTips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (null != goTips)
            {
                UITipsPage UITipsPage = goTips.GetComponent<UITipsPage>();
                if (null != UITipsPage)
                {
                    UITipsPage.OpenTipsPage(LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_ENTER_LOBBY), 2f);
                }
            }
        }
    }

    /// <summary>
    /// Set Scroll Position
    /// </summary>
    /// <param name="percentage"></param>
    public void SetCurScrollPosition(float percentage)
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        // Values outside 0..1 are ignored. Otherwise the offset is percentage times content
        // height, so 0.5 of a 1000-unit content scrolls to 500.
        if (percentage < 0 || percentage > 1)
        {
            return;
        }

        mTableRootObj.transform.localPosition = new Vector2(0, percentage * mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Inverse of SetCurScrollPosition. It returns −1 before data or references exist, and 0 for an
    /// empty table, which avoids dividing by zero.
    /// </summary>
    public float GetCurPercentage()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return -1;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return -1;
        }

        if (mTableRootObj.GetComponent<RectTransform>().sizeDelta.y == 0)
        {
            return 0;
        }

        float curHeight = mTableRootObj.transform.localPosition.y;
        float percentage = (curHeight / mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
        return percentage;
    }

    /// <summary>
    /// set sort text width
    /// </summary>
    void SetTitleTextWidth()
    {
        // Sort title i takes its text from enLanguage_7Poker value i + 1, and its width becomes
        // the text's preferred width plus 30 units of padding.
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Text cur = mSortButton[i].transform.GetChild(0).GetComponent<Text>();
            cur.text = LocManager.GetInstance().GetText((enLanguage_7Poker)(1 + i));
            cur.GetComponent<RectTransform>().sizeDelta = new Vector2(cur.preferredWidth + 30, cur.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    void SetTypeButtonBkg(string type)
    {
        int nIndex = -1;
        // The argument must be a numeric index string. A button name that does not parse changes
        // nothing.
        if (int.TryParse(type, out nIndex) && nIndex != -1)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                // The selected button swaps its own Image off and its child "Image" on; every
                // other button shows the reverse.
                bool enable = (i == nIndex);
                mRoomTypeButton[i].gameObject.GetComponent<Image>().enabled = !enable;
                mRoomTypeButton[i].gameObject.transform.Find("Image").GetComponent<Image>().enabled = enable;
            }
        }

    }

    void SetSortButtonIcon(string type)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Image img = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButton[i].name == type)
            {
                // Flips the icon between identity and a half turn about Z, whose quaternion has z
                // = 1. That z value is then read back as the sort direction.
                img.rectTransform.localRotation = (img.rectTransform.localRotation.z == 1) ? Quaternion.identity : new Quaternion(0, 0, 1, 0);

                img.color = Color.yellow;

                // A rotated icon passes true, which SortList treats as descending by the column's
                // key.
                SortList(type, img.rectTransform.localRotation.z == 1);

                isSortRefreash = true;

                // Saving index and direction lets SetDefaultSort restore this sort after the next
                // room-list response.
                CurSortIndex = i;
                CurSortType = img.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                img.color = Color.white;
            }
        }

    }

    /// <summary>
    /// Resets every sort icon to white and unrotated, then re-highlights and re-sorts by the stored
    /// column and direction, so a fresh list keeps the user's last sort.
    /// </summary>
    void SetDefaultSort()
    {
        isSortRefreash = true;

        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {

                Image img = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                img.rectTransform.localRotation = Quaternion.identity;
                img.color = Color.white;
                if (CurSortIndex == i)
                {
                    img.color = Color.yellow;
                    if (CurSortType == 1)
                    {
                        img.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }

                    SortList(mSortButton[i].name, CurSortType == 1);
                }

            }
        }
    }

    /// <summary>
    /// The comparer returns r2 against r1 when isUpSort is true, which gives descending order. With
    /// roomNo 1 and 5 it returns 5.CompareTo(1) = 1, so room 5 comes first. False swaps the
    /// operands, giving ascending order.
    /// </summary>
    void SortList(string type, bool isUpSort)
    {
        mRoomCatchLst.Sort((r1, r2) =>
        {
            RoomInfo curr1 = isUpSort ? r1 : r2;
            RoomInfo currr2 = isUpSort ? r2 : r1;
            // The column is found by matching the clicked button's name against the six sort
            // buttons in order, so the button order fixes which key each column sorts by.
            if (type == mSortButton[0].name)
            {
                return currr2.roomNo.CompareTo(curr1.roomNo);
            }
            else if (type == mSortButton[1].name)
            {
                return currr2.nickName.CompareTo(curr1.nickName);
            }
            else if (type == mSortButton[2].name)
            {
                // Equal counts fall back to room number in the same direction, so ties keep a
                // fixed order.
                return (currr2.royalNum == curr1.royalNum) ? currr2.roomNo.CompareTo(curr1.roomNo) : currr2.royalNum.CompareTo(curr1.royalNum);
            }
            else if (type == mSortButton[3].name)
            {
                return (currr2.fiveKNum == curr1.fiveKNum) ? currr2.roomNo.CompareTo(curr1.roomNo) : currr2.fiveKNum.CompareTo(curr1.fiveKNum);
            }
            else if (type == mSortButton[4].name)
            {
                return (currr2.strNum == curr1.strNum) ? currr2.roomNo.CompareTo(curr1.roomNo) : currr2.strNum.CompareTo(curr1.strNum);
            }
            else if (type == mSortButton[5].name)
            {
                return (currr2.fourKNum == curr1.fourKNum) ? currr2.roomNo.CompareTo(curr1.roomNo) : currr2.fourKNum.CompareTo(curr1.fourKNum);
            }

            // A name that matches no column treats every pair as equal.
            Debug.LogError("error sort");
            return 0;
        });
    }

    /// <summary>
    /// Sort for History
    /// </summary>
    void SortForHistory()
    {
        DropSortForOneItem(mRoomCatchLst, 0, mRoomCatchLst.Count - 1);
    }

    /// <summary>
    /// Drop Sort For One Item
    /// </summary>
    /// <param name="data"></param>
    /// <param name="left"></param>
    /// <param name="right"></param>
    private void DropSortForOneItem(List<RoomInfo> data, int left, int right)
    {
        if (left < right)
        {
            RoomInfo base1 = data[(left + right) / 2];
            int low = left - 1;
            int high = right + 1;
            while (true)
            {
                while (GetHistoryWithIntValue(data[++low]) < GetHistoryWithIntValue(base1)) ;
                while (GetHistoryWithIntValue(data[--high]) > GetHistoryWithIntValue(base1)) ;
                if (low >= high)
                {
                    break;
                }

                RoomInfo base_tmp = data[low];
                data[low] = data[high];
                data[high] = base_tmp;
            }

            DropSortForOneItem(data, left, low - 1);
            DropSortForOneItem(data, high + 1, right);
        }
    }

    /// <summary>
    /// Get History With Int Value
    /// </summary>
    /// <param name="roomInfo"></param>
    /// <returns></returns>
    int GetHistoryWithIntValue(RoomInfo roomInfo)
    {
        return -1;
    }

    #endregion

    #region ********************* Button Listener *********************
    /// <summary>
    /// Add All Button Listener
    /// </summary>
    void AddButtonListener()
    {
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int index = i;
            // The loop counter is copied into a local so each lambda captures its own index, not
            // the shared loop variable.
            mRoomTypeButton[index].onClick.AddListener(() => HandleRoomTypeEvent(mRoomTypeButton[index], index));
        }

        mCashierButton.onClick.AddListener(HandleCashierEvent);

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;

            mSortButton[index].onClick.AddListener(() => HandleRoomSortEvent(mSortButton[index]));
        }

        mSearchInput.onValueChanged.AddListener(SearchRoom);
        mRefreshButton.onClick.AddListener(HandleUpdateRoomEvent);
        mHomeButton.onClick.AddListener(HandleHomeEvent);
    }

    /// <summary>
    /// Remove All Button Listener
    /// </summary>
    void RemoveButtonListener()
    {
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            int index = i;
            mRoomTypeButton[index].onClick.RemoveAllListeners();
        }

        mCashierButton.onClick.RemoveAllListeners();

        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.RemoveAllListeners();
        }

        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();
        mHomeButton.onClick.RemoveAllListeners();
    }

    void SearchRoom(string arg0)
    {
        // Suffix match on the room number: "12" keeps rooms 12, 112 and 212. An empty search keeps
        // every room. The result is in mRoomAllLst order, so a column sort chosen earlier is not
        // applied to it.
        var query = mRoomAllLst.Where(temp => temp.roomNo.ToString().EndsWith(arg0));
        mRoomCatchLst = query.ToList();


        // Init Parent Content Witdh & Height
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);

        // Every pooled row is hidden first, because stale rows could match old indices. The pool
        // is then refilled from the new list.
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }
        SetShowContentItem();
    }

    void SetTapBar(int index)
    {
        // The index is clamped into 0..Length before the images of the room-type buttons are
        // enabled.
        index = Mathf.Clamp(index, 0, mRoomTypeButton.Length);
        for (int i = 0; i < mRoomTypeButton.Length; ++i)
        {
            if (i == index)
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
            else
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[0].enabled = true;
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
        }
    }

    void SendBoxShowRequest()
    {
        // Builds a JSON request carrying only the lobby-word command id and sends it. The text for
        // the lobby message box comes back through the event that HandleLobbyBoxShowEvent is
        // subscribed to.
        CS_SUBS_LOBBY_WORD_7POKER sendMsg = new CS_SUBS_LOBBY_WORD_7POKER ();
        sendMsg.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_7POKER;
        string strMsg = JsonUtility.ToJson(sendMsg);
        NetworkManager.Send(strMsg, false);
    }

    void HandleRoomTypeEvent(Button go, int index)
    {
        // Recorded so the refresh button can re-query this same room type.
        CurRoomIndex = index;
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        SetTypeButtonBkg(go.name);
        // Button index plus HideTypeButton gives the server room type, the same mapping
        // SelectRoomTap uses.
        LobbyManager.GetInstance().SendQueryRoomList(mGameId.ToString(), index + HideTypeButton);
    }

    void HandleRoomSortEvent(Button go)
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        SetSortButtonIcon(go.name);
    }

    void HandleCashierEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        // Outside the listed live app id, or on Windows, the standard bank page opens, in its
        // vertical version when the bank-rule flag is set. Otherwise a separate bank page is
        // pushed.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (null != bankPage)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical UIBankPage_V = bankPage.GetComponent<UIBankPageForVertical>();
                    if (null != UIBankPage_V)
                    {
                        UIBankPage_V.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage UIBankPage = bankPage.GetComponent<UIBankPage>();
                    if (null != UIBankPage)
                    {
                        UIBankPage.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (null != bankPage)
            {
                UIBankGartaroPage bankGartaroPage = bankPage.GetComponent<UIBankGartaroPage>();
                if (null != bankGartaroPage)
                {
                    bankGartaroPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Refresh re-sends the query for the current room-type index.
    /// </summary>
    void HandleUpdateRoomEvent()
    {
        SelectRoomTap(mGameId.ToString(), CurRoomIndex);
    }
    #endregion

    #region ********************* Handle Event *********************
    /// <summary>
    /// Handle Query Room List Event
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        // The cast assumes the notifier passes this argument type for the room-list event.
        EventArgs_QueryRoomList_Game6 eventArgs = (EventArgs_QueryRoomList_Game6)args;
        Poker7Proto.SC_SUBS_QUERY_ROOMLIST queryRoomListRes = eventArgs.mQueryRoomListRes;

        if (queryRoomListRes.willShowMessage != null &&
            queryRoomListRes.willShowMessage.Length > 0)
        {
            int languageId = 0;
            string message = string.Empty;
            // A numeric message is read as a language key. Any other text is shown as sent.
            if (int.TryParse(queryRoomListRes.willShowMessage, out languageId))
            {
                message = LocManager.GetInstance().GetText((enLanguage)languageId);
            }
            else
            {
                message = queryRoomListRes.willShowMessage;
            }

            if (message != null && message != string.Empty)
            {
                GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (null != messageBoxObj)
                {
                    UIMessageBoxPage UIMessageBoxPage = messageBoxObj.GetComponent<UIMessageBoxPage>();
                    if (null != UIMessageBoxPage)
                    {
                        UIMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), message, HandleMessageBoxEvent);
                    }
                }
            }
        }

        // SetData runs even after a notice box opens, so the table updates behind it.
        SetData(queryRoomListRes);
        // mRoomCatchLst is still null if SetData returned early on the first response, so the
        // stored sort is skipped then.
        if (mRoomCatchLst != null)
        {
            SetDefaultSort();
        }
        // roomType − 2 is the button index, passed as a numeric string to highlight that button.
        SetTypeButtonBkg((queryRoomListRes.roomType - HideTypeButton).ToString());
        // Announces the finished room list after the data, the sort and the highlight are all in
        // place.
        GlobalEventNotify.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);
    }

    void HandleMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// Click Home
    /// </summary>
    void HandleHomeEvent()
    {
        Debug.Log("返回主界面");

        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME6, HandleQueryRoomListEvent);
        }

        // Both lobby variants are checked, and any that exists is asked to close the room page.
        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().CloseRoomPage();
        }

        if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().CloseRoomPage();
        }
    }

    /// <summary>
    /// Open Agent Box
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleLobbyBoxShowEvent(int iEventID,System.Object args)
    {
        // The cast assumes this event carries the message text. Null or empty text shows nothing.
        string willShowMessage = (string)args;
        if (string.IsNullOrEmpty(willShowMessage))
        {
            return;
        }

        // The vertical-mode page with this exact object name never shows the box.
        if (LoginManager.IsVerticalMode && this.gameObject.name.Equals("SevenPokerRoomPage_V"))
        {
            Debug.Log("********************竖版 不弹出****************");
            return;
        }

        GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);

        if (messageBoxObj)
        {
            UIMessageBoxPage UIMessageBoxPage = messageBoxObj.GetComponent<UIMessageBoxPage>();
            if (null != UIMessageBoxPage)
            {
                UIMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_LOBBY_BOX_TITLE), 
                    willShowMessage, 
                    (enBoxType eType) =>
                {
                    // The box is popped only when OK is pressed.
                    if (eType == enBoxType.OK)
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                    }
                });
            }
        }
    }
    #endregion
}
