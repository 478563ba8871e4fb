/*
 * Drives the in-game side menu, which slides in when opened and slides out before popping
 * S_GAMEBACKPAGE when it closes. OpenGame4BackPage shows a stand-up or sit-down label depending on
 * whether the account id is in the room's member list. HandleStandOprEvent repeats that check,
 * then either sends a stand-up command or starts sitting down. The back-to-lobby and back-to-room
 * buttons both lead through a confirmation box to the same back-lobby command, and they differ
 * only in the GameManager fields they set first. The object's name picks a horizontal or vertical
 * slide, and a stand-up event from the global notifier also closes the menu.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class UIGame4BackPage : MonoBehaviour
{
    [SerializeField]
    private Image mRootImage;
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mCloseMask;
    [SerializeField]
    private Button mBackToLobbyButton;
    [SerializeField]
    private Button mStandOprButton;
    [SerializeField]
    private Button mQuickSeatButton;
    [SerializeField]
    private Button mBackToRoomButton;
    [SerializeField]
    private Image mStandOprUpImage;
    [SerializeField]
    private Image mStandOprDownImage;
    [SerializeField]
    private Text mStandOprText;

    // Use this for initialization
    void Start()
    {
        // These subscriptions last for the object's lifetime, and OnDestroy removes both handlers.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
    }

    void OnDestroy()
    {
        // If no notifier instance is returned here, unsubscribing is skipped instead of calling
        // GetInstance as Start does.
        if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()!=null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
        }
        mCloseMask = null;
        mRootImage = null;
        mCloseButton = null;
        mBackToLobbyButton = null;
        mStandOprButton = null;
        mQuickSeatButton = null;
        mBackToRoomButton = null;
        mStandOprUpImage = null;
        mStandOprDownImage = null;
        mStandOprText = null;
    }

    void OnEnable()
    {
        // Listeners are added on enable and removed in OnDisable, so repeated enabling leaves one
        // registration per button.
        mCloseMask.onClick.AddListener(HandleCloseEvent);
        mCloseButton.onClick.AddListener(HandleCloseEvent);
        mBackToLobbyButton.onClick.AddListener(HandleBackLobbyEvent);
        mStandOprButton.onClick.AddListener(HandleStandOprEvent);
        mQuickSeatButton.onClick.AddListener(HandleQuickSeatEvent);
        mBackToRoomButton.onClick.AddListener(HandleBackRoomEvent);
    }

    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(HandleCloseEvent);
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        mBackToLobbyButton.onClick.RemoveListener(HandleBackLobbyEvent);
        mStandOprButton.onClick.RemoveListener(HandleStandOprEvent);
        mQuickSeatButton.onClick.RemoveListener(HandleQuickSeatEvent);
        mBackToRoomButton.onClick.RemoveListener(HandleBackRoomEvent);
    }

    public void OpenGame4BackPage()
    {
        // A missing account or room body leaves isSeat false, so the menu then offers sitting
        // down.
        bool isSeat = false;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string accountId = accountBaseInfo.id;
            ClientProto.SC_CMD_ROOM_ENTER_body srMsgBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (srMsgBody != null)
            {
                int count = srMsgBody.memberlist.Length;
                for (int i = 0; i < count; i++)
                {
                    ClientProto.RoomMember rmMsg = srMsgBody.memberlist[i];
                    if (rmMsg.id == accountId)
                    {
                        isSeat = true;
                        break;
                    }
                }
            }
        }

        if (isSeat)
        {
            mStandOprUpImage.gameObject.SetActive(true);
            mStandOprDownImage.gameObject.SetActive(false) ;
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_STAND_UP);
        }
        else
        {
            mStandOprUpImage.gameObject.SetActive(false) ;
            mStandOprDownImage.gameObject.SetActive(true);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SIT_DOWN);
        }


        // A name ending in "h", in any case, selects a horizontal slide. CloseWindow uses the same
        // test, so the open targets here and the close targets there must stay paired.
        if (gameObject.name.ToLower().EndsWith("h"))
        {
            mRootImage.rectTransform.DOAnchorPosX(-418, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(()=>{});
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() => { });
        }
    }

    /// <summary>
    /// Returns the lowest chair index from 0 to 8 that no member holds, or 0 when every chair is
    /// held or there is no room body. With members in chairs 0, 1 and 3 it returns 2. Despite its
    /// name, isEmptyChair is true when the chair is taken.
    /// </summary>
    int GetEmptyChairID()
    {
        int chairID = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body srMsgBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (srMsgBody != null)
        {
            int count = srMsgBody.memberlist.Length;
            for (int i = 0; i < 9; i++)
            {
                bool isEmptyChair = false;
                for (int j = 0; j < count; j++)
                {
                    ClientProto.RoomMember rmMsg = srMsgBody.memberlist[j];
                    int reqChairID = rmMsg.chair;
                    if (i == reqChairID)
                    {
                        isEmptyChair = true;
                        break;
                    }
                }
                if (!isEmptyChair)
                {
                    chairID = i;
                    break;
                }
            }
        }
        return chairID;
    }

    /// <summary>
    /// The menu closes, with a close sound, on every stand-up event the notifier raises.
    /// </summary>
    void HandleStanUpEvent(int iEventID, System.Object args)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        CloseWindow();
    }

    void HandleSitDownEvent(int iEventID, System.Object args)
    {

    }

    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        CloseWindow();
    }

    void HandleStandOprEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        bool isSeat = false;
        bool isFullRoom = false;
        string roomID = string.Empty;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string accountId = accountBaseInfo.id;
            ClientProto.SC_CMD_ROOM_ENTER_body srMsgBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (srMsgBody != null)
            {
                roomID = srMsgBody.roomid;
                int count = srMsgBody.memberlist.Length;
                // The room counts as full when the member count equals maxmember, for example 9
                // members in a room whose maxmember is 9.
                if (count == LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.maxmember)
                {
                    isFullRoom = true;
                }

                for (int i = 0; i < count; i++)
                {
                    ClientProto.RoomMember rmMsg = srMsgBody.memberlist[i];
                    if (rmMsg.id == accountId)
                    {
                        isSeat = true;
                        break;
                    }
                }
            }
        }

        string sendJs = string.Empty;
        if (isSeat)
        {
            ClientProto.CS_CMD_ROOM_STANDUP standUpPack = new ClientProto.CS_CMD_ROOM_STANDUP();
            standUpPack.cmd = (int)ClientProto.command.CMD_ROOM_STANDUP;
            // When seated, the stand-up command is sent as JSON and the network page is pushed.
            // The menu stays open here and is closed later through HandleStanUpEvent.
            sendJs = JsonUtility.ToJson(standUpPack);
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            NetworkManager.Send(sendJs, false);
        }
        else
        {
            if (isFullRoom)
            {
                // When the room is full and the player is not seated, only a tip is shown, with
                // the value 1.0, and the menu stays open.
                GameObject tipsGO = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if(tipsGO!=null)
                {
                    UITipsPage tips = tipsGO.GetComponent<UITipsPage>();
                    if(tips!=null)
                    {
                        string noticeMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_FAIL_FULL);
                        tips.OpenTipsPage(noticeMsg, 1.0f);
                    }
                }
            }
            else
            {
                ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                // The room's private settings arrive as a JSON string. minGold is checked here,
                // and both minGold and maxGold are passed on to the take-coin page.
                DominoProto.FixRoomTexasInfo fixRoomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
                // With fewer coins than minGold, the tip is shown and the menu stays open.
                // Otherwise the menu starts closing before the take-coin page opens with the
                // account's current coins.
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixRoomInfo.minGold)
                {
                    UIGame4Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
                    return;
                }

                long myCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
                CloseWindow();
                GameObject takeCoinPage = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
                if (takeCoinPage != null)
                {
                    UITakeCoinPage tips = takeCoinPage.GetComponent<UITakeCoinPage>();
                    if (tips != null)
                    {
                        tips.OpenTakeCoinPage(myCoin, fixRoomInfo.minGold, fixRoomInfo.maxGold, roomEnterBody.gameid, roomEnterBody.roomid, UITakeCoinPage.OPENTYPE_SITDOWN);
                    }
                }
            }
        }
    }

    void HandleQuickSeatEvent()
    {
        //快速入座
        LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;
        // mChairId is reset to -1 before the auto-seat request goes out. Unlike the other buttons,
        // this handler neither plays a sound nor closes the menu.
        LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat("4", LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.roomtype, -1, -1);
    }

    void HandleBackLobbyEvent()
    {
        Debug.LogError("BackLobbyEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The value set here, enFunc_Default, and enFunc_RoomPage in HandleBackRoomEvent are the
        // only difference between the two back buttons.
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Default;
        ShowTuiChuBox();
    }

    void HandleBackRoomEvent()
    {
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_RoomPage;
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        // backRoomType is updated only when a room body exists; otherwise it keeps its previous
        // value.
        if (roomEnterBody != null)
            LMMonoSingleton<GameManager>.GetInstance().backRoomType = roomEnterBody.roomInfo.roomtype;
        ShowTuiChuBox();
    }

    void ShowTuiChuBox()
    {
        GameObject msgbox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UIMessageBoxPage msgboxPage = msgbox.GetComponent<UIMessageBoxPage>();
        if (msgboxPage != null)
        {
            msgboxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), SendBackMsg);
        }
    }

    void SendBackMsg(enBoxType eType)
    {
        // The box is popped for every answer, but only OK pushes the network page and sends the
        // back-lobby command.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY pack = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            pack.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string serializeJson = JsonUtility.ToJson(pack);
            NetworkManager.Send(serializeJson, false);
        }
    }

    /// <summary>
    /// The page is popped only in the tween's completion callback, so it stays on the stack through
    /// the 0.1 s delay and the 0.4 s slide.
    /// </summary>
    void CloseWindow()
    {
        if (gameObject.name.ToLower().EndsWith("h"))
        {
            mRootImage.rectTransform.DOAnchorPosX(-718, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() => { UGUITools.Pop(UGUITools.S_GAMEBACKPAGE); });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosY(-888, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() => { UGUITools.Pop(UGUITools.S_GAMEBACKPAGE); });
        }
    }
}
