/*
 * Drives a betting page of numbered rows, each a Game6Item, for a GameIDManager base that routes
 * keypad, selection and room events to the overrides here. WriteOddsDisc has to run first, because
 * it stores the room's bet limits and passes the multiple, discount and odds down to every row.
 * Keypad digits go to the row picked by ReciveItemId and held in ItemId, and each change
 * recomputes the summed totals under objAllMoney. SendBitJudgeCorrect checks each row against the
 * limits and gathers the valid rows into bets; after the player confirms a dialog, SendBet
 * serializes that list to JSON and sends it to the server.
 */
using DG.Tweening;
using ProtoBuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公用部分
/// </summary>
public class Game6ColokBebas : GameIDManager
{
    [SerializeField]
    private Button Conbet;
    [SerializeField]
    private GameObject[] objItem;  //存放每个item组建的数组
    [SerializeField]
    private Button maskObj;

    [SerializeField]
    private GameObject contentAll;
    [SerializeField]
    private Text txtMultiple;  //显示倍速

    [SerializeField]
    private Transform objAllMoney;  //下注金额
    /// <summary>
    /// ItemId is the index into objItem of the row that receives keypad input. It starts at 0, so
    /// the first row is the target before any row is clicked. WriteOddsDisc sets minCoin and
    /// maxCoin, and they bound each row's multiplied stake.
    /// </summary>
    private int minCoin, maxCoin, ItemId;
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();  //请求选取的一个房间
    /// <summary>
    /// Rebuilt from scratch by each SendBitJudgeCorrect call and read later by SendBet once the
    /// player confirms.
    /// </summary>
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();

    #region 开始函数

    private void Start()
    {
        // Numbers the rows once at start so each Game6Item knows its own index, which later
        // becomes its betNumber.
        InitItemID();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so toggling the page never leaves the mask with a
        // duplicate listener.
        maskObj.onClick.AddListener(OnClickMask);
    }

    

    private void OnDisable()
    {
        maskObj.onClick.RemoveListener(OnClickMask);
    }
    #endregion
    #region 按钮接口

    /// <summary>
    /// 传入该局类型
    /// </summary>
    /// <param name="type"></param>
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }

    /// <summary>
    /// 传入数字
    /// </summary>
    /// <param name="num"></param>
    public override void ReciveNum(int num)
    {

    }

    /// <summary>
    /// 传入赌注
    /// </summary>
    /// <param name="bet"></param>
    public override void ReciveBet(int bet)
    {
        // Forwards a keypad digit (or -1 for delete) to the selected row, then recomputes the
        // totals so the footer stays in step with the rows.
        objItem[ItemId].GetComponent<Game6Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }

    /// <summary>
    /// 传入当前点击的item
    /// </summary>
    /// <param name="item"></param>
    public override void ReciveItemId(int item)
    {
        // Rows from index 6 upward trigger InsSrollBar, but only when the Screen preference is 1.
        if (item >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)//如果 为横屏
            {
               
                StartCoroutine("InsSrollBar");
            }
        }
        // Before switching rows, the old row drops its highlight and flashing cursor. Picking the
        // same row again leaves it untouched.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game6Item>().ClearNumData();
            ItemId = item;
        }

        Debug.Log("当前点击的item为" + item);
    }

    /// <summary>
    /// 当前数字是否非法
    /// </summary>
    /// <param name="ille"></param>
    public override void IllegalItem(bool ille)
    {
    }

    /// <summary>
    /// 发送速度的number
    /// </summary>
    /// <param name="num"></param>
    public override void ReciveLucklyNum(int num)
    {
    }

    /// <summary>
    /// 停止转动
    /// </summary>
    public override void StopLucklyAnima()
    {
    }
    #endregion


    #region 逻辑方法

    /// <summary>
    /// 发送押注
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        bets.Clear();
        // Checks only the first ten rows, and a row with no stake is skipped. CurBetNum already
        // includes the room multiple, so a typed 25 with multiple 3 is tested against minCoin and
        // maxCoin as 75. The first row out of range shows a tip and returns, so nothing is sent.
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].GetComponent<Game6Item>().CurBetNum() > 0)
            {
                if (objItem[i].GetComponent<Game6Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game6Item>().CurBetNum() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game6Item>().CurBetData());
                }
                else
                {
                    string tipsString = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowMessageTips(tipsString);
                    return;
                }
            }
        }
        // The dialog page is pushed before branching so both outcomes reuse it.
        GameObject obj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (bets.Count != 0)  //大于 0 
        {
            Debug.Log("没有不合法的 押注");

            if (obj != null)
            {
                var page = obj.GetComponent<UIMessageBoxPage>();
                if(page != null)
                {
                    // The dialog closes on either button, and only OK sends the collected bets.
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (enBoxType x) =>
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
        else  //不合法
        {
            string def = ",";
            // With no staked rows an OK-only dialog appears, and it is popped only when OK is
            // pressed.
            if (obj != null)
            {
                var page = obj.GetComponent<UIMessageBoxPage>();
                if(page != null)
                page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail?", (enBoxType x) =>
                {
                    if (x == enBoxType.OK)
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                    }
                });
            }
            Debug.Log("不合法的押注为：" + def);
        }
    }

    /// <summary>
    /// 只是 当点击 背景 按键 恢复原样
    /// </summary>
    public override void OnClickMask()
    {
        // Tapping the background hides the keypad and clears the selected row's highlight. ItemId
        // is kept, so the next digit still goes to that row.
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game6Item>().ClearNumData();
    }

    /// <summary>
    /// 重置该局
    /// </summary>
    public override void ClearGameData()
    {
        // Resets every row and puts the three footer totals back to the "-" placeholder.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game6Item>().ResetItemData();
        }
        //下注金额
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        //优惠金额
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        //小计
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    private void InitItemID()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game6Item>().WirteItemId(i);  //写到Game6Item 的每行数据中
        }
        //下注金额
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        //优惠金额
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        //小计
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }


    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);  //暂停0.1秒
        // After the 0.1 s wait, DOTween moves the content's anchored Y to 435 over 0.2 s.
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f);

    }


    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        curRoomList = roomData;
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        // Each row first gets the room's default odds from odds[0]. The special-odds pass runs
        // after it, so any match overrides that default.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game6Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game6Item>().WriteDisc(curRoomList.disc);  //写返水
            objItem[i].GetComponent<Game6Item>().WriteOdds(curRoomList.odds[0].odds); //写赔率
            if (curRoomList.specailOdds.Length > 0)
            {
                for (int j = 0; j < curRoomList.specailOdds.Length; j++)
                {
                    // Only betType 201 entries apply, the same type that CurBetData sends. A
                    // detail whose specalNum parses to the row index, for example "3" for row 3,
                    // replaces that row's odds. int.Parse throws if specalNum is not numeric.
                    if (curRoomList.specailOdds[j].betType == 201)
                    {
                        for (int k = 0; k < curRoomList.specailOdds[j].detail.Length; k++)
                        {
                            if (int.Parse(curRoomList.specailOdds[j].detail[k].specalNum) == i)
                            {
                                objItem[i].GetComponent<Game6Item>().WriteOdds(curRoomList.specailOdds[j].detail[k].odds);
                            }
                        }
                    }
                }
            }
        }

    }

    private void SendBet()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                    GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));

        //客户端发送数据给服务器
        LotteryProto.CS_SUBS_SEND_BET request = new LotteryProto.CS_SUBS_SEND_BET { betLists = bets.ToArray() };
        // The bet list is wrapped in a CS_SUBS_SEND_BET request and serialized with JsonUtility
        // before sending.
        string message = JsonUtility.ToJson(request);

        // A network page is pushed, then the JSON is sent as a CMD_GAME_MESSAGE with the string
        // "40" and the SUBS_BET subcommand.
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, message);
    }

    /// <summary>
    /// 当前所有下注金额
    /// </summary>
    private void WriteDownAllMoney()
    {
        // Sums stake, discount and subtotal over rows with a positive stake. Only those rows are
        // queried because CurDisCount and CurSubtotal parse the typed stake and need it non-empty.
        // For example, rows staking 75 and 40 give a total of 115.
        int totalBet = 0;
        long dis = 0, subtotal = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game6Item>().CurBetNum() > 0)
            {
                totalBet += objItem[i].GetComponent<Game6Item>().CurBetNum();
                dis += objItem[i].GetComponent<Game6Item>().CurDisCount();
                subtotal += objItem[i].GetComponent<Game6Item>().CurSubtotal();
            }
        }
        // With no stake at all, every footer field reverts to "-" rather than showing a zero
        // discount and subtotal.
        if (totalBet > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = totalBet.GetThousandsSeparator();
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = dis.GetThousandsSeparator();
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = subtotal.GetThousandsSeparator();

    }
    #endregion
}
