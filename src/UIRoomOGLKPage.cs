/*
 * Lists the rooms of game "12" that have room type 5 and lets the player enter one. OnEnable hides
 * the table and button panels, wires the four table buttons and the table button, subscribes to
 * the room-list event and asks the lobby for the list; OnDisable undoes the wiring.
 * HandleQueryRoomListEvent shows any server message, keeps each matching room in dataLst, totals
 * the players and the widest blind range, and shows the table. Clicking the table opens a panel of
 * per-room blind ranges, and a table button there sends an enter request with that room's id.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class UIRoomOGLKPage : MonoBehaviour
{

    /// <summary>
    /// Each element comes in a pair, the second with a V suffix, and the code writes both alike.
    /// </summary>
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

    /// <summary>
    /// One entry per kept room; idrValue is the room's blind range as text.
    /// </summary>
    internal struct RoomData
    {
        public int roomId;
        public int playerCount;
        public string idrValue;
        public int[] Historys;
    }

    /// <summary>
    /// Stays null until a room list with rooms arrives; until then, the table buttons and the table
    /// click do nothing.
    /// </summary>
    private System.Collections.Generic.List<RoomData> dataLst = null;
    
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

    private string GameID = string.Empty;

    /// <summary>
    /// -1 means no room has been seen yet. The two blind values are not reset when a new list
    /// arrives, so the range shown is the widest seen since the page was created, while the player
    /// total is reset for each list.
    /// </summary>
    private long CurTable24MinBlind = -1;
    private long CurTable24MaxBlind = -1;
    private int CurTable24AllPlayerCount = 0;

    private void OnEnable()
    {
        mOklgTableRoot.SetActive(false);
        mOklgTableRootV.SetActive(false);
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        // The same id is used for the room query and for the enter request.
        GameID = "12";

        // Button indices 0 to 3 pick positions in dataLst, not room ids.
        mTable1Btn.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(0);
        });
        mTable1BtnV.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(0);
        });
        mTable2Btn.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(1);
        });
        mTable2BtnV.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(1);
        });
        mTable3Btn.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(2);
        });
        mTable3BtnV.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(2);
        });
        mTable4Btn.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(3);
        });
        mTable4BtnV.onClick.AddListener(() =>
        {
            HandleEnterRoomClick(3);
        });
        mTableBtn.onClick.AddListener(HandleTableClick);
        mTableBtnV.onClick.AddListener(HandleTableClick);
        // Removing the handler before adding it keeps it registered once, so one event runs it
        // once.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME12, HandleQueryRoomListEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME12, HandleQueryRoomListEvent);
        // The room list arrives later through EVENT_CMD_QUERY_ROOMLIST_GAME12, which
        // HandleQueryRoomListEvent receives.
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(GameID, -10);
    }

    /// <summary>
    /// The listeners and the event subscription are added again in OnEnable when the object is
    /// enabled again.
    /// </summary>
    private void OnDisable()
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
        // Unsubscribes only when a notifier instance already exists.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_GAME12, HandleQueryRoomListEvent);
        }
    }

    void HandleEnterRoomClick(int index)
    {
        // Indices past the list are ignored: with two rooms, the third and fourth buttons do
        // nothing.
        if (dataLst != null && dataLst.Count > index)
        {
            print("enter room : " + this.name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(GameID, dataLst[index].roomId.ToString(), -1);
        }
    }

    void HandleTableClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));

        OpenLeftButton(dataLst);
    }


    private void HandleQueryRoomListEvent(int iEventID, System.Object args)
    {
        EventArgs_QueryRoomList_Game12 tEvent = (EventArgs_QueryRoomList_Game12)args;
        OGLOKProto.SC_SUBS_QUERY_ROOMLIST tRoomRes = tEvent.mQueryRoomListRes as OGLOKProto.SC_SUBS_QUERY_ROOMLIST;
        // A numeric message is treated as an enLanguage key and looked up; any other text is shown
        // as sent.
        if (tRoomRes.willShowMessage != null && tRoomRes.willShowMessage.Length > 0)
        {
            int tCode = 0;
            string tMessage = string.Empty;
            if (int.TryParse(tRoomRes.willShowMessage, out tCode))
            {
                tMessage = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)tCode);
            }
            else
            {
                tMessage = tRoomRes.willShowMessage;
            }


            if (tMessage != null && tMessage != string.Empty)
            {
                // The box's OK handler pops the box again.
                GameObject messageBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (messageBoxObj != null)
                {
                    UIMessageBoxPage ui_messagebox = messageBoxObj.GetComponent<UIMessageBoxPage>();
                    if (ui_messagebox != null)
                    {
                        ui_messagebox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), tMessage,
                           (enBoxType bt) =>
                           {
                               UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                           }
                            );
                    }
                }
            }


        }
        // The tips page is popped before the empty-list check, so it closes even when no rooms
        // came back.
        UGUITools.Pop(UGUITools.S_TIPSPAGE);

        // Returning here keeps the previous dataLst and leaves the table hidden or shown as it
        // was.
        if (tRoomRes.roomList == null || tRoomRes.roomList.Length == 0)
        {
            return;
        }
        // A new list replaces the old one, so button indices match the latest response.
        dataLst = new System.Collections.Generic.List<RoomData>();

        CurTable24AllPlayerCount = 0;
        foreach (OGLOKProto.oneRoom room in tRoomRes.roomList)
        {
            // Rooms of any other type are left out of both the list and the player total.
            if (room.roomType == 5)
            {
                RoomData tRoomData = new RoomData();
                // Blind limits are shortened by Game7's GetKg, so a room with limits 500 and 20000
                // shows "500-" followed by 20 formatted with a "k".
                tRoomData.idrValue = Game7.UIGame7Config.GetKg(room.blindMin) + "-" + Game7.UIGame7Config.GetKg(room.blindMax);
                tRoomData.playerCount = room.playerCount;
                tRoomData.roomId = room.roomId;
                tRoomData.Historys = room.balls;
                dataLst.Add(tRoomData);

                CurTable24AllPlayerCount += room.playerCount;
                // Across rooms with blinds 100-1000 and 50-5000, this yields a minimum of 50 and a
                // maximum of 5000.
                if (CurTable24MinBlind == -1)
                {
                    CurTable24MinBlind = room.blindMin;
                }
                else
                {
                    CurTable24MinBlind = CurTable24MinBlind < room.blindMin ? CurTable24MinBlind : room.blindMin;
                }
                if (CurTable24MaxBlind == -1)
                {
                    CurTable24MaxBlind = room.blindMax;
                }
                else
                {
                    CurTable24MaxBlind = CurTable24MaxBlind > room.blindMax ? CurTable24MaxBlind : room.blindMax;
                }

            }
        }
        // The header shows the combined range and total players; when no type 5 room matched, it
        // keeps its earlier text.
        if (dataLst.Count > 0)
        {

            string idr = Game7.UIGame7Config.GetKg(CurTable24MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable24MaxBlind);
            int playerCount = CurTable24AllPlayerCount;
            RoomData data = dataLst[0];
            SetRoomItemData(idr, playerCount, data.Historys);
        }


        // The table is shown even when no room matched.
        mOklgTableRoot.SetActive(true);
        mOklgTableRootV.SetActive(true);
    }

    /// <summary>
    /// An empty range or a negative count leaves the current label text unchanged.
    /// </summary>
    void SetRoomItemData(string idr, int playerCount, int[] balls)
    {
        //idr

        if (!string.IsNullOrEmpty(idr))
        {
            mTableIDRValueText.text = idr;
            mTableIDRValueTextV.text = idr;
        }

        //playercount

        if (playerCount >= 0)
        {
            mTablePlayerText.text = playerCount + string.Empty;
            mTablePlayerTextV.text = playerCount + string.Empty;
        }



    }

    /// <summary>
    /// Needs dataLst from a room-list event; without one, the panel stays closed.
    /// </summary>
    private void OpenLeftButton(System.Collections.Generic.List<RoomData> data)
    {
        if (data == null)
        {
            return;
        }
        mButtonRoot.SetActive(true);
        mButtonRootV.SetActive(true);

        // Each background handler removes both background listeners, so the next opening adds
        // fresh ones instead of stacking a second set.
        mBkgBtn.onClick.AddListener(() =>
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
            mButtonRoot.SetActive(false);
            mButtonRootV.SetActive(false);
            mBkgBtn.onClick.RemoveAllListeners();
            mBkgBtnV.onClick.RemoveAllListeners();
        });
        mBkgBtnV.onClick.AddListener(() =>
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
            mButtonRoot.SetActive(false);
            mButtonRootV.SetActive(false);
            mBkgBtn.onClick.RemoveAllListeners();
            mBkgBtnV.onClick.RemoveAllListeners();
        });

        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE);
        mTitleTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE);

        mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
        mPlayerNumTextV.text = CurTable24AllPlayerCount + string.Empty;



        // Rooms beyond the number of label slots get no label.
        for (int i = 0; i < dataLst.Count; i++)
        {
            if (i < mTableIDRText.Length)
            {
                mTableIDRText[i].text = dataLst[i].idrValue;
                mTableIDRTextV[i].text = dataLst[i].idrValue;
                // Shrinks the label font from 31 in steps of 2 until the range text fits its
                // width.
                Game7.UIGame7Config.AutoFixTextSize(mTableIDRText[i], 31);
                Game7.UIGame7Config.AutoFixTextSize(mTableIDRTextV[i], 31);
            }
        }


        // Sets each count label's width to its text's preferred width, so the rect matches the
        // number shown.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
        mPlayerNumTextV.rectTransform.sizeDelta = new Vector2(mPlayerNumTextV.preferredWidth, mPlayerNumTextV.rectTransform.sizeDelta.y);
    }

}
