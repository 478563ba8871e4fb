/*
 * Shows the lobby entry for game "13". On start it hides its table and room-button panels, wires
 * the four room buttons and the table button in both horizontal and vertical layouts, subscribes
 * to the room-list event and sends the room-list query. The reply handler shows any notice from
 * the server, keeps only rooms of type 4, totals their players and widest blind range for the
 * table summary, and reveals the table. The table button opens a panel listing each kept room's
 * range, and a room button sends an enter request for the room at its index in dataLst.
 */
using Game7;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class UIRoomSICBOPage : MonoBehaviour
{
    [SerializeField]
    private GameObject mButtonRoot;

    [SerializeField]
    private GameObject mButtonRootV;

    [SerializeField]
    private GameObject mOklgTableRoot;

    [SerializeField]
    private GameObject mOklgTableRootV;

    [SerializeField]
    private Button mBkgBtn;

    [SerializeField]
    private Button mBkgBtnV;

    [SerializeField]
    private Button mTableBtn;

    [SerializeField]
    private Button mTableBtnV;

    [SerializeField]
    private Button mTable1Btn;

    [SerializeField]
    private Button mTable1BtnV;

    [SerializeField]
    private Button mTable2Btn;

    [SerializeField]
    private Button mTable2BtnV;

    [SerializeField]
    private Button mTable3Btn;

    [SerializeField]
    private Button mTable3BtnV;

    [SerializeField]
    private Button mTable4Btn;

    [SerializeField]
    private Button mTable4BtnV;

    [SerializeField]
    private Text mTitleText;

    [SerializeField]
    private Text mTitleTextV;

    [SerializeField]
    private Text mPlayerNumText;

    [SerializeField]
    private Text mPlayerNumTextV;

    [SerializeField]
    private Text[] mTableIDRText;

    [SerializeField]
    private Text[] mTableIDRTextV;

    [SerializeField]
    private Text mTableIDRValueText;

    [SerializeField]
    private Text mTableIDRValueTextV;

    [SerializeField]
    private Text mTablePlayerText;

    [SerializeField]
    private Text mTablePlayerTextV;

    /// <summary>
    /// Rooms of type 4 from the latest non-empty reply, in reply order; the room buttons index into
    /// it, and it stays null until such a reply arrives.
    /// </summary>
    private List<RoomData> dataLst;

    private string GameID = string.Empty;

    /// <summary>
    /// -1 marks the lowest minimum and highest maximum blind as not yet set; the first type-4 room
    /// replaces it, and later rooms only widen the range.
    /// </summary>
    private long CurTable24MinBlind = -1L;

    private long CurTable24MaxBlind = -1L;

    /// <summary>
    /// Sum of player counts over the type-4 rooms of the latest reply, shown on both the table
    /// summary and the button panel.
    /// </summary>
    private int CurTable24AllPlayerCount = 0;

    public UIRoomSICBOPage()
    {
        
    }

    private void Start()
    {
        mOklgTableRoot.SetActive(false);
        mOklgTableRootV.SetActive(false);
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        GameID = "13";
        // Buttons 1 to 4 map to indexes 0 to 3 of dataLst, the same in each layout.
        mTable1Btn.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(0);
        });
        mTable1BtnV.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(0);
        });
        mTable2Btn.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(1);
        });
        mTable2BtnV.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(1);
        });
        mTable3Btn.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(2);
        });
        mTable3BtnV.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(2);
        });
        mTable4Btn.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(3);
        });
        mTable4BtnV.onClick.AddListener(delegate
        {
            HandleEnterRoomClick(3);
        });
        mTableBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleTableClick));
        mTableBtnV.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleTableClick));
        // A new EventNotify built from the same method on the same instance compares equal to an
        // earlier one, which lets this unsubscribe and the one in OnDestroy match the registered
        // handler; removing first keeps it from being added twice.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME13, new EventNotify(HandleQueryRoomListEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME13, new EventNotify(HandleQueryRoomListEvent));
        // The reply is delivered through EVENT_CMD_QUERY_ROOMLIST_GAME13 to HandleQueryRoomListEvent.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(GameID, -10);
    }

    /// <summary>
    /// Clears every button listener and the event subscription. Start runs only once per component,
    /// so they are kept while the page is disabled and cleared only when it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mTable1Btn.onClick.RemoveAllListeners();
        mTable1BtnV.onClick.RemoveAllListeners();
        mTable2Btn.onClick.RemoveAllListeners();
        mTable2BtnV.onClick.RemoveAllListeners();
        mTable3Btn.onClick.RemoveAllListeners();
        mTable3BtnV.onClick.RemoveAllListeners();
        mTable4Btn.onClick.RemoveAllListeners();
        mTable4BtnV.onClick.RemoveAllListeners();
        mTableBtn.onClick.RemoveAllListeners();
        mTableBtnV.onClick.RemoveAllListeners();
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME13, new EventNotify(HandleQueryRoomListEvent));
        }
    }

    private void HandleEnterRoomClick(int index)
    {
        // Buttons past the end of the list do nothing: with two rooms, the third button passes
        // index 2, which fails 2 < 2.
        if (index < dataLst.Count)
        {
            print("enter room : " + base.name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(GameID, dataLst[index].roomId.ToString(), -1L);
        }
    }

    private void HandleTableClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        OpenLeftButton(dataLst);
    }

    private void HandleQueryRoomListEvent(int iEventID, object args)
    {
        EventArgs_QueryRoomList_Game13 roomListArgs = (EventArgs_QueryRoomList_Game13)args;
        SICBOProto.SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes = roomListArgs.mQueryRoomListRes;
        // A notice that parses as an integer is taken as a language key and shown as its localised
        // text; any other notice text is shown as sent.
        if (mQueryRoomListRes.willShowMessage != null && mQueryRoomListRes.willShowMessage.Length > 0)
        {
            int langID = 0;
            string noticeText = string.Empty;
            if (int.TryParse(mQueryRoomListRes.willShowMessage, out langID))
            {
                noticeText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)langID);
            }
            else
            {
                noticeText = mQueryRoomListRes.willShowMessage;
            }
            if (noticeText != null && noticeText != string.Empty)
            {
                // The message box's OK callback pops it again; if either the object or its
                // UIMessageBoxPage is missing, the notice is dropped.
                GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (messageBoxObj != null)
                {
                    UIMessageBoxPage messageBox = messageBoxObj.GetComponent<UIMessageBoxPage>();
                    if (messageBox != null)
                    {
                        messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), noticeText, delegate
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        });
                    }
                }
            }
        }
        // The tips page is popped for every reply, whether or not it carried rooms or a notice.
        UGUITools.Pop(UGUITools.S_TIPSPAGE);
        // An empty or missing room list skips everything below, leaving dataLst, the summary and
        // the hidden table roots as they were.
        if (mQueryRoomListRes.roomList != null && mQueryRoomListRes.roomList.Length != 0)
        {
            dataLst = new List<RoomData>();
            CurTable24AllPlayerCount = 0;
            SICBOProto.oneRoom[] roomList = mQueryRoomListRes.roomList;
            foreach (SICBOProto.oneRoom oneRoom in roomList)
            {
                // Only type-4 rooms are listed and counted; rooms of other types in the reply are
                // ignored.
                if (oneRoom.roomType == 4)
                {
                    RoomData item = new RoomData {
                        idrValue = Game7.UIGame7Config.GetKg(oneRoom.blindMin) + "-" + Game7.UIGame7Config.GetKg(oneRoom.blindMax),
                        playerCount = oneRoom.playerCount,
                        roomId = oneRoom.roomId,
                        Historys = oneRoom.balls
                    };
                    dataLst.Add(item);
                    CurTable24AllPlayerCount += oneRoom.playerCount;
                    // Worked example: rooms with blinds 100-1000 then 50-2000 leave the minimum at
                    // 50 and the maximum at 2000, and the summary then shows GetKg(50) and
                    // GetKg(2000) joined by a dash.
                    if (CurTable24MinBlind == -1L)
                    {
                        CurTable24MinBlind = oneRoom.blindMin;
                    }
                    else
                    {
                        CurTable24MinBlind = ((CurTable24MinBlind < oneRoom.blindMin) ? CurTable24MinBlind : oneRoom.blindMin);
                    }
                    if (CurTable24MaxBlind == -1L)
                    {
                        CurTable24MaxBlind = oneRoom.blindMax;
                    }
                    else
                    {
                        CurTable24MaxBlind = ((CurTable24MaxBlind > oneRoom.blindMax) ? CurTable24MaxBlind : oneRoom.blindMax);
                    }
                }
            }
            // When no room is of type 4, the summary texts keep their previous values, but the
            // table roots are still shown below.
            if (dataLst.Count > 0)
            {
                string idr = Game7.UIGame7Config.GetKg(CurTable24MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable24MaxBlind);
                int playerCount = CurTable24AllPlayerCount;
                RoomData roomData = dataLst[0];
                SetRoomItemData(idr, playerCount, roomData.Historys);
            }
            mOklgTableRoot.SetActive(true);
            mOklgTableRootV.SetActive(true);
        }
    }

    private void SetRoomItemData(string idr, int playerCount, int[] balls) {
        // An empty range or a negative count leaves the matching texts unchanged; each value goes
        // to both layouts.
        if (!string.IsNullOrEmpty(idr))
        {
            mTableIDRValueText.text = idr;
            mTableIDRValueTextV.text = idr;
        }
        if (playerCount >= 0)
        {
            mTablePlayerText.text = playerCount + string.Empty;
            mTablePlayerTextV.text = playerCount + string.Empty;
        }
    }

    private void OpenLeftButton(List<RoomData> data)
    {
        // The null check stops the panel from opening before any room reply; the loop below reads
        // dataLst, which HandleTableClick passes in as data.
        if (data == null)
        {
            return;
        }
        mButtonRoot.SetActive(true);
        mButtonRootV.SetActive(true);
        // Either background button closes both panels and then removes both buttons' listeners, so
        // the next opening registers a fresh pair instead of adding to old ones.
        mBkgBtn.onClick.AddListener(delegate
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
            mButtonRoot.SetActive(false);
            mButtonRootV.SetActive(false);
            mBkgBtn.onClick.RemoveAllListeners();
            mBkgBtnV.onClick.RemoveAllListeners();
        });
        mBkgBtnV.onClick.AddListener(delegate
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
            mButtonRoot.SetActive(false);
            mButtonRootV.SetActive(false);
            mBkgBtn.onClick.RemoveAllListeners();
            mBkgBtnV.onClick.RemoveAllListeners();
        });
        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_TITLE);
        mTitleTextV.text = mTitleText.text;
        mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
        mPlayerNumTextV.text = mPlayerNumText.text;
        // Rooms beyond the number of horizontal range texts are not shown; the vertical array is
        // indexed with the same i, so it must be at least as long.
        for (int i = 0; i < dataLst.Count; i++)
        {
            if (i < mTableIDRText.Length)
            {
                mTableIDRText[i].text = dataLst[i].idrValue;
                mTableIDRTextV[i].text = dataLst[i].idrValue;
                Game7.UIGame7Config.AutoFixTextSize(mTableIDRText[i], 31);
                Game7.UIGame7Config.AutoFixTextSize(mTableIDRTextV[i], 31);
            }
        }
        // The player-count text is widened to its preferred width so the number fits, and the
        // vertical text copies that size rather than measuring its own.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
        mPlayerNumTextV.rectTransform.sizeDelta = mPlayerNumText.rectTransform.sizeDelta;
    }

    /// <summary>
    /// Display data for one listed room: its ID for entering, its player count, the formatted blind
    /// range for the button panel and the balls from the reply.
    /// </summary>
    internal struct RoomData
    {
        public int roomId;

        public int playerCount;

        public string idrValue;

        public int[] Historys;
    }
}
