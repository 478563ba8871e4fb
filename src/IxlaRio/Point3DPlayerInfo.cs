/*
 * Drives one seat of a 3D card table: it draws the seated member's head texture, name, chips and a
 * dim mask, or, when the seat is empty, an invite or sit-down placeholder chosen by the current
 * mode. The seat keeps three pieces of state (_chairId, _playerMode, _playerInfo), and every
 * render path calls ClearShow first so leftovers from the previous occupant never remain. Init
 * sets the chair, InitMode stores the mode and re-renders the stored member through SetPlayerInfo,
 * and PlayerStandUp reuses that path. History replay goes through SetHistoryInfo instead, and
 * clicks are routed by OnInfoClick according to whether a member is stored.
 */
using System.Text;
using UnityEngine;

namespace IxlaRio
{
    internal sealed class Point3DPlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Material m_HeadMaterial;
        [SerializeField]
        private TextMesh m_NameText;
        [SerializeField]
        private TextMesh m_ChipText;
        [SerializeField]
        private TextMesh m_ChairText;
        [SerializeField]
        private TextMesh m_SpecialForHistoryText;
        [SerializeField]
        private GameObject m_SitdownGo;
        [SerializeField]
        private GameObject m_InviteGo;
        [SerializeField]
        private GameObject m_HeadGo;
        [SerializeField]
        private GameObject m_DGo;
        [SerializeField]
        private GameObject m_HeadBlackMaskGo;
        /// <summary>
        /// Shown and hidden together with this seat by Open and Close, so a click catcher elsewhere
        /// in the UI follows the seat's visibility.
        /// </summary>
        [SerializeField]
        private GameObject m_ClickInUIRootGo;
        [SerializeField]
        private Point3DPlayerHeadMask m_HeadMaskScp;
        [SerializeField]
        private UIPointPlayerResult m_SpecialForHisResult;
        private enPlayerMode _playerMode;
        /// <summary>
        /// The current occupant; null means the seat is empty, which decides both what is drawn and
        /// what a click does.
        /// </summary>
        private ClientProto.RoomMember _playerInfo;
        /// <summary>
        /// Stays -1 until Init or a non-null SetPlayerInfo assigns it; the sit-down request sends
        /// this value.
        /// </summary>
        private int _chairId = -1;

        #region unity methods
        void Start()
        {
        }

        void Update()
        {
        }
        #endregion

        #region public methods
        internal void Close()
        {
            gameObject.SetActive(false);
            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(false);
            }
        }

        internal void Open()
        {
            gameObject.SetActive(true);
            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(true);
            }
        }

        /// <summary>
        /// Occupied seats open the profile; an empty seat in Game mode invites, and in Watch or any
        /// other mode it tries to sit down.
        /// </summary>
        public void OnInfoClick()
        {
            if (_playerInfo != null)//该位置有玩家信息
            {
                HandleHeadEventClick();
            }
            else if (_playerMode == enPlayerMode.enPlayerMode_Game)
            {
                HandleInviteEvent();
            }
            else
            {
                HandleSitdownEventClick();
            }
        }

        /// <summary>
        /// Resets the seat to empty without touching the mode, and stops any countdown and mask.
        /// The chair label is one-based, so chairId 0 shows "1". Unlike SetPlayerInfo, a mode other
        /// than Game or Watch leaves both placeholders hidden.
        /// </summary>
        internal void Init(int chairId)
        {
            _chairId = chairId;
            _playerInfo = null;
            this.ClearShow();
            CloseTimeCutDownAnimation();
            SetHeadBackMaskStatus(false);
            if (m_ChairText != null)
            {
                m_ChairText.text = (chairId + 1).ToString();
            }
            if (_playerMode == enPlayerMode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
            }
            else
                if (_playerMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
        }

        internal void InitMode(enPlayerMode playerMode)
        {
            _playerMode = playerMode;
            // Re-renders with the stored member so a mode change immediately swaps the empty-seat
            // placeholder.
            SetPlayerInfo(_playerInfo);
        }

        internal void SetPlayerInfo(ClientProto.RoomMember playerInfo)
        {
            this._playerInfo = playerInfo;
            ClearShow();
            if (playerInfo != null)
            {
                // The member's own chair replaces whatever Init set, so a later sit-down click
                // uses the server's chair number.
                _chairId = playerInfo.chair;
                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }
                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetHeadTexture(playerInfo.icon);
                }
                if (m_NameText != null)
                {
                    m_NameText.text = playerInfo.name;
                }
                SetPlayerChips(playerInfo.jetton);
                // The mask marks members who are not ready: bReady false turns it on.
                SetHeadBackMaskStatus(!playerInfo.bReady);
            }
            else
            {
                // Game mode offers an invite, while Watch and every other mode offer sit-down, so
                // an empty seat always shows one placeholder.
                if (_playerMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else
                    if (_playerMode == enPlayerMode.enPlayerMode_Watch)
                    {
                        if (m_SitdownGo != null)
                        {
                            m_SitdownGo.SetActive(true);
                        }
                    }
                    else
                    {
                        // default
                        if (m_SitdownGo != null)
                        {
                            m_SitdownGo.SetActive(true);
                        }
                    }
                SetHeadBackMaskStatus(false);
            }
        }

        /// <summary>
        /// Renders a past hand from a history record rather than live room data; hisInfo is
        /// dereferenced without a null check, so callers must pass a record.
        /// </summary>
        internal void SetHistoryInfo(TexaspokerProto.hisMemberInfo hisInfo)
        {
            ClearShow();
            if (m_ChairText != null)
            {
                m_ChairText.text = (hisInfo.iChairId + 1).ToString();
            }
            // A betState of 1 labels the seat "FOLD"; any other value clears the label so a
            // previous record's text does not linger.
            if (hisInfo.betState == 1)
            {
                SetHeadBackMaskStatus(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }
            SetHeadBackMaskStatus(false);
            // An empty historical seat keeps the "-" text from ClearShow, shows the invite
            // placeholder and skips head, chips and the win effect.
            if (!hisInfo.bIsSet) { 
                
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }
            if (m_NameText != null)
            {
                m_NameText.text = hisInfo.name;
            }
            if (m_ChipText != null)
            {
                StringBuilder sb = new StringBuilder();
                // The first line is the net win; a fee line is appended only when feeJetton is
                // positive, so feeJetton 0 leaves a single line. The fee is inserted with plain
                // ToString, without the thousands separator used for the win.
                sb.Append(MoneyConvert.GetThousandsSeparator(hisInfo.winJetton));
                if (hisInfo.feeJetton > 0)
                {
                    sb.Append("\n");
                    sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_FEE).Replace("{MONEY}", hisInfo.feeJetton.ToString()));
                }
                m_ChipText.text = sb.ToString();
            }
            if (m_HeadMaterial != null)
            {
                m_HeadMaterial.mainTexture = GetHeadTexture(hisInfo.icon);
            }
            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(true);
            }
            // 赢牌特殊动画
            if (m_SpecialForHisResult != null)
            {
                // 赢牌
                if (hisInfo.winJetton > 0)
                {
                    string cardType = UIPointCardTypeJudgeLogic.GetCardTypeStr(hisInfo.handCards);
                    m_SpecialForHisResult.PlayJustSetWinWord(true, cardType);
                }
            }
        }

        internal void ClearSpecialWinForHis()
        {
            if (m_SpecialForHisResult != null)
            {
                m_SpecialForHisResult.InitPlayerWin();
            }
        }

        /// <summary>
        /// A null status returns at once and leaves the seat unchanged. An unset chair shows "-"
        /// for name and chips and leaves the mask as it was; a set chair is dimmed when the player
        /// is not playing.
        /// </summary>
        internal void SetChairStatus(TexaspokerProto.ChairStatus chairStatus)
        {
            if (chairStatus == null)
            {
                return;
            }
            if (m_NameText != null)
            {
                m_NameText.text = chairStatus.bIsSet ? chairStatus.playerNickName : "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = chairStatus.bIsSet ? MoneyConvert.GetThousandsSeparator(chairStatus.totalJetton) : "-";
            }
            if (chairStatus.bIsSet)
            {
                SetHeadBackMaskStatus(!chairStatus.isPlaying);
            }
        }

        internal void SetPlayerChips(long chips)
        {
            if (m_ChipText != null)
            {
                m_ChipText.text = MoneyConvert.GetThousandsSeparator(chips);
            }
        }

        /// <summary>
        /// Builds three lines: the balance, the win prefixed with "+", and the localized fee text
        /// with {MONEY} replaced by the formatted fee. The fee line is always present, even for a
        /// zero fee.
        /// </summary>
        internal void SetPlayerWinInfo(long chips, long winCount, long freeCount)
        {
            if (m_ChipText != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(MoneyConvert.GetThousandsSeparator(chips));
                sb.Append("\n");
                sb.Append("+");
                sb.Append(MoneyConvert.GetThousandsSeparator(winCount));
                sb.Append("\n");
                string cut = MoneyConvert.GetThousandsSeparator(freeCount);
                sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_FEE).Replace("{MONEY}", cut));
                m_ChipText.text = sb.ToString();
            }
        }

        // 时间算法
        internal void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.PlayTimeCutDown(iCurTime, iTotalTime);
            }
        }

        internal void CloseTimeCutDownAnimation()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.CloseAnimation();
            }
        }

        /// <summary>
        /// Clears the member and re-renders through InitMode, so the seat shows the placeholder for
        /// the current mode and the mask is hidden; _chairId keeps its last value.
        /// </summary>
        internal void PlayerStandUp()
        {
            _playerInfo = null;
            this.InitMode(_playerMode);
        }

        internal void SetDStatus(bool isShow)
        {
            if (m_DGo != null)
            {
                m_DGo.SetActive(isShow);
            }
        }

        /// <summary>
        /// Returns Vector3.zero when no dealer marker is assigned, which callers cannot tell apart
        /// from a marker placed at the world origin.
        /// </summary>
        internal Vector3 GetDPosition()
        {
            if (m_DGo != null)
            {
                return m_DGo.transform.position;
            }
            return Vector3.zero;
        }

        internal void SetHeadBackMaskStatus(bool isShow)
        {
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(isShow);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Hides both placeholders and the head and resets name and chips to "-". Chair text,
        /// history text and the mask are left alone, so callers set those themselves.
        /// </summary>
        private void ClearShow()
        {
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }
            if (m_SitdownGo != null)
            {
                m_SitdownGo.SetActive(false);
            }
            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(false);
            }
            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }

        private Texture GetHeadTexture(string headId)
        {
            return RootForIxlaRio.GetInstance().GetPlayerHeadTexture(headId);
        }

        /// <summary>
        /// Reads the room's fixed settings from the JSON string in the lobby's room-enter body to
        /// get the minimum and maximum buy-in.
        /// </summary>
        private void HandleSitdownEventClick()
        {
            // 坐下事件
            ClientProto.SC_CMD_ROOM_ENTER_body data = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(data.roomInfo.fixRoomPrivate);
            // A balance below minGold shows a tip and returns before any sound or page, so nothing
            // is pushed for an underfunded player.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            long totalCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject goTakePage = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
            if (goTakePage != null)
            {
                UITakeCoinPage uiTakeCoin = goTakePage.GetComponent<UITakeCoinPage>();
                if (uiTakeCoin != null)
                {
                    // Opens the buy-in page with the full balance, the room's gold range, game and
                    // room ids and this seat's chair.
                    uiTakeCoin.OpenTakeCoinPage(totalCoin, roomInfo.minGold, roomInfo.maxGold, data.gameid, RootForIxlaRio.GetInstance().RoomId, 1, _chairId, true, 0);
                }
            }
            // TryParse writes straight into the root's mCurSitNum; a numeric object name such as
            // "3" stores 3, and a non-numeric name still overwrites it with 0 without logging.
            if (int.TryParse(this.gameObject.name, out RootForIxlaRio.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForIxlaRio.GetInstance().mCurSitNum);
            }
        }


        /// <summary>
        /// Only plays the click sound and logs; no invite request is sent.
        /// </summary>
        private void HandleInviteEvent()
        {
            // 邀请事件
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Acts as a toggle: a click while the profile page is on top of the UI stack closes it,
        /// and otherwise the page is pushed and filled with this seat's member.
        /// </summary>
        private void HandleHeadEventClick()
        {
            // 玩家信息
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            if (UGUITools.GetTopStackName().Equals(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE.name))
            {
                // 如果栈顶是玩家信息
                GameObject gameObjectStackTop = UGUITools.GetTopStackGameObject();
                if (gameObjectStackTop != null)
                {
                    InfoDetailForIxlaRio infoDetail = gameObjectStackTop.GetComponent<InfoDetailForIxlaRio>();
                    if (infoDetail != null)
                    {
                        infoDetail.Close();
                    }
                }
            }
            else
            {
                GameObject gameObjectPush = UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE);
                if (gameObjectPush != null)
                {
                    InfoDetailForIxlaRio[] infoDetails = gameObjectPush.GetComponentsInChildren<InfoDetailForIxlaRio>();
                    if (infoDetails != null)
                    {
                        foreach (InfoDetailForIxlaRio item in infoDetails)
                        {
                            if (item != null)
                            {
                                // Every InfoDetailForIxlaRio under the pushed page gets the same
                                // member.
                                item.OpenPage(_playerInfo);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
