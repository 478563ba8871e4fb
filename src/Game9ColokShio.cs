/*
 * Drives a lottery betting page made of bet rows (objItem, each carrying a Game9Item) and one
 * totals panel. WriteOddsDisc stores the room's odds, stake limits and multiplier, fills every
 * row's type dropdown, then gives each row its index and subscribes WrietCurOdds to the row's
 * writeOdds callback. ItemId marks the row being edited: ReciveItemId moves it, ReciveBet feeds
 * typed digits into that row, and every change recomputes the totals through WriteDownAllMoney.
 * SendBitJudgeCorrect checks the first ten rows against minCoin/maxCoin, collects their bets and
 * asks for confirmation before SendBet serialises them to JSON and sends them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;
using ClientProto;
using LotteryProto;

public class Game9ColokShio : GameIDManager {

    [SerializeField] private Button Conbet;
    [SerializeField] private GameObject itemObj;
    [SerializeField] private Button maskObj;
    [SerializeField] private GameObject contentAll;
    /// <summary>
    /// Bet rows in display order; each element must carry a Game9Item, and SendBitJudgeCorrect
    /// reads indexes 0 to 9, so at least ten are needed.
    /// </summary>
    [SerializeField] private GameObject[] objItem;
    [SerializeField] private Text txtMultiple;
    [SerializeField] private Transform objAllMoney;
    private oneRoom curRoomList = new oneRoom();///< 记录当前接收的赔率表,收到新消息删除旧消息
    private List<oneBet> bets = new List<oneBet>();///< 记录当前押注信息，由用户点击后发起请求清空
    /// <summary>
    /// Stake limits from the last WriteOddsDisc; they are compared with CurBetNum, which is the
    /// typed amount already multiplied by the room multiplier.
    /// </summary>
    private int minCoin, maxCoin;
    /// <summary>
    /// Index into objItem of the row that keyed input and odds updates apply to; it starts at 0.
    /// </summary>
    private int ItemId;
    // Use this for initialization
    private static HandleMessageBoxDelegate awv;
	void Start () {
        ReceiveData();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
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
    /// <summary>
    /// Refreshes the row's discount rate before passing on the digit, so the row's discount and
    /// subtotal use the current room's rate; then the totals are recomputed.
    /// </summary>
    public override void ReciveBet(int bet)
    {
        objItem[ItemId].GetComponent<Game9Item>().WriteDisc(curRoomList.disc);
        objItem[ItemId].GetComponent<Game9Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }
    public override void ReciveItemId(int item)
    {
        // Rows from index 6 on can sit below the visible area, so with the "Screen" preference set
        // to 1 the content scrolls up (see InsSrollBar).
        if (item >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }

        // When the selection moves to another row, the old row loses its pressed and flashing
        // state before ItemId changes.
        if (ItemId != item)
        { 
            objItem[ItemId].GetComponent<Game9Item>().ClearNumData();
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
        bets.Clear();
        // Only the first ten rows are checked; the first bad row shows a tip and aborts, so bets
        // can be left partly filled but nothing is sent.
        for (int i = 0; i < 10; ++i)
        {
            if (objItem[i].GetComponent<Game9Item>().CurBetNum() > 0
                || objItem[i].GetComponent<Game9Item>().CurNumType()>0)
            { 
                // A row counts as started if it has a stake or a type; a stake without a type is
                // rejected here.
                if (objItem[i].GetComponent<Game9Item>().CurNumType() <= 0)
                {
                    string mesgs = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(mesgs);
                    return;
                }
                Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game9Item>().CurBetNum());
                // 判断最大值和最小值是否符合
                if (objItem[i].GetComponent<Game9Item>().CurBetNum() >= minCoin
                    && objItem[i].GetComponent<Game9Item>().CurBetNum() <= maxCoin)
                {
                    // Reached only when the multiplied stake lies within the limits, e.g. typed 25
                    // with multiplier 3 gives 75, accepted when minCoin ≤ 75 ≤ maxCoin; a typed
                    // type with no stake gives 0 and fails whenever minCoin is above 0.
                    bets.Add(objItem[i].GetComponent<Game9Item>().CurBetData());
                }
                else 
                {
                    string mesgs = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowMessageTips(mesgs);
                    return;
                }
            }
        }
        // 再次发送前请求界面对话框
        GameObject page = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        // With at least one valid bet the box is OK/Cancel and is closed on either answer; SendBet
        // runs only on OK.
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (page != null)
            {
                UIMessageBoxPage msg = page.GetComponent<UIMessageBoxPage>();
                if (msg != null)
                {
                    msg.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (enBoxType x) =>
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
            // With no bets the box can only be closed with OK, and the player is asked to check
            // the rows again.
            string showMesg = ",";
            if (page != null)
            {
                UIMessageBoxPage msg = page.GetComponent<UIMessageBoxPage>();
                if (msg != null)
                {
                    msg.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail", (enBoxType x) =>
                    {
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + showMesg);
        }
    }
    /// <summary>
    /// Clicking the mask dismisses input: the page root is told to drop its keys, and the current
    /// row loses its pressed state.
    /// </summary>
    public override void OnClickMask()
    {
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game9Item>().ClearNumData();
    }
    /// <summary>
    /// Resets every row and blanks the three totals to "-".
    /// </summary>
    public override void ClearGameData()
    {
        for (int i = 0; i < objItem.Length; ++i)
        {
            objItem[i].GetComponent<Game9Item>().ResetItemData();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    /// <summary>
    /// Gives each row its index, which becomes its title and the id it reports back, and hooks
    /// WrietCurOdds so a row's type change refreshes its odds.
    /// </summary>
    private void InitItemID()
    {
        for (int i = 0; i < objItem.Length; ++i)
        {
            objItem[i].GetComponent<Game9Item>().WirteItemId(i);
            // The handler is added with += on each call, so it runs once for every time
            // WriteOddsDisc has run.
            objItem[i].GetComponent<Game9Item>().writeOdds += 
                new Game9Item.oddsDelegete(WrietCurOdds);
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-"; 
    }
    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        // Waits 0.1 s, then tweens the content's anchored Y to 435 over 0.2 s.
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435.0f, 0.2f);
    }
    private void ReceiveData()
    {
    }
    // 写入每个item对应的赔率
    public override void WriteOddsDisc(oneRoom roomData)
    {
        // Maps the first number of each special-odds entry to its bet type; the sorted keys fix
        // the order of the dropdown options in every row, and a repeated first number makes Add
        // throw.
        SortedDictionary<int, int> shioDic = new SortedDictionary<int, int>();
        curRoomList = roomData;
        // 显示乘数信息
        txtMultiple.text = "(x" + roomData.multiple + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        for (int i = 0; i < roomData.specailOdds.Length; ++i)
        {
            // Takes only the text before the first comma, e.g. "3,15,27" gives key 3.
            shioDic.Add(int.Parse(roomData.specailOdds[i].detail[0].specalNum.Split(',')[0]), roomData.specailOdds[i].betType);
        }
        for (int i = 0; i < objItem.Length; ++i)
        {
            objItem[i].GetComponent<Game9Item>().WriteMultiple(roomData.multiple, shioDic);
        }
        // Runs after WriteMultiple so rows have their dropdown options before their ids and
        // callbacks are set.
        InitItemID();
    }
    // 写入每个item 对应的 赔率
    private void WrietCurOdds()
    {
        // Called by the row in ItemId after its dropdown changes; totals are redone first because
        // the type decides whether the row counts.
        WriteDownAllMoney();
        if (objItem[ItemId].GetComponent<Game9Item>().CurNumType() == 0)
        {
            objItem[ItemId].GetComponent<Game9Item>().ResetOddsData(false);
            return; 
        }
        // Finds the first odds entry whose betType equals the row's type and shows its odds; with
        // no match the odds text stays as it was.
        for (int i = 0; i < curRoomList.odds.Length; ++i)
        {
            if (curRoomList.odds[i].betType == objItem[ItemId].GetComponent<Game9Item>().CurNumType())
            {
                Debug.Log("当前的动物为：" + objItem[ItemId].GetComponent<Game9Item>().CurNumType() + " 当前的ODDS：" + curRoomList.odds[i].odds);
                
                objItem[ItemId].GetComponent<Game9Item>().WriteOddsSpec(curRoomList.odds[i].odds);
                break;
            }
        }
    }
    /// <summary>
    /// Plays the click sound, shows the network waiting page, and sends the collected bets as JSON
    /// with game id "40" and the SUBS_BET sub-command.
    /// </summary>
    private void SendBet()
    {
        // 发送请求音效
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
            LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string strj = JsonUtility.ToJson(new CS_SUBS_SEND_BET()
        {
            betLists = bets.ToArray()
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, strj);
    }
    /// <summary>
    /// Adds up stake, discount and subtotal over rows that have both a stake and a type, and shows
    /// them with thousands separators.
    /// </summary>
    private void WriteDownAllMoney()
    {
        // 写入以下金额
        int countAllMoney = 0;
        long countAllDis = 0;
        long countAllSub = 0;
        for (int i = 0; i < objItem.Length; ++i)
        {
            if (objItem[i].GetComponent<Game9Item>().CurBetNum() > 0
                && objItem[i].GetComponent<Game9Item>().CurNumType() > 0)
            {
                countAllMoney += objItem[i].GetComponent<Game9Item>().CurBetNum();
                countAllDis += objItem[i].GetComponent<Game9Item>().CurDisCount();
                countAllSub += objItem[i].GetComponent<Game9Item>().CurSubtotal();
            }
        }
        // If nothing counts, all three totals show "-" and the discount and subtotal sums are not
        // written.
        if (countAllMoney > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(countAllMoney);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text =
             MoneyConvert.GetThousandsSeparator(countAllDis);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text =
       MoneyConvert.GetThousandsSeparator(countAllSub);
    }
}
