/*
 * Shows one Game 17 round record from a room and round number, in both a horizontal and a vertical
 * layout. OpenPage sends a nested history-detail request and subscribes to the global game-message
 * event. HandleGameMessageEvent then passes the reply to SetData, which fills the header texts and
 * calls SetGameDetails. SetGameDetails clones free-game and gamble rows from hidden template items
 * and builds the twelve-slot jackpot grid. Both SetData and any screen-orientation change set a
 * shared frame counter, and Update uses it a few frames later to resize the active scroll content
 * to the summed height of its children.
 */
using System;
using System.Collections.Generic;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// 游戏五龙记录页面管理
    /// </summary>
    sealed internal class UIGame17NewRecordPage : MonoBehaviour
    {
        /// <summary>
        /// Event id passed to the global notifier, both when subscribing in OpenPage and when
        /// unsubscribing in OnDestroy.
        /// </summary>
        private const int EVENT_GAME_MSG = 9;
        /// <summary>
        /// Outer command id. The history query travels inside a message with this id as a
        /// sub-message.
        /// </summary>
        private const int CMD_SINGLE_GAME_GLOBAL_MSG = 302;
        /// <summary>
        /// Used twice: as the inner query's command and sub-message id, and as the iCmd value
        /// HandleGameMessageEvent reacts to.
        /// </summary>
        private const int CMD_QUERY_ROOM_HISTORY_DETAIL = 17;
        private const string GAME_ID = "17";

        /// <summary>
        /// Raises the orientation change event, and Update asks it which layout is current, so it
        /// must be assigned whenever a resize is pending.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhirlScp;
        #region 横版模式
        [Header("Horizontal")]
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Text m_UniqueIdText;
        [SerializeField]
        private Text m_GameIdText;
        [SerializeField]
        private Text m_PlayerNameText;
        [SerializeField]
        private Text m_EndBalanceText;
        [SerializeField]
        private Text m_BetText;
        [SerializeField]
        private Text m_TotalBetText;
        [SerializeField]
        private Text m_WinScoreText;
        [SerializeField]
        private Text m_TimeText;
        [SerializeField]
        private UIGame17NewRecordPageItem m_BaseGameItem;
        [SerializeField]
        private UIGame17NewRecordPageItem m_FreeGamePrefab;
        [SerializeField]
        private UIGame17NewRecordPageItem m_JackpotItem;
        [SerializeField]
        private UIGame17NewRecordPageItem m_GamblePrefab;
        [SerializeField]
        private RectTransform m_ScrollContent;
        #endregion 横版模式

        #region 竖版模式
        [Header("Vertical")]
        [SerializeField]
        private Button m_CloseButtonV;
        [SerializeField]
        private Text m_UniqueIdTextV;
        [SerializeField]
        private Text m_GameIdTextV;
        [SerializeField]
        private Text m_PlayerNameTextV;
        [SerializeField]
        private Text m_EndBalanceTextV;
        [SerializeField]
        private Text m_BetTextV;
        [SerializeField]
        private Text m_TotalBetTextV;
        [SerializeField]
        private Text m_WinScoreTextV;
        [SerializeField]
        private Text m_TimeTextV;
        [SerializeField]
        private UIGame17NewRecordPageItem m_BaseGameItemV;
        [SerializeField]
        private UIGame17NewRecordPageItem m_FreeGamePrefabV;
        [SerializeField]
        private UIGame17NewRecordPageItem m_JackpotItemV;
        [SerializeField]
        private UIGame17NewRecordPageItem m_GamblePrefabV;
        [SerializeField]
        private RectTransform m_ScrollContentV;
        #endregion 竖版模式

        [Header("Resource")]
        [SerializeField]
        [Tooltip("It's index must be same with symbol key value")]
        private Sprite[] m_ScorllIconSprites;
        [SerializeField]
        [Tooltip("It's index must be same with jackpot enum")]
        private Sprite[] m_JakpotSprites;
        [SerializeField]
        private Sprite[] m_CardSprites;

        /// <summary>
        /// Maps the localized icon names to sprites, pairing them by position. It stays null unless
        /// OpenPage finds both the sprite array and the name array, and it is handed to every
        /// record item.
        /// </summary>
        private Dictionary<string, Sprite> _scrollIconDic;

        /// <summary>
        /// Lookup table for gamble cards. A card value's position in this array is turned into a
        /// sprite index by GetGambleCardSprite.
        /// </summary>
        private int[] _carValue = new int[] { 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61 };

        /// <summary>
        /// Frame number after which Update recomputes the scroll content height. The value -1 means
        /// no recompute is pending.
        /// </summary>
        private int _updateContentSizeDetalFrame = -1;

        internal void OpenPage(string roomIdStr, string periodeStr)
        {
            // Builds the icon dictionary first so that it exists before any reply reaches the
            // record items. Icon name i is paired with sprite i.
            if (m_ScorllIconSprites!= null)
            {
                string[] iconNames = LMMonoSingleton<LocManager>.GetInstance().GetGameLocmanager<Game17NewLocManager>().GetBothIcon();
                if (iconNames != null)
                {
                    _scrollIconDic = new Dictionary<string, Sprite>();
                    for (int i = 0; i < iconNames.Length; i++)
                    {
                        _scrollIconDic.Add(iconNames[i], m_ScorllIconSprites[i]);
                    }
                }
            }

            // Hides every template item. Rows are later cloned from these templates and activated,
            // so the templates themselves stay out of view.
            if (m_BaseGameItem != null) m_BaseGameItem.Hide();
            if (m_BaseGameItemV != null) m_BaseGameItemV.Hide();
            if (m_FreeGamePrefab != null) m_FreeGamePrefab.Hide();
            if (m_FreeGamePrefabV != null) m_FreeGamePrefabV.Hide();
            if (m_JackpotItem != null) m_JackpotItem.Hide();
            if (m_JackpotItemV != null) m_JackpotItemV.Hide();
            if (m_GamblePrefab != null) m_GamblePrefab.Hide();
            if (m_GamblePrefabV != null) m_GamblePrefabV.Hide();

            if (m_CloseButton != null) m_CloseButton.onClick.AddListener(ClosePage);
            if (m_CloseButtonV != null) m_CloseButtonV.onClick.AddListener(ClosePage);

            if (m_WhirlScp != null)
            {
                m_WhirlScp.onWhirlChange += HandleWhirlChangeEvent;
            }

            // Subscribes before sending the request, so a reply that arrives right away is still
            // handled.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(EVENT_GAME_MSG, HandleGameMessageEvent);

            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG cs = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
            cs.cmd = CMD_SINGLE_GAME_GLOBAL_MSG;
            cs.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
            cs.body.gameId = GAME_ID;

            // Builds the inner history query. If roomIdStr or periodeStr fails to parse, TryParse
            // leaves that field at 0, and the request is sent anyway.
            SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL cs_s = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
            cs_s.cmd = CMD_QUERY_ROOM_HISTORY_DETAIL;
            cs_s.body = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body();
            int.TryParse(roomIdStr, out cs_s.body.roomId);
            long.TryParse(periodeStr, out cs_s.body.periode);
            // The inner query is serialized to a JSON string on its own and embedded as text in
            // the outer message. The outer message is then serialized again before sending.
            string subMsg = JsonUtility.ToJson(cs_s);
            cs.body.subMsgId = CMD_QUERY_ROOM_HISTORY_DETAIL;
            cs.body.subMsg = subMsg;

            string msg = JsonUtility.ToJson(cs);
            NetworkManager.Send(msg, false);
        }
    
        private void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // Waits two frames so the new layout can settle before Update measures its children.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        void OnDestroy()
        {
            if (m_CloseButton != null) m_CloseButton.onClick.RemoveListener(ClosePage);
            if (m_CloseButtonV != null) m_CloseButtonV.onClick.RemoveListener(ClosePage);

            // Uses the no-create accessor so that tearing down the page never creates a notifier
            // just to unsubscribe from it.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(EVENT_GAME_MSG, HandleGameMessageEvent);
            }
        }

        void ClosePage()
        {
            UGUITools.Pop(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.RecordPage);
        }

        void Update()
        {
            // The check is strictly greater than, so a value set to frame N+2 is handled on frame
            // N+3 or later, and only once before being reset to -1.
            if (_updateContentSizeDetalFrame != -1 && _updateContentSizeDetalFrame < Time.frameCount)
            {
                #region 确定 m_ScrollContent 的高
                // A Horizontal status resizes the horizontal content. Every other status resizes
                // the vertical content.
                switch (m_WhirlScp.GetCurSceenStatus())
                {
                    case UIWhirlScp.enForwardType.Horizontal:
                        {
                            if (m_ScrollContent != null)
                            {
                                Vector2 detal = m_ScrollContent.sizeDelta;
                                detal.y = 0;
                                // Height becomes the sum of the heights of all direct children.
                                // childCount includes inactive children, so those count too. Width
                                // is kept.
                                for (int i = 0; i < m_ScrollContent.childCount; i++)
                                {
                                    detal.y += (m_ScrollContent.GetChild(i).transform as RectTransform).sizeDelta.y;
                                }
                                m_ScrollContent.sizeDelta = detal;
                            }
                        }
                        break;
                    default:
                        {
                            if (m_ScrollContentV != null)
                            {
                                Vector2 detal = m_ScrollContentV.sizeDelta;
                                detal.y = 0;
                                for (int i = 0; i < m_ScrollContentV.childCount; i++)
                                {
                                    detal.y += (m_ScrollContentV.GetChild(i).transform as RectTransform).sizeDelta.y;
                                }
                                m_ScrollContentV.sizeDelta = detal;
                            }
                        }
                        break;
                }
                _updateContentSizeDetalFrame = -1;
                #endregion
            }
        }

        void HandleGameMessageEvent(int iEventID, object args)
        {
            // Only an exact Game17_EventArgs_GameMsg is accepted. Any other argument type is
            // ignored, and so is any command other than the history detail.
            if (args.GetType() != typeof(Game17_EventArgs_GameMsg)) return;
            Game17_EventArgs_GameMsg mgs = (Game17_EventArgs_GameMsg)args;
            switch (mgs.iCmd)
            {
                case CMD_QUERY_ROOM_HISTORY_DETAIL:
                    {
                        SetData(mgs.mHistoryDetail.body.roomId, mgs.mHistoryDetail.body.periode,mgs.mHistoryDetail.body.recode);
                    }
                    break;
            }
        }

        /// <summary>
        /// roomId, periode 为快速显示的，服务器返回的 recordData 信息内部已经有这两项数据
        /// </summary>
        /// <param name="roomId">房间Id</param>
        /// <param name="periode">局号</param>
        /// <param name="recordData">记录数据</param>
        private void SetData(int roomId, long periode, Dragons5Proto.GameRecord recordData)
        {
            if (recordData == null) return;
            // The unique id text shows the round number (periode), not the room id.
            if (m_UniqueIdText != null) m_UniqueIdText.text = periode.ToString();
            if (m_UniqueIdTextV != null) m_UniqueIdTextV.text = periode.ToString();

            string gameName = GameConfig.GetGameNameByGameId(recordData.gi);
            if (m_GameIdText != null) m_GameIdText.text = gameName;
            if (m_GameIdTextV != null) m_GameIdTextV.text = gameName;

            if (m_PlayerNameText != null) m_PlayerNameText.text = recordData.pe;
            if (m_PlayerNameTextV != null) m_PlayerNameTextV.text = recordData.pe;

            if (m_EndBalanceText != null) m_EndBalanceText.text = roomId.ToString();
            if (m_EndBalanceTextV != null) m_EndBalanceTextV.text = roomId.ToString();

            // The gameName variable is reused for each formatted string. Here the win value is
            // thousands-separated with " coin" appended.
            gameName = MoneyConvert.GetThousandsSeparator(recordData.we) + " coin";
            if (m_WinScoreText != null) m_WinScoreText.text = gameName;
            if (m_WinScoreTextV != null) m_WinScoreTextV.text = gameName;

            // tp is taken as seconds after the 1970 epoch. The epoch is shifted into the device's
            // time zone first, and then the seconds are added.
            gameName = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(recordData.tp).ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null) m_TimeText.text = gameName;
            if (m_TimeTextV != null) m_TimeTextV.text = gameName;

            // SetGameDetails clones new rows under the scroll content, so a resize is scheduled
            // two frames later to pick up their heights.
            SetGameDetails(recordData.be, recordData.ft, recordData.go, recordData.jn);
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        private void SetGameDetails(string baseGameStr, string[] freeGameStr, string[] gambleStr, string jackpotStr)
        {
            // Without a base game record, both base items are hidden and nothing else is filled,
            // including free-game, jackpot and gamble rows.
            if (string.IsNullOrEmpty(baseGameStr)) { if (m_BaseGameItem != null) m_BaseGameItem.Hide(); if (m_BaseGameItemV != null) m_BaseGameItemV.Hide(); return; }
            if (m_BaseGameItem != null) m_BaseGameItem.ClearData();
            if (m_BaseGameItemV != null) m_BaseGameItemV.ClearData();

            BaseGameRecord bgRecord = JsonUtility.FromJson<BaseGameRecord>(baseGameStr);
            // The stored bet is divided by ten to give the per-line bet, and the total is that
            // value times pm. For example, bet 50 and pm 25 give 5 and 125.
            float singBet = ((float)bgRecord.bet) / 10f;
            float totalBet = singBet * bgRecord.pm;

            if (m_TotalBetText != null) m_TotalBetText.text = totalBet.ToString() + " coin";
            // The vertical bet texts copy the strings already written to the horizontal texts,
            // rather than formatting them again.
            if (m_TotalBetTextV != null) m_TotalBetTextV.text = m_TotalBetText.text;
            if (m_BetText != null) m_BetText.text = singBet.ToString() + " coin";
            if (m_BetTextV != null) m_BetTextV.text = m_BetText.text;

            if (m_BaseGameItem != null) m_BaseGameItem.SetBaseGameRecord(singBet, bgRecord, _scrollIconDic);
            if (m_BaseGameItemV != null) m_BaseGameItemV.SetBaseGameRecord(singBet, bgRecord, _scrollIconDic);

            // Free-game rows are built only when the base record's hsg flag is set and the list
            // exists. Empty entries are skipped, but their index still counts toward the row
            // position.
            if (bgRecord.hsg && freeGameStr != null)
            {
                long totalWin = 0;
                long tcfs = 0;
                int lastCft = 0;
                for (int i = 0; i < freeGameStr.Length; i++)
                {
                    if (string.IsNullOrEmpty(freeGameStr[i])) continue;
                    FreeGameRecord freeGameRecord = JsonUtility.FromJson<FreeGameRecord>(freeGameStr[i]);
                    // Only the horizontal clone's return value is added to totalWin. The vertical
                    // clone gets the same record, and its total is discarded.
                    if (m_FreeGamePrefab != null) totalWin += CreateFreeGameAndFillDataAndGetTotalWin(singBet, m_FreeGamePrefab, freeGameRecord, i);
                    if (m_FreeGamePrefabV != null) CreateFreeGameAndFillDataAndGetTotalWin(singBet, m_FreeGamePrefabV, freeGameRecord, i);

                    // tcfs is added only when cft rises above the highest value seen so far. For
                    // example, cft 1, 1, 2 with tcfs 5, 5, 3 sums to 8.
                    if (lastCft < freeGameRecord.cft)
                    {
                        lastCft = freeGameRecord.cft;
                        tcfs += freeGameRecord.tcfs;
                    }
                }
                if (m_BaseGameItem != null) m_BaseGameItem.SetBaseGameTotalFreeGameWinInfo(totalWin, tcfs);
                if (m_BaseGameItemV != null) m_BaseGameItemV.SetBaseGameTotalFreeGameWinInfo(totalWin, tcfs);
            }

            // The jackpot grid and the jackpot summary on the base item are filled only when the
            // hj flag is set and jackpot text is present.
            if (bgRecord.hj && jackpotStr != null)
            {
                JackPotWinRecord jackPotWinRecord = JsonUtility.FromJson<JackPotWinRecord>(jackpotStr);
                SetJackpotData(jackPotWinRecord);
                if (m_BaseGameItem != null) m_BaseGameItem.SetBaseGameTotalJackpotWinInfo(jackPotWinRecord.w);
                if (m_BaseGameItemV != null) m_BaseGameItemV.SetBaseGameTotalJackpotWinInfo(jackPotWinRecord.w);
            }

            if (gambleStr != null)
            {
                long totalGambleWin = 0;
                Sprite gambleCardSpt = null;
                // Every gamble entry is parsed, its card sprite looked up, and its win added to
                // the total before both layout rows are cloned.
                for (int i = 0; i < gambleStr.Length; i++)
                {
                    GambolRecord gambolRecord = JsonUtility.FromJson<GambolRecord>(gambleStr[i]);
                    gambleCardSpt = GetGambleCardSprite(gambolRecord.c);
                    totalGambleWin += gambolRecord.w;

                    if (m_GamblePrefab != null) CreateGambleAndFillData(m_GamblePrefab, gambolRecord, gambleCardSpt);
                    if (m_GamblePrefabV != null) CreateGambleAndFillData(m_GamblePrefabV, gambolRecord, gambleCardSpt);
                }
                // The gamble summary is written to the base items only when the summed gamble win
                // is positive.
                if (totalGambleWin > 0)
                {
                    if (m_BaseGameItem != null) m_BaseGameItem.SetBaseGameTotalGambleWinInfo(totalGambleWin);
                    if (m_BaseGameItemV != null) m_BaseGameItemV.SetBaseGameTotalGambleWinInfo(totalGambleWin);
                }
            }
        }

        /// <summary>
        /// Clones the template under its own parent and places it at sibling index+2. It returns
        /// the win reported by SetFreeGameRecord, or 0 if any step throws.
        /// </summary>
        private long CreateFreeGameAndFillDataAndGetTotalWin(float betCnt, 
            UIGame17NewRecordPageItem freeGamePrefab, FreeGameRecord freeGameRecord, int index)
        {
            try
            {
                Transform itemTrans = GameObject.Instantiate(freeGamePrefab.gameObject, freeGamePrefab.gameObject.transform.parent).transform;
                itemTrans.SetSiblingIndex(index + 2);
                itemTrans.gameObject.SetActive(true);
                return itemTrans.GetComponent<UIGame17NewRecordPageItem>().SetFreeGameRecord(betCnt, freeGameRecord, _scrollIconDic);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private void CreateGambleAndFillData(UIGame17NewRecordPageItem gamblePrefab, GambolRecord gambolRecord, Sprite cardSpt)
        {
            try
            {
                // Instantiate with a parent appends the clone after the existing children, so
                // gamble rows end up below the rows already there.
                Transform itemTrans = GameObject.Instantiate(gamblePrefab.gameObject, gamblePrefab.gameObject.transform.parent).transform;
                itemTrans.gameObject.SetActive(true);
                itemTrans.GetComponent<UIGame17NewRecordPageItem>().SetGambleRecord(gambolRecord, cardSpt);
            }
            catch (Exception) { }
        }
        
        private void SetJackpotData(JackPotWinRecord jackPotWinRecord)
        {
            try
            {
                Sprite[] jksps = new Sprite[12];
                bool[] jkIsWin = new bool[12];
                Color[] bgColor = new Color[12];
                int i = 0;

                // Sorts the units by x, so one forward walk over slots 0 to 11 can match them in
                // order. An empty sq throws at index 0, the catch below absorbs it, and no jackpot
                // item is filled.
                Array.Sort(jackPotWinRecord.sq, (DragonUnit itemA, DragonUnit itemB) => { return itemA.x - itemB.x; });
                DragonUnit dUnit = jackPotWinRecord.sq[i];
                Color defBgC = UIGame17NewConfig._JACKPOT_BG_COL_[0];
                // Background colour 0 is the default. Entry e of the record picks the colour used
                // for the winning slots.
                Color bgC = UIGame17NewConfig._JACKPOT_BG_COL_[jackPotWinRecord.e];
                for (int j = 0; j < 12; j++)
                {
                    // A slot takes the current unit only when that unit's x equals the slot. For
                    // example, units at x 3 and 7 fill slots 3 and 7, and the other ten get sprite
                    // 0 and the default colour. A unit with a repeated or out-of-range x never
                    // matches, and it blocks the units after it.
                    if (dUnit != null && dUnit.x == j)
                    {
                        jksps[j] = m_JakpotSprites[dUnit.e];
                        bgColor[j] = dUnit.e == jackPotWinRecord.e ? bgC : defBgC;
                        // A slot counts as won only when its unit's e equals the record's e.
                        jkIsWin[j] = dUnit.e == jackPotWinRecord.e;
                        i++;
                        dUnit = i < jackPotWinRecord.sq.Length ? jackPotWinRecord.sq[i] : null;
                    }
                    else
                    {
                        jksps[j] = m_JakpotSprites[0];
                        bgColor[j] = defBgC;
                        jkIsWin[j] = false;
                    }
                }

                if (m_JackpotItem != null) m_JackpotItem.SetJackpotRecord(jackPotWinRecord, jksps, bgColor, jkIsWin);
                if (m_JackpotItemV != null) m_JackpotItemV.SetJackpotRecord(jackPotWinRecord, jksps, bgColor, jkIsWin);
            }
            catch (Exception) { }
        }

        private Sprite GetGambleCardSprite(int value)
        {
            // A value not found in the table keeps position 0, and so maps to sprite 0.
            int carValueId = 0;
            for (int i = 0; i < _carValue.Length; i++)
            {
                if (_carValue[i] == value)
                {
                    carValueId = i;
                    break;
                }
            }
            // The table position is split into a group (position / 13) and a rank (position % 13),
            // and the sprite index is rank*4 + group. For example, position 14 gives group 1 and
            // rank 1, so the index is 1*4+1 = 5.
            int spIndex = carValueId / 13;
            int nodeValue = carValueId % 13;
            int serarchIndex = nodeValue * 4 + spIndex;
            // Clamping keeps the index inside m_CardSprites when that array has fewer sprites than
            // the table needs.
            serarchIndex = Mathf.Clamp(serarchIndex, 0, m_CardSprites.Length - 1);
            return m_CardSprites[serarchIndex];
        }
    }
}
