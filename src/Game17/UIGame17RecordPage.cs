/*
 * Shows the detail view of one game record. OpenPage sends a request for it, and the matching
 * reply, arriving through the global event bus, fills a horizontal and a vertical copy of the same
 * layout. Header texts come straight from the record. The base game, free games, jackpot and
 * gamble parts are JSON strings decoded here and handed to UIGame17RecordPageItem instances;
 * free-game and gamble rows are cloned from hidden templates. OpenPage must run first, since it
 * builds the symbol sprite map, hides the templates and subscribes. Update later resizes the
 * scroll content to fit the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dragons5Proto;

namespace Game17
{
    /// <summary>
    /// 游戏记录页面
    /// </summary>
    sealed internal class UIGame17RecordPage : MonoBehaviour
    {
        #region SerializeField

        /// <summary>
        /// Reports the screen orientation; Update reads it to choose which scroll content to
        /// resize, and its change event schedules that resize.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhirlScp;

        /// <summary>
        /// Each control in this group has a twin in the Vertical group, and every value written
        /// here is also written there.
        /// </summary>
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

        /// <summary>
        /// The base game and jackpot items are filled in place, while the free-game and gamble
        /// items are hidden templates that are cloned, once per record entry, under their own
        /// parent.
        /// </summary>
        [SerializeField]
        private UIGame17RecordPageItem m_BaseGameItem;
        [SerializeField]
        private UIGame17RecordPageItem m_FreeGamePrefab;
        [SerializeField]
        private UIGame17RecordPageItem m_JackpotItem;
        [SerializeField]
        private UIGame17RecordPageItem m_GamblePrefab;
        /// <summary>
        /// Its height is recomputed in Update as the sum of its children's heights.
        /// </summary>
        [SerializeField]
        private RectTransform m_ScrollContent;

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
        private UIGame17RecordPageItem m_BaseGameItemV;
        [SerializeField]
        private UIGame17RecordPageItem m_FreeGamePrefabV;
        [SerializeField]
        private UIGame17RecordPageItem m_JackpotItemV;
        [SerializeField]
        private UIGame17RecordPageItem m_GamblePrefabV;
        [SerializeField]
        private RectTransform m_ScrollContentV;

        [Header("Resource")]
        [Tooltip("It's index must be same with symbol key value")]
        [SerializeField]
        private Sprite[] m_ScorllIconSprites;
        [Tooltip("It's index must be same with jackpot enum")]
        [SerializeField]
        private Sprite[] m_JakpotSprites;
        /// <summary>
        /// Indexed by GetGambleCardSprite's n * 4 + m mapping, clamped to the array bounds.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardSprites;

        #endregion

        #region ValueKeepting

        private Dictionary<string, Sprite> _scrollIconDic = null;//key is symbol name, value is symbol sprite

        /// <summary>
        /// GetGambleCardSprite looks up a card value by its position in this 52-entry table, so the
        /// order of the entries sets which sprite each value gets.
        /// </summary>
        private int[] _carValue = new int[] {
            33,34,35,36,37,38,39,40,41,42,43,44,45,//1-13
            1,2,3,4,5,6,7,8,9,10,11,12,13,//14-26
            17,18,19,20,21,22,23,24,25,26,27,28,29,//27-39
            49,50,51,52,53,54,55,56,57,58,59,60,61//40-52
        };//牌的值

        /// <summary>
        /// -1 means no resize is pending; otherwise Update resizes once Time.frameCount passes this
        /// frame.
        /// </summary>
        private int _updateContentSizeDetalFrame = -1;//刷新ScrollRect的Content的Size的帧数

        #endregion


        /// <summary>
        /// 打开此页面
        /// </summary>
        internal void OpenPage(string roomIdStr, string periodeStr)
        {
            // The map is rebuilt on each OpenPage call and stays null if the sprite array or the
            // name list is missing.
            if (m_ScorllIconSprites != null)
            {
                string[] iconNames = LMMonoSingleton<LocManager>.GetInstance().GetDraonBothIcon();
                if (iconNames != null)
                {
                    _scrollIconDic = new Dictionary<string, Sprite>();
                    for (int i = 0; i < iconNames.Length; i++)
                    {
                        // Pairs names and sprites by index, so the sprite array needs at least as
                        // many entries as there are names, and a repeated name makes
                        // Dictionary.Add throw.
                        _scrollIconDic.Add(iconNames[i], m_ScorllIconSprites[i]);
                    }
                }
            }

            // Hides every item and template before data arrives, so the page shows only what the
            // reply later enables or fills.
            if (m_BaseGameItem != null)
                m_BaseGameItem.Hide();
            if (m_BaseGameItemV != null)
                m_BaseGameItemV.Hide();

            if (m_FreeGamePrefab != null)
                m_FreeGamePrefab.Hide();
            if(m_FreeGamePrefabV != null)
                m_FreeGamePrefabV.Hide();

            if (m_JackpotItem != null)
                m_JackpotItem.Hide();
            if (m_JackpotItemV != null)
                m_JackpotItemV.Hide();

            if (m_GamblePrefab!= null)
                m_GamblePrefab.Hide();
            if (m_GamblePrefabV != null)
                m_GamblePrefabV.Hide();

            if (m_CloseButton != null)
                m_CloseButton.onClick.AddListener(ClosePage);
            if (m_CloseButtonV != null)
                m_CloseButtonV.onClick.AddListener(ClosePage);

            if (m_WhirlScp != null)
            {
                m_WhirlScp.onWhirlChange += HandleWhirlChangeEvent;
            }

            // The reply comes back as a global game message, so the handler is subscribed before
            // the request goes out.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);

            //发起请求游戏详细记录的请求
            #region 发起请求
            SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL mCS_SUBS_QUERY_ROOM_HISTROY_DETAIL = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL()
            {
                cmd = (int)Dragons5Proto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                body = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body()
            };
            // A string that fails to parse leaves 0 in the field, and the request is still sent.
            int.TryParse(roomIdStr, out mCS_SUBS_QUERY_ROOM_HISTROY_DETAIL.body.roomId);
            long.TryParse(periodeStr, out mCS_SUBS_QUERY_ROOM_HISTROY_DETAIL.body.periode);

            // The inner request is serialized first and its JSON embedded as a string in the outer
            // message's subMsg, tagged with gameId "17" and the same sub-command.
            string subJsonStr = JsonUtility.ToJson(mCS_SUBS_QUERY_ROOM_HISTROY_DETAIL);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG mCS_CMD_SINGLG_GAME_GLOBAL_MSG = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG()
            {
                cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG,
                body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body()
                {
                    gameId = "17",
                    subMsgId = (int)Dragons5Proto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    subMsg = subJsonStr
                }
            };
            string jsonStr = JsonUtility.ToJson(mCS_CMD_SINGLG_GAME_GLOBAL_MSG);
            NetworkManager.Send(jsonStr, false);
            #endregion
        }


        private void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // Waits two frames so the rotated layout can settle; set at frame 100, the resize runs
            // in the first Update after frame 102.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        private void OnDestroy()
        {
            if (m_CloseButton != null)
                m_CloseButton.onClick.RemoveListener(ClosePage);
            if (m_CloseButtonV != null)
                m_CloseButtonV.onClick.RemoveListener(ClosePage);

            // Uses the no-create accessor so that tearing down the page does not bring the event
            // singleton into being.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            }
        }

        private void ClosePage()
        {
            // Closing goes through the UI stack under this page's key.
            UGUITools.Pop(UGUITools.S_GAME17_GAMERECORDPAGE);
        }

        private void Update()
        {
            // Both layouts are resized by the same loop; only the one matching the current
            // orientation is touched.
            if(_updateContentSizeDetalFrame != -1 && _updateContentSizeDetalFrame < Time.frameCount)
            {
                if (m_WhirlScp.GetCurSceenStatus() == UIWhirlScp.enForwardType.Horizontal)
                {
                    if (m_ScrollContent != null)
                    {
                        Vector2 size = m_ScrollContent.sizeDelta;
                        size.y = 0f;
                        // Sums the sizeDelta.y of every child, hidden templates included, so the
                        // content height equals the stacked child heights with no spacing or
                        // padding.
                        for (int i = 0; i < m_ScrollContent.childCount; i++)
                            size.y += ((RectTransform)(m_ScrollContent.GetChild(i)).transform).sizeDelta.y;
                        m_ScrollContent.sizeDelta = size;
                    }
                }
                else
                {
                    if (m_ScrollContentV != null)
                    {
                        Vector2 size = m_ScrollContentV.sizeDelta;
                        size.y = 0f;
                        for (int i = 0; i < m_ScrollContentV.childCount; i++)
                            size.y += ((RectTransform)(m_ScrollContentV.GetChild(i)).transform).sizeDelta.y;
                        m_ScrollContentV.sizeDelta = size;
                    }
                }
                // Reset so the resize runs once per request.
                _updateContentSizeDetalFrame = -1;
            }
        }

        #region DataProcess

        /// <summary>
        /// 处理游戏消息
        /// </summary>
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // An exact type match: a subclass of Game17_EventArgs_GameMsg is ignored, as are
            // messages with any other command.
            if (args.GetType() == typeof(Game17_EventArgs_GameMsg))
            {
                Game17_EventArgs_GameMsg mGame17_EventArgs_GameMsg = (Game17_EventArgs_GameMsg)args;
                if (mGame17_EventArgs_GameMsg.iCmd == (int)Dragons5Proto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL)
                {
                    SetData(mGame17_EventArgs_GameMsg.mHistoryDetail.body.roomId,
                        mGame17_EventArgs_GameMsg.mHistoryDetail.body.periode,
                        mGame17_EventArgs_GameMsg.mHistoryDetail.body.recode);
                }
            }
        }

        /// <summary>
        /// 给具体界面赋值显示
        /// </summary>
        private void SetData(int roomId,long periode, Dragons5Proto.GameRecord recordData)
        {
            if (recordData == null)
                return;
            #region 设置头部内容
            if(m_UniqueIdText != null)
                m_UniqueIdText.text = periode.ToString();
            if(m_UniqueIdTextV != null)
                m_UniqueIdTextV.text = periode.ToString();

            string gameIDStr = GameConfig.GetGameNameByGameId(recordData.gi);
            if(m_GameIdText != null)
                m_GameIdText.text = gameIDStr;
            if(m_GameIdTextV!= null)
                m_GameIdTextV.text = gameIDStr;

            if(m_PlayerNameText != null)
                m_PlayerNameText.text = recordData.pe;
            if(m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = recordData.pe;

            // The end-balance text receives the room id passed in, not a value from the record.
            if(m_EndBalanceText != null)
                m_EndBalanceText.text = roomId.ToString();
            if(m_EndBalanceTextV != null)
                m_EndBalanceTextV.text = roomId.ToString();

            string winStr = MoneyConvert.GetThousandsSeparator(recordData.we) + " coin";
            if(m_WinScoreText != null)
                m_WinScoreText.text = winStr;
            if(m_WinScoreTextV!= null)
            m_WinScoreTextV.text = winStr;

            // tp is taken as seconds added to 1970-01-01 moved to local time; tp = 3600 shows one
            // hour after that local epoch.
            DateTime selectedTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(recordData.tp);
            string timeStr = selectedTime.ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
                m_TimeText.text = timeStr;
            if (m_TimeTextV != null)
                m_TimeTextV.text = timeStr;
            #endregion

            // The header is set before the sections, and the sections only run for a non-null
            // record.
            SetGameDetails(recordData.be, recordData.ft, recordData.go, recordData.jn);

        // Schedules the scroll resize two frames later, after the new rows have been created and
        // laid out.
        _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// 设置不同游戏的内容
        /// </summary>
        private void SetGameDetails(string baseGameStr, string[] freeGameStr, string[] gambleStr, string jackpotStr)
        {
            #region BaseGame
            // With no base game the method returns at once, so the free-game, jackpot and gamble
            // sections are skipped as well.
            if (String.IsNullOrEmpty(baseGameStr))
            {
                if (m_BaseGameItem != null)
                    m_BaseGameItem.Hide();
                if (m_BaseGameItemV != null)
                    m_BaseGameItemV.Hide();
                return;
            }
            else
            {
                if (m_BaseGameItem != null)
                    m_BaseGameItem.ClearData();
                if (m_BaseGameItemV != null)
                    m_BaseGameItemV.ClearData();
            }
            BaseGameRecord baseGameRecord = JsonUtility.FromJson<BaseGameRecord>(baseGameStr);

            // The stored bet is divided by 10 and multiplied by pm; bet 50 with pm 25 gives a bet
            // of 5 coin and a total bet of 125 coin.
            float betCnt = baseGameRecord.bet / 10f;
            float totalBetCnt = betCnt * baseGameRecord.pm;
            if (m_TotalBetText != null)
                m_TotalBetText.text = totalBetCnt.ToString() + " coin";
            if (m_TotalBetTextV != null)
                m_TotalBetTextV.text = m_TotalBetText.text;

            if (m_BetText != null)
                m_BetText.text = betCnt.ToString() + " coin";
            if (m_BetTextV != null)
                m_BetTextV.text = m_BetText.text;

            if (m_BaseGameItem != null)
                m_BaseGameItem.SetBaseGameRecord(betCnt, baseGameRecord,_scrollIconDic);
            
            if (m_BaseGameItemV != null)
                m_BaseGameItemV.SetBaseGameRecord(betCnt, baseGameRecord, _scrollIconDic);
            #endregion

            #region FreeGame
            // Free games are read only when the base record's hsg flag is set.
            if (baseGameRecord.hsg && freeGameStr != null)
            {
                long totalFreeGameWinMoney = 0;
                long baseGameTotalFreeGame = 0;
                int maxFreeGameIndex = 0;

                for (int i = 0; i < freeGameStr.Length; i++)
                {
                    if (String.IsNullOrEmpty(freeGameStr[i]))
                        continue;
                    // Entries that are null or empty are skipped, but the loop index still counts
                    // them, so the sibling index of later rows keeps its gap.
                    FreeGameRecord freeGameRecord = JsonUtility.FromJson<FreeGameRecord>(freeGameStr[i]);
                    
                    // Only the horizontal clone's returned win is summed; the vertical clone's
                    // result is dropped, and if the horizontal template is missing the total stays
                    // 0.
                    if (m_FreeGamePrefab != null)
                        totalFreeGameWinMoney += CreateFreeGameAndFillDataAndGetTotalWin(betCnt, m_FreeGamePrefab, freeGameRecord, i);
                    if (m_FreeGamePrefabV != null)
                        CreateFreeGameAndFillDataAndGetTotalWin(betCnt, m_FreeGamePrefabV, freeGameRecord, i);
                    
                    // tcfs is added only when cft rises above the highest seen so far; cft 1, 1, 2
                    // with tcfs 10, 10, 5 gives 10 + 5 = 15.
                    if (maxFreeGameIndex < freeGameRecord.cft)
                    {
                        maxFreeGameIndex = freeGameRecord.cft;
                        baseGameTotalFreeGame += freeGameRecord.tcfs;
                    }
                }

                if (m_BaseGameItem != null)
                    m_BaseGameItem.SetBaseGameTotalFreeGameWinInfo(totalFreeGameWinMoney,baseGameTotalFreeGame);

                if (m_BaseGameItemV != null)
                    m_BaseGameItemV.SetBaseGameTotalFreeGameWinInfo(totalFreeGameWinMoney, baseGameTotalFreeGame);
            }
            #endregion

            #region Jackpot
            // Needs both the hj flag and a non-null jackpot string; the jackpot item is filled by
            // SetJackpotData and its win w goes to the base item.
            if (baseGameRecord.hj && jackpotStr != null)
            {
                JackPotWinRecord jackPotWinRecord = JsonUtility.FromJson<JackPotWinRecord>(jackpotStr);
                SetJackpotData(jackPotWinRecord);
                if (m_BaseGameItem != null)
                    m_BaseGameItem.SetBaseGameTotalJackpotWinInfo(jackPotWinRecord.w);
                if (m_BaseGameItemV != null)
                    m_BaseGameItemV.SetBaseGameTotalJackpotWinInfo(jackPotWinRecord.w);
            }
            #endregion

            #region Gamble
            // Every gamble entry is parsed with no empty check, and each creates one row per
            // layout.
            if (gambleStr != null)
            {
                long totalGambleWinMoney = 0;
                Sprite gambleCardSpt = null;
                for (int i = 0; i < gambleStr.Length; i++)
                {
                    GambolRecord gambolRecord = JsonUtility.FromJson<GambolRecord>(gambleStr[i]);

                    gambleCardSpt = GetGambleCardSprite(gambolRecord.c);
                    totalGambleWinMoney += gambolRecord.w;

                    if (m_GamblePrefab != null)
                        CreateGambleAndFillData(m_GamblePrefab, gambolRecord, gambleCardSpt);
                    
                    if (m_GamblePrefabV != null)
                        CreateGambleAndFillData(m_GamblePrefabV, gambolRecord,gambleCardSpt);
                }

                // The gamble total reaches the base items only when it is positive; a total of 0
                // or less leaves them unchanged.
                if (totalGambleWinMoney > 0)
                {
                    if (m_BaseGameItem != null)
                        m_BaseGameItem.SetBaseGameTotalGambleWinInfo(totalGambleWinMoney);
                    if (m_BaseGameItemV != null)
                        m_BaseGameItemV.SetBaseGameTotalGambleWinInfo(totalGambleWinMoney);
                }
            }
            #endregion
        }

        /// <summary>
        /// 创建FreeGame，并设置数据
        /// </summary>
        private long CreateFreeGameAndFillDataAndGetTotalWin(float betCnt, UIGame17RecordPageItem freeGamePrefab,FreeGameRecord freeGameRecord,int index)
        {
            try
            {
                // Each clone is created under the template's own parent and made active; the
                // template itself stays hidden.
                Transform tran = GameObject.Instantiate(freeGamePrefab.gameObject, freeGamePrefab.gameObject.transform.parent).transform;
                // With index 0 the first free-game row lands at sibling 2, after the children the
                // existing note names.
                tran.SetSiblingIndex(index + 2);//2 is add baseGame sibling index and scoll sibling index
                tran.gameObject.SetActive(true);
                return tran.GetComponent<UIGame17RecordPageItem>().SetFreeGameRecord(betCnt, freeGameRecord, _scrollIconDic);
            }
            catch (Exception)
            {
                // Any failure while cloning or filling counts as a win of 0, so the row adds
                // nothing to the free-game total.
                return 0;
            }
        }

        /// <summary>
        /// 创建Gamble界面，并设置数据
        /// </summary>
        private void CreateGambleAndFillData(UIGame17RecordPageItem gamblePrefab,GambolRecord gambolRecord,Sprite cardSpt)
        {
            try
            {
                // Gamble clones are appended at the end of the parent, in the order of the gamble
                // array.
                Transform tran = GameObject.Instantiate(gamblePrefab.gameObject, gamblePrefab.gameObject.transform.parent).transform;
                tran.gameObject.SetActive(true);
                tran.GetComponent<UIGame17RecordPageItem>().SetGambleRecord(gambolRecord,cardSpt);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set Jackpot Data
        /// </summary>
        private void SetJackpotData(JackPotWinRecord jackPotWinRecord)
        {
            try
            {
                // The jackpot board has 12 slots; each starts with sprite 0 unhighlighted and is
                // overwritten when a unit sits in it.
                Sprite[] spts = new Sprite[12];
                bool[] highlightIndex = new bool[12];
                int t = 0;
                // Sorting by x lets one forward pointer t match units to slots in a single pass.
                Array.Sort(jackPotWinRecord.sq, (DragonUnit itemA, DragonUnit itemB) =>
                {
                    return itemA.x - itemB.x;
                });//sort sq array
                // An empty sq throws here; the catch swallows it, so neither jackpot item is
                // filled.
                DragonUnit tempData = jackPotWinRecord.sq[t];
                for (int i = 0; i < 12; i++)
                {
                    spts[i] = m_JakpotSprites[0];
                    highlightIndex[i] = false;

                    // With sq x values 5 and 2, sorting gives 2 then 5, so slots 2 and 5 get their
                    // units' sprites and the rest keep sprite 0; a repeated x or an x outside 0 to
                    // 11 stalls the pointer, and the units after it go unused.
                    if (tempData != null && tempData.x == i)
                    {//DragonUnit is not empty
                        spts[i] = m_JakpotSprites[tempData.e];
                        highlightIndex[i] = tempData.e == jackPotWinRecord.e;
                        t++;
                        // After the last unit tempData becomes null, so the remaining slots keep
                        // the default sprite.
                        tempData = t < jackPotWinRecord.sq.Length ? jackPotWinRecord.sq[t] : null;
                    }
                }

                if (m_JackpotItem != null)
                    m_JackpotItem.SetJackpotRecord(jackPotWinRecord, spts, highlightIndex);
                if (m_JackpotItemV != null)
                    m_JackpotItemV.SetJackpotRecord(jackPotWinRecord, spts, highlightIndex);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 获得押大小的牌的
        /// </summary>
        private Sprite GetGambleCardSprite(int value)
        {
            // A value that is not in the table keeps index 0, which maps to sprite 0.
            int srcIndex = 0;
            for (int i = 0; i < _carValue.Length; i++)
            {
                if (_carValue[i] == value)
                {
                    srcIndex = i;
                    break;
                }
            }
            // m is the block of 13 the value sits in and n its place within that block; value 1 is
            // at index 13, giving m 1, n 0 and sprite index 1.
            int m = srcIndex / 13;
            int n = srcIndex % 13;
            int resultIndex = n * 4 + m;
            // Clamping keeps the index inside the sprite array when it has fewer than 52 entries.
            resultIndex = Mathf.Clamp(resultIndex, 0, m_CardSprites.Length - 1);
            return m_CardSprites[resultIndex];
        }

        #endregion
    }
}
