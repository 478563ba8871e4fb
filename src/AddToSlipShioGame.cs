/*
 * Runs the same add-to-slip flow as the three-digit panel, but the pick is a Shio option chosen
 * from a dropdown instead of typed digits. WriteOddsDisc(oneRoom) orders the room's special odds
 * by the first number of each specalNum list, labels dropdown options from 1 up, and records their
 * bet types in shioBt. Update polls the dropdown and turns option k into numType shioBt[k-1]. The
 * stake is typed through ReciveBet on the single bet button, and odds appear once both a type and
 * a stake are set. OnClickAddSlip checks the limits, stores the bet with number "0" in the first
 * hidden slip item, and SendBitJudgeCorrect sends the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
using ClientProto;
using DG.Tweening;



/// <summary>
/// 十二象位置下注
/// </summary>
public class AddToSlipShioGame : GameIDManager
{

    [SerializeField]
    private GameObject[] objSlip;

    [SerializeField]
    private Dropdown type;
    [SerializeField]
    private Button payBet;

    [SerializeField]
    private Text txtType;
    [SerializeField]
    private Text[] odds;
    [SerializeField]
    private Text disc;

    [SerializeField]
    private Text txtMultiple;
    [SerializeField]
    private Text txtMultiple1;

    [SerializeField]
    private GameObject lastAmountAni;

    [SerializeField]
    private Button mask;
    [SerializeField]
    private GameObject allJetton;


    /// <summary>
    /// Either payBet while the stake is being typed, or null.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// 0 when dropdown option 0 is chosen, -1 after a clear, and otherwise the bet type taken from
    /// shioBt.
    /// </summary>
    private int numType;
    /// <summary>
    /// Last dropdown value handled by Update, so each change is processed once.
    /// </summary>
    private int recordValue;
    private float curDisNum;

    private string curBet = string.Empty;
    private List<oneBet> bets = new List<oneBet>();
    private roomDisc discT = new roomDisc();
    private oneRoom roomDatas = new oneRoom();

    private int multiple = 0;
    private int minCoin = 0;
    private int maxCoin = 0;

    private List<roomOdds> oddsT = new List<roomOdds>();
    /// <summary>
    /// Bet types in dropdown order, offset by one because option 0 has no entry.
    /// </summary>
    private List<int> shioBt = new List<int>();


    void Start()
    {
        ClearWriteData();
    }

    void Update()
    {
        // Polls the dropdown each frame; switching back to option 0 runs the type==0 branch below.
        if (type.value < 0) return;
        if (recordValue != type.value)
        {
            recordValue = type.value;
            if (type.value == 0)
            {
                numType = 0;
                SetTextActive(false);
                UIGame40Root.GetInstance().ChangeAddSlip(false);
            }
            else
            {
                // E.g. dropdown value 3 selects shioBt[2].
                numType = shioBt[recordValue - 1];
                if (curBet != string.Empty)
                {
                    WirteOddsDisc(curBet);
                }
            }
            // The keypad is lowered on every selection change.
            UIGame40Root.GetInstance().DownKeysData();
        }
    }
    void OnEnable()
    {
        payBet.onClick.AddListener(ClickBetBtn);
        mask.onClick.AddListener(OnClickMask);
        for (int i = 0; i < objSlip.Length; i++)
        {
            objSlip[i].GetComponent<GameSlipItem>().WriteItemId(i);
            objSlip[i].GetComponent<GameSlipItem>().DClear += DeleteItem;
        }
    }
    void OnDisable()
    {
        payBet.onClick.RemoveListener(ClickBetBtn);
        mask.onClick.RemoveListener(OnClickMask);
        for (int i = 0; i < objSlip.Length; i++)
        {
            objSlip[i].GetComponent<GameSlipItem>().DClear -= DeleteItem;
        }
    }
    /// <summary>
    /// Single-button form of the focus switch: there is no other button whose placeholder must be
    /// restored.
    /// </summary>
    private void ClickBetBtn()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        if (bets.Count > 0)
        {
            UIGame40Root.GetInstance().ChangeLastAmount(true);
        }
        else
        {
            UIGame40Root.GetInstance().ChangeLastAmount(false);
        }
        curBtn = payBet.gameObject;
        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);
        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }
    private void WirteOddsDisc(string myCoin)
    {
        if (numType > 0 && myCoin != string.Empty)
        {
            roomOdds tOdds = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(numType, 7);
            // Ordinary odds stay scaled by 10000 and are formatted by WirteOddsNum.
            WriteAllCoinData.WirteOddsNum(odds[0], tOdds.odds);
            disc.text = discT.disc_normal / 100 + "%";
            // The type label copies the caption of the selected dropdown option.
            txtType.text = type.captionText.text;
            SetTextActive(true);
            UIGame40Root.GetInstance().ChangeAddSlip(true);
        }
        else
        {
            SetTextActive(false);
            UIGame40Root.GetInstance().ChangeAddSlip(false);
        }
    }

    /// <summary>
    /// Same stake rules as the digit panel: -1 deletes the last character, a leading 0 is ignored,
    /// and the length is capped at betCount.
    /// </summary>
    public override void ReciveBet(int bet)
    {
        if (bet == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                WirteOddsDisc(curBet);
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                WirteOddsDisc(curBet);
            }
        }

    }
    /// <summary>
    /// 写入数据到十租纸上
    /// </summary>
    public override void OnClickAddSlip()
    {
        Debug.Log("写入当前的预制体数据");
        for (int i = 0; i < objSlip.Length; i++)
        {
            if (objSlip[i].activeSelf == false)
            {
                // Stake times multiple must lie within minBet..maxBet; if not, a tip is shown and
                // nothing is added.
                if (long.Parse(curBet) * multiple < minCoin || long.Parse(curBet) * multiple > maxCoin)
                {
                    string tMsg = "The bet Number must be >= " + minCoin + " and <= " + maxCoin;
                    UIGame40Root.GetInstance().ShowMessageTips(tMsg);
                    return;
                }
                // The number is passed as "0" because the choice is carried by numType.
                bets.Add(UIGame40Root.GetInstance().CurBetData(roomDatas, "0", curBet, numType, 0));
                objSlip[i].GetComponent<GameSlipItem>().WriteAllData(UIGame40Root.GetInstance().CurBetData(roomDatas, "0", curBet, numType, 0),7);
                break;
            }
        }
        UIGame40Root.GetInstance().DownKeysData();
        ClearWriteData();
        UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
    }

    /// <summary>
    /// 点击上一金额按钮时触发
    /// </summary>
    public override void WriteLastAmount()
    {
        if (bets.Count > 0)
        {
            lastAmountAni.gameObject.SetActive(true);
            // E.g. betJetton 300 with multiple 10 gives a last stake of 30; any longer current
            // stake keeps only its last two digits as the start value.
            long tLast = bets[bets.Count - 1].betJetton / roomDatas.multiple;
            int tBet = 0;
            if (curBet != string.Empty)
            {
                if (tLast.ToString().Length >= curBet.Length)
                {
                    tBet = int.Parse(curBet);
                }
                else
                {
                    tBet = int.Parse(curBet.Remove(0, curBet.Length - tLast.ToString().Length));
                }
            }
            curBet = string.Empty;
            lastAmountAni.GetComponent<LastAmountManager>().StartLastAmountAni(tLast.ToString().Length, tBet, (int)tLast);
        }
    }

    /// <summary>
    /// 点击mask按钮
    /// </summary>
    public override void OnClickMask()
    {
        Debug.Log("退出按钮状态");
        UIGame40Root.GetInstance().DownKeysData();
        ClearNumData();
    }
    private void ClearNumData()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // An empty stake gets its "Texth" placeholder back.
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                payBet.transform.Find("Texth").gameObject.SetActive(true);
            }
            curBtn = null;
        }
    }


    /// <summary>
    /// 停止上一注金额动画
    /// </summary>
    public override void StopLastAmount()
    {
        lastAmountAni.GetComponent<LastAmountManager>().StopAnimation();
    }

    /// <summary>
    /// 发送消息判断是否超过当前最大
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string sendData = JsonUtility.ToJson(new CS_SUBS_SEND_BET
        {
            betLists = bets.ToArray()
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, sendData);
    }

    /// <summary>
    /// 注单上点击删除按钮
    /// </summary>
    /// <param name="id"></param>
    void DeleteItem(int id)
    {
        if (bets.Count > 0)
        {
            // Redraws the remaining bets from row 0 after removal, so each row index matches the
            // entry's index in bets.
            bets.RemoveAt(id);
            for (int i = 0; i < 10; i++)
            {
                objSlip[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < bets.Count; j++)
            {
                objSlip[j].GetComponent<GameSlipItem>().WriteAllData(bets[j],7);
            }
            UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
        }
        else
        {
            allJetton.SetActive(false);
        }

    }
    

    /// <summary>
    /// 得到房间的赔率和折扣
    /// </summary>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        // SortedDictionary orders the options by key ascending. A repeated first number makes Add
        // throw ArgumentException.
        SortedDictionary<int, int> mydic = new SortedDictionary<int, int>();

        roomDatas = roomData;
        multiple = roomData.multiple;
        txtMultiple.text = "(x" + roomData.multiple.ToString() + ")";
        txtMultiple1.text = "(x" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        discT = roomData.disc;
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            oddsT.Add(roomData.odds[i]);
        }

        // 获取号码 key:Shio号码的第一个 value:投注点数
        for (int i = 0; i < roomData.specailOdds.Length; i++)
        {
            // Key is the first number of the list, e.g. "3,15,27" gives 3; the value is that
            // entry's bet type.
            mydic.Add(int.Parse(roomData.specailOdds[i].detail[0].specalNum.Split(new char[] { ',' })[0]), roomData.specailOdds[i].betType);
        }

        int index = 0;
        foreach (int shio in mydic.Values)
        {
            // E.g. bet type 503 gives 2, selecting the text two entries after shio01 and image
            // shioName[2].
            int tenum = shio - 501;
            index++;
            // 写入下拉列表
            type.options[index].text = LocManager.GetInstance().GetText(
                (enLanguage_Lottery)(tenum + (int)enLanguage_Lottery.shio01));
            type.options[index].image = UIGame40Root.GetInstance().shioName[tenum];

            shioBt.Add(shio);
        }
    }

    /// <summary>
    /// 清空所有数据
    /// </summary>
    public override void ClearGameData()
    {
        for (int i = 0; i < objSlip.Length; i++)
        {
            objSlip[i].gameObject.SetActive(false);
        }
        bets.Clear();
        ClearWriteData();
    }
    /// <summary>
    /// 清理当前数字显示数据
    /// </summary>
    private void ClearWriteData()
    {
        StopCoroutine("LoopFlash");
        curBet = string.Empty;
        numType = -1;
        SetTextActive(false);
        // Setting both to 0 together means Update sees no change afterwards and does not run the
        // option-0 branch again.
        type.value = 0;
        recordValue = 0;
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        curBtn = null;
        allJetton.SetActive(false);
        UIGame40Root.GetInstance().ChangeLastAmount(false);
        UIGame40Root.GetInstance().ChangeAddSlip(false);
    }
    private void SetTextActive(bool isT)
    {
        txtType.gameObject.SetActive(isT);
        for (int i = 0; i < odds.Length; i++)
        {
            odds[i].gameObject.SetActive(isT);
        }
        disc.gameObject.SetActive(isT);
    }

    /// <summary>
    /// Blinks "TextS" on curBtn every 0.7 s and restarts itself by name until
    /// StopCoroutine("LoopFlash").
    /// </summary>
    private IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

}
