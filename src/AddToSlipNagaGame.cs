/*
 * Drives a betting panel where the player picks three digits on three number buttons, types a
 * stake on a bet button, then adds the pick to a slip whose rows are the objSlip items. Keypad
 * input arrives through ReciveNum and ReciveBet, which fill numBet and curBet for whichever button
 * curBtn marks as focused. After each digit, focus moves to the next number button, and after the
 * third digit it moves to the bet button. WriteTypeText and WirteOddsDisc turn a full pick plus a
 * stake into type code 401, shown odds and discount, and enable adding to the slip. OnClickAddSlip
 * checks stake times multiple against the room limits and appends to bets, and SendBitJudgeCorrect
 * serializes bets as JSON and sends them. Multiple, limits and discount come from
 * WriteOddsDisc(oneRoom); until it runs they keep their zero defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
using ClientProto;
using DG.Tweening;



public class AddToSlipNagaGame : GameIDManager
{
    
    [SerializeField]
    private GameObject[] objSlip;

    [SerializeField]
    private Button[] numsBtn;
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
    /// Button that keypad input currently goes to, or null when none is focused; ReciveNum and
    /// ReciveBet leave the display alone while it is null.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// Bet type code: 401 once all three digits are set, -1 otherwise; WirteOddsDisc shows odds
    /// only while it is positive.
    /// </summary>
    private int numType;
    private float curDisNum;

    /// <summary>
    /// Stake typed so far, kept as digits that never start with 0 and never exceed betCount
    /// characters (enforced in ReciveBet).
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// Position in numBet and numsBtn of the focused number button, or -1 when no number button is
    /// focused.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// The three picked digits, where -1 means not yet chosen.
    /// </summary>
    private int[] numBet = new int[] { -1, -1, -1 };
    /// <summary>
    /// Picked digits joined as text, e.g. {4,0,7} gives "407"; it is left empty until all three are
    /// set.
    /// </summary>
    private string betNum = string.Empty;

    /// <summary>
    /// Bets added to the slip, in order; after a deletion, entry j is redrawn into objSlip[j].
    /// </summary>
    private List<oneBet> bets = new List<oneBet>();
    private roomDisc discT = new roomDisc();
    private oneRoom roomDatas = new oneRoom();

    private int multiple = 0;
    private int minCoin = 0;
    private int maxCoin = 0;

    /// <summary>
    /// Receives every odds entry of each room passed to WriteOddsDisc; entries are appended and
    /// never cleared.
    /// </summary>
    private List<roomOdds> oddsT = new List<roomOdds>();

    void Start()
    {
        ClearGameData();
    }

    void Update()
    {

    }

    void OnEnable()
    {
        for (int i = 0; i < numsBtn.Length; i++)
        {
            // Copies the loop index so each listener captures its own button index instead of the
            // shared loop variable.
            int j = i;
            numsBtn[i].onClick.AddListener(() =>
            {
                ClickNumBtn(numsBtn[j].transform, j);
            });
        }
        payBet.onClick.AddListener(() =>
        {
            ClickBetBtn(payBet.transform);
        });
        for (int j = 0; j < objSlip.Length; j++)
        {
            // Gives each slip item its position, so its DClear event reports the index that
            // DeleteItem removes from bets.
            objSlip[j].GetComponent<GameSlipItem>().WriteItemId(j);
            objSlip[j].GetComponent<GameSlipItem>().DClear += DeleteItem;
        }
        mask.onClick.AddListener(OnClickMask);
    }

    void OnDisable()
    {
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
        for (int j = 0; j < objSlip.Length; j++)
        {
            // Unsubscribing here keeps a later OnEnable from attaching DeleteItem a second time.
            objSlip[j].GetComponent<GameSlipItem>().DClear -= DeleteItem;
        }
        mask.onClick.RemoveListener(OnClickMask);
    }

    public override void WriteGameType(int type)
    {
        base.WriteGameType(type);
    }


    /// <summary>
    /// Focuses number button j and tells the root that keypad keys are digits; shows the stored
    /// digit, or blinks the placeholder when the digit is unset.
    /// </summary>
    private void ClickNumBtn(Transform obj, int j)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        ButtonData(obj);
        index = j;
        curBtn = obj.gameObject;
        if (numBet[j] != -1)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    private void ClickBetBtn(Transform obj)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        curBtn = obj.gameObject;
        if (curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared focus switch: it refreshes the keypad, offers the last-amount key only when a bet
    /// exists, highlights obj and restores the previous button's placeholder.
    /// </summary>
    private void ButtonData(Transform obj)
    {
        // Stops blinking before curBtn changes, because LoopFlash toggles whatever curBtn refers
        // to.
        StopCoroutine("LoopFlash");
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
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        if (curBtn != obj.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // The previous button is told apart from the number buttons only by its GameObject
            // name.
            if (curBtn.name == "ButtonBet")
            {
                NumBtnOrBetBtn(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                NumBtnOrBetBtn(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    private void NumBtnOrBetBtn(bool isNum)
    {
        if (isNum)
        {
            // Here index still points at the previous number button, because ClickNumBtn assigns
            // the new index only after ButtonData returns.
            if (numBet[index] == -1)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else
        {
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores a digit for the focused number button, where -1 clears it; the picked digit is then
    /// shown and the type, odds and discount are recomputed.
    /// </summary>
    public override void ReciveNum(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            numBet[index] = num;
            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // Auto-advance: entering 4, 0, 7 fills buttons 0, 1 and 2 in turn and then focuses
                // the bet button.
                if (index == 2)
                {
                    ClickBetBtn(payBet.transform);
                }
                else
                {
                    ClickNumBtn(numsBtn[index + 1].transform, index + 1);
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            WriteTypeText();
        }
    }

    /// <summary>
    /// Edits the stake: -1 deletes the last character, and any other key appends a digit.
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
            // Rejects a leading zero. With betCount 5, the keys 0, 5, 0 give "50", and a sixth
            // digit after "12345" is ignored.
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
                // Odds and discount are refreshed on every stake change, so clearing the stake
                // hides them again.
                WirteOddsDisc(betNum, curBet);
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                WirteOddsDisc(betNum, curBet);
            }
        }

    }


    /// <summary>
    /// 发送消息判断是否超过当前最大
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        // Sends the whole slip in one SUBS_BET message under game id "40", after pushing the
        // network page.
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string sendData = JsonUtility.ToJson(new CS_SUBS_SEND_BET
        {
            betLists = bets.ToArray()
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, sendData);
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
    /// <summary>
    /// Unfocuses the current button; if its value is still empty, the "Texth" placeholder is shown
    /// instead of the blinking "TextS".
    /// </summary>
    private void ClearNumData()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            else if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }


    /// <summary>
    /// 写入机选类型的数据
    /// </summary>
    private void WriteTypeText()
    {
        // Rebuilds the bet type and digit string from numBet. Any unset digit leaves tName empty,
        // which ends with numType at -1.
        string tName = string.Empty;
        betNum = string.Empty;
        if (numBet[0] == -1 || numBet[1] == -1 || numBet[2] == -1)
        {
            numType = -1;
            numType = 0;
        }
        else
        {
            numType = 401;
            tName = "3DX";
        }
        if (tName == string.Empty)
        {
            numType = -1;
        }
        else
        {
            // E.g. numBet {4,0,7} appends "4", "0", "7" to give betNum "407".
            for (int i = 0; i < numBet.Length; i++)
            {
                if (numBet[i] != -1)
                {
                    betNum += numBet[i];
                }
            }
        }
        WirteOddsDisc(betNum, curBet);
        txtType.text = tName;
    }
    
    /// <summary>
    /// Shows the odds and discount and enables adding to the slip only when a type is set and a
    /// stake has been entered; otherwise it hides them and disables adding.
    /// </summary>
    private void WirteOddsDisc(string betNum, string myCoin)
    {
        if (numType > 0 && myCoin != string.Empty)
        {
            roomOdds tOdds = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(numType, 6);
            roomOdds tOdds4D = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(402, 6);
            // Odds are integers scaled by 10000, so a value of 95000 is shown as "3D 9.5x".
            odds[0].text = "3D " + tOdds.odds / 10000.0f + "x";
            odds[1].text = "4D " + tOdds4D.odds / 10000.0f + "x";

            // 写入特殊赔率
            double betCoin = UIGame40Root.GetInstance().WriteCurGameSpecialOdds(numType, betNum);
            // A nonzero special odds for this exact digit string replaces the 3D text; it is
            // scaled back up by 10000 for WirteOddsNum.
            if (betCoin != 0)
            {
                WriteAllCoinData.WirteOddsNum(odds[0], (int)(betCoin * 10000));
            }
            SetTextActive(true);
            disc.text = discT.disc_normal / 100 + "%";
            UIGame40Root.GetInstance().ChangeAddSlip(true);
        }
        else
        {
            SetTextActive(false);
            UIGame40Root.GetInstance().ChangeAddSlip(false);
        }
    }
    /// <summary>
    /// 写入数据到十租纸上
    /// </summary>
    public override void OnClickAddSlip()
    {
        // Fills only the first hidden slip item; when every item is visible nothing is added, but
        // the input is still cleared.
        Debug.Log("写入当前的预制体数据");
        for (int i = 0; i < objSlip.Length; i++)
        {
            if (!objSlip[i].gameObject.activeSelf)
            {
                // E.g. stake "20" with multiple 10 checks 200 against minBet and maxBet; when out
                // of range a tip is shown and the input is kept.
                if (long.Parse(curBet) * multiple < minCoin || long.Parse(curBet) * multiple > maxCoin)
                {
                    string tMsg = "The bet Number must be >= " + minCoin + " and <= " + maxCoin;
                    UIGame40Root.GetInstance().ShowMessageTips(tMsg);
                    return;
                }
                bets.Add(UIGame40Root.GetInstance().CurBetData(roomDatas, betNum, curBet, numType, 0));
                objSlip[i].GetComponent<GameSlipItem>().WriteAllData(UIGame40Root.GetInstance().CurBetData(roomDatas, betNum, curBet, numType, 0),6);
                break;
            }
        }
        UIGame40Root.GetInstance().DownKeysData();
        ClearWriteData();
        // ClearWriteData hid allJetton, so the total display is rebuilt here from bets.
        UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
    }
    /// <summary>
    /// 写入幸运机选数据
    /// </summary>
    /// <param name="num"></param>
    public override void ReciveLucklyNum(int num)
    {
        // Animates the focused digit from its current value (0 when unset) to num. If they match,
        // num is moved on by one so the roll is visible: 5 becomes 6, and 9 becomes 0.
        int tNum = 0;
        if (numBet[index] != -1)
        {
            tNum = numBet[index];
        }
        if (tNum == num)
        {
            if (num == 0)
            {
                num = 1;
            }
            else if (num == 9)
            {
                num = 0;
            }
            else
            {
                num++;
            }
        }
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(tNum, num);
    }

	/// <summary>
    /// 点击上一金额按钮时触发
    /// </summary>
    public override void WriteLastAmount()
    {
        if (bets.Count > 0)
        {
            lastAmountAni.gameObject.SetActive(true);
            // Recovers the stake of the last bet: betJetton 500 with multiple 10 gives 50.
            long tLast = bets[bets.Count - 1].betJetton / roomDatas.multiple;
            int tBet = 0;
            if (curBet != string.Empty)
            {
                // Keeps only as many trailing digits of the current stake as the last stake has:
                // "12345" against 50 keeps "45" as the animation's start value.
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
    /// 停止幸运机选动画
    /// </summary>
    public override void StopLucklyAnima()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }
    /// <summary>
    /// 停止上一注金额动画
    /// </summary>
    public override void StopLastAmount()
    {
        lastAmountAni.GetComponent<LastAmountManager>().StopAnimation();
    }


    /// <summary>
    /// 注单上点击删除按钮
    /// </summary>
    /// <param name="id"></param>
    void DeleteItem(int id)
    {
        // Removes the entry, hides the slip rows and redraws the remaining bets from row 0, so the
        // shown rows stay contiguous and match their indices in bets.
        if (bets.Count > 0)
        {
            bets.RemoveAt(id);
            for (int i = 0; i < 10; i++)
            {
                objSlip[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < bets.Count; j++)
            {
                objSlip[j].GetComponent<GameSlipItem>().WriteAllData(bets[j],6);
            }
            UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
        }
        else
        {
            // With no bets left, only the total display is hidden.
            allJetton.SetActive(false);
        }

    }
    

    /// <summary>
    /// 得到房间的赔率和折扣
    /// </summary>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        // Stores the room's multiple, limits and discount used by the later limit checks and
        // displays; e.g. multiple 10 shows "(x10)".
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
        // Resets the pick and the stake and returns every button to its placeholder; bets are
        // kept, and callers show the total again through WriteAllJetton.
        StopCoroutine("LoopFlash");
        betNum = string.Empty;
        curBet = string.Empty;
        numType = -1;
        SetTextActive(false);
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
        }
        numBet = new int[] { -1, -1, -1 };

        payBet.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);

        allJetton.SetActive(false);
        curBtn = null;
        index = -1;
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
    /// Blinks "TextS" on curBtn for 0.7 s on and 0.7 s off, restarting itself by name so that
    /// StopCoroutine("LoopFlash") ends it.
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
