/*
 * Manages the Game10 bet rows, each a Game10Item, keeps a totals panel under objAllMoney, and
 * sends the valid bets. Number, legality and lucky-number input is ignored here. ReciveBet writes
 * a discount and the bet into the row selected by ItemId. WriteOddsDisc must run first: it binds
 * each row's writeOdds event to WrietCurOdds and gives the rows the room's odds and multiple.
 * After any bet or odds change, WriteDownAllMoney rebuilds the totals from every row. Validation
 * and sending follow the same confirm-box flow as Game1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using LotteryProto;



public class Game10ColokTengaHtepi : GameIDManager
{
    [SerializeField] private Button Conbet;
    [SerializeField] private Button maskObj;

    [SerializeField] private GameObject[] objItem;
    [SerializeField] private Text txtMultiple;
    [SerializeField] private Transform objAllMoney;

    private int minCoin;          //最小金额
    private int maxCoin;          //最大金额
    private int ItemId;
    /// <summary>
    /// Replaced by WriteOddsDisc. The totals and the odds check in WrietCurOdds read it afterwards.
    /// </summary>
    private oneRoom curRoomList = new oneRoom();
    private List<oneBet> bets = new List<oneBet>();

    private static HandleMessageBoxDelegate OnHandleTmpMessageBoxDelegae1;
    void Start ()
    {

    }
	
	void Update ()
    {
        		
	}

    void OnEnable ()
    {
        maskObj.onClick.AddListener(OnClickMask);
    }

    void OnDisable ()
    {
        maskObj.onClick.RemoveListener(OnClickMask);
    }

    //写入当前的游戏玩法类型
    public override void WriteGameType(int type)
    {
        // Stores the type in the base class's curRoomType field. This class does not read it.
        curRoomType = type;
    }

    public override void ReciveNum(int num)
    {

    }

    //写入赌金的信息
    public override void ReciveBet(int bet)
    {
        // The room discount is written before the bet so the row can price the bet with it.
        objItem[ItemId].GetComponent<Game10Item>().WriteDisc(curRoomList.disc);
        objItem[ItemId].GetComponent<Game10Item>().WriteBetData(bet);
        // Recomputed across all rows, so the panel stays correct after any single row changes.
        WriteDownAllMoney();
    }

    //获取选中的Item
    public override void ReciveItemId(int item)
    {
        // Selecting a different row clears the number on the old one. Reselecting the same row
        // keeps it.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game10Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }

    public override void IllegalItem(bool ille)
    {

    }

    public override void ReciveLucklyNum(int num)
    {

    }

    public override void StopLucklyAnima()
    {

    }

    public override void SendBitJudgeCorrect()
    {
        // Cleared so only rows accepted in this pass are sent.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game10Item>().CurBetNum() > 0 || objItem[i].GetComponent<Game10Item>().CurNumType() > 0)
            {
                //type为0 的不合法
                if (objItem[i].GetComponent<Game10Item>().CurNumType() <= 0)
                {
                    string data = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(data);
                    return;
                }

                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game10Item>().CurBetNum());
                // Inclusive range: with minBet 10 and maxBet 500, a bet of 10 or 500 is accepted,
                // and any other bet aborts the send.
                if (objItem[i].GetComponent<Game10Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game10Item>().CurBetNum() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game10Item>().CurBetData());
                }
                else
                {
                    string data = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowMessageTips(data);
                    return;
                }
            }
        }

        // Pushed before the branch so either the confirm box or the notice can use it.
        GameObject msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (msgBox != null)
            {
                UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (enBoxType x) =>
                    {
                        // Closes on OK or Cancel, and only OK sends.
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        //如果点击OK按钮
                        if (enBoxType.OK == x)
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
            string data = ",";
            if (msgBox != null)
            {
                UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail ", (enBoxType x) =>
                    {
                        if (enBoxType.OK == x)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + data);
        }
    }

    //点击背景
    public override void OnClickMask()
    {
        UIGame40Root.GetInstance().DownKeysData();
        // Clears only the selected row's number, not its bet.
        objItem[ItemId].GetComponent<Game10Item>().ClearNumData();
    }

    public override void ClearGameData()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game10Item>().ResetItemData();
        }
        // Resets the total, discount and subtotal texts alongside the rows.
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Each call runs InitItemID, which keeps one writeOdds handler per row.
    /// </summary>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        curRoomList = roomData;
        txtMultiple.text = "(x" + roomData.multiple + ")";
        InitItemID();
        //写入服务器返回的赔率信息
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;

        //写入倍率
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game10Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game10Item>().WriteOddsSpec(curRoomList.odds);
        }
    }

    //初始化item的ItemID
    private void InitItemID()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game10Item>().WirteItemId(i);
            // Removing the handler before adding it keeps one subscription per row.
            objItem[i].GetComponent<Game10Item>().writeOdds -= WrietCurOdds;
            objItem[i].GetComponent<Game10Item>().writeOdds += WrietCurOdds;

        }
        // Each of TextNum, TextDis and TextSubtotal must be a direct child of objAllMoney. Find
        // returns null otherwise, and GetComponent then throws.
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    //向图标已经写入折扣
    private void WrietCurOdds()
    {
        // Acts on the selected row, whichever row raised writeOdds. A type of -1 only registers
        // the odds state.
        if (objItem[ItemId].GetComponent<Game10Item>().CurNumType() == -1)
        {
            objItem[ItemId].GetComponent<Game10Item>().RegestODSData();
            WriteDownAllMoney();
            return;
        }
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            // The row's discount and subtotal are written only if the room has odds for its bet
            // type. The totals are refreshed either way.
            if (curRoomList.odds[i].betType == objItem[ItemId].GetComponent<Game10Item>().CurNumType())
            {
                objItem[ItemId].GetComponent<Game10Item>().WriteDisSubWhenClick();                              
                break;
            }
        }
        WriteDownAllMoney();
    }

    //去 写整体押注的信息
    private void WriteDownAllMoney()
    {
        int allMoney = 0;
        long allDisCount = 0;
        long allSubtotal = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            // Only rows with both a bet and a valid type count. Bets of 100 with type 2 and 50
            // with type 0 give a total of 100.
            if (objItem[i].GetComponent<Game10Item>().CurBetNum()>0 && objItem[i].GetComponent<Game10Item>().CurNumType()>0)
            {
                // The bet total is an int, while discounts and subtotals are summed as longs.
                allMoney += objItem[i].GetComponent<Game10Item>().CurBetNum();
                allDisCount += objItem[i].GetComponent<Game10Item>().CurDisCount();
                allSubtotal += objItem[i].GetComponent<Game10Item>().CurSubtotal();
            }
        }
        // With no counted bets, all three texts show "-" and nothing is summed for display.
        if(allMoney > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(allMoney);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(allDisCount);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(allSubtotal);
    }

    private void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        CS_SUBS_SEND_BET guessData = new CS_SUBS_SEND_BET();
        // Sends the bets accepted by the last validation pass.
        guessData.betLists = bets.ToArray();
        string datagram = JsonUtility.ToJson(guessData);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        // Shows the network page, then sends the JSON as a game message with "40" and the SUBS_BET
        // subcommand.
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, datagram);
    }

}
