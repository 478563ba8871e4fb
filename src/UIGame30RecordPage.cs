/*
 * Shows the detailed log of one game-30 round in two layouts at once: a horizontal and a vertical
 * set of fields that each step fills with the same values. OpenPage wires the close buttons,
 * subscribes HandleGameMessageEvent and sends a game log query (sub message 20) for the given room
 * and periode. The handler parses the detail JSON of the reply into GameRecord entries and walks
 * them in order. A deal record fills the header and the first card row, a hold record adds the
 * second card row and the win or lose result, and each gambol record adds a gamble card row and a
 * summary line while it totals the gamble result. Rows are cloned from prefabs under the card
 * parents and drawn with WriteCardData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGame30RecordPage : MonoBehaviour
{

    [SerializeField]
    private UIWhirlScp m_WhirlScp;

    [SerializeField]
    private Sprite[] m_CardSprites;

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
    private Text m_WinScoreText;
    [SerializeField]
    private Text m_GambelScoreText;
    [SerializeField]
    private Text m_TimeText;
    [SerializeField]
    private Text m_TableText;
    [SerializeField]
    private GameObject m_JackpotItem;
    [SerializeField]
    private GameObject m_GamblePrefab;
    [SerializeField]
    private RectTransform m_ScrollContent;
    [SerializeField]
    private Transform cardParent;
    [SerializeField]
    private GameObject contentH;
    [SerializeField]
    private GameObject titlePerfb;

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
    private Text m_WinScoreTextV;
    [SerializeField]
    private Text m_GambelScoreTextV;
    [SerializeField]
    private Text m_TimeTextV;
    [SerializeField]
    private Text m_TableTextV;
    [SerializeField]
    private GameObject m_JackpotItemV;
    [SerializeField]
    private GameObject m_GamblePrefabV;
    [SerializeField]
    private RectTransform m_ScrollContentV;
    [SerializeField]
    private Transform cardParentV;
    [SerializeField]
    private GameObject titlePerfbV;







    int[] _carValue = new int[] {
      33,34,35,36,37,38,39,40,41,42,43,44,45 , //方块 
      1,2,3,4,5,6,7,8,9,10,11,12,13 ,  //梅花
      17,18,19,20,21,22,24,24,25,26,27,28,29 , //红心
      49,50,51,52,53,54,55,56,57,58,59,60,61}; //黑桃
    int _updateContentSizeDetalFrame = -1;
    private void Start()
    {
        // The title prefabs are scene templates; hiding them leaves visible only the clones that
        // InstantiateTitlePerfb activates.
        titlePerfb.SetActive(false);
        titlePerfbV.SetActive(false);
    }
    private void Update()
    {
    }
    private void OnEnable()
    {
    }
    private void OnDisable()
    {
        // Removes the subscription added in OpenPage.
        GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
    }
    //注册按钮事件
    public void OpenPage(string roomIdStr,string periodeStr)
    {
        // The null checks let a layout without a close button still open.
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.AddListener(ClosePage);
        }
        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.AddListener(ClosePage);
        }
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        //发送获取战绩详情消息
        JokerPokerProto.CS_SUBS_QUERY_ROOM_GAME_LOG sendGameLogMsg = new JokerPokerProto.CS_SUBS_QUERY_ROOM_GAME_LOG();
        // TryParse leaves the field at 0 when the string is not a number, and the query is still
        // sent.
        int.TryParse(roomIdStr, out sendGameLogMsg.room_id);
        long.TryParse(periodeStr, out sendGameLogMsg.periode);
        string subMsg = JsonUtility.ToJson(sendGameLogMsg);
        ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG sendmsg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG
        {
            cmd = (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG,
            body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
            {
                gameId = "30",
                subMsgId = 20,
                subMsg = subMsg
            }
        };
        string strMsg = JsonUtility.ToJson(sendmsg);
        NetworkManager.Send(strMsg);
    }
    /// <summary>
    /// Other game messages share this event, so anything other than a Game30_EventArgs_GameMsg with
    /// command 20 is ignored.
    /// </summary>
    private void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        if ((args.GetType()) != typeof(Game30_EventArgs_GameMsg))
        {
            return;
        }
        // paixing totals bet plus winscore over all gamble rounds. posy is the content height and
        // grows with each gamble row. rNum numbers gamble rows from 1. winScoreBet keeps the
        // absolute deal bet for the hold multiplier.
        int paixing = 0;
        int posy = 1160;
        int rNum = 1;
        int winScoreBet = 0;

        Game30_EventArgs_GameMsg tmpGame30Args = (Game30_EventArgs_GameMsg)args;
        //解析详情
        if (tmpGame30Args.iCmd == 20)
        {
            // JsonUtility cannot read a bare array, so the detail text is wrapped as the detail
            // field of a MyGameRecord object.
            string detailStr = "{\"detail\":" + tmpGame30Args.mRoomGameLog.detail + "}";
            MyGameRecord game30Record = JsonUtility.FromJson<MyGameRecord>(detailStr);
            for (int i = 0; i < game30Record.detail.Count; i++)
            {
                if (game30Record.detail[i].type == "deal")
                {
                    //首轮下注
                    m_UniqueIdText.text = tmpGame30Args.mRoomGameLog.periode.ToString();
                    m_GameIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_5Poker.KEY_GAME5POKER_HAPPYROYALTitle);
                    // Converts the Unix epoch into the device's local time zone and adds savetime
                    // seconds.
                    m_TimeText.text = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(game30Record.detail[i].savetime).ToString("yyyy/MM/dd HH:mm:ss");
                    m_PlayerNameText.text = game30Record.detail[i].name;
                    // Amounts are divided by 100 before display, and integer division drops the
                    // remainder; for example, bet -12345 shows as 123 Coin.
                    m_EndBalanceText.text = MoneyConvert.GetThousandsSeparator((Mathf.Abs(game30Record.detail[i].bet / 100))) + " Coin";
                    m_TableText.text = tmpGame30Args.mRoomGameLog.room_id.ToString();
                    // Unlike the displayed balance, this keeps the full unscaled amount, for
                    // example 12345.
                    winScoreBet = Mathf.Abs(game30Record.detail[i].bet);

                    m_UniqueIdTextV.text = tmpGame30Args.mRoomGameLog.periode.ToString();
                    m_GameIdTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_5Poker.KEY_GAME5POKER_HAPPYROYALTitle);
                    m_TimeTextV.text = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(game30Record.detail[i].savetime).ToString("yyyy/MM/dd HH:mm:ss");
                    m_PlayerNameTextV.text = game30Record.detail[i].name;
                    m_EndBalanceTextV.text = MoneyConvert.GetThousandsSeparator((Mathf.Abs(game30Record.detail[i].bet / 100))) + " Coin";
                    m_TableTextV.text = tmpGame30Args.mRoomGameLog.room_id.ToString();

                    InstantiateCardPerfb(m_JackpotItem, cardParent, game30Record.detail[i].dealcardlist, game30Record.detail[i].type);
                    InstantiateCardPerfb(m_JackpotItemV, cardParentV, game30Record.detail[i].dealcardlist, game30Record.detail[i].type);

                }
                else if (game30Record.detail[i].type == "hold")
                {
                    int winScore = 0;
                    // The result of the second turn is the jackpot plus the normal score; a
                    // negative sum is shown as a loss.
                    winScore = game30Record.detail[i].winjackpot + game30Record.detail[i].winscore;

                    string HoldScoreStr = string.Empty;
                    InstantiateCardPerfb(m_JackpotItem, cardParent, game30Record.detail[i].holdcardlist, game30Record.detail[i].type);
                    InstantiateCardPerfb(m_JackpotItemV, cardParentV, game30Record.detail[i].holdcardlist, game30Record.detail[i].type);

                    if (winScore < 0)
                    {
                        
                        // Dividing by -100 turns the negative total into a positive amount; for
                        // example, -2500 shows as 25 Coin.
                        m_WinScoreText.text = MoneyConvert.GetThousandsSeparator(winScore / -100) + " Coin";
                        // The label is the Text on the value's parent object, switched between
                        // GAME LOSE and GAME WIN.
                        m_WinScoreText.transform.parent.GetComponent<Text>().text = "GAME LOSE:";
                        m_WinScoreTextV.text = MoneyConvert.GetThousandsSeparator(winScore / -100) + " Coin";
                        m_WinScoreTextV.transform.parent.GetComponent<Text>().text = "GAME LOSE:";
                    }
                    else
                    {
                        HoldScoreStr = JudgeCardType(game30Record.detail[i].cardtype);
                        // Builds text such as FLUSH 10 Coin x5 = 50 Coin from winScoreBet 1000 and
                        // winscore 5000. The multiplier divides by winScoreBet, which only a deal
                        // record earlier in the list can set to a nonzero value.
                        HoldScoreStr = HoldScoreStr + MoneyConvert.GetThousandsSeparator(winScoreBet / 100) + " Coin x" + game30Record.detail[i].winscore / (winScoreBet) + " = " + MoneyConvert.GetThousandsSeparator(game30Record.detail[i].winscore / 100) + " Coin";
                        // The jackpot amount is appended only when it is positive, and it is also
                        // scaled by 100.
                        if (game30Record.detail[i].winjackpot>0)
                        {
                            HoldScoreStr = HoldScoreStr + " JackPot Win " + MoneyConvert.GetThousandsSeparator(game30Record.detail[i].winjackpot / 100);
                        }
                        m_WinScoreText.text = MoneyConvert.GetThousandsSeparator(winScore / 100) + " Coin";
                        m_WinScoreText.transform.parent.GetComponent<Text>().text = "GAME WIN:";
                        m_WinScoreTextV.text = MoneyConvert.GetThousandsSeparator(winScore / 100) + " Coin";
                        m_WinScoreTextV.transform.parent.GetComponent<Text>().text = "GAME WIN:";
                        InstantiateTitlePerfb(titlePerfb, cardParent, HoldScoreStr);
                        InstantiateTitlePerfb(titlePerfbV, cardParentV, HoldScoreStr);
                    }
                }
                else if (game30Record.detail[i].type == "gambol")
                {
                    string gambleScore = string.Empty;
                    //总赌博分数
                    paixing += (game30Record.detail[i].bet + game30Record.detail[i].winscore);
                    gambleScore = JudgeGambelBetType(game30Record.detail[i].gambelBetType);
                    gambleScore = gambleScore + MoneyConvert.GetThousandsSeparator(game30Record.detail[i].bet / -100) + " Coin";

                    // gambelSelect must be numeric text; an even value is labeled Big and an odd
                    // one Small.
                    if ((int.Parse(game30Record.detail[i].gambelSelect) % 2) == 0)
                    {
                        gambleScore += " Big";
                    }
                    else
                    {
                        gambleScore += " Small";
                    }
                    // A winscore of zero or less counts as a lost round, and the stake is repeated
                    // as the loss.
                    if (game30Record.detail[i].winscore <= 0)
                    {
                        gambleScore += " Lose: ";
                        gambleScore = gambleScore + MoneyConvert.GetThousandsSeparator(game30Record.detail[i].bet / -100) + " Coin";
                    }
                    else
                    {
                        gambleScore += " Win: ";
                        gambleScore = gambleScore + MoneyConvert.GetThousandsSeparator(game30Record.detail[i].winscore / 100) + " Coin";
                    }

                    // Each gamble round adds 250 to the content height; for example, two rounds
                    // give 1160 + 500 = 1660.
                    posy += 250;
                    //竞猜
                    InstantiateCardPerfb(m_GamblePrefab, cardParent, game30Record.detail[i].gambelCard.ToString(), game30Record.detail[i].type, rNum);
                    InstantiateCardPerfb(m_GamblePrefabV, cardParentV, game30Record.detail[i].gambelCard.ToString(), game30Record.detail[i].type, rNum);
                    InstantiateTitlePerfb(titlePerfb, cardParent, gambleScore);
                    InstantiateTitlePerfb(titlePerfbV, cardParentV, gambleScore);
                    rNum++;
                }
            }
            // The total is scaled and then made positive. Only a positive net counts as a gamble
            // win, so a net of zero reads GAMBLE LOSE.
            m_GambelScoreText.text = MoneyConvert.GetThousandsSeparator(Math.Abs(paixing / 100)) + " Coin";
            m_GambelScoreTextV.text = MoneyConvert.GetThousandsSeparator(Math.Abs(paixing / 100)) + " Coin";
            if (paixing > 0)
            {
                m_GambelScoreText.transform.parent.GetComponent<Text>().text = "GAMBLE WIN:";
                m_GambelScoreTextV.transform.parent.GetComponent<Text>().text = "GAMBLE WIN:";
            }
            else
            {
                m_GambelScoreText.transform.parent.GetComponent<Text>().text = "GAMBLE LOSE:";
                m_GambelScoreTextV.transform.parent.GetComponent<Text>().text = "GAMBLE LOSE:";
            }
            // Only the horizontal content object is resized.
            contentH.GetComponent<RectTransform>().sizeDelta = new Vector2(0, posy);
        }

    }
    // 单个牌型的详情
    private void InstantiateCardPerfb(GameObject cardPerfb, Transform cardParent, string cardN, string type, int a = 1)
    {
        // Clones the prefab under the given parent at the local origin with unit scale. The child
        // named Text gets the round title from type, and a is the gamble round number.
        GameObject item = Instantiate(cardPerfb);
        item.SetActive(true);
        item.transform.SetParent(cardParent);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        //设置title
        if (type == "deal")
        {
            item.transform.Find("Text").GetComponent<Text>().text = "First Turn";
        }
        else if (type == "hold")
        {
            item.transform.Find("Text").GetComponent<Text>().text = "Second Turn";
        }
        else
        {
            item.transform.Find("Text").GetComponent<Text>().text = "Gamble Bet " + a;
        }

        string[] card;
        // Card lists arrive as bracketed comma text such as [33,1,66], which becomes three values;
        // text of two characters or fewer is taken as one card.
        if (cardN.Length > 2)
        {
            cardN = cardN.Replace("[", string.Empty);
            cardN = cardN.Replace("]", string.Empty);
            card = cardN.Split(',');
        }
        else
        {
            card = new string[] { cardN };
        }
        WriteCardData(item, card);
    }
    // 显示牌型的详细信息
    private void InstantiateTitlePerfb(GameObject cardPerfb, Transform cardParent,string cont)
    {
        // Summary lines get a fixed size of 50 by 65 and show cont as their text.
        GameObject item = Instantiate(cardPerfb);
        item.SetActive(true);
        item.transform.SetParent(cardParent);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 65);
        item.GetComponent<Text>().text = cont;
    }
    /// <summary>
    /// Card i goes into the Image of child i + 1, skipping child 0; the row needs more children
    /// than there are cards.
    /// </summary>
    private void WriteCardData(GameObject obj, string[] card)
    {
        for (int i = 0; i < card.Length; i++)
        {
            // Value 66 uses sprite 53. Other values use value / 16 * 13 + value % 16; for example,
            // 33 gives 26 + 1 = 27.
            if (int.Parse(card[i]) == 66)
            {
                obj.transform.GetChild(i + 1).GetComponent<Image>().sprite = m_CardSprites[53];
            }
            else
            {
                obj.transform.GetChild(i + 1).GetComponent<Image>().sprite = m_CardSprites[int.Parse(card[i]) / 16 * 13 + int.Parse(card[i]) % 16];
            }
        }
    }
    /// <summary>
    /// Pops this page from the UI stack by its page id.
    /// </summary>
    private void ClosePage()
    {
        UGUITools.Pop(UGUITools.S_GAME30_GAMERECORDPAGE);
    }

    void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
    {
        _updateContentSizeDetalFrame = Time.frameCount + 2;
    }
    /// <summary>
    /// Maps cardtype 1..12 to a hand name with a trailing space so the stake can follow. Both 6 and
    /// 7 give FULL HOUSE, and any other value gives an empty string.
    /// </summary>
    private string JudgeCardType(int ct)
    {
        string detailScore = string.Empty;
        switch (ct)
        {
            case 1:
                detailScore = "ACE PAIR ";
                break;
            case 2:
                detailScore = "TWO PAIR ";
                break;
            case 3:
                detailScore = "3 OF KIND ";
                break;
            case 4:
                detailScore = "STRAIGHT ";
                break;
            case 5:
                detailScore = "FLUSH ";
                break;
            case 6:
                detailScore = "FULL HOUSE ";
                break;
            case 7:
                detailScore = "FULL HOUSE ";
                break;
            case 8:
                detailScore = "4 OF KIND ";
                break;
            case 9:
                detailScore = "STRAIGHT FLUSH ";
                break;
            case 10:
                detailScore = "5 OF KIND ";
                break;
            case 11:
                detailScore = "ROYAL FLUSH ";
                break;
            case 12:
                detailScore = "HAPPY ROYAL ";
                break;
            default:
                break;
        }
        return detailScore;
    }
    /// <summary>
    /// Maps gambelBetType 1..3 to Bet, Half Bet or Double Bet with a trailing space; any other
    /// value gives an empty prefix.
    /// </summary>
    private string JudgeGambelBetType(int ct)
    {
        string detailScore = string.Empty;
        switch (ct)
        {
            case 1:
                detailScore = "Bet ";
                break;
            case 2:
                detailScore = "Half Bet ";
                break;
            case 3:
                detailScore = "Double Bet ";
                break;
            default:
                break;
        }
        return detailScore;
    }
}

/// <summary>
/// One step of a round as parsed by JsonUtility. Field names must match the keys in the detail
/// JSON, and type selects deal, hold or gambol handling.
/// </summary>
[Serializable]
public class GameRecord
{
    public int id;
    public string periode;
    public string name;
    public string type;
    public int bet;
    public int winscore;
    public int winjackpot;
    public int endbalance;
    /// <summary>
    /// Bracketed, comma-separated card values, split in InstantiateCardPerfb.
    /// </summary>
    public string dealcardlist;
    public string holdcardlist;
    public int savetime;
    public int gambelCard;
    public int cardtype;
    public int gambelBetType;
    public string gambelSelect;
    public string gambelResult;
}

[Serializable]
public class MyGameRecord
{
    /// <summary>
    /// Target of the wrapped detail array built in HandleGameMessageEvent.
    /// </summary>
    public List<GameRecord> detail;
}
