/*
 * Shows one game's history record in both a horizontal and a vertical layout. OpenPage wires the
 * close button and whirl event, subscribes to game messages and sends a
 * SUBS_QUERY_ROOM_HISTROY_DETAIL request for the room and period. When the reply arrives,
 * HandleGameMessageEvent fills both layouts with the same data: the 3x3 symbol grid, the
 * multiplier strip and one text row per winning line. OnDisable unsubscribes and empties the
 * dictionaries that the handler fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame25RecordPage : MonoBehaviour
{
    [SerializeField]
    private UIWhirlScp m_WhirlScp;
    /// <summary>
    /// 图标集
    /// </summary>
    [SerializeField]
    private Sprite[] speciesImg;
    /// <summary>
    /// 倍数集
    /// </summary>
    [SerializeField]
    public Sprite[] m_Multiple;
    /// <summary>
    /// 倍数背景集
    /// </summary>
    [SerializeField]
    public Sprite[] m_MultipleBkg;

    #region 横屏
    [Header("Horizontal")]
    [SerializeField]
    private GameObject m_BaseGameRootH;
    /// <summary>
    /// 关闭按钮
    /// </summary>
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
    private int _updateContentSizeDetalFrame = -1;
    /// <summary>
    /// 图像集
    /// </summary>
    [SerializeField]
    private Image[] allImage;
    /// <summary>
    /// 倍数集
    /// </summary>
    [SerializeField]
    private Image[] mulImage;
    /// <summary>
    /// 倍数背景集
    /// </summary>
    [SerializeField]
    private Image[] mulBkgImage;

    /// <summary>
    /// 赢线集
    /// </summary>
    [SerializeField]
    private GameObject[] fiveLine;
    /// <summary>
    /// 文本集
    /// </summary>
    [SerializeField]
    private RectTransform m_ScrollContent;
    [SerializeField]
    private GameObject[] lineData;
    /// <summary>
    /// 赢线图片字典
    /// </summary>
    private Dictionary<int, string[]> winRect = new Dictionary<int, string[]>();
    #endregion
    
    #region 竖屏
    [Header("Vertical")]
    [SerializeField]
    private GameObject m_BaseGameRootV;
    /// <summary>
    /// 关闭按钮
    /// </summary>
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
    /// <summary>
    /// 文本集
    /// </summary>
    [SerializeField]
    private RectTransform m_ScrollContentV;
    /// <summary>
    /// 赢线集
    /// </summary>
    [SerializeField]
    private GameObject[] fiveLineV;
    /// <summary>
    /// 图像集
    /// </summary>
    [SerializeField]
    private Image[] allImageV;
    /// <summary>
    /// 倍数集
    /// </summary>
    [SerializeField]
    private Image[] mulImageV;
    /// <summary>
    /// 倍数背景集
    /// </summary>
    [SerializeField]
    private Image[] mulBkgImageV;
   
    [SerializeField]
    private GameObject[] lineDataS;
    #endregion

    /// <summary>
    /// 图像集
    /// </summary>
    private Dictionary<int, string[]> allImg = new Dictionary<int, string[]>();
    
    private void OnDisable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        // The handler adds fixed keys to both dictionaries, so they must be empty before the next
        // reply; a duplicate key makes Add throw ArgumentException.
        winRect.Clear();
        allImg.Clear();
    }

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
        if (m_WhirlScp != null)
        {
            m_WhirlScp.onWhirlChange += HandleWhirlChangeEvent;
        }

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);

        SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL cs = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL()
        {
            cmd = (int)NostrumProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
            body = new SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body(),
        };
        // A string that fails to parse leaves the id at 0.
        int.TryParse(roomIdStr, out cs.body.roomId);
        long.TryParse(periodeStr, out cs.body.periode);


        // The request is serialised to JSON and nested as a string inside the outer message, which
        // is serialised again before sending; the answer arrives later through
        // HandleGameMessageEvent.
        string subMsgStr = JsonUtility.ToJson(cs);
        ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG csmsg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG()
        {
            cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG,
            body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body()
            {
                gameId = "25",
                subMsgId = (int)NostrumProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL,
                subMsg = subMsgStr,
            }
        };
        
        string jsonStr = JsonUtility.ToJson(csmsg);
        NetworkManager.Send(jsonStr);
    }

    private void ClosePage()
    {
        UGUITools.Pop(UGUITools.S_GAME25_GAMERECORDPAGE);
    }

    private void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
    {
        _updateContentSizeDetalFrame = Time.frameCount + 2;
    }

    private void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        // Exact type test: only Game25_EventArgs_GameMsg itself passes, not a subclass.
        if (args.GetType() != typeof(Game25_EventArgs_GameMsg))
            return;
        Game25_EventArgs_GameMsg msg = (Game25_EventArgs_GameMsg)args;
        if (msg.iCmd == (int)NostrumProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL)
        {
            SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body = msg.mHistoryDetail.body;
            // The record arrives as a JSON string inside the reply and is parsed separately.
            NostrumProto.BaseGameRecord pGameRecord = JsonUtility.FromJson<NostrumProto.BaseGameRecord>(body.recode.be);
            #region 横
            m_UniqueIdText.text = body.periode.ToString();
            m_GameIdText.text = "25";
            m_PlayerNameText.text = body.recode.pe.ToString();
            // The end-balance text is set to the room id, and the total bet to bet / 10.
            m_EndBalanceText.text = body.roomId.ToString();
            m_TotalBetText.text = (pGameRecord.bet / 10).ToString();
            m_WinScoreText.text = body.recode.we.ToString();
            #endregion
            #region 竖
            m_UniqueIdTextV.text = body.periode.ToString();
            m_GameIdTextV.text = "25";
            m_PlayerNameTextV.text = body.recode.pe.ToString();
            m_EndBalanceTextV.text = body.roomId.ToString();
            m_TotalBetTextV.text = (pGameRecord.bet / 10).ToString();
            m_WinScoreTextV.text = body.recode.we.ToString();
            #endregion
            //-------------------时间
            string time = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(body.recode.tp).ToString("yyyy/MM/dd HH:mm:ss");
            // tp counts seconds from the Unix epoch and is shown in local time as yyyy/MM/dd
            // HH:mm:ss.
            m_TimeText.text = time;
            #region
            m_TimeTextV.text = time;
            #endregion
            // Each lb entry is one row of '-'-separated symbol numbers starting at 1, written to
            // cells i*3+j. For example, lb[1] = "3-1-5" sets cells 3, 4 and 5 to speciesImg[2],
            // [0] and [4].
            for (int i = 0; i < pGameRecord.lb.Length; i++)
            {
                var imgSplitName = pGameRecord.lb[i].Split('-');
                allImg.Add(i, imgSplitName);
                for (int j = 0; j < imgSplitName.Length; j++)
                {
                    allImage[i * 3 + j].sprite = speciesImg[int.Parse(imgSplitName[j])-1];
                    allImageV[i * 3 + j].sprite = speciesImg[int.Parse(imgSplitName[j]) - 1];
                }
            }

            // te is looked up here and shown in the middle of the strip with a neighbour on each
            // side, wrapping at the ends. te = 10 gives index 4, so the strip reads 5, 10, 15; te
            // = 1 gives index 0, so it reads 15, 1, 2. A te not in the list falls back to index 0.
            int[] mulNum = new int[] { 1, 2, 3, 5,10, 15};
            //从Mul找倍数  得到前一个 和 后一个倍数
            int index = 0;
            for (int i = 0; i < mulNum.Length; i++)
            {
                if (mulNum[i] == pGameRecord.te)
                {
                    index = i;
                    break;
                }
            }
            #region
            mulImage[1].sprite = m_Multiple[index];
            mulBkgImage[1].sprite = m_MultipleBkg[index];
            mulImageV[1].sprite = m_Multiple[index];
            mulBkgImageV[1].sprite = m_MultipleBkg[index];
            var indexPre = index - 1;
            indexPre = indexPre < 0 ? mulNum.Length - 1 : indexPre;
            mulImage[0].sprite = m_Multiple[indexPre];
            mulBkgImage[0].sprite = m_MultipleBkg[indexPre];
            mulImageV[0].sprite = m_Multiple[indexPre];
            mulBkgImageV[0].sprite = m_MultipleBkg[indexPre];
            var indexNext = (index + 1) % mulNum.Length;
            mulImage[2].sprite = m_Multiple[indexNext];
            mulBkgImage[2].sprite = m_MultipleBkg[indexNext];
            mulImageV[2].sprite = m_Multiple[indexNext];
            mulBkgImageV[2].sprite = m_MultipleBkg[indexNext];
            #endregion

            var arrp = pGameRecord.wo;
            // Every line marker and result row is hidden first, so only this record's wins end up
            // visible.
            for (int i = 0; i < 5; i++)
            {
                fiveLine[i].SetActive(false);
                fiveLineV[i].SetActive(false);
            }
            for (int i = 0; i < lineData.Length; i++)
            {
                lineData[i].SetActive(false);
            }
            for (int i = 0; i < lineDataS.Length; i++)
            {
                lineDataS[i].SetActive(false);
            }
            string[] line4 = { allImg[0][0], allImg[1][1], allImg[2][2] };
            string[] line5 = { allImg[0][2], allImg[1][1], allImg[2][0] };
            winRect.Add(0, allImg[1]); winRect.Add(1, allImg[0]); winRect.Add(2, allImg[2]); winRect.Add(3, line4); winRect.Add(4, line5);
         
            for (int i = 0; i < arrp.Length; i++)
            {
                // iLineNum is 1-based, and the i-th win fills the i-th text row regardless of its
                // line number.
                fiveLine[arrp[i].iLineNum - 1].SetActive(true);
                fiveLineV[arrp[i].iLineNum - 1].SetActive(true);

                for (int j = 0; j < 3; j++)
                {
                    //获得每次中奖图片
                    lineData[i].transform.GetChild(j).GetComponent<Image>().sprite = speciesImg[int.Parse(winRect[arrp[i].iLineNum - 1][j])-1];
                    lineDataS[i].transform.GetChild(j).GetComponent<Image>().sprite = speciesImg[int.Parse(winRect[arrp[i].iLineNum - 1][j])-1];
                }
                var lineMultiple = arrp[i].winScore / 100 / (pGameRecord.bet / 10); 
                var lineWin = arrp[i].winScore / 100 * pGameRecord.te;
                lineData[i].transform.Find("Text").GetComponent<Text>().text = "LINE " + arrp[i].iLineNum + " PAYS $" + pGameRecord.bet / 10+"*"+ lineMultiple + "*" + pGameRecord.te + " =$" + lineWin;
                lineDataS[i].transform.Find("Text").GetComponent<Text>().text = "LINE " + arrp[i].iLineNum + " PAYS $" + pGameRecord.bet / 10 + "*" + lineMultiple + "*" + pGameRecord.te + " =$" + lineWin;
                lineData[i].SetActive(true);
                lineDataS[i].SetActive(true);
            }

            // Both roots are shown only after all fields are filled.
            if (m_BaseGameRootH != null)
            {
                m_BaseGameRootH.SetActive(true);
            }
            if (m_BaseGameRootV != null)
            {
                m_BaseGameRootV.SetActive(true);
            }
        }
       
    }
}
