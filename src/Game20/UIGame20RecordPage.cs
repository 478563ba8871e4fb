/*
 * Shows the detail of one recorded round on a page that has a landscape and a portrait copy of
 * every label and reel image. OpenPage wires the close buttons, hides the dragon images,
 * subscribes to game messages, and sends a history-detail request wrapped inside a global
 * single-game message. When the reply arrives, HandleGameMessageEvent passes its body to SetData,
 * which writes each value to both layouts and hands the reel layout to SetShowImage. SetShowImage
 * splits the three row strings, blanks cells covered by the middle row, then places a sprite in
 * each cell through SetDragonShowByType. OnDestroy removes the listeners and the subscription.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game20 record ui.
/// </summary>
namespace Game20
{
    /// <summary>
    /// Game20 record page.
    /// </summary>
    internal sealed class UIGame20RecordPage : MonoBehaviour
    {
        #region Horizontal

        [UnityEngine.SerializeField]
        private UIWhirlScp m_WhirlScp;

        /// <summary>
        /// These are the landscape widgets, and each has a portrait twin with the suffix V below;
        /// the setters write both and skip whichever is unassigned.
        /// </summary>
        [UnityEngine.Header("Horizontal")]
        [UnityEngine.SerializeField]
        private Button m_CloseButton;
        [UnityEngine.SerializeField]
        private Text m_UniqueIdText;
        [UnityEngine.SerializeField]
        private Text m_GameIdText;
        [UnityEngine.SerializeField]
        private Text m_PlayerNameText;
        [UnityEngine.SerializeField]
        private Text m_EndBalanceText;
        [UnityEngine.SerializeField]
        private Text m_TotalBetText;
        [UnityEngine.SerializeField]
        private Text m_WinScoreText;
        [UnityEngine.SerializeField]
        private Text m_TimeText;
        /// <summary>
        /// Holds one image per reel cell, laid out column by column with three cells per column, so
        /// the cell at column c and row r is index r + c*3.
        /// </summary>
        [UnityEngine.SerializeField]
        private Image[] m_ScrollImg;
        [UnityEngine.SerializeField]
        private Text m_GameWinText;
        #endregion

        #region vertical
        [UnityEngine.Header("Vertical")]
        [UnityEngine.SerializeField]
        private Button m_CloseButtonV;

        [UnityEngine.SerializeField]
        private Text m_UniqueIdTextV;
        [UnityEngine.SerializeField]
        private Text m_GameIdTextV;
        [UnityEngine.SerializeField]
        private Text m_PlayerNameTextV;
        [UnityEngine.SerializeField]
        private Text m_EndBalanceTextV;
        [UnityEngine.SerializeField]
        private Text m_TotalBetTextV;
        [UnityEngine.SerializeField]
        private Text m_WinScoreTextV;
        [UnityEngine.SerializeField]
        private Text m_TimeTextV;
        /// <summary>
        /// SetDragonShowByType indexes this portrait copy with the same position as m_ScrollImg, so
        /// it needs at least as many entries.
        /// </summary>
        [UnityEngine.SerializeField]
        private Image[] m_ScrollImgV;
        [UnityEngine.SerializeField]
        private Text m_GameWinTextV;
        #endregion

        /// <summary>
        /// Each dragon sprite array is indexed by row 0 to 2, so a cell's sprite depends on both
        /// its colour and the row it sits in.
        /// </summary>
        [UnityEngine.Header("Resource")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("0-up 1-mid 2-bot")]
        private Sprite[] m_DragonSptGold;
        [UnityEngine.SerializeField]
        private Sprite[] m_DragonSptBlue;
        [UnityEngine.SerializeField]
        private Sprite[] m_DragonSptGray;
        [UnityEngine.SerializeField]
        private Sprite[] m_DragonSptRed;

        /// <summary>
        /// The room id and round number arrive as strings, and nothing here waits for the reply;
        /// HandleGameMessageEvent picks it up later.
        /// </summary>
        internal void OpenPage(string roomIdStr, string periodeStr)
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(ClosePage);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(ClosePage);
            }

            // 注册通知 
            ClearDragonShow();
            // The subscription is made before the request is sent, so the handler is already
            // registered when the request goes out.
            GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);

            SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL msg_logic = new SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
            msg_logic.cmd = (int)SuperDragonDeluxeProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL;
            msg_logic.body = new SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body();

            // A string that fails to parse leaves the field at 0 and the request is still sent,
            // e.g. a roomIdStr of "abc" requests room 0.
            int.TryParse(roomIdStr, out msg_logic.body.roomId);
            long.TryParse(periodeStr, out msg_logic.body.periode);

            // The inner request is serialized to JSON first and carried as a string in subMsg of
            // the outer command, with subMsgId repeating its command number.
            string msg_logic_json = JsonUtility.ToJson(msg_logic);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG cmd = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
            cmd.cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG;
            cmd.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
            cmd.body.gameId = "20";
            cmd.body.subMsgId = (int)SuperDragonDeluxeProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL;
            cmd.body.subMsg = msg_logic_json;
            string json = JsonUtility.ToJson(cmd);

            NetworkManager.Send(json, false);
        }

        #region Life
        void Update()
        {

        }

        /// <summary>
        /// Undoes the registrations made by OpenPage, and skips unsubscribing when
        /// GetInstanceWithoutCreate returns null.
        /// </summary>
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

            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            }
        }
        #endregion

        #region Logic

        /// <summary>
        /// This only pops the page; the button listeners and the event subscription are removed in
        /// OnDestroy.
        /// </summary>
        void ClosePage()
        {
            UGUITools.Pop(UGUITools.S_GAME20_GAMERECORDPAGE);
        }

        /// <summary>
        /// Hides every cell image in both layouts before a new record is shown; the portrait array
        /// is walked with the landscape array's length.
        /// </summary>
        void ClearDragonShow()
        {
            if (m_ScrollImg != null)
            {
                for (int i = 0; i < m_ScrollImg.Length; i++)
                {
                    m_ScrollImg[i].enabled = false;

                    if (m_ScrollImgV != null)
                    {
                        m_ScrollImgV[i].enabled = false;
                    }
                }
            }
        }

        void HandleGameMessageEvent(int iEventID, object args)
        {
            // Only the exact Game20_EventArgs_GameMsg type passes, and among those only the
            // history-detail reply is used; other game messages on the same event are ignored.
            if (args.GetType() != typeof(Game20_EventArgs_GameMsg))
            {
                return;
            }

            Game20_EventArgs_GameMsg gameArgs = (Game20_EventArgs_GameMsg)args;
            if (gameArgs.iCmd == (int)SuperDragonDeluxeProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL)
            {
                SetData(gameArgs.mHistoryDetail.body.roomId, gameArgs.mHistoryDetail.body.periode, gameArgs.mHistoryDetail.body.recode);
            }
        }
        #endregion

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="roomId">Room identifier.</param>
        /// <param name="periode">Periode.</param>
        /// <param name="recordData">Record data.</param>
        void SetData(int roomId, long periode, SuperDragonDeluxeProto.GameRecord recordData)
        {
            // A null record leaves every label as it was.
            if (recordData == null)
            {
                return;
            }
            if (m_UniqueIdText != null)
            {
                m_UniqueIdText.text = periode.ToString();
            }
            if (m_UniqueIdTextV != null)
            {
                m_UniqueIdTextV.text = periode.ToString();
            }

            // The game id is shown as the configured game name, not as the raw number.
            string showStr = GameConfig.GetGameNameByGameId(recordData.gi);
            if (m_GameIdText != null)
            {
                m_GameIdText.text = showStr;
            }

            if (m_GameIdTextV != null)
            {
                m_GameIdTextV.text = showStr;
            }

            if (m_PlayerNameText != null)
            {
                m_PlayerNameText.text = recordData.pe;
            }
            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = recordData.pe;
            }

            if (m_EndBalanceText != null)
            {
                m_EndBalanceText.text = roomId.ToString();
            }
            if (m_EndBalanceTextV != null)
            {
                m_EndBalanceTextV.text = roomId.ToString();
            }

            // The win amount is shown as its raw value with thousands separators and the unit
            // appended, unlike the bet below, which is divided by 10.
            showStr = MoneyConvert.GetThousandsSeparator(recordData.we) + " coin";
            if (m_WinScoreText != null)
            {
                m_WinScoreText.text = showStr;
            }
            if (m_WinScoreTextV != null)
            {
                m_WinScoreTextV.text = showStr;
            }

            // tp is taken as seconds added to the 1970 epoch converted to local time, e.g. a tp of
            // 86400 lands one day after that local epoch.
            System.DateTime dNowTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(recordData.tp); // LOCAL Time 
            showStr = dNowTime.ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
            {
                m_TimeText.text = showStr;
            }
            if (m_TimeTextV != null)
            {
                m_TimeTextV.text = showStr;
            }

            // The field be holds the round's details as a nested JSON string; a null result skips
            // the bet, reel and win text, leaving them as they were.
            SuperDragonDeluxeProto.BaseGameRecord showData = JsonUtility.FromJson< SuperDragonDeluxeProto.BaseGameRecord>(recordData.be);
            if (showData != null)
            {
                // The bet field holds ten times the shown amount, e.g. 250 shows as 25 coin;
                // integer division drops the remainder, so 255 also shows 25.
                int curBet = showData.bet/10; // 当前压注
                
                showStr = curBet.ToString() + " coin";

                if (m_TotalBetText != null)
                {
                    m_TotalBetText.text = showStr;
                }
                if (m_TotalBetTextV != null)
                {
                    m_TotalBetTextV.text = showStr;
                }

                SetShowImage(showData.lb);
                StringBuilder builder = new StringBuilder();
                if (showData.te > 0)
                {
                    // Gives the win as a multiple of the shown bet, e.g. te 500 with curBet 25
                    // gives 20. A curBet of 0 shows a multiple of 0.
                    int iTimes = curBet > 0 ? showData.te / curBet : 0;
                    // The win template receives the bet, the multiple and the win in that order,
                    // e.g. 25, 20 and 500.
                    builder.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SDDELUXE.KEY_GAME20_RECORDS_BASEGAME_WIN), curBet, iTimes, showData.te));
                }
                else
                {
                    // A te of zero or below uses the loss template with a single argument of 0.
                    builder.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_RECORDS_BASEGAME_LOSS), 0));
                }

                showStr = builder.ToString();

                if (m_GameWinText != null)
                {
                    m_GameWinText.text = showStr;
                }
                if (m_GameWinTextV != null)
                {
                    m_GameWinTextV.text = showStr;
                }
            }
        }

        /// <summary>
        /// Sets the show image.
        /// </summary>
        /// <param name="data">Data.</param>
        void SetShowImage(string[] data)
        {
            // Cells are hidden first, so an invalid or failing layout leaves the reels empty
            // rather than showing the previous record.
            ClearShow();

            // Exactly three row strings are required, one per row from top to bottom.
            if (data == null || data.Length != 3)
            {
                return; // 非法数据
            }
            try
            {
                string[][] realData = TransDataForLocalUse(data);

                for (int i = 0; i < realData.Length; i++)
                {
                    for (int j = 0; j < realData[i].Length; j++)
                    {
                        // The cell at row i and column j goes to SetDragonShowByType as column j
                        // and row i, e.g. row 1 and column 2 become index 1 + 2*3 = 7.
                        SetDragonShowByType(j, i, realData[i][j]);
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception while splitting or placing, such as a top or bottom row shorter
                // than the middle row, hides all cells again, including ones already set.
                ClearShow();
            }
        }

        /// <summary>
        /// Turns each row string into its dash-separated parts, e.g. "1-0-3" becomes "1", "0" and
        /// "3".
        /// </summary>
        string[][] TransDataForLocalUse(string[] data)
        {
            // Sized for three rows; SetShowImage only calls this with exactly three entries.
            string[][] result = new string[3][];

            // to arr
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = data[i].Split('-');
            }

            // Wherever the middle row is not "0", the top and bottom cells of that column become
            // "0", so only the middle cell there can show a sprite; e.g. rows "1-2", "0-4" and
            // "3-3" become "1-0", "0-4" and "3-0".
            for (int i = 0; i < result[1].Length; i++)
            {
                if (result[1][i] != "0")
                {
                    result[0][i] = "0";
                    result[2][i] = "0";
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike ClearDragonShow, this walks each array with its own length.
        /// </summary>
        void ClearShow()
        {
            if (m_ScrollImg != null)
            {
                for (int i = 0; i < m_ScrollImg.Length; i++)
                {
                    m_ScrollImg[i].enabled = false;

                }
            }
            if (m_ScrollImgV != null)
            {
                for (int i = 0; i < m_ScrollImgV.Length; i++)
                {
                    m_ScrollImgV[i].enabled = false;

                }
            }
        }

        /// <summary>
        /// heng is the column and shu the row; the row chooses both the cell position and which of
        /// the colour array's three sprites is used.
        /// </summary>
        void SetDragonShowByType(int heng, int shu, string type)
        {
            int iPos = shu + heng * 3;
            // Only the landscape array's length is checked, and m_ScrollImgV is indexed with the
            // same position.
            if (iPos < 0 || iPos >= m_ScrollImg.Length)
            {
                return;
            }

            Sprite spt = null;
            int ityp = -1;
            // A type that does not parse leaves ityp at 0, the no-dragon case, because TryParse
            // writes 0 on failure.
            int.TryParse(type, out ityp);
            // Types 1 to 4 choose blue, gray, red and gold, while 0 and any other number show
            // nothing.
            switch (ityp)
            {
                case 0:
                    // 无龙
                    break;
                case 1: // blue
                    spt = m_DragonSptBlue[shu];
                    break;
                case 2: // gray
                    spt = m_DragonSptGray[shu];
                    break;
                case 3: // red
                    spt = m_DragonSptRed[shu];
                    break;
                case 4: // gold
                    spt = m_DragonSptGold[shu];
                    break;
                default:
                    break;
            }

            // An empty cell disables both images instead of leaving an older sprite visible.
            if (spt == null)
            {
                m_ScrollImg[iPos].enabled = false;
                m_ScrollImgV[iPos].enabled = false;
            }
            else
            {
                m_ScrollImg[iPos].sprite = spt;
                m_ScrollImg[iPos].enabled = true;

                m_ScrollImgV[iPos].sprite = spt;
                m_ScrollImgV[iPos].enabled = true;
            }
        }
    }
}
