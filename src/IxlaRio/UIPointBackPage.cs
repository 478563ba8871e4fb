/*
 * A slide-in side panel for a room that lets the local player stand up or sit down, open the rules
 * page, or leave after a confirmation box. OpenGame4BackPage looks for the local account id in
 * LobbyManager.roomEnterBody.memberlist, sets the toggle's icon and text to match, then tweens the
 * root panel into view. Button listeners are added in OnEnable and removed in OnDisable, and the
 * global stand-up and sit-down events are subscribed in Start and released in OnDestroy. The stand
 * toggle sends a stand-up command, shows a room-full tip, rejects a low coin balance, or hands
 * over to the take-coin page. CloseWindow slides the panel off by its own size and pops it when
 * the tween ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxlaRio
{
    public class UIPointBackPage : MonoBehaviour
    {
        /// <summary>
        /// Panel root whose rectTransform is tweened in and out; its sizeDelta sets how far
        /// CloseWindow slides it off.
        /// </summary>
        [SerializeField]
        private Image mRootImage;

        [SerializeField]
        private Button mCloseButton;

        /// <summary>
        /// A second close control that shares HandleCloseEvent with mCloseButton.
        /// </summary>
        [SerializeField]
        private Button mCloseMask;

        /// <summary>
        /// One button serving both actions; HandleStandOprEvent works out at click time whether it
        /// stands up or sits down.
        /// </summary>
        [SerializeField]
        private Button mStandOprButton;

        [SerializeField]
        private Button mBackToRoomButton;

        [SerializeField]
        private Button mRulesButton;

        [SerializeField]
        private Button mRulesCloseButton;

        /// <summary>
        /// HandleRulesCloseEvent finds the rules panel through this button's parent.
        /// </summary>
        [SerializeField]
        private Button mRulesColseButton2;

        /// <summary>
        /// The up image is shown while the local player is in the member list, and the down image
        /// while not.
        /// </summary>
        [SerializeField]
        private Image mStandOprUpImage;

        [SerializeField]
        private Image mStandOprDownImage;

        [SerializeField]
        private Text mStandOprText;

        private void Start()
        {
            // The stand-up event closes this page. These subscriptions are paired with the
            // unsubscriptions in OnDestroy.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, this.HandleStanUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, this.HandleSitDownEvent);
        }

        private void OnDestroy()
        {
            // Unsubscribing only when GetInstanceWithoutCreate returns an existing notifier.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, this.HandleStanUpEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, this.HandleSitDownEvent);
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
            // Both rules-close buttons lose their listeners only when the first one is still
            // assigned. HandleRulesCloseEvent already clears both and sets them to null.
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
            // The same method groups are removed in OnDisable, so disabling and re-enabling the
            // page does not stack duplicate listeners.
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
        /// Public entry that refreshes the stand toggle and slides the panel in, to anchored
        /// position 0 after a 0.1s delay over 0.4s.
        /// </summary>
        public void OpenGame4BackPage()
        {
            bool isSitDown = false;
            // With no account info, isSitDown stays false and the page shows the sit-down state.
            ClientProto.AccountBaseInfo accountBase = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo(); if (accountBase != null)
            {
                string localUser = accountBase.id;
                ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                if (roomInfo != null)
                {
                    // The player counts as seated if their id matches any member; the search stops
                    // at the first match. For example, members [A, B] with local id B gives
                    // seated.
                    int n = roomInfo.memberlist.Length;
                    for (int i = 0; i < n; i++)
                    {
                        ClientProto.RoomMember member = roomInfo.memberlist[i];
                        if (member.id == localUser)
                        {
                            isSitDown = true;
                            break;
                        }
                    }
                }

            }

            if (isSitDown)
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

            // A name ending in "v" or "V" slides the panel along Y, and any other name slides it
            // along X. CloseWindow uses the same test, so opening and closing move on the same
            // axis.
            if (gameObject.name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
                {

                });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
                {

                });
            }
        }

        /// <summary>
        /// Returns the lowest chair index from 0 to 8 that no member's chair matches. For example,
        /// with chairs 0, 1 and 3 taken it returns 2. It also returns 0 when room info is null or
        /// all nine chairs are taken.
        /// </summary>
        private int GetEmptyChairID()
        {

            int chairID = 0;
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomInfo != null)
            {
                int n = roomInfo.memberlist.Length;
                for (int j = 0; j < 9; j++)
                {
                    bool isOcupy = false;
                    for (int i = 0; i < n; i++)
                    {
                        ClientProto.RoomMember member = roomInfo.memberlist[i];
                        int ID = member.chair;
                        if (j == ID)
                        {
                            isOcupy = true;
                            break;
                        }
                    }
                    if (!isOcupy)
                    {
                        chairID = j;
                        break;
                    }
                }
            }


            return chairID;
        }

        /// <summary>
        /// Raised for the room stand-up event and closes the page with the close sound.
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

        /// <summary>
        /// Pushes the rules page on top of this one and leaves this panel open.
        /// </summary>
        private void HandleRulesOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_RULESPAGE);
        }

        /// <summary>
        /// Slides the rules panel to local x -777 over 0.3s and pops the rules page when the tween
        /// completes. Both close buttons lose their listeners and are nulled right away, before the
        /// tween ends, so OnDestroy later skips them.
        /// </summary>
        private void HandleRulesCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            // Find only searches the direct children of the button's parent for one named "Root".
            Transform rulesPageTF = mRulesColseButton2.transform.parent.transform.Find("Root");
            Image rulesRootImage = rulesPageTF.GetComponent<Image>();
            rulesRootImage.rectTransform.DOLocalMoveX(-777, 0.3f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_RULESPAGE);

            });

            mRulesCloseButton.onClick.RemoveAllListeners();
            mRulesCloseButton = null;
            mRulesColseButton2.onClick.RemoveAllListeners();
            mRulesColseButton2 = null;
        }

        /// <summary>
        /// Seated state is worked out again here rather than taken from what OpenGame4BackPage
        /// displayed, because membership may have changed since the page opened.
        /// </summary>
        private void HandleStandOprEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            bool isSitDown = false;
            bool bfull = false;
            string roomlevel = string.Empty;
            ClientProto.AccountBaseInfo accountBase = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (accountBase != null)
            {
                string localUser = accountBase.id;
                ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                if (roomInfo != null)
                {
                    roomlevel = roomInfo.roomid;
                    int n = roomInfo.memberlist.Length;
                    // The room counts as full when its member count equals roomInfo.maxmember.
                    if (n == LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.maxmember)
                    {
                        bfull = true;
                    }

                    for (int i = 0; i < n; i++)
                    {
                        ClientProto.RoomMember member = roomInfo.memberlist[i];
                        if (member.id == localUser)
                        {
                            isSitDown = true;
                            break;
                        }
                    }
                }
            }

            string message = string.Empty;
            // When seated, the stand-up command is sent behind the network page overlay. The panel
            // is not closed here; HandleStanUpEvent closes it when the stand-up event is raised.
            if (isSitDown)
            {
                message = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_STANDUP { cmd = (int)ClientProto.command.CMD_ROOM_STANDUP });
                UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
                NetworkManager.Send(message, false);
            }
            else
            {
                // The room-full tip appears only for a player who is not seated.
                if (bfull)
                {
                    GameObject tipsPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                    if (tipsPage != null)
                    {
                        UITipsPage page = tipsPage.GetComponent<UITipsPage>();
                        if (page != null)
                        {
                            string tipsText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_FULL);
                            page.OpenTipsPage(tipsText, 1);
                        }
                    }
                }
                else
                {
                    ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                    // fixRoomPrivate is a JSON string holding the room's minGold and maxGold
                    // limits.
                    DominoProto.FixRoomTexasInfo fixRoomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);

                    long mOweCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
                    // If the balance is below minGold, a tip is shown and the method returns with
                    // the panel still open.
                    if (mOweCoin < fixRoomInfo.minGold)
                    {
                        RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                        return;
                    }

                    long coinNum = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;

                    // The back page is closed before the take-coin page opens. That page receives
                    // the balance, the gold limits, the game and room ids, and the sit-down open
                    // type.
                    CloseWindow();

                    GameObject takeCoinPage = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
                    if (takeCoinPage != null)
                    {
                        UITakeCoinPage page = takeCoinPage.GetComponent<UITakeCoinPage>();
                        if (page != null)
                        {
                            page.OpenTakeCoinPage(coinNum, fixRoomInfo.minGold, fixRoomInfo.maxGold, roomInfo.gameid, roomInfo.roomid, UITakeCoinPage.OPENTYPE_SITDOWN, -1, true, 0L);
                        }
                    }
                }
            }
        }

        private void HandleQuickSeatEvent()
        {
            // The chosen chair is reset to -1 before the auto-seat request is sent.
            LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;

            LMMonoSingleton<LobbyManager>.GetInstance().SendAutoSeat("5", LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.roomtype, -1, -1);
        }

        /// <summary>
        /// Clears the GameManager function and game id before asking for confirmation.
        /// HandleBackRoomEvent instead sets the Domino page function and the current game id; both
        /// then send the same back-lobby command if confirmed.
        /// </summary>
        private void HandleBackLobbyEvent()
        {
            Debug.LogError("BackLobbyEvent");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Default;
            LMMonoSingleton<GameManager>.GetInstance().gameID = string.Empty;

            this.ShowTuiChuBox();
        }
        private void HandleBackRoomEvent()
        {
            Debug.LogError("BackLobbyEventHandleBackRoomEvent");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_DominoPage;
            LMMonoSingleton<GameManager>.GetInstance().gameID = RootForIxlaRio.GetInstance().mGameID;


            this.ShowTuiChuBox();
        }

        /// <summary>
        /// Shows an OK/cancel box with the notice title and the leave-confirmation text;
        /// SendBackMsg receives the answer.
        /// </summary>
        private void ShowTuiChuBox()
        {

            GameObject message = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            UIMessageBoxPage page = message.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BACKPAGE_BACK_MAKESURE), this.SendBackMsg);
            }
        }



        /// <summary>
        /// The message box is popped for any answer. Only OK shows the network overlay and sends
        /// the back-lobby command.
        /// </summary>
        private void SendBackMsg(enBoxType eType)
        {
            UGUITools.Pop(UGUITools.S_MESSAGEBOX);

            if (eType == enBoxType.OK)
            {
                UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
                string message = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY });
                NetworkManager.Send(message, false);
            }
        }

        /// <summary>
        /// Slides the panel off by its full width or height and pops the back page when the tween
        /// completes. For example, a width of 600 moves anchored x to -600.
        /// </summary>
        private void CloseWindow()
        {
            float x = mRootImage.rectTransform.sizeDelta.x;
            float y = mRootImage.rectTransform.sizeDelta.y;


            if (gameObject.name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(-y, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_BACKPAGE);
                });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(-x, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_BACKPAGE);
                });
            }
        }
    }
}
