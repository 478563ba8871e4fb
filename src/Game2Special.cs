/*
 * Manages a column of bet rows, each a Game2Item, for the special-bet menu. The dropdown decides
 * how many rows are shown. Inherited callbacks send typed numbers, bet amounts and lucky numbers
 * to the row at ItemId. Room data from WriteOddsDisc supplies the odds, blocked numbers, special
 * odds and bet limits that ReciveNum and SendBitJudgeCorrect read. SendBitJudgeCorrect checks
 * every row, fills bets and asks for confirmation before SendBet serializes the list to JSON and
 * sends it. WriteDownAllMoney sums the rows into the three total labels.
 */
using LotteryProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game2 menu类型处理
/// 特殊押注数据传输类
/// </summary>
public class Game2Special : GameIDManager
{
    /// <summary>
    /// 当前数量
    /// </summary>
    private int currentNum = 10;

    //游戏行数
    [SerializeField]
    private GameObject[] objItem;

    /// <summary>
    /// 遮罩 
    /// </summary>
    [SerializeField]
    private Button mask;

    /// <summary>
    /// 倍数文本显示
    /// </summary>
    [SerializeField]
    private Text txtMultiple;

    /// <summary>
    /// 总金额
    /// </summary>
    [SerializeField]
    private Transform objAllMoney;

    /// <summary>
    /// 改变输入数目
    /// </summary>
    [SerializeField]
    private Dropdown changeEntry;

    /// <summary>
    /// 允许投注最小金币
    /// </summary>
    private int minCoin;

    /// <summary>
    /// 允许投注最大金币
    /// </summary>
    private int maxCoin;

    /// <summary>
    /// 当前点击的itemID
    /// </summary>
    private int ItemId;

    /// <summary>
    /// 不合法数据
    /// </summary>
    private List<int> illegalItem = new List<int>();

    /// <summary>
    /// 当前下注列表
    /// </summary>
    private List<oneBet> bets = new List<oneBet>();

    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();

    /// <summary>
    /// Replaced as a whole by WriteOddsDisc. ReciveNum and ChangeSpecialOdds read its odds,
    /// blockNum and specailOdds arrays.
    /// </summary>
    private oneRoom curRoomList = new oneRoom();

    private void Start()
    {
        // Gives each row its objItem index, so row indexes line up with the ItemId values used by
        // the callbacks.
        InitItemID();
    }

    private void Update()
    {
        // Dropdown value 0 means 10 rows, 1 means 20, and so on. currentNum starts at 10, so value
        // 0 does not trigger a rebuild on the first frame.
        if (currentNum != (changeEntry.value + 1) * 10)
        {
            currentNum = (changeEntry.value + 1) * 10;
            for (int i = 0; i < objItem.Length; i++)
            {
                objItem[i].SetActive(false);
            }
            // objItem must hold at least (value + 1) * 10 rows, or this loop indexes past the end.
            for (int i = 0; i < currentNum; i++)
            {
                objItem[i].SetActive(true);

            }
            // Changing the row count wipes the data in every row and resets the totals.
            ClearGameData();
        }
    }

    private void OnEnable()
    {
        // Adding here and removing in OnDisable keeps exactly one listener attached across
        // repeated enable cycles.
        mask.onClick.AddListener(OnClickMask);
    }

    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnClickMask);
    }

    /// <summary>
    /// 初始化赋予item id
    /// </summary>
    void InitItemID()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game2Item>().WirteItemId(i);
        }
        // The totals show "-" until WriteDownAllMoney finds a positive bet sum.
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// 收到类型值（格式：点击number,输入number...）
    /// </summary>
    /// <param name="type">类型</param>
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }

    /// <summary>
    /// 收到当前输入值
    /// </summary>
    /// <param name="num">输入number</param>
    public override void ReciveNum(int num)
    {
        // Writes the number to the current row, then reads back the type and number string that
        // the row derived from it.
        objItem[ItemId].GetComponent<Game2Item>().WirteNumData(num);
        int numType = objItem[ItemId].GetComponent<Game2Item>().CurNumType();
        string myNums = objItem[ItemId].GetComponent<Game2Item>().CurNumsArray();
        Debug.Log("当前类型为：" + numType);
        // Type 0 registers the row's odds data and stops there, so no odds, block check or total
        // update happens.
        if (numType == 0)
        {
            objItem[ItemId].GetComponent<Game2Item>().RegestODSData();
            return;
        }
        // Only the first odds entry whose betType matches is applied.
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            if (numType == curRoomList.odds[i].betType)
            {
                Debug.Log("写入ODDS");
                objItem[ItemId].GetComponent<Game2Item>().WriteOdds(curRoomList.odds[i]);
                break;
            }
        }
        // Totals are refreshed after the odds change but before the block check, so a blocked
        // number still appears in the sums.
        WriteDownAllMoney();
        for (int i = 0; i < curRoomList.blockNum.Length; i++)
        {
            if(curRoomList.blockNum[i].betType == numType)
            {
                for (int j = 0; j < curRoomList.blockNum[i].detail.Length; j++)
                {
                    // A number string found in the blocked list for this type marks the row
                    // blocked and skips special odds.
                    if(curRoomList.blockNum[i].detail[j].specalNum == myNums)
                    {
                        objItem[ItemId].GetComponent<Game2Item>().WriteBlock();
                        return;
                    }
                }
            }
        }

        // Slot 1 always takes special odds from the row's own type. Type 21 also fills slots 2 and
        // 3 from types 28 and 29, and type 22 fills them from types 26 and 27.
        ChangeSpecialOdds(numType,myNums,1);
        if (numType == 21)
        {
            ChangeSpecialOdds(28, myNums, 2);
            ChangeSpecialOdds(29, myNums, 3);
        }
        else if( numType == 22)
        {
            ChangeSpecialOdds(26, myNums, 2);
            ChangeSpecialOdds(27, myNums, 3);
        }
    }

    /// <summary>
    /// 修改特殊赔率
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="specialSlot">第几个数</param>
    void ChangeSpecialOdds(int type,string curNum, int specialSlot)
    {
        // Searches only the first specailOdds entry with a matching type. The return after its
        // inner loop stops the scan even when no number matched, leaving the row unchanged.
        for (int i = 0; i < curRoomList.specailOdds.Length; i++)
        {
            if (curRoomList.specailOdds[i].betType == type)
            {
                for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++)
                {
                    if (curRoomList.specailOdds[i].detail[j].specalNum == curNum)
                    {
                        objItem[ItemId].GetComponent<Game2Item>().SpecialBet(curRoomList.specailOdds[i].detail[j].odds, specialSlot);
                        return;
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// 收到当前赌注
    /// </summary>
    /// <param name="bet">赌注</param>
    public override void ReciveBet(int bet)
    {
        // Every bet change recomputes the totals.
        objItem[ItemId].GetComponent<Game2Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }

    /// <summary>
    /// 收到当前点击的itemId
    /// </summary>
    /// <param name="item">Item</param>
    public override void ReciveItemId(int item)
    {
        // Moving to another row clears the typed number data of the row being left. ItemId starts
        // at 0.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game2Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }

    /// <summary>
    /// 收到不合法数据
    /// </summary>
    /// <param name="ille">是否合法</param>
    public override void IllegalItem(bool ille)
    {

        // Keeps a duplicate-free set of row indexes. ille true means the row is legal and removes
        // it; false adds it.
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
    /// 判断合法性 成功后发送
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        // Rebuilt on every attempt, so bets only ever holds rows from the latest check.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            // One blocked row anywhere cancels the whole submission.
            if (objItem[i].GetComponent<Game2Item>().CurBlock())
            {
                string tipsText = objItem[i].GetComponent<Game2Item>().CurNumsArray() + " is block";
                UIGame40Root.GetInstance().ShowMessageTips(tipsText);
                return;

            }
            // Empty rows are skipped when the type is at most 0 (if speace4D is 1) or at most 20
            // (otherwise). Example: with speace4D 0 and minCoin 1, a row with type 21 and bet 0 is
            // not skipped and fails the range check below.
            if (objItem[i].GetComponent<Game2Item>().CurBetNum() <= 0 && objItem[i].GetComponent<Game2Item>().CurNumType() <= (UIGame40Root.GetInstance().speace4D == 1 ? 0 : 20))
            {
                continue;
            }
            if (objItem[i].GetComponent<Game2Item>().CurNumType() <= 0)
            {
                // Row numbers in messages are 1-based.
                string tipsText = "Line " + (i+1) + " has the wrong type";
                UIGame40Root.GetInstance().ShowMessageTips(tipsText);
                return;
            }
            Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game2Item>().CurBetNum());
            // Both limits are inclusive. With minCoin 10 and maxCoin 500, a bet of 500 is accepted
            // and 501 aborts.
            if (objItem[i].GetComponent<Game2Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game2Item>().CurBetNum() <= maxCoin)
            {
                bets.Add(objItem[i].GetComponent<Game2Item>().CurBetData());
            }
            else
            {
                string tipsText = "The bet Number must be >= "+ minCoin + " and <= " + maxCoin + " in row" + (i + 1);
                UIGame40Root.GetInstance().ShowMessageTips(tipsText);
                return;
            }
        }

        //发送数据
        var msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        // With no bets, only an OK box is shown and nothing is sent.
        if (bets.Count == 0)
        {
            string minfo = ",";
            for (int i = 0; i < illegalItem.Count; i++)
            {
				// 去掉下注编号-1
				if (objItem[illegalItem[i]].GetComponent<Game2Item>().CurBetNum() > 0)
				{
					// Appends the 1-based indexes of illegal rows that have a positive bet. The
					// string is only logged.
					minfo += illegalItem[i] + 1;
				}
            }

            // Each step is null-checked, so a missing box object or component silently skips the
            // dialog.
            if (msgBoxObj != null)
            {
                UIMessageBoxPage msg = msgBoxObj.GetComponent <UIMessageBoxPage>();
                if (msg != null)
                {
                    msg.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail ", delegate (enBoxType x)
                    {
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });

                }
            }

            Debug.Log("不合法的押注为：" + minfo);
        }
        else
        {
            Debug.Log("没有不合法的 押注");

            if (msgBoxObj != null)
            {
                UIMessageBoxPage msg = msgBoxObj.GetComponent<UIMessageBoxPage>();
                if (msg != null)
                {
                    msg.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate (enBoxType x)
                    {
                        // The box closes on either button, but only OK sends.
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
    }

    /// <summary>
    /// 停止当前动画
    /// </summary>
    public override void StopLucklyAnima()
    {
        // Like ReciveLucklyNum, acts only on the row at ItemId.
        objItem[ItemId].GetComponent<Game2Item>().StopLucklyAnima();
    }

    /// <summary>
    /// 收到幸运号码
    /// </summary>
    /// <param name="num">幸运号码</param>
    public override void ReciveLucklyNum(int num)
    {
        objItem[ItemId].GetComponent<Game2Item>().WirteLucklyNum(num);
    }

    /// <summary>
    /// 点击mask按钮
    /// </summary>
    public override void OnClickMask()
    {
        Debug.Log("退出按钮状态");
        // Clears the current row's number data after the root handles the key state.
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game2Item>().ClearNumData();
    }

    /// <summary>
    /// 清空游戏数据
    /// </summary>
    public override void ClearGameData()
    {
        // Resets every row, including hidden ones. illegalItem and bets are left as they are.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game2Item>().ResetItemData();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    #region dis 数据处理

    /// <summary>
    /// 写赔率下来的赔率折扣数据
    /// </summary>
    /// <param name="roomData">有类型下来的数据</param>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        // Stored for later ReciveNum and submit checks. It affects rows only through the multiple
        // and disc written below.
        curRoomList = roomData;

        // A multiple of 3 displays "(x3)".
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";

        // These limits are used only by the inclusive range check in SendBitJudgeCorrect.
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;

        for (int i = 0; i < objItem.Length; i++)
        {
            // Applied to all rows, including hidden ones, so rows revealed later already carry the
            // current multiple and discount.
            objItem[i].GetComponent<Game2Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game2Item>().WriteDisc(curRoomList.disc);
        }
    }
    #endregion

    #region 向服务器发送数据

    /// <summary>
    /// 向服务器发送数据
    /// </summary>
    void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        CS_SUBS_SEND_BET sendBet = new CS_SUBS_SEND_BET();
        // Only rows that passed SendBitJudgeCorrect's checks are in bets at this point.
        sendBet.betLists = bets.ToArray();
        // JsonUtility serializes only the fields Unity can serialize on CS_SUBS_SEND_BET.
        string sendContent = JsonUtility.ToJson(sendBet);
        // Pushes the network page before the request is sent.
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, sendContent);
    }
    #endregion

    /// <summary>
    /// 写下总金额
    /// </summary>
    void WriteDownAllMoney()
    {
        // Sums use long so totals across many rows do not overflow int.
        long alldic = 0;
        long allprc = 0;
        long allsub = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            // Counts a row only when it has both a positive bet and a positive type. Example: rows
            // with bets 100 and 50 give TextNum "150", formatted with separators.
            if (objItem[i].GetComponent<Game2Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game2Item>().CurNumType() > 0)
            {
                alldic += objItem[i].GetComponent<Game2Item>().CurBetNum();
                allprc += objItem[i].GetComponent<Game2Item>().CurDisCount();
                allsub += objItem[i].GetComponent<Game2Item>().CurSubtotal();
            }
        }
        // When no row qualifies, all three labels are reset to "-" and the discount and subtotal
        // sums are not shown.
        if (alldic > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(alldic);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(allprc);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(allsub);
    }

}
