/*
 * Coordinates a list of Game8Item bet rows, forwarding keypad digits, stake keys and luck-number
 * events to the row selected by ItemId. After each change it recomputes the grand total, discount
 * and subtotal across rows into objAllMoney. WriteOddsDisc must supply the room data first,
 * because it sets each row's multiple and discount and the min/max stake limits used when
 * validating. SendBitJudgeCorrect checks the first ten rows, collects their bet records into bets
 * and, after a confirmation dialog, SendBet sends them as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Game8Naga : GameIDManager
{
    [SerializeField]  private GameObject[] objItem;
    [SerializeField]  private Button mask;
    [SerializeField]  private GameObject conbet;
    [SerializeField]  private GameObject contentAll;
    [SerializeField]  private Text txtMultiple;
    [SerializeField]  private Transform objAllMoney;
    /// <summary>
    /// Read when building the error text for the no-valid-bets case.
    /// </summary>
    List<int> illegalItem = new List<int>();
    Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    /// <summary>
    /// The last room data from WriteOddsDisc, which supplies both the regular and the special odds.
    /// </summary>
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
    /// <summary>
    /// Rebuilt on every validation pass and sent by SendBet.
    /// </summary>
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    int minCoin;
    int maxCoin;
    /// <summary>
    /// Index of the active row. It starts at 0, so the first row receives input before any row is
    /// clicked.
    /// </summary>
    private int ItemId;

    // Use this for initialization
    void Start()
    {
        InitItemID();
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

    void InitItemID()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game8Item>().WirteItemId(i);
        }
        // "-" marks totals that have no valid bet yet.
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }
    public override void ReciveNum(int num)
    {
        objItem[ItemId].GetComponent<Game8Item>().WirteNumData(num);
        int numType = objItem[ItemId].GetComponent<Game8Item>().CurNumType();
        int[] numsArray = objItem[ItemId].GetComponent<Game8Item>().CurNumsArray();
        string curBetNum = string.Empty;
        // Only a complete three-digit number gets odds. Regular room odds are applied first, and
        // then any special odds whose number string matches override them, for example a special
        // entry for "777".
        if (numType > 0)
        {
            for (int i = 0; i < numsArray.Length; i++)
            {
                if (numsArray[i] != -1)
                {
                    curBetNum += numsArray[i];
                }
            }
            Debug.Log("当前的押注数字为: " + curBetNum);
            WriteDownAllMoney();
            for (int j = 0; j < curRoomList.odds.Length; j++)
            {
                objItem[ItemId].GetComponent<Game8Item>().WriteOdds(curRoomList.odds[j]);
            }
            for (int i = 0; i < curRoomList.specailOdds.Length; i++)
            {
                for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++)
                {
                    if (curRoomList.specailOdds[i].detail[j].specalNum == curBetNum)
                    {
                        objItem[ItemId].GetComponent<Game8Item>().WriteOddsSpec(
                            curRoomList.specailOdds[i].betType, curRoomList.specailOdds[i].detail[j].odds
                        );
                    }
                }
            }
        }
        else
        {
            // An incomplete number zeroes the row's figures, and the row hides its odds and totals
            // itself.
            objItem[ItemId].GetComponent<Game8Item>().WriteDiscSubt(0, 0);
        }


    }
    public override void ReciveBet(int bet)
    {
        objItem[ItemId].GetComponent<Game8Item>().WriteBetData(bet);
        WriteDownAllMoney();
    }
    public override void ReciveItemId(int item)
    {
        // Rows from index 6 down scroll the content into view, but only when the "Screen"
        // preference is 1.
        if (item >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }


        // Switching rows deselects the previous row first, so its placeholder and highlight are
        // restored.
        if (ItemId != item)
        {
            objItem[ItemId].GetComponent<Game8Item>().ClearNumData();
            ItemId = item;
        }
        Debug.Log("当前点击的item为" + item);

    }
    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        // Waits 0.1 s, then tweens the content's anchored Y to 435 over 0.2 s with DOTween.
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f, false);

    }


    public override void IllegalItem(bool ille)
    {
    }
    public override void SendBitJudgeCorrect()
    {
        bets.Clear();
        // A row is checked if it has a stake or a full number. The first invalid row shows a
        // message and aborts the whole send, so nothing partial is queued.
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].GetComponent<Game8Item>().CurBetNum() > 0 || objItem[i].GetComponent<Game8Item>().CurNumType() > 0)
            {
                
                
                if (objItem[i].GetComponent<Game8Item>().CurNumType() <= 0)
                {
                    string str = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowMessageTips(str);
                    return; 
                }
                else
                {
                    Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game8Item>().CurBetNum());
                    // The limit applies to the multiplied stake returned by CurBetNum.
                    if (objItem[i].GetComponent<Game8Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game8Item>().CurBetNum() <= maxCoin)
                    {
                        bets.Add(objItem[i].GetComponent<Game8Item>().CurBetData());
                    }
                    else
                    {

                        string str = "The bet Number must be >= "+minCoin+" and <= "+maxCoin+"in row"+(i + 1);
                        UIGame40Root.GetInstance().ShowMessageTips(str);

                        return;

                    }
                }

            }
        }
        Debug.Log("当前合法的项目有" + bets.Count);
        GameObject obj = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        // A confirmation dialog appears only when at least one valid bet exists, and SendBet runs
        // only on OK.
        if (bets.Count != 0)
        {

            Debug.Log("没有不合法的 押注");
            if (obj != null)
            {
                UIMessageBoxPage c = obj.GetComponent<UIMessageBoxPage>();
                if (c != null)
                {
                    c.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate (enBoxType type)
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        if (type == enBoxType.OK)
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
            for (int i = 0; i < illegalItem.Count; i++)
            {
                if (objItem[illegalItem[i]].GetComponent<Game8Item>().CurBetNum() > 0)
                {
                    str += (illegalItem[i] + 1);
                }
            }
            if (obj != null)
            {
                UIMessageBoxPage c = obj.GetComponent<UIMessageBoxPage>();
                if (c != null)
                {
                    c.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail", delegate (enBoxType type)
                    {
                        if (type == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    }
                    );
                }

            }
            Debug.Log("不合法的押注为：" + str);
        }
    }
    public override void StopLucklyAnima()
    {
        objItem[ItemId].GetComponent<Game8Item>().StopLucklyAnima();
    }
    public override void ReciveLucklyNum(int num)
    {
        objItem[ItemId].GetComponent<Game8Item>().WirteLucklyNum(num);
    }
    public override void OnClickMask()
    {
        // Tapping the mask hides the keypad and deselects the active row.
        UIGame40Root.GetInstance().DownKeysData();
        objItem[ItemId].GetComponent<Game8Item>().ClearNumData();
    }
    public override void ClearGameData()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game8Item>().ResetItemData();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        Debug.Log("写入Game8de 数据 当前multiple: "+ roomData.multiple);
        curRoomList = roomData;
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            // Every row gets the room's multiple and normal discount. Until this runs, rows report
            // a zero stake.
            objItem[i].GetComponent<Game8Item>().WriteMultiple(roomData.multiple);
            objItem[i].GetComponent<Game8Item>().WriteDisc(curRoomList.disc);
        }
    }

    void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));

        // The collected records are wrapped in CS_SUBS_SEND_BET, serialised with JsonUtility and
        // sent as a SUBS_BET game message while the network page is shown.
        string betJson = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET
        {
            betLists = bets.ToArray()
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, betJson);
    }

    void WriteDownAllMoney()
    {
        int curVal = 0;
        long curDis = 0;
        long curSubtotal = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            // Only rows with both a positive stake and a complete number count toward the totals.
            // For example, rows staking 200 and 100 at a 5% discount give a total of 300, a
            // discount of 15 and a subtotal of 285.
            if (objItem[i].GetComponent<Game8Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game8Item>().CurNumType() > 0)
            {
                curVal += objItem[i].GetComponent<Game8Item>().CurBetNum();
                curDis += objItem[i].GetComponent<Game8Item>().CurDisCount();
                curSubtotal += objItem[i].GetComponent<Game8Item>().CurSubtotal();
            }

        }
        if (curVal > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(curVal);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(curDis);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(curSubtotal);
    }
}
