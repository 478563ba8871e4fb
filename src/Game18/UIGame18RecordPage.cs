/*
 * Shows the detail of one past round on a record page built twice, once for a horizontal layout
 * and once for a vertical one, with m_WhirlScp choosing between them. OpenPage hides the item
 * templates, wires the close buttons and handlers, then sends a history-detail request for a room
 * and period wrapped inside a single-game global message. The reply arrives on the global event
 * bus, and HandleGameMessageEvent passes it to SetData, which fills both layouts and hands the
 * round strings to SetGameDetails. SetData and orientation changes set
 * _updateContentSizeDetalFrame, and Update later resizes the active scroll content to fit its
 * children.
 */
using CashCoveProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game18 
{
    /// <summary>
    /// Holds two parallel sets of UI references, and every setter writes the same value to both
    /// sets, skipping any reference left unassigned, so either layout is already filled when the
    /// orientation changes.
    /// </summary>
    public class UIGame18RecordPage : MonoBehaviour
    {
        /// <summary>
        /// Its current status chooses which scroll content Update resizes, and its change event
        /// schedules that resize.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhirlScp;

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
        private Text m_WinScoreText;
        [SerializeField]
        private Text m_TimeText;
        /// <summary>
        /// Base game row, reused in place: SetGameDetails clears and refills it rather than cloning
        /// it.
        /// </summary>
        [SerializeField]
        private UIGame18RecordPageItem m_BaseGameItem;
        /// <summary>
        /// Hidden template; SetGameDetails clones it once per non-empty free-round string, and the
        /// clones sit beside it under the same parent.
        /// </summary>
        [SerializeField]
        private UIGame18RecordPageItem m_FreeGamePrefab;
        [SerializeField]
        private UIGame18RecordPageItem m_JackpotItem;
        [SerializeField]
        private UIGame18RecordPageItem m_GamblePrefab;
        /// <summary>
        /// Its height is set by Update to the sum of its children's heights while the horizontal
        /// layout is active.
        /// </summary>
        [SerializeField]
        private RectTransform m_ScrollContent;
        /// <summary>
        /// Mirror of the horizontal group; SetData and SetGameDetails write the same values here as
        /// there.
        /// </summary>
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
        private Text m_WinScoreTextV;
        [SerializeField]
        private Text m_TimeTextV;
        [SerializeField]
        private UIGame18RecordPageItem m_BaseGameItemV;
        [SerializeField]
        private UIGame18RecordPageItem m_FreeGamePrefabV;
        [SerializeField]
        private UIGame18RecordPageItem m_JackpotItemV;
        [SerializeField]
        private UIGame18RecordPageItem m_GamblePrefabV;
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
        /// Read by GetGambleCardSprite through the reordering described there; it needs at least
        /// one sprite for the clamp there to give a valid index.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardSprites;

        /// <summary>
        /// Maps a symbol key to its icon sprite and is handed to every item. It is rebuilt on each
        /// OpenPage and stays null if the sprite array or the key array is missing.
        /// </summary>
        private Dictionary<string, Sprite> _scrollIconDic;
        /// <summary>
        /// Four runs of 13 codes, 52 in all; GetGambleCardSprite maps a code's position in this
        /// array to a sprite index.
        /// </summary>
        private readonly int[] _carValue = { 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61 };
        /// <summary>
        /// -1 means no resize is pending; any other value makes Update resize on the first frame
        /// whose count is greater than it.
        /// </summary>
        private int _updateContentSizeDetalFrame = -1;

        /// <summary>
        /// Prepares the page and requests its data; the page stays empty until the server's reply
        /// comes back through HandleGameMessageEvent.
        /// </summary>
        internal void OpenPage(string roomIdStr, string periodeStr)
        {
            if (m_ScorllIconSprites != null)
            {
                string[] spriteKeys = LMMonoSingleton<LocManager>.GetInstance().GetCashCoveBothIcon();
                if (spriteKeys != null)
                {
                    // A new dictionary is built on each call. Add throws on a duplicate key, and a
                    // key array longer than the sprite array throws on the index.
                    _scrollIconDic = new Dictionary<string, Sprite>();
                    for (int i = 0; i < spriteKeys.Length; i++)
                    {
                        _scrollIconDic.Add(spriteKeys[i], m_ScorllIconSprites[i]);
                    }
                }
            }

            // All templates start hidden before any data arrives; the free-round templates stay
            // hidden, because CreateFreeGameAndFillDataAndGetTotalWin shows clones of them
            // instead.
            if (m_BaseGameItem != null) 
            {
                m_BaseGameItem.Hide();
            }

            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.Hide();
            }

            if (m_FreeGamePrefab != null) 
            {
                m_FreeGamePrefab.Hide();
            }

            if (m_FreeGamePrefabV != null)
            {
                m_FreeGamePrefabV.Hide();
            }

            if (m_JackpotItem != null) 
            {
                m_JackpotItem.Hide();
            }

            if (m_JackpotItemV != null)
            {
                m_JackpotItemV.Hide();
            }

            if (m_GamblePrefab != null) 
            {
                m_GamblePrefab.Hide();
            }

            if (m_GamblePrefabV != null)
            {
                m_GamblePrefabV.Hide();
            }

            if (m_CloseButton != null) 
            {
                m_CloseButton.onClick.AddListener(ClosePage);
            }

            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(ClosePage);
            }

            if (m_WhirlScp != null)
            {
                m_WhirlScp.onWhirlChange += HandleWhirlChangeEvent;
            }

            // Subscribed before the request is sent, so the reply is handled no matter how soon it
            // arrives.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL sendStatusMsg = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
            {
                cmd = (int)CashCoveProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                body = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body(),
            };
            // TryParse writes 0 into the field when the text is not a valid number, so bad text
            // sends a request for room 0 or period 0 instead of failing.
            int.TryParse(roomIdStr, out sendStatusMsg.body.roomId);
            long.TryParse(periodeStr, out sendStatusMsg.body.periode);
            // The inner request is serialised to JSON first and travels as a string in the outer
            // message's subMsg field, tagged with the game id and subMsgId.
            string sendMsgStr = JsonUtility.ToJson(sendStatusMsg);

            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG cmdMsg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG
            {
                cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG,
                body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
                {
                    gameId = UIRoomSlotMachine.GameCashCoveId,
                    subMsgId = (int)CashCoveProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                    subMsg = sendMsgStr,
                },
            };
            string body = JsonUtility.ToJson(cmdMsg);

            NetworkManager.Send(body, false);
        }

        /// <summary>
        /// An orientation flip changes the active layout, so its scroll content is resized on a
        /// later frame through Update.
        /// </summary>
        private void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // If this is set at frame 100, the target is 102, and Update resizes at frame 103, the
            // first frame whose count exceeds it.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// Removes the close listeners and the game message subscription; the event singleton is
        /// unsubscribed from only when GetInstanceWithoutCreate returns one.
        /// </summary>
        private void OnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(ClosePage);
            }

            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(ClosePage);
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            }
        }

        private void ClosePage()
        {
            UGUITools.Pop(UGUITools.S_GAME18_GAMERECORDPAGE);
        }

        private void Update()
        {
            // Runs once per scheduled resize, because the flag is reset to -1 at the end.
            if (_updateContentSizeDetalFrame != -1 && _updateContentSizeDetalFrame < Time.frameCount)
            {
                // Only the content of the currently active layout is measured; the other one is
                // measured after the next orientation change schedules another pass.
                if (m_WhirlScp.GetCurSceenStatus() == UIWhirlScp.enForwardType.Horizontal)
                {
                    if (m_ScrollContent != null)
                    {
                        Vector2 size = m_ScrollContent.sizeDelta;
                        size.y = 0;
                        // childCount includes inactive children, so hidden templates add their
                        // heights to the total as well. The width is kept as it was, and each
                        // child must be a RectTransform.
                        for (int i = 0; i < m_ScrollContent.childCount; i++)
                        {
                            size.y += (m_ScrollContent.GetChild(i).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContent.sizeDelta = size;
                    }
                }
                else
                {
                    if (m_ScrollContentV != null)
                    {
                        Vector2 size = m_ScrollContentV.sizeDelta;
                        size.y = 0;
                        for (int i = 0; i < m_ScrollContentV.childCount; i++)
                        {
                            size.y += (m_ScrollContentV.GetChild(i).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContentV.sizeDelta = size;
                    }
                }
                _updateContentSizeDetalFrame = -1;
            }
        }

        /// <summary>
        /// Receives every game message on the global bus. It ignores args whose runtime type is not
        /// exactly Game18_EventArgs_GameMsg, subclasses included, and any command other than the
        /// history-detail reply.
        /// </summary>
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            if(args.GetType() != typeof(Game18_EventArgs_GameMsg))
            {
                return;
            }
            Game18_EventArgs_GameMsg realArgs = (Game18_EventArgs_GameMsg)args;
            if (realArgs.iCmd == (int)CashCoveProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL)
            {
                SetData(realArgs.mHistoryDetail.body.roomId, realArgs.mHistoryDetail.body.periode, realArgs.mHistoryDetail.body.recode);
            }
        }

        /// <summary>
        /// Fills the header texts of both layouts from the reply, then the round details. A null
        /// record returns early and leaves whatever the texts showed before.
        /// </summary>
        private void SetData(int roomId, long periode, CashCoveProto.GameRecord recordData)
        {
            if(recordData == null)
            {
                return;
            }
            // periode
            if (m_UniqueIdText != null)
            {
                // The period is what the unique-id fields display.
                m_UniqueIdText.text = periode.ToString();
            }

            if (m_UniqueIdTextV != null)
            {
                m_UniqueIdTextV.text = periode.ToString();
            }

            // game id
            string temp = GameConfig.GetGameNameByGameId(recordData.gi);
            if (m_GameIdText != null)
            {
                m_GameIdText.text = temp;
            }

            if (m_GameIdTextV != null)
            {
                m_GameIdTextV.text = temp;
            }

            // player id
            if (m_PlayerNameText != null)
            {
                m_PlayerNameText.text = recordData.pe;
            }

            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = recordData.pe;
            }

            // room id
            if (m_EndBalanceText != null)
            {
                // The end-balance fields receive the room id, not a balance.
                m_EndBalanceText.text = roomId.ToString();
            }

            if (m_EndBalanceTextV != null)
            {
                m_EndBalanceTextV.text = roomId.ToString();
            }

            // win score
            temp = MoneyConvert.GetThousandsSeparator(recordData.we) + " coin";
            // The win score is shown with thousands separators and a trailing coin word.
            if (m_WinScoreText != null)
            {
                m_WinScoreText.text = temp;
            }

            if (m_WinScoreTextV != null)
            {
                m_WinScoreTextV.text = temp;
            }

            // time
            DateTime dd = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // tp is added as seconds to the Unix epoch already converted to local time, so a tp of
            // 3600 shows one hour past the epoch. The '/' in the format prints the current
            // culture's date separator.
            DateTime time = dd.AddSeconds((double)(recordData.tp));
            temp = time.ToString("yyyy/MM/dd HH:mm:ss");

            if (m_TimeText != null)
            {
                m_TimeText.text = temp;
            }

            if (m_TimeTextV != null)
            {
                m_TimeTextV.text = temp;
            }

            // Round details are built before the resize is scheduled, so the frame delay also
            // covers the free-round rows just created.
            SetGameDetails(recordData.be, recordData.ft, recordData.go, recordData.jn);

            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// Fills the base rows and builds one free-round row per record. An empty base string hides
        /// both base rows and returns before any free rounds are read.
        /// </summary>
        private void SetGameDetails(string baseGameStr, string[] freeGameStr, string[] gambleStr, string jackpotStr)
        {
            if (string.IsNullOrEmpty(baseGameStr))
            {
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.Hide();
                }

                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.Hide();
                }

                return;
            }
            else
            {
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.ClearData();
                }

                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.ClearData();
                }
            }

            // Base game
            BaseGameRecord baseGameRecord = JsonUtility.FromJson<BaseGameRecord>(baseGameStr);
            // The stored bet is ten times the shown amount: a bet of 25 shows "2.5 coin", and this
            // divided value is what every row receives.
            float bet = baseGameRecord.bet / 10f;
            if (m_BetText != null)
            {
                m_BetText.text = bet.ToString() + " coin";
            }

            if (m_BetTextV != null)
            {
                // Copies the horizontal text, so it depends on m_BetText being assigned.
                m_BetTextV.text = m_BetText.text;
            }

            if (m_BaseGameItem != null)
            {
                m_BaseGameItem.SetBaseGameRecord(bet, baseGameRecord, _scrollIconDic);
            }

            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.SetBaseGameRecord(bet, baseGameRecord, _scrollIconDic);
            }

            // Free game
            if (baseGameRecord.hsg && freeGameStr != null)
            {
                // totalWin sums only the wins returned for the horizontal clones; the vertical
                // clones are built from the same data, and their return value is discarded.
                long totalWin = 0;
                long firstTotlaWin = 0;
                int lastFreeGameCount = 0;
                for (int i = 0; i < freeGameStr.Length; i++)
                {
                    // An empty entry is skipped, but the index still advances, so later clones
                    // keep the position of their entry in the full array.
                    if (string.IsNullOrEmpty(freeGameStr[i]))
                    {
                        continue;
                    }

                    FreeGameRecord freeGameRecord = JsonUtility.FromJson<FreeGameRecord>(freeGameStr[i]);
                    if (m_FreeGamePrefab != null)
                    {
                        totalWin += CreateFreeGameAndFillDataAndGetTotalWin(bet, m_FreeGamePrefab, freeGameRecord, i);
                    }

                    if (m_FreeGamePrefabV != null)
                    {
                        CreateFreeGameAndFillDataAndGetTotalWin(bet, m_FreeGamePrefabV, freeGameRecord, i);
                    }

                    // tcfs is added each time cft rises above the highest value seen so far: for
                    // cft 5, 5, 10 with tcfs 100, 200, 300, it adds 100 and then 300, giving 400.
                    if (lastFreeGameCount < freeGameRecord.cft)
                    {
                        lastFreeGameCount = freeGameRecord.cft;
                        firstTotlaWin += freeGameRecord.tcfs;
                    }
                }

                // update total info
                if (m_BaseGameItem != null)
                {
                    // Both base rows receive the horizontal totals.
                    m_BaseGameItem.SetBaseGameTotalFreeGameWinInfo(totalWin, firstTotlaWin);
                }

                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.SetBaseGameTotalFreeGameWinInfo(totalWin, firstTotlaWin);
                }
            }
        }

        /// <summary>
        /// Clones the template under the same parent, places the clone at sibling position index +
        /// 2 and activates it, then returns the win that SetFreeGameRecord reports for that round.
        /// </summary>
        private long CreateFreeGameAndFillDataAndGetTotalWin(float betCnt, UIGame18RecordPageItem freeGamePrefab, FreeGameRecord freeGameRecord, int index)
        {
            try
            {
                Transform itemTemp = Instantiate(freeGamePrefab.gameObject, freeGamePrefab.gameObject.transform.parent).transform;
                // Index 0 lands as the third child of the parent, so the first two positions stay
                // ahead of every free-round row.
                itemTemp.SetSiblingIndex(index + 2);
                itemTemp.gameObject.SetActive(true);
                return itemTemp.GetComponent<UIGame18RecordPageItem>().SetFreeGameRecord(betCnt, freeGameRecord, _scrollIconDic);
            }
            catch (Exception)
            {
                
            }
            // Any exception thrown while cloning or filling is swallowed and 0 is returned, so
            // that round adds nothing to the total.
            return 0;
        }

        /// <summary>
        /// Maps a code to a sprite by its position p in _carValue, using p % 13 * 4 + p / 13. Code
        /// 1 sits at 13 and gives 1; code 45 sits at 12 and gives 48. A code missing from the table
        /// keeps position 0 and so maps to sprite 0.
        /// </summary>
        private Sprite GetGambleCardSprite(int value)
        {
            int index = 0;
            for (int i = 0; i < _carValue.Length; i++)
            {
                if (_carValue[i] == value)
                {
                    index = i;
                    break;
                }
            }

            int colNumber = index / 13;
            int rowNumber = index % 13;
            int finalIndex = rowNumber * 4 + colNumber;

            // With fewer than 52 sprites, a higher result is clamped to the last sprite instead of
            // indexing past the end.
            finalIndex = Mathf.Clamp(finalIndex, 0, m_CardSprites.Length - 1);
            return m_CardSprites[finalIndex];
        }
    }
}
