/*
 * Runs a betting page whose rows are Game7Item components, each taking a number and a stake, for a
 * GameIDManager that routes keypad and selection events to the overrides here. WriteOddsDisc
 * stores the bet limits and sends the multiple and discount to every row. Odds reach a row only in
 * ReciveNum, once its digits form a valid number type. ItemId tracks the row that receives digits,
 * lucky numbers and stakes, and most number or stake changes refresh the footer totals.
 * SendBitJudgeCorrect requires every filled row to have a valid type and an in-range stake, and
 * after confirmation SendBet posts the list as JSON.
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
public class Game7ColokBebas2D : GameIDManager
{
    [SerializeField]
    private GameObject[] objItem;  //存放每个item组建的数组
    [SerializeField]
    private Button mask;
    [SerializeField]
    private GameObject conbet;
    [SerializeField]
    private GameObject contentAll;
    [SerializeField]
    private Text txtMultiple;  //显示倍速
    [SerializeField]
    private Transform objAllMoney;  //下注金额
    /// <summary>
    /// ItemId is the selected row index and stays 0 until a row is chosen. minCoin and maxCoin come
    /// from WriteOddsDisc.
    /// </summary>
    private int minCoin, maxCoin, ItemId;
    private float curDisNum;
    List<int> illegalItem = new List<int>();
    Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    /// <summary>
    /// Stored by WriteOddsDisc because ReciveNum reads its odds and specailOdds later, on every
    /// digit.
    /// </summary>
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();  //请求选取的一个房间
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    #region 开始函数

    private void Start()
    {
        // Assigns each row its index at start.
        InitItemID();
    }

    private void Update()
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

    private void InitItemID()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().WirteItemId(i);  //写到Game7Item 的每行数据中
        }
        //下注金额
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        //优惠金额
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        //小计
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    #endregion
    #region 按键接口
    /// <summary>
    /// 传入该局的类型
    /// </summary>
    /// <param name="type"></param>
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }

    /// <summary>
    /// 传入当前数字
    /// </summary>
    /// <param name="num"></param>
    public override void ReciveNum(int num)
    {
        // The digit goes to the selected row first, so the type and digits read back already
        // include it.
        objItem[ItemId].GetComponent<Game7Item>().WirteNumData(num);
        int typeNums = objItem[ItemId].GetComponent<Game7Item>().CurNumType();
        int[] nums = objItem[ItemId].GetComponent<Game7Item>().CurNumsArray();
        string specailOddItem = string.Empty;

        // A type of 0 or less means the digits do not yet form a valid number. The row's discount
        // and subtotal are reset, and the footer and odds are left as they were.
        if (typeNums <= 0)
        {
            objItem[ItemId].GetComponent<Game7Item>().RegestODSData(true);
            return;
        }
        // Slots holding -1 are skipped, so digits [1, -1, 3] give the key "13".
        for (int i = 0; i < nums.Length; i++)
        {
            if(nums[i] != -1)
            specailOddItem += nums[i];
        }
        Debug.Log("当前的押注数字为: " + specailOddItem);
        WriteDownAllMoney();
        // Every base odds entry is written to the row first. The special-odds pass then applies,
        // with its betType, any entry whose specalNum string equals the key.
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            objItem[ItemId].GetComponent<Game7Item>().WriteOdds(curRoomList.odds[i]);
        }

        for (int i = 0; i < curRoomList.specailOdds.Length; i++)
        {
            for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++)
            {
                if (curRoomList.specailOdds[i].detail[j].specalNum == specailOddItem)
                {
                    objItem[ItemId].GetComponent<Game7Item>().WriteOddsSpec(curRoomList.specailOdds[i].betType, curRoomList.specailOdds[i].detail[j].odds);
                }
            }

        }
    }

    /// <summary>
    /// 传入押注
    /// </summary>
    /// <param name="bet"></param>
    public override void ReciveBet(int bet)
    {
        objItem[ItemId].GetComponent<Game7Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }

    /// <summary>
    /// 向功能界面传入 当前点击的 item
    /// </summary>
    /// <param name="item"></param>
    public override void ReciveItemId(int item)
    {
        // From row 6 upward, when the Screen preference is 1, InsSrollBar scrolls the content
        // after 0.1 s.
        if (item >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)//如果 为横屏
            {
                StartCoroutine("InsSrollBar");
            }
        }
        else
        {

        }
        // Switching rows clears the old row's keypad state; choosing the same row again does
        // nothing here.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game7Item>().ClearNumData();
            ItemId = item;
        }

        Debug.Log("当前点击的item为" + item);
    }

    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);  //暂停0.1秒
        Debug.Log("111111111111111");
        // Tweens the content's anchored Y to 435 over 0.2 s with DOTween.
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f);
       
    }

    /// <summary>
    /// 发送是否 非法
    /// </summary>
    /// <param name="ille"></param>
    public override void IllegalItem(bool ille)
    {
    }

    #endregion

    /// <summary>
    /// 发送押注
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        bets.Clear();
        // Checks the first ten rows. A row counts as filled when it has a stake or a number type.
        // A filled row with no valid type stops the send with a tip, and so does a multiplied
        // stake outside minCoin..maxCoin. For example, with limits 100 and 5000, a row at 75
        // aborts with its one-based row number in the message.
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].GetComponent<Game7Item>().CurBetNum() > 0 || objItem[i].GetComponent<Game7Item>().CurNumType() > 0)  //这一行有数据
            {
                if (objItem[i].GetComponent<Game7Item>().CurNumType() <= 0)  //如果号码在这里 但是类型不对
                {
                    string tipsString = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(tipsString);
                    return;
                }
                if (objItem[i].GetComponent<Game7Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game7Item>().CurBetNum() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game7Item>().CurBetData());  //传入合法的押注
                }
                else
                {
                    string tipsString = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowMessageTips(tipsString);
                    return;
                }
            }
        }
        Debug.Log("当前合法的项目有" + curBetList.Count);
        // The dialog is pushed once and reused by whichever branch runs.
        GameObject obj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (bets.Count != 0)  //大于 0 
        {
            Debug.Log("没有不合法的 押注");

            if (obj != null)
            {
                var page = obj.GetComponent<UIMessageBoxPage>();
                if(page != null)
                {

                    // The dialog is popped on either button, and bets go out only on OK.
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
        else
        {

            // With no filled rows, an OK-only dialog is shown and popped on OK.
            if (obj != null)
            {
                var page = obj.GetComponent<UIMessageBoxPage>();
                if(page != null)
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail", (enBoxType x) =>
                    {
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
            }
        }
    }


    #region 界面与逻辑方法

    /// <summary>
    /// 停止显示动画
    /// </summary>
    public override void StopLucklyAnima()
    {
        // The animation stop and lucky numbers go to the selected row only.
        objItem[ItemId].GetComponent<Game7Item>().StopLucklyAnima();
    }

    /// <summary>
    /// 发送luckyNum
    /// </summary>
    /// <param name="num"></param>
    public override void ReciveLucklyNum(int num)
    {
        objItem[ItemId].GetComponent<Game7Item>().WirteLucklyNum(num);
    }

    public override void OnClickMask()
    {
        // A background tap hides the keypad and clears the selected row's state without changing
        // ItemId.
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game7Item>().ClearNumData();
    }

    public override void ClearGameData()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().ResetItemData();
        }
        //下注金额
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        //优惠金额
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        //小计
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// 从大厅写入赔率反水
    /// </summary>
    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        // Only the multiple and discount go to the rows here; odds are written per number in
        // ReciveNum.
        curRoomList = roomData;
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;

        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game7Item>().WriteDisc(curRoomList.disc);  //写返水

        }

    }

    /// <summary>
    /// 点击发送赌注
    /// </summary>
    private void SendBet()
    {
        // Plays the click sound and wraps the bets collected by SendBitJudgeCorrect into a
        // CS_SUBS_SEND_BET request. It serializes the request with JsonUtility and sends it after
        // pushing the network page.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                    GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        LotteryProto.CS_SUBS_SEND_BET request = new LotteryProto.CS_SUBS_SEND_BET();
        request.betLists = bets.ToArray();

        //客户端发送数据给服务器

        string message = JsonUtility.ToJson(request);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, message);
    }

    private void WriteDownAllMoney()
    {
        // Only rows with both a positive stake and a valid number type count, so a staked row
        // whose number is incomplete is left out. If nothing counts, all three fields show "-".
        // For example, rows at 75 and 40 with valid types total 115.
        int totalBet = 0;
        long dis = 0, subtotal = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game7Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game7Item>().CurNumType() > 0)  //这一行有数据需要显示下注金额的
            {
                totalBet += objItem[i].GetComponent<Game7Item>().CurBetNum();
                dis += objItem[i].GetComponent<Game7Item>().CurDisCount();
                subtotal += objItem[i].GetComponent<Game7Item>().CurSubtotal();
            }
        }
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

}
#endregion
