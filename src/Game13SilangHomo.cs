/*
 * Coordinates the rows of one bet page: the root UI reports which row is selected and which key is
 * pressed, and this class forwards each event to the Game13Item at ItemId. WriteOddsDisc has to
 * run first, since it numbers the rows and gives them the room's multiple, odds and bet limits.
 * Each bet key passes the room discount to the row and refreshes the page totals.
 * SendBitJudgeCorrect checks every row against the limits and asks for confirmation, then SendBet
 * serializes the collected entries and sends them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using LotteryProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game13SilangHomo : GameIDManager
{
    [SerializeField]
    private GameObject[] objItem;

    [SerializeField]
    private Button mask;

    [SerializeField]
    private GameObject conbet;

    [SerializeField]
    private GameObject contentAll;

    [SerializeField]
    private Text txtMultiple;

    [SerializeField]
    private Transform objAllMoney;

    /// <summary>
    /// Rows whose two digits are not both filled, kept free of duplicates by IllegalItem.
    /// </summary>
    private List<int> illegalItem = new List<int>();

    /// <summary>
    /// Inclusive per-row stake limits, taken from the room data in WriteOddsDisc.
    /// </summary>
    private int minCoin;

    private int maxCoin;

    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();

    private oneRoom curRoomList = new oneRoom();

    /// <summary>
    /// Selected row, 0 until another is chosen; every forwarded call targets it.
    /// </summary>
    private int ItemId;

    /// <summary>
    /// Rebuilt on each SendBitJudgeCorrect and read by SendBet.
    /// </summary>
    private List<oneBet> bets = new List<oneBet>();

    private static HandleMessageBoxDelegate avo;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        this.mask.onClick.AddListener(new UnityAction(this.OnClickMask));
    }

    private void OnDisable()
    {
        // RemoveListener matches the earlier AddListener because both delegates wrap the same
        // instance method.
        this.mask.onClick.RemoveListener(new UnityAction(this.OnClickMask));
    }

    /// <summary>
    /// Gives each row its index, and with it its bet type, and resets the page totals to "-".
    /// </summary>
    private void InitItemID()
    {
        for (int i = 0; i < this.objItem.Length; i++)
        {
            this.objItem[i].GetComponent<Game13Item>().WirteItemId(i);
            this.objItem[i].GetComponent<Game13Item>().writeOdds += this.WrietCurOdds;
        }
        this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    private void WrietCurOdds()
    {
    }

    public override void WriteGameType(int type)
    {
        this.curRoomType = type;
    }

    public override void ReciveNum(int num)
    {
    }

    /// <summary>
    /// The room discount is passed again before each key so the row computes with the current
    /// room's value.
    /// </summary>
    public override void ReciveBet(int bet)
    {
        this.objItem[this.ItemId].GetComponent<Game13Item>().WriteDisc(this.curRoomList.disc);
        this.objItem[this.ItemId].GetComponent<Game13Item>().WriteBetData(bet);
        this.WriteDownAllMoney();
    }

    /// <summary>
    /// From row 6 on, when the Screen preference is 1, the content scrolls after a short delay.
    /// Moving to another row deselects the old one first.
    /// </summary>
    public override void ReciveItemId(int item)
    {
        if (item >= 6 && PlayerPrefs.GetInt("Screen") == 1)
        {
            base.StartCoroutine("InsSrollBar");
        }
        if (this.ItemId != item)
        {
            this.objItem[this.ItemId].GetComponent<Game13Item>().ClearNumData();
            this.ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);
    }

    /// <summary>
    /// Waits 0.1 s, then tweens the content's anchored Y to 435 over 0.2 s.
    /// </summary>
    private IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        this.contentAll.GetComponent<RectTransform>().DOAnchorPosY(435f, 0.2f, false);
        yield break;
    }

    /// <summary>
    /// ille true means both digits are set (see the row's WriteTypeText) and removes the row; false
    /// adds it once.
    /// </summary>
    public override void IllegalItem(bool ille)
    {
        if (this.illegalItem.Contains(this.ItemId))
        {
            if (ille)
            {
                this.illegalItem.Remove(this.ItemId);
            }
        }
        else if (!ille)
        {
            this.illegalItem.Add(this.ItemId);
        }
    }

    /// <summary>
    /// Only rows with a positive stake are checked; the first one outside minCoin to maxCoin shows
    /// a tip and ends the whole send, so nothing is submitted. With limits 1000 to 50000, a row
    /// stake of 60000 stops here.
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        this.bets.Clear();
        for (int i = 0; i < this.objItem.Length; i++)
        {
            if (this.objItem[i].GetComponent<Game13Item>().CurBetNum() > 0)
            {
                if (this.objItem[i].GetComponent<Game13Item>().CurBetNum() >= this.minCoin && this.objItem[i].GetComponent<Game13Item>().CurBetNum() <= this.maxCoin)
                {
                    this.bets.Add(this.objItem[i].GetComponent<Game13Item>().CurBetData());
                }
                else
                {
                    string msg = string.Concat(new object[]
                        {
                            "Line ", i + 1, " The bet must be >=", this.minCoin, "and less than <=", this.maxCoin, "in row", i + 1
                        });
                    UIGame40Root.GetInstance().ShowMessageTips(msg);
                    return;
                }
            }
        }
        // The box is pushed either way: with entries it offers OK and Cancel and sends only on OK,
        // without entries it is an OK-only notice.
        GameObject messageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (this.bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (messageBox != null)
            {
                UIMessageBoxPage mbox = messageBox.GetComponent<UIMessageBoxPage>();
                if (mbox != null)
                {
                    mbox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate(enBoxType x)
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        if (x == enBoxType.OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            this.SendBet();
                        }
                    });
                }
            }
        }
        else
        {
            string text = ",";
            if (messageBox != null)
            {
                UIMessageBoxPage mbox = messageBox.GetComponent<UIMessageBoxPage>();
                if (mbox != null)
                {
                    mbox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", UIGame40Root.GetInstance().sendText, delegate(enBoxType x)
                    {
                        if (x == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + text);
        }
    }

    public override void StopLucklyAnima()
    {
        this.objItem[this.ItemId].GetComponent<Game13Item>().StopLucklyAnima();
    }

    public override void ReciveLucklyNum(int num)
    {
        this.objItem[this.ItemId].GetComponent<Game13Item>().WirteLucklyNum(num);
    }

    /// <summary>
    /// Calls DownKeysData and deselects the current row.
    /// </summary>
    public override void OnClickMask()
    {
        UIGame40Root.GetInstance().DownKeysData();
        this.objItem[this.ItemId].GetComponent<Game13Item>().ClearNumData();
    }

    public override void ClearGameData()
    {
        for (int i = 0; i < this.objItem.Length; i++)
        {
            this.objItem[i].GetComponent<Game13Item>().ResetItemData();
        }
        this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Each row gets the room multiple and the odds entry whose betType equals its CurNumType; the
    /// first match wins, and a row with no match keeps its earlier odds.
    /// </summary>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        this.curRoomList = roomData;
        this.InitItemID();
        this.txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        this.minCoin = roomData.minBet;
        this.maxCoin = roomData.maxBet;
        for (int i = 0; i < this.objItem.Length; i++)
        {
            this.objItem[i].GetComponent<Game13Item>().WriteMultiple(roomData.multiple);
            for (int j = 0; j < roomData.odds.Length; j++)
            {
                if (roomData.odds[j].betType == this.objItem[i].GetComponent<Game13Item>().CurNumType())
                {
                    this.objItem[i].GetComponent<Game13Item>().WriteOdds(this.curRoomList.odds[j].odds);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Serializes the collected entries with JsonUtility, shows the network page and sends them as
    /// a SUBS_BET game message.
    /// </summary>
    private void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string jsonData = JsonUtility.ToJson(new CS_SUBS_SEND_BET
            {
                betLists = this.bets.ToArray()
            });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, jsonData);
    }

    /// <summary>
    /// Sums stake, discount and subtotal over rows with a positive stake and a bet type; if the
    /// stake total is zero every field shows "-". Stakes 5000 and 3000 with discounts 250 and 150
    /// give 8000 and 400.
    /// </summary>
    private void WriteDownAllMoney()
    {
        int totalBet = 0;
        long totalDiscount = 0L;
        long totalSubtotal = 0L;
        for (int i = 0; i < this.objItem.Length; i++)
        {
            if (this.objItem[i].GetComponent<Game13Item>().CurBetNum() > 0 && this.objItem[i].GetComponent<Game13Item>().CurNumType() > 0)
            {
                totalBet += this.objItem[i].GetComponent<Game13Item>().CurBetNum();
                totalDiscount += this.objItem[i].GetComponent<Game13Item>().CurDisCount();
                totalSubtotal += this.objItem[i].GetComponent<Game13Item>().CurSubtotal();
            }
        }
        if (totalBet <= 0)
        {
            this.objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            this.objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        this.objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalBet);
        this.objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalDiscount);
        this.objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(totalSubtotal);
    }
}
