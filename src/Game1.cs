/*
 * Manages the Game1 bet rows, each a Game1Item on an entry of objItem, and sends their bets to the
 * server. Every input handler acts only on the row whose index is stored in ItemId. WriteOddsDisc
 * stores the room's odds, bet limits and multiple. ReciveNum uses those odds for the number typed
 * into the selected row. SendBitJudgeCorrect checks every row against the limits and opens a
 * confirm box, and its OK button calls SendBet. Until WriteOddsDisc runs, minCoin and maxCoin are
 * both 0, so only rows with a bet of 0 pass the range check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using DG.Tweening;
using ClientProto;
using LotteryProto;


public class Game1 : GameIDManager
{
    [SerializeField] private GameObject[] objItem; 
    [SerializeField] private Button mask;
    [SerializeField] private Text txtMultiple;
    [SerializeField] private Transform objAllMoney;

    /// <summary>
    /// Holds row indexes that IllegalItem last reported as illegal. It is read only to build the
    /// log text when no bet is collected.
    /// </summary>
    private List<int> illegalItem = new List<int>();                                 //不合法的item
    private int minCoin;          //最小金额
    private int maxCoin;          //最大金额
    private int ItemId;
    /// <summary>
    /// Starts as an empty room so ReciveNum and WriteOddsDisc have an object before the server's
    /// room data replaces it.
    /// </summary>
    private oneRoom curRoomList = new oneRoom();

    private List<oneBet> bets = new List<oneBet>();
    private static HandleMessageBoxDelegate OnHandleTmpMessageBoxDelegae1;

    void Start ()
    {
        InitItemID();
    }

    void Update()
    {
    
    }

    void OnEnable ()
    {
        // Paired with the removal in OnDisable, so enabling the object repeatedly never stacks
        // more than one mask listener.
        mask.onClick.AddListener(OnClickMask);
    }

    void OnDisable ()
    {
        mask.onClick.RemoveListener(OnClickMask);
    }

    //初始化item的ItemID
    private void InitItemID()
    {
        // Gives each row its own index. Row i receives i.
        for(int i=0;i<objItem.Length;i++)
        {
            objItem[i].GetComponent<Game1Item>().WirteItemId(i);
        }
    }

    //写入号码的信息
    public override void ReciveNum(int num)
    {
        // Stores the digit first, so the type and digit array read next already include it.
        objItem[ItemId].GetComponent<Game1Item>().WirteNumData(num);
        int curNumType = objItem[ItemId].GetComponent<Game1Item>().CurNumType();
        int[] numsArray = objItem[ItemId].GetComponent<Game1Item>().CurNumsArray();
        string curNum = string.Empty;

        // Type 0 means no valid bet type yet. The row only registers its odds state, and no odds
        // are looked up.
        if(curNumType == 0)
        {
            objItem[ItemId].GetComponent<Game1Item>().RegestODSData();
            return;
        }

        // Joins the digits that are set, skipping the -1 slots. For example, [1,-1,2] becomes
        // "12", which is matched against specalNum below.
        for(int i=0;i<numsArray.Length;i++)
        {
            if(numsArray[i] != -1)
            {
                curNum += numsArray[i];
            }
        }
        Debug.Log("当前的押注数字为: " + curNum);
        objItem[ItemId].GetComponent<Game1Item>().WriteDisc(curRoomList.disc);
        // Writes the normal odds of the first room entry whose betType equals the row's type.
        for(int j=0;j<curRoomList.odds.Length;j++)
        {
            if(curNumType == curRoomList.odds[j].betType)
            {
                objItem[ItemId].GetComponent<Game1Item>().WriteOdds(curRoomList.odds[j].odds);
                break;
            }
        }

        // Only the first special-odds group with the row's type is searched. The method returns
        // after that group, whether or not a number matched, and the normal odds stay when none
        // does.
        for(int i=0;i<curRoomList.specailOdds.Length;i++)
        {
            if(curRoomList.specailOdds[i].betType == curNumType)
            {
                for(int j=0;j<curRoomList.specailOdds[i].detail.Length;j++)
                {
                    if (curRoomList.specailOdds[i].detail[j].specalNum == curNum)
                    {
                        // The odds written are those of the matched entry j.
                        objItem[ItemId].GetComponent<Game1Item>().WriteOdds(curRoomList.specailOdds[i].detail[j].odds);
                        return;
                    }
                }
                return;
            }
        }
    }

    //写入赌金的信息
    public override void ReciveBet(int bet)
    {
        objItem[ItemId].GetComponent<Game1Item>().WriteBetData(bet);

        long allMoney = 0;
        int totalNum = 0;
        int allSubTotol = 0;
        for (int i=0;i< objItem.Length;i++)
        {
            if(objItem[i].GetComponent<Game1Item>().CurBetNum() > 0)
            {
                allMoney += objItem[i].GetComponent<Game1Item>().CurBetNum();
            }
        }
    }

    //获取选中的Item
    public override void ReciveItemId(int item)
    {
        // Clears the old row's number only when the selection changes. Selecting the same row
        // again keeps what was typed.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game1Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }

   
    public override void IllegalItem(bool ille)
    {
        // Keeps the list in step with the last report for the selected row: false adds the row if
        // absent, and true removes it if present.
        if (illegalItem.Contains(ItemId))
        {
            if (ille == true)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (ille == false)
            {
                illegalItem.Add(ItemId);
            }
        }
    }

    public override void SendBitJudgeCorrect()
    {
        // Cleared first so the list holds only the rows accepted in this pass.
        bets.Clear();
        for(int i=0;i<objItem.Length;i++)
        {
            // A row is checked if it has a bet or a type. Rows with neither are skipped and not
            // sent.
            if(objItem[i].GetComponent<Game1Item>().CurBetNum() > 0 || objItem[i].GetComponent<Game1Item>().CurNumType() > 0)
            {
                //type为0 的不合法
                if (objItem[i].GetComponent<Game1Item>().CurNumType() <= 0)
                {
                    string data = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(data);
                    // Validation stops at the first bad row. Nothing has been pushed yet, so no
                    // message box is left open.
                    return;
                }

                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game1Item>().CurBetNum());             
                // Both limits are inclusive. With minBet 10 and maxBet 500, bets of 10 and 500
                // pass, but 9 or 501 stop the whole send.
                if (objItem[i].GetComponent<Game1Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game1Item>().CurBetNum() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game1Item>().CurBetData());
                }
                else
                {
                    string data = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowMessageTips(data);
                    return;
                }
            }
        }

        // The box is pushed before the branch, so both the confirm and the notice paths use this
        // same page.
        GameObject msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if(bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (msgBox != null)
            {
                UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (enBoxType x) =>
                    {
                        // Pops on any button, so cancelling closes the box without sending.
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
            // Appends the one-based number of each illegal row that has a bet, with no separator.
            // Rows 0 and 2 give ",13".
            for(int i=0;i< illegalItem.Count;i++)
            {
                if(objItem[illegalItem[i]].GetComponent<Game1Item>().CurBetNum() > 0)
                {
                    data += (illegalItem[i] + 1);
                }
            }

            if (msgBox != null)
            {
                UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail ", (enBoxType x) =>
                    {
                        //如果点击OK按钮
                        if (enBoxType.OK == x)
                        {
                            // The box closes only on OK.
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + data);
        }
    }

    public override void StopLucklyAnima()
    {
        objItem[ItemId].GetComponent<Game1Item>().StopLucklyAnima();
    }

    public override void ReciveLucklyNum(int num)
    {
        objItem[ItemId].GetComponent<Game1Item>().WirteLucklyNum(num);
    }

    //点击背景
    public override void OnClickMask()
    {
        // Runs on each click of the background mask. It calls DownKeysData, then drops the
        // selected row's typed number.
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game1Item>().ClearNumData();
    }

    public override void ClearGameData()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game1Item>().ResetItemData();
        }
    }

    public override void WriteTitleData( int cnt, string perid,string a)
    {
        base.WriteTitleData(cnt, perid, a);


    }

    public override void WriteOddsDisc(oneRoom roomData)
    {
        // Kept for ReciveNum's odds and discount lookups on later input.
        curRoomList = roomData;
        // A multiple of 3 shows as "(x3)".
        txtMultiple.text = "(x" + roomData.multiple + ")";

        //写入服务器返回的赔率信息
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;

        //写入倍率
        for(int i=0;i<objItem.Length;i++)
        {
            objItem[i].GetComponent<Game1Item>().WriteMultiple(roomData.multiple);
        }
    }

    private void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));

        CS_SUBS_SEND_BET guessData = new CS_SUBS_SEND_BET();
        // Copies the bets collected by the last SendBitJudgeCorrect pass, which runs before the
        // confirm box opens.
        guessData.betLists = new oneBet[bets.Count];
        for (int i = 0; i < bets.Count; i++)
        {
            guessData.betLists[i] = bets[i];
        }
        string datagram = JsonUtility.ToJson(guessData);
        // Pushes the network page before the request is sent.
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        // Sends the JSON as a game message with the string "40" and the SUBS_BET subcommand.
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, datagram);
    }


}
