/*
 * Shows the detail of one past game round in both a horizontal and a vertical layout. OpenPage
 * hooks the close buttons, hides the dragon images, subscribes to game messages and sends the
 * history-detail request. The reply comes back through HandleGameMessageEvent into SetData, which
 * fills the labels for both layouts and draws the dragon grid through SetShowImage. OnDestroy
 * removes the button listeners and the subscription that OpenPage added.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    internal sealed class UIGame19RecordPage : MonoBehaviour
    {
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
        private Text m_TotalBetText;
        [SerializeField]
        private Text m_WinScoreText;
        [SerializeField]
        private Text m_TimeText;
        [SerializeField]
        private Image[] m_ScrollImg;
        [SerializeField]
        private Text m_GameWinText;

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
        private Text m_TotalBetTextV;
        [SerializeField]
        private Text m_WinScoreTextV;
        [SerializeField]
        private Text m_TimeTextV;
        [SerializeField]
        private Image[] m_ScrollImgV;
        [SerializeField]
        private Text m_GameWinTextV;

        /// <summary>
        /// Each sprite array is indexed by row, as the tooltip says, so it needs at least three
        /// entries. Type 1 in a cell picks the blue array, 2 the gray array and 3 the red array.
        /// </summary>
        [Header("Resource")]
        [Tooltip("0-up 1-mid 2-bot")]
        [SerializeField]
        private Sprite[] m_DragonSptBlue;
        [SerializeField]
        private Sprite[] m_DragonSptGray;
        [SerializeField]
        private Sprite[] m_DragonSptRed;

        internal void OpenPage(string roomIdStr, string periodeStr)
        {
            if(m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(ClosePage);
            }
            if(m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(ClosePage);
            }

            ClearDragonShow();

            // The subscription is made before the request is sent, so the reply, which arrives as
            // EVENT_CMD_GAME_MSG, is not missed.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);

            SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL reqDetail = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL()
            {
                cmd = (int)SuperDragonProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                body = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body(),
            };
            // An unparsable room ID or period leaves that field at 0, and the request is still
            // sent.
            int.TryParse( roomIdStr, out reqDetail.body.roomId);
            long.TryParse( periodeStr, out reqDetail.body.periode);
            // The sub-request is serialized to JSON first. It is then carried as a string inside
            // the outer global message, tagged with game ID "19" and with its own command number
            // as subMsgId.
            string reqDetailStr = JsonUtility.ToJson(reqDetail);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG cmdReq = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG()
            {
                cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG,
                body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body()
                {
                    gameId = "19",
                    subMsgId = reqDetail.cmd,
                    subMsg = reqDetailStr
                }
            };

            string reqStr = JsonUtility.ToJson( cmdReq);
            NetworkManager.Send(reqStr);
        }

        void Update()
        {

        }

        void OnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(ClosePage);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(ClosePage);
            }

            // Uses the non-creating lookup, so teardown does nothing when the notifier is already
            // gone.
            if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            }
        }

        void ClosePage()
        {
            UGUITools.Pop(UGUITools.S_GAME19_GAMERECORDPAGE);
        }

        private void ClearDragonShow()
        {
            if(m_ScrollImg != null)
            {
                for (int i = 0; i < m_ScrollImg.Length; ++i)
                {
                    m_ScrollImg[i].enabled = false;
                    if (m_ScrollImgV != null) m_ScrollImgV[i].enabled = false;
                }
            }
        }

        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // The type check is exact, so only Game19_EventArgs_GameMsg itself passes and other
            // payloads on the shared event are ignored.
            if (args.GetType() != typeof(Game19_EventArgs_GameMsg))
                return;

            Game19_EventArgs_GameMsg gameMsg = (Game19_EventArgs_GameMsg)args;
            // Only history-detail replies are handled; other commands on the same event are
            // dropped.
            if(gameMsg.iCmd == (int)SuperDragonProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL)
            {
                SetData(gameMsg.mHistoryDetail.body.roomId, gameMsg.mHistoryDetail.body.periode, gameMsg.mHistoryDetail.body.recode);
            }
        }

        /// <summary>
        /// A null record leaves every label unchanged. Each value is written to the horizontal
        /// label and then to the vertical one, skipping any label that is not assigned.
        /// </summary>
        private void SetData(int roomId, long periode, SuperDragonProto.GameRecord recordData)
        {
            if (recordData == null)
                return;

            // set data
            if (m_UniqueIdText != null)
                m_UniqueIdText.text = periode.ToString();

            if (m_UniqueIdTextV != null)
                m_UniqueIdTextV.text = periode.ToString();

            string temp = GameConfig.GetGameNameByGameId(recordData.gi);
            if (m_GameIdText != null)
                m_GameIdText.text = temp;

            if (m_GameIdTextV != null)
                m_GameIdTextV.text = temp;

            if (m_PlayerNameText != null)
                m_PlayerNameText.text = recordData.pe;

            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = recordData.pe;

            // The end-balance labels are given the room ID.
            if (m_EndBalanceText != null)
                m_EndBalanceText.text = roomId.ToString();

            if (m_EndBalanceTextV != null)
                m_EndBalanceTextV.text = roomId.ToString();

            temp = MoneyConvert.GetThousandsSeparator( recordData.we) + " coin";
            if (m_WinScoreText != null)
                m_WinScoreText.text = temp;

            if (m_WinScoreTextV != null)
                m_WinScoreTextV.text = temp;

            // The epoch in the code is first shifted to local time, and then tp seconds are added.
            // So tp 3600 shows one hour after the epoch in local time, formatted to the second.
            temp = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(recordData.tp).ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
                m_TimeText.text = temp;

            if (m_TimeTextV != null)
                m_TimeTextV.text = temp;

            // gen show
            SuperDragonProto.BaseGameRecord baseGameRecord = JsonUtility.FromJson<SuperDragonProto.BaseGameRecord>(recordData.be);
            // The base-game part is a JSON string nested in the record and parsed separately. If
            // it parses to null, the bet, grid and win labels keep their previous text.
            if (baseGameRecord != null)
            {
                // total bet
                int betCount = baseGameRecord.bet / 10;
                // The stored bet is divided by 10 with integer division, so a bet of 505 shows "50
                // coin".
                temp = betCount.ToString() + " coin";
                if (m_TotalBetText != null)
                    m_TotalBetText.text = temp;

                if (m_TotalBetTextV != null)
                    m_TotalBetTextV.text = temp;

                // line data
                SetShowImage(baseGameRecord.lb);

                 // win count
                 var sb = new StringBuilder();
                  // A positive te fills the win text with the displayed bet, the multiplier and
                  // te. Zero or a negative value uses the loss text with 0.
                  if (baseGameRecord.te > 0)
                  {
                      // The multiplier divides the win by the displayed bet, for example te 1500
                      // with a bet of 50 gives 30; a displayed bet of 0 shows a multiplier of 0.
                      int langthScale = betCount != 0 ? baseGameRecord.te / (int)betCount : 0;
                      sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SUPERDRAGON.KEY_GAME19_RECORDS_BASEGAME_WIN), betCount, langthScale, baseGameRecord.te));
                  }
                  else
                  {
                      // The loss text comes from the Game18 text table.
                      sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0));
                  }

                temp = sb.ToString();
                if (m_GameWinText != null)
                    m_GameWinText.text = temp;

                if (m_GameWinTextV != null)
                    m_GameWinTextV.text = temp;
            }
        }

        /// <summary>
        /// Expects exactly three strings, one per row, each holding '-'-separated cell types; any
        /// other count leaves the grid cleared. Any exception while building or drawing the grid
        /// also clears it again, so no half-drawn grid remains.
        /// </summary>
        void SetShowImage(string[] data)
        {
            ClearShow();
            if (data == null || data.Length != 3)
                return;

            try
            {
                string[][] obj = TransDataForLocalUse(data);
                for (int heng = 0; heng < obj.Length; ++heng)
                {
                    // The column index is passed as the first argument and the row as the second.
                    // The image index is therefore column * 3 + row, and the sprite is picked by
                    // row; for example, row 2 in column 1 gives image 5 with the bottom sprite.
                    for (int shu = 0; shu < obj[heng].Length; ++shu)
                        SetDragonShowByType(shu, heng, obj[heng][shu]);
                }
            }
            catch (Exception)
            {
                ClearShow();
            }
        }

        /// <summary>
        /// Splits each row string at '-' into its cells, for example "1-0-3" into three cells. The
        /// top and bottom rows need at least as many cells as the middle row, or the clearing step
        /// throws and SetShowImage's catch clears the grid.
        /// </summary>
        string[][] TransDataForLocalUse(string[] data)
        {
            string[][] outData = new string[3][];
            // first change the string to lines
            for (int heng = 0; heng < data.Length; ++heng)
            {
                outData[heng] = data[heng].Split('-');
            }

            // where the middle row holds a dragon, clear the top and bottom rows
            for (int i = 0; i < outData[1].Length; ++i)
            {
                if (outData[1][i] != "0")
                {
                    outData[0][i] = "0";
                    outData[2][i] = "0";
                }
            }

            return outData;
        }

        /// <summary>
        /// Unlike ClearDragonShow, this hides each layout over its own array length.
        /// </summary>
        private void ClearShow()
        {
            if(m_ScrollImg != null)
            {
                for (int i = 0; i < m_ScrollImg.Length; ++i)
                    m_ScrollImg[i].enabled = false;
            }
            if(m_ScrollImgV != null)
            {
                for (int i = 0; i < m_ScrollImgV.Length; ++i)
                    m_ScrollImgV[i].enabled = false;
            }
        }

        private void SetDragonShowByType(int heng, int shu, string type)
        {
            // The bound is checked against the horizontal array only. The vertical array is
            // indexed the same way, so it must be at least as long.
            int indexShow = shu + heng * 3;

            if (indexShow < 0 || indexShow >= m_ScrollImg.Length)
                return;

            Sprite sprShow = null;
            int realType = -1;
            // When parsing fails, TryParse sets realType to 0, so an unreadable cell hides its
            // image just like type 0. Values outside 1 to 3 hide it too.
            int.TryParse(type, out realType);
            switch (realType)
            {
                case 0:
                    break;
                case 1:
                    sprShow = m_DragonSptBlue[shu];
                    break;
                case 2:
                    sprShow = m_DragonSptGray[shu];
                    break;
                case 3:
                    sprShow = m_DragonSptRed[shu];
                    break;
                default:
                    break;
            }

            // Hidden cells keep their old sprite but are disabled; shown cells get the new sprite
            // in both layouts.
            if (sprShow == null)
            {
                m_ScrollImg[indexShow].enabled = false;
                m_ScrollImgV[indexShow].enabled = false;
            }
            else
            {
                m_ScrollImg[indexShow].sprite = sprShow;
                m_ScrollImg[indexShow].enabled = true;
                m_ScrollImgV[indexShow].sprite = sprShow;
                m_ScrollImgV[indexShow].enabled = true;
            }
        }
    }
}
