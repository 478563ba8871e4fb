/*
 * Runs a screen of betting rows: it forwards keypad input to the selected row, keeps running
 * totals, and checks and sends every row as one bet list. WriteOddsDisc has to run with the room
 * data before input, since it sets the multiplier, odds and bet limits that later input and checks
 * use, and it subscribes WrietCurOdds to each row's writeOdds. ItemId is the one shared pointer to
 * the row that receives input; ReciveItemId moves it and clears the previous row. Sending passes
 * through a confirm box, then serializes the collected bets to JSON and posts them through
 * UGUITools.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using LotteryProto;

public class Game11Dasar : GameIDManager
{
    [SerializeField] private Button Conbet;
    [SerializeField] private Button maskObj;
    //每一行的gameitem 
    [SerializeField] private GameObject[] objItem;
    [SerializeField]
    private Text txtMultiple;
    [SerializeField]
    private Text txtMultiple1;
    //总钱数
    [SerializeField] private Transform objAllMoney;

    //最小钱数
    int minCoin;
    //最大钱数
    int maxCoin;
    //当前点击的Item
    int ItemId;
    //下注的数据
    List<LotteryProto.oneBet> bets = new List<oneBet>();
    //房间信息下数据
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();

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
        maskObj.onClick.AddListener(OnClickMask);
    }

    private void OnDisable()
    {
        maskObj.onClick.RemoveListener(OnClickMask);
    }

    //上方游戏的种类
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }
    public override void ReciveNum(int num)
    {

    }
    //接受选择的数据
    public override void ReciveBet(int bet)
    {
        // The room discount is pushed before the digit so the row calculates with the current
        // room's normal discount.
        objItem[ItemId].GetComponent<Game11Item>().WriteDisc(curRoomList.disc);
        objItem[ItemId].GetComponent<Game11Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }
    public override void ReciveItemId(int item)
    {
        // Switching rows clears the old row's selection first; clicking the same row keeps it.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game11Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }
    //发送前判断是否全部合法
    public override void IllegalItem(bool ille)
    {

    }
    //幸运数字
    public override void ReciveLucklyNum(int num)
    {

    }
    public override void StopLucklyAnima()
    {

    }
    //投注发送之前 的判定
    public override void SendBitJudgeCorrect()
    {
        // Cleared first so an earlier failed attempt leaves no stale entries behind.
        bets.Clear();
        //有效数
        for (int i = 0; i < objItem.Length; i++)
        {
            // A row takes part if it has an amount or a type: an amount without a type fails the
            // type check, and a type without an amount is held to the range check.
            if (objItem[i].GetComponent<Game11Item>().CurBetNum() > 0 || objItem[i].GetComponent<Game11Item>().CurNumType() > 0)
            {
                if (objItem[i].GetComponent<Game11Item>().CurNumType() <= 0)
                {
                    string str = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(str);
                    return;
                }
                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game11Item>().CurBetNum());
                // Example: with minCoin 100 and maxCoin 5000, an amount of 50 stops here with the
                // range message; the first failing row ends the whole check.
                if (objItem[i].GetComponent<Game11Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game11Item>().CurBetNum() <= maxCoin)
                {

                    bets.Add(objItem[i].GetComponent<Game11Item>().CurBetData());
                }
                else
                {
                    string str = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowMessageTips(str);
                    return;
                }
            }

        }
        // The message box is pushed for both outcomes and popped from inside its callback.
        GameObject boxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (bets.Count != 0)
        {

            Debug.Log("没有不合法的 押注");
            if (boxObj != null)
            {

                UIMessageBoxPage messageData = boxObj.GetComponent<UIMessageBoxPage>();
                if (messageData != null)
                {
                    //打开提示框
                    messageData.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate (enBoxType x)
                    {
                        // Popped before anything is sent, whichever button was pressed.
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        //确认的话 发送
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
            string str = ",";

            if (boxObj != null)
            {
                UIMessageBoxPage messageData = boxObj.GetComponent<UIMessageBoxPage>();
                if (messageData != null)
                {
                    //打开提示框,再次核查
                    messageData.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail ", delegate (enBoxType x)
                    {

                        // Only OK closes this box.
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }

                    });
                }
            }
            Debug.Log("不合法的押注为：" + str);
        }
    }
    //点击空白处
    public override void OnClickMask()
    {
        // Lowers the keypad, then has the current row drop its selection.
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game11Item>().ClearNumData();
    }
    public override void ClearGameData()
    {
        // Resets every row and shows "-" in all three totals; ItemId keeps its value.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().ResetItemData();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    //写赔率和折扣
    public override void WriteOddsDisc(oneRoom roomData)
    {
        // Runs on every room update; each row keeps WrietCurOdds subscribed only once.
        InitItemID();
        // Kept for ReciveBet's discount and for WrietCurOdds's type lookup.
        curRoomList = roomData;
        txtMultiple.text = "(x" + roomData.multiple + ")";
        txtMultiple1.text = "(x" + roomData.multiple + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            // Each row gets the multiplier and odds here, while the discount only arrives with the
            // first digit typed.
            objItem[i].GetComponent<Game11Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game11Item>().WriteOddsSpec(curRoomList.odds);
        }
    }
    //写入id 与 点击操作
    private void InitItemID()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game11Item>().WirteItemId(i);
            // Removing a handler that is not subscribed does nothing, so the first call works too.
            objItem[i].GetComponent<Game11Item>().writeOdds -= WrietCurOdds;
            objItem[i].GetComponent<Game11Item>().writeOdds += WrietCurOdds;
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    /// <summary>
    /// Subscribed to every row's writeOdds, and it always acts on the row at ItemId.
    /// </summary>
    private void WrietCurOdds()
    {
        //是种类  点击选项会自动进行响应

        if (objItem[ItemId].GetComponent<Game11Item>().CurNumType() == -1)
        {

            // With no type chosen, the row's figures are hidden and the totals refreshed.
            objItem[ItemId].GetComponent<Game11Item>().RegestODSData();
            WriteDownAllMoney();
            return;
        }
        for (int j = 0; j < curRoomList.odds.Length; j++)
        {

            // Recomputes only when the room lists odds for the chosen type; otherwise the row
            // keeps its earlier figures.
            if (curRoomList.odds[j].betType == objItem[ItemId].GetComponent<Game11Item>().CurNumType())
            {
                objItem[ItemId].GetComponent<Game11Item>().WriteDisSubWhenClick();
                break;
            }
        }
        WriteDownAllMoney();
    }
    //发送赌注 网络请求
    private void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        CS_SUBS_SEND_BET send = new CS_SUBS_SEND_BET();
        // Serialized with Unity's JsonUtility, and the network page is pushed while the request is
        // out.
        send.betLists = bets.ToArray();
        string betJson = JsonUtility.ToJson(send);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, betJson);
    }
    //计算总钱数
    private void WriteDownAllMoney()
    {
        // Only rows with both an amount and a type count: rows of 20 (discount 1, subtotal 19) and
        // 30 (discount 1, subtotal 29) show 50, 2 and 48.
        int totalMoney = 0;
        long totalDiscount = 0;
        long totalSubtotal = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game11Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game11Item>().CurNumType() > 0)
            {
                totalMoney += objItem[i].GetComponent<Game11Item>().CurBetNum();
                totalDiscount += objItem[i].GetComponent<Game11Item>().CurDisCount();
                totalSubtotal += objItem[i].GetComponent<Game11Item>().CurSubtotal();
            }
        }
        // A zero total shows "-" in all three fields and skips writing the discount and subtotal.
        if (totalMoney > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalMoney);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalDiscount);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalSubtotal);
    }
}
