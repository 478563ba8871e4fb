/*
 * Coordinates the bet rows of one game screen. Room data sets each row's multiplier, odds and the
 * minimum and maximum bet. ItemId tracks the active row, so incoming amounts, digits and animation
 * calls go only to that row, and every amount change refreshes the screen-wide totals. On submit,
 * each row with a bet is checked against the limits, turned into a oneBet, confirmed in a message
 * box and sent as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Game14KembangKempis : GameIDManager
{
    [SerializeField]
    private GameObject[] objItem;
    /// <summary>
    /// ItemId is the active row index; it starts at 0, so input before any row selection lands on
    /// the first row.
    /// </summary>
    private int minCoin, maxCoin, ItemId;
    private List<int> illegalItem = new List<int>();
    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
    private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    [SerializeField]
    private Button mask;
    static HandleMessageBoxDelegate avs;
    [SerializeField]
    private GameObject conbet, contentAll;
    [SerializeField]
    private Text txtMultiple;
    [SerializeField]
    private Transform objAllMoney;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        mask.onClick.AddListener(OnClickMask);
    }

    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnClickMask);
    }
    /// <summary>
    /// 初始化第一次进入时的信息
    /// </summary>
    private void InitItemID()
    {
        // Gives each row its position (and so its numType) and puts dashes in the totals panel.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game14Item>().WirteItemId(i);
            objItem[i].GetComponent<Game14Item>().writeOdds += WrietCurOdds;
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    private void WrietCurOdds()
    {
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            for (int j = 0; j < objItem.Length; j++)
            {
            }
        }
    }

    /// <summary>
    /// 写入当前游戏模式
    /// </summary>
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }

    /// <summary>
    /// 接收兑换信息
    /// </summary>
    public override void ReciveNum(int num)
    {

    }

    /// <summary>
    /// 接收押注信息
    /// </summary>
    public override void ReciveBet(int bet)
    {
        // The room discount is written before the amount, so the row's recalculation uses the
        // current rate.
        objItem[ItemId].GetComponent<Game14Item>().WriteDisc(curRoomList.disc);
        objItem[ItemId].GetComponent<Game14Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }
    /// <summary>
    /// 接收按钮Item
    /// </summary>
    public override void ReciveItemId(int item)
    {
        // Rows 6 and up scroll the content when the "Screen" preference is 1.
        if (item >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }
        else
        {

        }

        // Switching rows first drops focus on the old row, so its blink and highlight end before
        // input moves to the new row.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game14Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }


    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        // Moves the content to y = 435 over 0.2 s after a 0.1 s wait.
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435f, 0.2f, false);
    }
    /// <summary>
    /// 接收不合法数据
    /// </summary>
    public override void IllegalItem(bool ille)
    {
        // The active row stays in the list while its latest report is false. A true report removes
        // it, and a repeated report changes nothing.
        if (illegalItem.Contains(ItemId))
        {
            if (ille)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (!ille)
            {
                illegalItem.Add(ItemId);
            }
        }
    }

    /// <summary>
    /// 发送检测不合法的
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        // The list is cleared first, so only rows valid in this pass are sent. CurBetNum already
        // includes the multiplier. With min 100 and max 5000, a row at 50 shows a tip and stops
        // the whole submission, even if other rows are valid.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game14Item>().CurBetNum() > 0)
            {
                if (objItem[i].GetComponent<Game14Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game14Item>().CurBetNum() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game14Item>().CurBetData());
                }
                else
                {
                    string content = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i + 1); ;
                    UIGame40Root.GetInstance().ShowMessageTips(content);
                    return;
                }
            }
        }

        GameObject ToThrowObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);

        // An empty list, with no bet on any row, opens a notice in place of the confirmation.
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (ToThrowObj != null)
            {
                UIMessageBoxPage _uibox = ToThrowObj.GetComponent<UIMessageBoxPage>();
                if (_uibox != null)
                {
                    _uibox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate (enBoxType x)
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        if (x == enBoxType.OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            // Sending happens only after OK; the box is popped for either answer.
                            SendBet();
                        }
                    }
                    );
                }
            }
        }
        else
        {
            string content = ",";
            if (ToThrowObj != null)
            {
                UIMessageBoxPage _uibox = ToThrowObj.GetComponent<UIMessageBoxPage>();
                if (_uibox != null)
                {
                    _uibox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail", delegate (enBoxType x)
                    {
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    }
                    );
                }
            }
            Debug.Log("不合法的押注为：" + content);
        }
    }

    /// <summary>
    /// 停止动画
    /// </summary>
    public override void StopLucklyAnima()
    {
        objItem[ItemId].GetComponent<Game14Item>().StopLucklyAnima();
    }

    /// <summary>
    /// 接收幸运数字
    /// </summary>
    public override void ReciveLucklyNum(int num)
    {
        objItem[ItemId].GetComponent<Game14Item>().WirteLucklyNum(num);
    }

    /// <summary>
    /// A mask click lowers the keys and drops focus on the active row.
    /// </summary>
    public override void OnClickMask()
    {
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game14Item>().ClearNumData();
    }
    /// <summary>
    /// 清理当前的游戏数据
    /// </summary>
    public override void ClearGameData()
    {
        // Resets every row and puts dashes back in the totals.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game14Item>().ResetItemData();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// 写入折扣 和odds
    /// </summary>
    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        // Keeps the room for later discount lookups, then pushes the multiplier and each row's
        // odds, looked up by that row's numType.
        curRoomList = roomData;
        InitItemID();
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game14Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game14Item>().WriteOdds(UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(objItem[i].GetComponent<Game14Item>().CurNumType(), 12).odds);
        }
    }

    /// <summary>
    /// 发送赌注
    /// </summary>
    private void SendBet()
    {
        // Plays the click sound, wraps the collected bets, serializes them with JsonUtility, shows
        // the network page and sends the message.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        LotteryProto.CS_SUBS_SEND_BET _send = new LotteryProto.CS_SUBS_SEND_BET
        {
            betLists = bets.ToArray()
        };
        string bitdata = UnityEngine.JsonUtility.ToJson(_send);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, bitdata);
    }
    /// <summary>
    /// 写入总的赌注信息
    /// </summary>
    private void WriteDownAllMoney()
    {
        // Sums amount, discount and subtotal over rows that have a bet and a numType above 0. A
        // total of 0 shows dashes in all three fields and skips the discount and subtotal lines.
        int all = 0;
        long dis = 0;
        long sub = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game14Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game14Item>().CurNumType() > 0)
            {
                all += objItem[i].GetComponent<Game14Item>().CurBetNum();
                dis += objItem[i].GetComponent<Game14Item>().CurDisCount();
                sub += objItem[i].GetComponent<Game14Item>().CurSubtotal();
            }
        }
        if (all > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(all);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(dis);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(sub);
    }
}
