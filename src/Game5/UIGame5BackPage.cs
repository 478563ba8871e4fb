/*
 * Drives the slide-in back menu for the Game5 room, where the player can stand up or sit down,
 * open the rules, or ask to return. OpenGame4BackPage reads the current account and the room's
 * member list from the login and lobby singletons to decide whether the player is seated, sets the
 * stand/sit button to match, and slides the root panel in. Button listeners are attached in
 * OnEnable and removed in OnDisable, while the room stand-up and sit-down events are subscribed in
 * Start and released in OnDestroy. Actions that leave the page run CloseWindow, which slides the
 * panel out and pops it from the UGUITools page stack when the tween completes. Standing up, going
 * back and the sit-down coin flow are sent to the server as JSON commands or handed to other
 * pages.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game5
{
    public class UIGame5BackPage : MonoBehaviour
    {
        /// <summary>
        /// Panel that is tweened on screen by OpenGame4BackPage and off screen by CloseWindow.
        /// </summary>
        [SerializeField] private Image mRootImage;
        [SerializeField] private Button mCloseButton;
        [SerializeField] private Button mCloseMask;

        [SerializeField] private Button mStandOprButton;
        [SerializeField] private Button mBackToRoomButton;
        [SerializeField] private Button mRulesButton;

        [SerializeField] private Button mRulesCloseButton;
        /// <summary>
        /// Kept in step with mRulesCloseButton: both are nulled together, and OnDestroy checks only
        /// the first before clearing listeners on both.
        /// </summary>
        [SerializeField] private Button mRulesColseButton2;

        [SerializeField] private Image mStandOprUpImage;
        [SerializeField] private Image mStandOprDownImage;

        [SerializeField] private Text mStandOprText;

        private void Start()
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
        }

        private void OnDestroy()
        {
            // The subscriptions are released only when GetInstanceWithoutCreate returns an
            // instance.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleStanUpEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleSitDownEvent);
            }
            mCloseMask = null;
            mRootImage = null;
            mCloseButton = null;
            mStandOprButton = null;
            mBackToRoomButton = null;

            mStandOprUpImage = null;
            mStandOprDownImage = null;
            mStandOprText = null;

            mRulesButton = null;
            if (mRulesCloseButton != null)
            {
                mRulesCloseButton.onClick.RemoveAllListeners();
                mRulesColseButton2.onClick.RemoveAllListeners();
            }

            mRulesCloseButton = null;
            mRulesColseButton2 = null;
        }

        private void OnEnable()
        {
            // Listeners are added here and removed in OnDisable, so each enable/disable cycle
            // leaves one listener per button and re-enabling does not stack duplicates. Both the
            // mask and the close button route to the same handler.
            mCloseMask.onClick.AddListener(HandleCloseEvent);
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mStandOprButton.onClick.AddListener(HandleStandOprEvent);
            mBackToRoomButton.onClick.AddListener(HandleBackRoomEvent);
            mRulesButton.onClick.AddListener(HandleRulesOpenEvent);
        }

        private void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mStandOprButton.onClick.RemoveListener(HandleStandOprEvent);
            mBackToRoomButton.onClick.RemoveListener(HandleBackRoomEvent);
            mRulesButton.onClick.RemoveListener(HandleRulesOpenEvent);
        }

        /// <summary>
        /// Call this after the page is pushed, because the stand/sit state is read from the lobby's
        /// current room data at that moment and is not refreshed while the page stays open.
        /// </summary>
        public void OpenGame4BackPage()
        {
            bool bflag = false;
            ClientProto.AccountBaseInfo tAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            // With no account info or no room-enter data, bflag stays false and the page shows the
            // sit-down state.
            if (tAccountBaseInfo != null)
            {
                string tAccountID = tAccountBaseInfo.id;
                ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                if (tRoomEnterBody != null)
                {
                    int iLen = tRoomEnterBody.memberlist.Length;
                    for (int i = 0; i < iLen; i++)
                    {
                        ClientProto.RoomMember roomMember = tRoomEnterBody.memberlist[i];
                        if (roomMember.id == tAccountID)
                        {
                            bflag = true;
                            break;
                        }
                    }
                }
            }

            if (bflag)
            {
                mStandOprUpImage.gameObject.SetActive(true);
                mStandOprDownImage.gameObject.SetActive(false);

                mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_STAND_UP);
            }
            else
            {
                mStandOprUpImage.gameObject.SetActive(false);
                mStandOprDownImage.gameObject.SetActive(true);

                mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SIT_DOWN);
            }

            // The object's name, compared case-insensitively, picks the layout: a name ending in
            // "h" slides horizontally to x = -418, and any other name slides vertically to y = 0.
            // Both start after a 0.1 s delay and run for 0.4 s. CloseWindow uses the same test to
            // slide the panel back out.
            if (gameObject.name.ToLower().EndsWith("h"))
            {
                mRootImage.rectTransform.DOAnchorPosX(-418, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(
                    delegate
                    {

                    });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(
                    delegate
                    {

                    });
            }
        }

        /// <summary>
        /// Returns the lowest chair index from 0 to 8 that no member occupies. Example: with
        /// members on chairs 0, 1 and 3 it returns 2. If the room data is null or all nine chairs
        /// are taken, it returns 0.
        /// </summary>
        private int GetEmptyChairID()
        {
            int iChairID = 0;
            ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (tRoomEnterBody != null)
            {
                int iLen = tRoomEnterBody.memberlist.Length;

                for (int chairid = 0; chairid < 9; chairid++)
                {
                    bool bflag = false;
                    for (int i = 0; i < iLen; i++)
                    {
                        ClientProto.RoomMember roomMember = tRoomEnterBody.memberlist[i];

                        int _ChairID = roomMember.chair;
                        if (chairid == _ChairID)
                        {
                            bflag = true;
                            break;
                        }
                    }

                    if (!bflag)
                    {
                        iChairID = chairid;
                        break;
                    }
                }
            }

            return iChairID;
        }

        /// <summary>
        /// Runs on the room stand-up event. The event id and args are ignored, and the page plays
        /// the close sound and closes.
        /// </summary>
        private void HandleStanUpEvent(int iEventID, object args)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));

            CloseWindow();
        }

        private void HandleSitDownEvent(int iEventID, object args)
        {
            
        }

        private void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));

            CloseWindow();
        }

        private void HandleRulesOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            UGUITools.Push(UGUITools.S_GAME5_RULESPAGE, false);
        }

        private void HandleRulesCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));

            // The rules panel's "Root" image is found through the parent of mRulesColseButton2, so
            // this lookup must run before that field is nulled below. The panel slides to local x
            // = -777 over 0.3 s, and the second rules page is popped only when the slide finishes.
            mRulesColseButton2.transform.parent.transform.Find("Root").GetComponent<Image>().rectTransform.DOLocalMoveX(-777, 0.3f).SetEase(Ease.OutQuad).OnComplete(
            delegate
            {
                UGUITools.Pop(UGUITools.S_GAME5_RULESPAGE2);
            });
            mRulesCloseButton.onClick.RemoveAllListeners();
            mRulesCloseButton = null;

            mRulesColseButton2.onClick.RemoveAllListeners();
            mRulesColseButton2 = null;
        }

        /// <summary>
        /// Toggles the player's seat state. A seated player sends a stand-up command. An unseated
        /// player is stopped if the room is full or their coins are below the room minimum;
        /// otherwise this page closes and the take-coin page opens.
        /// </summary>
        private void HandleStandOprEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            bool bflag = false;
            bool bfull = false;
            string tRoomID = string.Empty;
            ClientProto.AccountBaseInfo tAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (tAccountBaseInfo != null)
            {
                string tAccountID = tAccountBaseInfo.id;
                ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                if (tRoomEnterBody != null)
                {
                    tRoomID = tRoomEnterBody.roomid;

                    int iLen = tRoomEnterBody.memberlist.Length;
                    // The room counts as full when the member count equals roomInfo.maxmember.
                    // Example: with maxmember 9 and 9 members, bfull is true and the full-room tip
                    // is shown instead of sitting down.
                    if (iLen == LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.maxmember)
                    {
                        bfull = true;
                    }
                    else
                    {
                        bfull = false;
                    }

                    for (int i = 0; i < iLen; i++)
                    {
                        ClientProto.RoomMember roomMember = tRoomEnterBody.memberlist[i];
                        if (roomMember.id == tAccountID)
                        {
                            bflag = true;
                            break;
                        }
                    }
                }
            }

            string strSend = string.Empty;
            ClientProto.CS_CMD_ROOM_STANDUP postData;
            if (bflag)
            {
                // 站起
                postData = new ClientProto.CS_CMD_ROOM_STANDUP
                {
                    cmd = (int)ClientProto.command.CMD_ROOM_STANDUP,
                };
                
                strSend = JsonUtility.ToJson(postData);

                // S_NETWORKPAGE is pushed before the stand-up command is sent. The page itself
                // closes when the server's stand-up event reaches HandleStanUpEvent.
                UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
                NetworkManager.Send(strSend);
            }
            else
            {
                if (bfull)
                {
                    GameObject tTipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                    if (tTipsObj != null)
                    {
                        UITipsPage tTipsPage = tTipsObj.GetComponent<UITipsPage>();
                        if (tTipsPage != null)
                        {
                            string strMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_FULL);
                            tTipsPage.OpenTipsPage(strMsg);
                        }
                    }
                }
                else
                {
                    ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                    // The room's sit-down limits come from fixRoomPrivate, a JSON string parsed
                    // into FixRoomTexasInfo.
                    DominoProto.FixRoomTexasInfo tFixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(tRoomEnterBody.roomInfo.fixRoomPrivate);
                    // Example: with 500 coins and minGold 1000, the money tip is shown and the
                    // method returns with this page still open.
                    if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < tFixRoomTexasInfo.minGold)
                    {
                        UIGame5Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                        return;
                    }

                    // The player's whole coin balance is passed as the upper bound for the
                    // take-coin page, together with the room's minGold and maxGold.
                    long maxCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
                    CloseWindow();
                    GameObject tTakeCoinObj = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
                    if (tTakeCoinObj != null)
                    {
                        UITakeCoinPage tTakeCoinPage = tTakeCoinObj.GetComponent<UITakeCoinPage>();
                        if (tTakeCoinPage != null)
                        {
                            tTakeCoinPage.OpenTakeCoinPage(maxCoin, tFixRoomTexasInfo.minGold, tFixRoomTexasInfo.maxGold, tRoomEnterBody.gameid, tRoomEnterBody.roomid, 1, -1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// mChairId is reset to -1 before the auto-seat request is sent with game id "5" and the
        /// current room type.
        /// </summary>
        private void HandleQuickSeatEvent()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;
            LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat("5", LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.roomtype, -1, -1);
        }

        private void HandleBackLobbyEvent()
        {
            Debug.LogError("BackLobbyEvent");
            // 返回大厅
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // func and gameID are set before the confirmation box opens, so they stay changed even
            // if the player then cancels.
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Default;
            LMMonoSingleton<GameManager>.GetInstance().gameID = string.Empty;
            ShowTuiChuBox();

        }

        private void HandleBackRoomEvent()
        {
            Debug.LogError("BackLobbyEventHandleBackRoomEvent");
            // 返回游戏
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // Unlike HandleBackLobbyEvent, this keeps the Domino page func and the root's current
            // game id before asking for confirmation.
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_DominoPage;
            LMMonoSingleton<GameManager>.GetInstance().gameID = UIGame5Root.GetInstance().mGameID;
            ShowTuiChuBox();
        }

        /// <summary>
        /// 显示是否退出弹出框
        /// </summary>
        private void ShowTuiChuBox()
        {
            // The message box offers OK and Cancel, and SendBackMsg is the callback that receives
            // the player's choice.
            GameObject tMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
            UIMessageBoxPage tMessageBoxPage = tMessageBox.GetComponent<UIMessageBoxPage>();
            if (tMessageBoxPage != null)
            {
                tMessageBoxPage.OpenMessageBox
                    (enMessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BACKPAGE_BACK_MAKESURE),
                    SendBackMsg);
            }
        }

        /// <summary>
        /// 发送退出房间消息
        /// </summary>
        private void SendBackMsg(enBoxType eType)
        {
            // The box is popped for either choice. Only OK shows the network page and sends the
            // back-to-lobby command.
            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            if (eType == enBoxType.OK)
            {
                UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
                ClientProto.CS_CMD_ROOM_BACKLOBBY postData = new ClientProto.CS_CMD_ROOM_BACKLOBBY
                {
                    cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY,
                };
                
                string strSend = JsonUtility.ToJson(postData);
                NetworkManager.Send(strSend);
            }
        }

        /// <summary>
        /// Mirrors the slide in OpenGame4BackPage, moving the panel to x = -718 or y = -888. The
        /// page is popped in OnComplete so it stays on the stack until the tween ends.
        /// </summary>
        private void CloseWindow()
        {
            //关闭界面
            if (gameObject.name.ToLower().EndsWith("h"))
            {
                mRootImage.rectTransform.DOAnchorPosX(-718, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(
                    delegate
                    {
                        UGUITools.Pop(UGUITools.S_GAME5_BACKPAGE);
                    });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosY(-888, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(
                    delegate
                    {
                        UGUITools.Pop(UGUITools.S_GAME5_BACKPAGE);
                    });
            }
        }
    }
}
