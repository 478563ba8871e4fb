/*
 * Shows the detail of one game record in both a horizontal and a vertical layout. OpenPage clears
 * the labels, subscribes to the global game-message event and sends a query wrapped inside a
 * single-game global message. The reply arrives in HandleGameMessageEvent, which passes the record
 * to SetData. SetData fills the labels and builds one list item for the base game and one for each
 * free game. Each item is cloned in both layouts and laid out by UIGame21RecordPageItem. After a
 * new record or an orientation change, Update resizes the active layout's scroll content a few
 * frames later, using the deferred frame number shared by these methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 游戏记录界面
    /// </summary>
    internal sealed class UIGame21RecordPage : MonoBehaviour
    {
        #region Component
        /// <summary>
        /// Orientation source: its change event schedules a resize, and GetCurSceenStatus picks
        /// which scroll content Update resizes.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhirlScp;
        [Header("Horizontal")]
        [SerializeField]
        private UnityEngine.UI.Button m_CloseButton;
        [SerializeField]
        private UnityEngine.UI.Text m_UniqueIdText;
        [SerializeField]
        private UnityEngine.UI.Text m_GameIdText;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerNameText;
        [SerializeField]
        private UnityEngine.UI.Text m_EndBalanceText;
        [SerializeField]
        private UnityEngine.UI.Text m_TotalBetText;
        [SerializeField]
        private UnityEngine.UI.Text m_WinScoreText;
        [SerializeField]
        private UnityEngine.UI.Text m_TimeText;
        [SerializeField]
        private GameObject m_DataItemPrefabGo;
        [SerializeField]
        private RectTransform m_ScrollContent;



        [Header("Vertical")]
        [SerializeField]
        private UnityEngine.UI.Button m_CloseButtonV;
        [SerializeField]
        private UnityEngine.UI.Text m_UniqueIdTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_GameIdTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_PlayerNameTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_EndBalanceTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_TotalBetTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_WinScoreTextV;
        [SerializeField]
        private UnityEngine.UI.Text m_TimeTextV;
        [SerializeField]
        private GameObject m_DataItemPrefabGoV;
        [SerializeField]
        private RectTransform m_ScrollContentV;

        /// <summary>
        /// Sprites looked up with 1-based indexes by GetSpriteByIndex; it must hold at least one
        /// sprite, since out-of-range lookups read element 0.
        /// </summary>
        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_SpriteRes;
        #endregion

        /// <summary>
        /// Frame after which Update recomputes the content height; -1 means no resize is pending.
        /// </summary>
        private int _updateContentSizeDetalFrame = -1;

        #region private
        /// <summary>
        /// Listens for orientation changes so the newly visible layout's content height is
        /// recomputed.
        /// </summary>
        private void Start()
        {
            if (null != m_WhirlScp)
            {
                m_WhirlScp.onWhirlChange += HandleWhirlChangeEvent;
            }
        }

        private void OnDestory()
        {
            if (null != m_WhirlScp)
            {
                m_WhirlScp.onWhirlChange -= HandleWhirlChangeEvent;
            }
        }

        /// <summary>
        /// A change at frame F stores F+2; Update's strict comparison then runs the resize at frame
        /// F+3.
        /// </summary>
        private void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }
        #endregion

        #region public
        /// <summary>
        /// Wires both close buttons, blanks the labels, subscribes to game messages and sends the
        /// history-detail query for the given room and period.
        /// </summary>
        internal void OpenPage(string roomIdStr, string periodeStr)
        {
            if (this.m_CloseButton != null)
            {
                this.m_CloseButton.onClick.AddListener(ClosePage);
            }
            if (this.m_CloseButtonV != null)
            {
                this.m_CloseButtonV.onClick.AddListener(ClosePage);
            }
            ClearDisplay();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (HandleGameMessageEvent));
            //请求数据
            SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL msgBody = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = (int)SuperDragonProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL, body = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body() };
            // TryParse leaves 0 on non-numeric input, so a bad string sends id 0 instead of
            // throwing.
            int.TryParse(roomIdStr, out msgBody.body.roomId);
            long.TryParse(periodeStr, out msgBody.body.periode);

            // The inner query is serialized to JSON and carried as a string field of the outer
            // global message, which is then serialized again and sent.
            var subMsg = JsonUtility.ToJson(msgBody);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG data = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG { cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG, body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body { gameId = "21", subMsgId = 17, subMsg = subMsg } };

            var msg = JsonUtility.ToJson(data);
            NetworkManager.Send(msg, false);
        }
        /// <summary>
        /// 调整大小
        /// </summary>
        private void Update()
        {
            // Runs once per request, when the current frame has passed the stored frame, then
            // resets the marker to -1.
            if(_updateContentSizeDetalFrame != -1 && _updateContentSizeDetalFrame < Time.frameCount)
            {
                if(this.m_WhirlScp.GetCurSceenStatus() == UIWhirlScp.enForwardType.Horizontal)//横版
                {
                    if (null != m_ScrollContent)
                    {
                        Vector2 detal = m_ScrollContent.sizeDelta;
                        detal.y = 0;
                        // New height is the sum of every child's sizeDelta.y, inactive ones
                        // included; the width is kept. For example, children of 120, 80 and 200
                        // give 400.
                        for(int index = 0; index < m_ScrollContent.childCount; index++)
                        {
                            detal.y += (m_ScrollContent.GetChild(index).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContent.sizeDelta = detal;
                    }
                }
                else
                {
                    if (null != m_ScrollContentV)
                    {
                        Vector2 detal = m_ScrollContentV.sizeDelta;
                        detal.y = 0;
                        for (int index = 0; index < m_ScrollContentV.childCount; index++)
                        {
                            detal.y += (m_ScrollContentV.GetChild(index).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContentV.sizeDelta = detal;
                    }
                }
                _updateContentSizeDetalFrame = -1;
            }
        }

        /// <summary>
        /// Removes the button listeners, and unsubscribes from game messages only when
        /// GetInstanceWithoutCreate returns an instance.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_CloseButton != null)
            {
                this.m_CloseButton.onClick.RemoveListener(ClosePage);
            }
            if (this.m_CloseButtonV != null)
            {
                this.m_CloseButtonV.onClick.RemoveListener(ClosePage);
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, (HandleGameMessageEvent));
            }
        }
        #endregion

        /// <summary>
        /// Closing is done by popping this page from the UI stack; the listeners are removed in
        /// OnDestroy.
        /// </summary>
        private void ClosePage()
        {
            UGUITools.Pop(UGUITools.S_GAME21_GAMERECORDPAGE);
        }

        /// <summary>
        /// Blanks all labels of both layouts and hides the item templates, which stay in the
        /// hierarchy as clone sources for CreateItem.
        /// </summary>
        private void ClearDisplay()
        {
            m_UniqueIdText.text = String.Empty;
            m_GameIdText.text = String.Empty;
            m_PlayerNameText.text = String.Empty;
            m_EndBalanceText.text = String.Empty;
            m_TotalBetText.text = String.Empty;
            m_WinScoreText.text = String.Empty;
            m_TimeText.text = String.Empty;

            m_UniqueIdTextV.text = String.Empty;
            m_GameIdTextV.text = String.Empty;
            m_PlayerNameTextV.text = String.Empty;
            m_EndBalanceTextV.text = String.Empty;
            m_TotalBetTextV.text = String.Empty;
            m_WinScoreTextV.text = String.Empty;
            m_TimeTextV.text = String.Empty;

            m_DataItemPrefabGo.SetActive(false);

            m_DataItemPrefabGoV.SetActive(false);
        }

        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // Exact type check: any other argument type, subclasses included, is ignored.
            if (args.GetType() != typeof(Game21_EventArgs_GameMsg))
            {
                return;
            }
            Game21_EventArgs_GameMsg iA21 = (Game21_EventArgs_GameMsg)args;
            // Only messages whose iCmd is 17 carry the record detail handled here.
            if (iA21.iCmd == 17)
            {
                SetData(iA21.mHistoryDetail.body.periode, iA21.mHistoryDetail.body.recode, iA21.mHistoryDetail.body.roomId);
            }
        }

        /// <summary>
        /// A null record leaves the page blank. Each label is written only when its widget exists,
        /// for both layouts.
        /// </summary>
        private void SetData(long periode, BirdsPartyProto.GameRecord recordData, int roomId)
        {
            if (null == recordData)
                return;

            if (this.m_UniqueIdText != null)
            {
                m_UniqueIdText.text = periode.ToString();
            }
            if (this.m_UniqueIdTextV != null)
            {
                m_UniqueIdTextV.text = periode.ToString();
            }

            string gameName = GameConfig.GetGameNameByGameId(recordData.gi);
            if (this.m_GameIdText != null)
            {
                m_GameIdText.text = gameName;
            }
            if (this.m_GameIdTextV != null)
            {
                m_GameIdTextV.text = gameName;
            }

            if (this.m_PlayerNameText != null)
            {
                m_PlayerNameText.text = recordData.pe;
            }
            if (this.m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = recordData.pe;
            }

            // These labels receive the room id passed in.
            if (this.m_EndBalanceText != null)
            {
                m_EndBalanceText.text = roomId.ToString();
            }
            if (this.m_EndBalanceTextV != null)
            {
                m_EndBalanceTextV.text = roomId.ToString();
            }


            // Integer division by 100, then thousands separators and " coin": a value of 1234567
            // becomes 12345 before formatting.
            gameName = MoneyConvert.GetThousandsSeparator((recordData.we / 100)) + " coin";
            if (this.m_WinScoreText != null)
            {
                m_WinScoreText.text = gameName;
            }
            if (this.m_WinScoreTextV != null)
            {
                m_WinScoreTextV.text = gameName;
            }

            // tp is taken as seconds after the Unix epoch, converted to the device's local time
            // zone, then formatted year/month/day with 24-hour time.
            gameName = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(recordData.tp).ToString("yyyy/MM/dd HH:mm:ss");
            if (this.m_TimeText != null)
            {
                m_TimeText.text = gameName;
            }
            if (this.m_TimeTextV != null)
            {
                m_TimeTextV.text = gameName;
            }

            // Same division by 100 as the win score, but without thousands separators.
            gameName = (recordData.bet / 100).ToString() + " coin";
            if (this.m_TotalBetText != null)
            {
                m_TotalBetText.text = gameName;
            }
            if (this.m_TotalBetTextV != null)
            {
                m_TotalBetTextV.text = gameName;
            }

            // The base-game item is created before the free-game items, so the list shows the base
            // game first; it receives the number of free-game entries for its bottom text.
            DoForBaseGame(recordData.be, recordData.ft.Length);
            DoForFreeGame(recordData.ft);

            // Items were just instantiated; the content height is recomputed three frames later by
            // Update.
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        private void DoForBaseGame(string be, int freeTimes)
        {
            // A null or empty base-game string creates no item.
            if (String.IsNullOrEmpty(be))
            {
                return;
            }
            var title = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASE_GAME_TITLE);
            var botStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_BASEGAME_WIN);
            SetForData(be, title, botStr, freeTimes);
        }

        private void DoForFreeGame(string[] ft)
        {
            if (null == ft || ft.Length == 0)
            {
                return;
            }
            var botStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_WIN);
            for (var index = 0; index < ft.Length; index++)
            {
                // The title is formatted with a 1-based position and the total, e.g. the second of
                // three free games gets 2 and 3.
                var title = String.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_RECORDS_FREEGAME_TITLE), (index + 1), ft.Length);
                // Free-game items pass 0 free times, so they never get the free-game bottom line.
                SetForData(ft[index], title, botStr, 0);
            }
        }

        /// <summary>
        /// Parses one game graph JSON and builds matching items in both layouts; if JsonUtility
        /// returns null, no item is added.
        /// </summary>
        private void SetForData(string msgStr, string title, string botWinDes, int freeGameTimes)
        {
            var freeInfo = JsonUtility.FromJson<BirdsPartyProto.GameGraphEx>(msgStr);
            if (freeInfo != null)
            {
                List<string> strBot = new List<string>();
                Sprite[] showSpt;
                int[] winCnt;
                // On a win, each winInfo entry gives a sprite from da[1] and a count from da[2],
                // and the first bottom line shows the total score.
                if (freeInfo.isWin)
                {
                    strBot.Add(String.Format(botWinDes, freeInfo.totalScore));
                    showSpt = new Sprite[freeInfo.winInfo.Length];
                    winCnt = new int[freeInfo.winInfo.Length];
                    for (var index = 0; index < freeInfo.winInfo.Length; index++)
                    {
                        showSpt[index] = GetSpriteByIndex(freeInfo.winInfo[index].da[1]);
                        winCnt[index] = freeInfo.winInfo[index].da[2];
                    }
                }
                else
                {
                    strBot.Add(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BirdsParty.KEY_GAME21_RECORD_BOTTXT_3));
                    winCnt = new int[0];
                    // On a loss, the symbols are read straight from the raw text. The piece after
                    // "detail" and before "]]" is stripped of brackets, commas and the
                    // quote-colon, leaving one digit per symbol. For example,
                    // {"detail":[[1,2],[3]]} yields "123".
                    var tempStr = msgStr.Split(new string[] { "detail", "]]" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    tempStr = tempStr.Replace("[", String.Empty).Replace("]", String.Empty).Replace(",", String.Empty).Replace("\":", String.Empty);
                    showSpt = new Sprite[tempStr.Length];
                    for (var index = 0; index < tempStr.Length; index++)
                    {
                        // Subtracting 48 turns each digit character into its number ('3', code 51,
                        // gives 3), which GetSpriteByIndex then treats as 1-based.
                        showSpt[index] = GetSpriteByIndex(tempStr[index] - 48);
                    }
                }
                // A second bottom line is added only for the base-game item, when there are free
                // games and bF is set.
                if(freeGameTimes > 0 && freeInfo.bF)
                {
                    strBot.Add(String.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BirdsParty.KEY_GAME21_RECORD_BOTTXT_2), freeGameTimes, freeInfo.freeGameOverride));
                }
                var tempBotArr = strBot.ToArray();
                // The same data is cloned into the horizontal and the vertical list.
                CreateItem(m_DataItemPrefabGo, freeInfo.isWin, title, tempBotArr, showSpt, winCnt);

                CreateItem(m_DataItemPrefabGoV, freeInfo.isWin, title, tempBotArr, showSpt, winCnt);
            }
        }

        /// <summary>
        /// Clones the template beside itself under the same parent and fills it. If filling throws,
        /// the error is logged and the clone is destroyed, so no half-filled item stays in the
        /// list.
        /// </summary>
        private void CreateItem(GameObject prefab, bool isWin, string title, string[] botDis, Sprite[] showSpt, int[] winCnt)
        {
            var newData = GameObject.Instantiate(prefab, prefab.transform.parent);
            try
            {
                newData.gameObject.SetActive(true);
                var pageItem = newData.GetComponent<UIGame21RecordPageItem>();
                if (isWin)
                {
                    pageItem.SetDataForWin(title, botDis, showSpt, winCnt);
                }
                else
                {
                    pageItem.SetDataForNoWin(title, botDis, showSpt);
                }
            }
            catch (Exception er)
            {
                Debug.Log("Create child error. " + er.Message);
                GameObject.Destroy(newData);
            }
        }

        /// <summary>
        /// Indexes are 1-based: 1 returns element 0. Out-of-range values, such as 0 or 5 with four
        /// sprites, fall back to element 0.
        /// </summary>
        private Sprite GetSpriteByIndex(int index)
        {
            index--;
            if (0 <= index && index < m_SpriteRes.Length)
            {
                return m_SpriteRes[index];
            }
            return m_SpriteRes[0];
        }
    }
    /// <summary>
    /// One record entry: a title, bottom text lines and a grid of symbol clones laid out to fit the
    /// item's icon area.
    /// </summary>
    public class UIGame21RecordPageItem : MonoBehaviour
    {
        #region Component
        [SerializeField]
        private Text m_TitleTxt;
        [SerializeField]
        private Text[] m_BotDisTxt;
        [SerializeField]
        private GameObject m_WinDisPrefabGo;
        [SerializeField]
        private GameObject m_NoWinDisPrefabGo;
        #endregion

        #region public
        /// <summary>
        /// Loss layout: one icon clone per sprite, arranged in a square grid.
        /// </summary>
        internal void SetDataForNoWin(string title, string[] botDis, Sprite[] disSpt)
        {
            var childLst = new List<GameObject>();
            for (var index = 0; index < disSpt.Length; index++)
            {
                var child = GameObject.Instantiate(m_NoWinDisPrefabGo, m_NoWinDisPrefabGo.transform.parent);
                child.transform.Find("image_icon").GetComponent<Image>().sprite = disSpt[index];
                child.SetActive(true);
                childLst.Add(child);
            }
            SetDataDisplay(title, botDis, childLst, true);
        }

        /// <summary>
        /// Win layout: one icon clone per winning sprite, with its count shown as "x3" and so on.
        /// winCnt must be at least as long as winSpt.
        /// </summary>
        internal void SetDataForWin(string title, string[] botDis, Sprite[] winSpt, int[] winCnt)
        {
            var childLst = new List<GameObject>();
            for (var index = 0; index < winSpt.Length; index++)
            {
                var child = GameObject.Instantiate(m_WinDisPrefabGo, m_WinDisPrefabGo.transform.parent);
                child.transform.Find("image_icon").GetComponent<Image>().sprite = winSpt[index];
                child.transform.Find("text_count").GetComponent<Text>().text = String.Format("x{0}", winCnt[index]);
                child.SetActive(true);
                childLst.Add(child);
            }
            SetDataDisplay(title, botDis, childLst, false);
        }
        #endregion

        #region private
        /// <summary>
        /// Hides both templates so only clones are visible. Bottom texts beyond botDis are blanked,
        /// and extra botDis lines beyond the text widgets are dropped.
        /// </summary>
        private void SetDataDisplay(string title, string[] botDis, List<GameObject> childLst, bool isSquare)
        {
            this.m_WinDisPrefabGo.SetActive(false);
            this.m_NoWinDisPrefabGo.SetActive(false);

            m_TitleTxt.text = title;
            for (var index = 0; index < m_BotDisTxt.Length; index++)
            {
                if (index < botDis.Length)
                {
                    m_BotDisTxt[index].text = botDis[index];
                }
                else
                {
                    m_BotDisTxt[index].text = String.Empty;
                }
            }
            AdaptChildPosition(childLst, isSquare);
        }

        /// <summary>
        /// 调整位置
        /// </summary>
        private void AdaptChildPosition(List<GameObject> child, bool isSquare)
        {
            if (null == child || child.Count == 0)
            {
                return;
            }
            // Sizes come from the first child's parent and from the first child, so all clones are
            // assumed to share that parent and size.
            var parentRecTf = child[0].transform.parent as RectTransform;
            var parentWidth = parentRecTf.sizeDelta.x;
            var parentHeight = parentRecTf.sizeDelta.y;
            var childRecTf = child[0].transform as RectTransform;
            var childWidth = childRecTf.sizeDelta.x;
            var childHeight = childRecTf.sizeDelta.y;
            var xCount = 0;
            var yCount = 0;
            var scale = 1f;
            // Square grid: 5 children give ceil(sqrt(5)) = 3 columns and 3 rows, and scale makes
            // three columns fill the parent width exactly.
            if (isSquare)
            {
                xCount = yCount = Mathf.CeilToInt(Mathf.Sqrt(child.Count));
                scale = parentWidth / (childWidth * xCount);
            }
            else
            {
                // Otherwise the scale is tried from 1 downwards in steps of 0.1 until the rows fit
                // in the height. For example, with a 400x100 parent, 100x100 children and 6
                // children, 0.6 is the first scale that fits: 6 columns and 1 row at height 60. If
                // no step fits, the last scale tried is kept.
                for (var tryScale = 1f; tryScale > 0; tryScale -= 0.1f)
                {
                    scale = tryScale;
                    var tryWidth = childWidth * tryScale;
                    xCount = Mathf.FloorToInt(parentWidth / tryWidth);
                    yCount = Mathf.CeilToInt((float)child.Count / (float)xCount);
                    var tryHeight = childHeight * tryScale * (float)yCount;
                    if (tryHeight <= parentHeight)
                    {
                        break;
                    }
                }
            }
            childWidth = childWidth * scale;
            childHeight = childHeight * scale;
            var targetScale = Vector3.one * scale;
            var minAnchor = new Vector2() { x = 0, y = 1 };
            var maxAnchor = new Vector2() { x = 0, y = 1 };
            // Every child is scaled and anchored to the parent's top-left corner, so x grows
            // rightwards and y is negated to go downwards.
            child.ForEach(x =>
            {
                x.transform.localScale = targetScale;
                (x.transform as RectTransform).anchorMin = minAnchor;
                (x.transform as RectTransform).anchorMax = maxAnchor;
            });
           
            // The grid is centred on the parent's middle; with an even count the start moves half
            // a cell. xCount / 2 is integer division. With 6 columns of width 60 in 400, start 230
            // - 3*60 = 50 gives x of 50, 110, up to 350.
            float startPosX = parentWidth / 2;
            if (xCount % 2 == 0)
            {
                startPosX += childWidth / 2;
            }
            float startPosY = parentHeight / 2;
            if (yCount % 2 == 0)
            {
                startPosY += childHeight / 2;
            }
            float xPos = startPosX - xCount / 2 * childWidth;
            float yPos = startPosY - yCount / 2 * childHeight;
            var tempVec = Vector2.one;
            var tempX = 0;
            // Cells are filled left to right, then top to bottom. The method returns once every
            // child has a place, so unused cells in the last row stay empty.
            for (var cols = 0; cols < yCount; cols++)
            {
                tempVec.y = -(yPos + cols * childHeight);
                for (var rows = 0; rows < xCount; rows++)
                {
                    tempVec.x = xPos + rows * childWidth;
                    (child[tempX].transform as RectTransform).anchoredPosition = tempVec;
                    if (++tempX >= child.Count)
                    {
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
