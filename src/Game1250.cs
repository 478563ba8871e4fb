/*
 * Coordinates a list of betting rows for one room, each carrying a Game12Item component, and
 * implements the GameIDManager hooks this game needs. WriteOddsDisc loads room data into every row
 * and records the stake limits. ReciveItemId tracks the active row, and ReciveBet forwards keypad
 * input to it, after which WriteDownAllMoney sums the rows into the total labels.
 * SendBitJudgeCorrect checks every row against the type and stake limits, asks for confirmation,
 * and SendBet serializes the collected bets to JSON for the server. Hooks this game does not use
 * return immediately.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Game1250 : GameIDManager
{
    [SerializeField]
    Button Conbet;

    [SerializeField]
    Button maskObj;                 //遮罩层 

    [SerializeField]
    GameObject[] objItem;              // 当前预制体数组

    [SerializeField]
    Text txtMultiple;                   //倍率

    [SerializeField]
    Transform objAllMoney;              //总指令

    /// <summary>
    /// Room data from the last WriteOddsDisc call; its disc and odds are reused on every keypad
    /// input and type change.
    /// </summary>
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();              //当前小的id的游戏信息
    /// <summary>
    /// Bets built by the last validation, refilled from scratch on each SendBitJudgeCorrect and
    /// sent by SendBet.
    /// </summary>
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();           //存放用户所用的数据

    /// <summary>
    /// Inclusive stake limits from room data. Until WriteOddsDisc runs both are 0, so any row with
    /// a positive stake fails the range check.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    /// <summary>
    /// Index into objItem of the active row; it is 0 before any row is clicked.
    /// </summary>
    private int ItemId;                  //当前点击的Id值   预制体中

    private static HandleMessageBoxDelegate messageBoxHandler;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        // Clicking the mask ends input; the listener is removed in OnDisable so it does not pile
        // up.
        maskObj.onClick.AddListener(OnClickMask);
    }
    void OnDisable()
    {
        maskObj.onClick.RemoveListener(OnClickMask);
    }
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }
    public override void ReciveNum(int num)
    {

    }
    public override void ReciveBet(int bet)
    {
        // The room discount is pushed before the digit so the row computes with current rates.
        objItem[ItemId].GetComponent<Game12Item>().WriteDisc(curRoomList.disc);
        objItem[ItemId].GetComponent<Game12Item>().WriteBetData(bet);
        //假如押注变化写入总额
        WriteDownAllMoney();
    }
    public override void ReciveItemId(int item)
    {
        // Switching rows first calls ClearNumData on the old row, while clicking the same row
        // again keeps its state.
        if(ItemId != item)
        {
            objItem[ItemId].GetComponent<Game12Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }
    public override void IllegalItem(bool ille)
    {
        return;
    }
    public override void ReciveLucklyNum(int num)
    {
        return;
    }

    public override void StopLucklyAnima()
    {
        return;
    }

    /// <summary>
    /// 押注判定是否都合法
    /// </summary>
    /// <returns></returns>
    public override void SendBitJudgeCorrect()
    {
        // Cleared first so that repeated submissions do not resend earlier bets.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            Debug.Log("当前第" + (i + 1) + "行：钱数为" + objItem[i].GetComponent<Game12Item>().CurBetNum() + " 类型为：" + objItem[i].GetComponent<Game12Item>().GetTypeN());
            // A row counts as filled when it has a stake or a type; rows with neither are skipped.
            if (objItem[i].GetComponent<Game12Item>().CurBetNum() > 0 || objItem[i].GetComponent<Game12Item>().GetTypeN() > 0)
            {
                // A stake without a type aborts the whole submission with a message naming the
                // row.
                if (objItem[i].GetComponent<Game12Item>().GetTypeN() <= 0)
                {
                    string value = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(value);
                    return;
                }
                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game12Item>().CurBetNum());
                // The stake must lie within minCoin..maxCoin inclusive. With limits 10 and 1000, a
                // stake of 5 in row 2 stops the submission with a message for that row.
                if(objItem[i].GetComponent<Game12Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game12Item>().CurBetNum() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game12Item>().CurBetData());
                }
                else
                {
                    int rowNumber = (i + 1);
                    string value = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + " in row" + rowNumber;
                    UIGame40Root.GetInstance().ShowMessageTips(value);
                    return;
                }
            }
        }
        // The message box is pushed once, before either branch uses it.
        GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (go != null)
            {
                UIMessageBoxPage msgPage = go.GetComponent<UIMessageBoxPage>();

                if (msgPage != null)
                {
                    // The box is popped on either answer, and bets are sent only on OK.
                    msgPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (enBoxType x) =>
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        if (x == enBoxType.OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            SendBet();
                        }
                    });
                }
            }
        }
        else
        {
            string chs = ",";
            if (go != null)
            {
                UIMessageBoxPage msgPage = go.GetComponent<UIMessageBoxPage>();
                if (msgPage != null)
                {
                    // With no filled rows, the player is asked to check the details, and the box
                    // closes only on OK.
                    msgPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail ", (enBoxType x) =>
                    {
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + chs);
        }
    }

    /// <summary>
    /// 点击遮罩层
    /// </summary>
    public override void OnClickMask()
    {
        // Lowers the keypad and deselects the active row.
        UIGame40Root.GetInstance().DownKeysData();

        objItem[ItemId].GetComponent<Game12Item>().ClearNumData();
    }

    /// <summary>
    /// 重置游戏数据
    /// </summary>
    public override void ClearGameData()
    {
        // Resets every row, then shows "-" in all three totals.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game12Item>().ResetItemData();
        }

        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        // This runs on every room update; each row keeps WrietCurOdds subscribed only once.
        InitItemID();
        curRoomList = roomData;
        // The multiple and limits come from the room; each row then gets the multiple and the full
        // odds list.
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game12Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game12Item>().WriteOddsSpec(curRoomList.odds);
        }
    }

    /// <summary>
    /// 向预制体中写入游戏ID值
    /// </summary>
    private void InitItemID()
    {
        // Gives each row its index and attaches WrietCurOdds as its writeOdds handler, then blanks
        // the totals.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game12Item>().WirteItemId(i);
            objItem[i].GetComponent<Game12Item>().writeOdds -= WrietCurOdds;
            objItem[i].GetComponent<Game12Item>().writeOdds += WrietCurOdds;
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// 写入当前点击的赔率值
    /// </summary>
    private void WrietCurOdds()
    {
        // Handles a type change and always acts on the active row. With no type, the row's figures
        // are reset and the totals recomputed.
        if (objItem[ItemId].GetComponent<Game12Item>().GetTypeN() <= 0)
        {
            objItem[ItemId].GetComponent<Game12Item>().RegestODSData();
            WriteDownAllMoney();
            return;
        }
        // The row is recomputed only if the room offers odds for its bet type; otherwise its old
        // figures stay.
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            if (curRoomList.odds[i].betType == objItem[ItemId].GetComponent<Game12Item>().GetTypeN())
            {
                objItem[ItemId].GetComponent<Game12Item>().WriteDisSubWhenClick();
                break;
            }
        }
        WriteDownAllMoney();

    }
    private void SendBet()
    {
        //播放音效
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));

        LotteryProto.CS_SUBS_SEND_BET sendBetData = new LotteryProto.CS_SUBS_SEND_BET();

        // Only the bets that passed the last validation are sent.
        sendBetData.betLists = bets.ToArray();

        // Serialized with JsonUtility and sent as a game message with the SUBS_BET sub-command,
        // while the network page is shown.
        string betJson = JsonUtility.ToJson(sendBetData);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, betJson);
    }

    private void WriteDownAllMoney()
    {
        // Sums stake, discount and subtotal over the rows that have both a stake and a type, so
        // stakes 100 and 250 show 350.
        int totalBet = 0;
        long dis = 0;
        long sublt = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game12Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game12Item>().GetTypeN() > 0)
            {
                totalBet += objItem[i].GetComponent<Game12Item>().CurBetNum();
                dis += objItem[i].GetComponent<Game12Item>().CurDisCount();
                sublt += objItem[i].GetComponent<Game12Item>().CurSubtotal();
            }
        }
        // When no row qualifies, all three labels show "-" and the sums are not written.
        if (totalBet > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalBet);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(dis);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(sublt);
    }
}
