/*
 * A slip-entry panel for a four-digit lottery game. The player fills four digit buttons and a
 * stake button from a keypad owned by UIGame40Root, which calls the ReciveNum and ReciveBet
 * overrides. Each digit change works out which bet type the filled positions form (4D, 3D or one
 * of three 2D layouts), then the odds and discount shown for it. OnClickAddSlip checks the number
 * against the room's blocked list and the stake against the room limits, then appends the bet to
 * the bets list and shows it in the first hidden slip item. SendBitJudgeCorrect sends that list to
 * the server. Room data from WriteOddsDisc must arrive before slips are added, because the limits
 * and multiple come from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddToSlip2D3D4DGame : GameIDManager
{
    /// <summary>
    /// Slip display panels. OnEnable gives each one its array position as its id, and a hidden
    /// panel counts as a free slot.
    /// </summary>
    [SerializeField]
    private GameObject[] objSlip;
    /// <summary>
    /// The four digit buttons. Positions 0 to 3 match the entries of numBet.
    /// </summary>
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
    /// Button currently selected for keypad input, or null when none. While it is null, ReciveNum
    /// and ReciveBet skip their display updates.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// Stake digits typed so far, kept as a string. Empty means no stake. ReciveBet never lets it
    /// start with 0.
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// Position 0 to 3 of the selected digit button, or -1 when none is selected.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// Bet type code set by WriteTypeText: 1 is 4D, 2 is 3D, 3 is front 2D, 4 is middle 2D and 5 is
    /// rear 2D, with 20 added when speace4D is 2. Zero or -1 means no valid type.
    /// </summary>
    private int numType;
    /// <summary>
    /// Chosen digit for each position, with -1 meaning the position is empty.
    /// </summary>
    private int[] numBet = new int[] { -1,-1,-1,-1};
    /// <summary>
    /// Filled digits joined in position order, skipping empty ones. For example {-1,-1,4,7} gives
    /// "47".
    /// </summary>
    private string betNum = string.Empty;
    private float curDisNum;
    private int multiple;
    private int minCoin;
    private int maxCoin;

    /// <summary>
    /// Added slips, in the same order as the visible objSlip panels. This list is what gets sent
    /// and what DeleteItem indexes into.
    /// </summary>
    private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
    private LotteryProto.oneRoom roomDatas = new LotteryProto.oneRoom();
    private List<LotteryProto.roomOdds> oddsT = new List<LotteryProto.roomOdds>();

    private void Start()
    {
        ClearGameData();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        for (int i = 0; i < 4; i++)
        {
            // Copies the loop variable so each listener keeps its own position. Without the copy,
            // every button would see the final value 4.
            int j = i;
            numsBtn[i].onClick.AddListener(delegate (){ ClickNumBtn(numsBtn[j].transform, j); });
        }
        payBet.onClick.AddListener(delegate (){ ClickBetBtn(payBet.transform);  });
        for (int i = 0; i < objSlip.Length; i++)
        {
            objSlip[i].GetComponent<GameSlipItem>().WriteItemId(i);
            // Subscribed here and removed in OnDisable, so that enabling the panel again does not
            // add a second handler.
            objSlip[i].GetComponent<GameSlipItem>().DClear += DeleteItem;
        }
        mask.onClick.AddListener(OnClickMask);
    }

    private void OnDisable()
    {
        for (int i = 0; i < 4; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
        for (int i = 0; i < objSlip.Length; i++)
        {
            objSlip[i].GetComponent<GameSlipItem>().DClear -= DeleteItem;
        }
        mask.onClick.RemoveListener(OnClickMask);
    }

    public override void WriteGameType(int type)
    {
        base.WriteGameType(type);
    }

    /// <summary>
    /// Selects digit position j. ButtonData runs first, while curBtn and index still refer to the
    /// previous button, so that button can be restored. A position that already holds a digit shows
    /// it; an empty position blinks its TextS prompt.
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

    /// <summary>
    /// Selects the stake button, following the same pattern as ClickNumBtn. index is left
    /// unchanged.
    /// </summary>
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
    /// Stops any blinking and refreshes the keypad and "last amount" state, which is enabled only
    /// once at least one slip exists. It then highlights obj and, if a different button was
    /// selected before, unhighlights that one. The previous button's hint is restored by
    /// NumBtnOrBetBtn, chosen by whether its name is "ButtonBet".
    /// </summary>
    private void ButtonData(Transform obj)
    {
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

    /// <summary>
    /// Acts on the previously selected button, which is still held in curBtn. If that button is
    /// empty, its hint is shown again and its blinking prompt is hidden. A digit button is checked
    /// through the old index.
    /// </summary>
    private void NumBtnOrBetBtn(bool isNum)
    {
        if (isNum)
        {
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
    /// A value of -1 clears the selected digit and restarts blinking. Any other digit is stored,
    /// and selection then advances on its own: from position 3 to the stake button, otherwise to
    /// the next digit. For example, 5 entered at index 1 sets numBet[1] to 5 and selects
    /// numsBtn[2]. The type is recomputed afterwards from the updated numBet.
    /// </summary>
    public override void ReciveNum(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            numBet[index]=num;
            if (num!=-1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text=num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                if (index == 3)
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
    /// A value of -1 acts as backspace. Other digits are appended while the length is below
    /// betCount, and a leading 0 is ignored. With betCount 4, the keys 0,2,5,0,0,0 give "2500": the
    /// first 0 is dropped and the last is over the limit. curBet changes even with no button
    /// selected; only the display needs curBtn.
    /// </summary>
    public override void ReciveBet(int bet)
    {
        if (bet == -1)
        {
            if (curBet!=string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && bet!=0)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += bet;
                }
            }
            else if(curBet!=string.Empty)
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += bet;
                }
            }
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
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
    /// Plays the click sound and serializes every slip in bets into one CS_SUBS_SEND_BET JSON body.
    /// It shows the network page and sends the body as a SUBS_BET message for game "40".
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string data = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET() { betLists = bets.ToArray() });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, data);
    }

    /// <summary>
    /// Closes the keypad and deselects the current button. Values already entered are kept.
    /// </summary>
    public override void OnClickMask()
    {
        Debug.Log("退出按钮状态");
        UIGame40Root.GetInstance().DownKeysData();
        ClearNumData();
    }

    /// <summary>
    /// Removes the highlight and, if the selected button is still empty, shows its hint again. It
    /// then clears the selection.
    /// </summary>
    private void ClearNumData()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (index != -1 && numBet[index] == -1 && curBtn.name!= "ButtonBet")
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
    /// Classifies the filled positions. Positions 1 to 3 filled gives 4D if position 0 is also
    /// filled, else 3D. 2D needs exactly two adjacent positions: 2–3 is rear, 1–2 is middle, 0–1 is
    /// front. For example {-1,2,5,-1} is middle 2D, with numType 4 and betNum "25". All positions
    /// empty returns early and leaves the display as it was. Any other pattern, such as
    /// {1,-1,3,-1}, is reported illegal through CurIllegalItem(false) and gets numType -1.
    /// </summary>
    private void WriteTypeText()
    {
        string type = "N/A";
        betNum = string.Empty;
        numType = 0;
        UIGame40Root.GetInstance().CurIllegalItem(true);
        if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1)
        {
            if (numBet[0] != -1)
            {//4D
                type = "4D";
                numType = 1;
            }
            else
            {//3D
                type = "3D";
                numType = 2;
            }
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1]==-1 && numBet[0]==-1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DREAR);
            numType = 5;
        }
        else if(numBet[3]==-1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DMIDDLE);
            numType = 4;
        }
        else if(numBet[3]==-1 && numBet[2]==-1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_2DFRONT);
            numType = 3;
        }
        else
        {
            if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1 && numBet[3] == -1)
            {
                return;
            }
            else
            {
                UIGame40Root.GetInstance().CurIllegalItem(false);
            }
        }
        // "N/A" here only arises from an illegal pattern. numType -1 then keeps WirteOddsDisc from
        // showing odds.
        if (type == "N/A")
        {
            numType = -1;
        }
        else
        {
            for (int i = 0; i < numBet.Length; i++)
            {
                if (numBet[i] != -1)
                {
                    betNum += numBet[i];
                }
            }
            // speace4D equal to 2 moves the code into the 21–25 range. WirteOddsDisc and the room
            // odds lookup both depend on that range.
            if (UIGame40Root.GetInstance().speace4D == 2)
            {
                numType += 20;
            }
        }
        WirteOddsDisc(betNum, curBet);
        txtType.text = type;
    }

    /// <summary>
    /// Shows odds and discount only when there is a valid type and a non-empty stake; otherwise it
    /// hides them and turns off add-slip. The three odds come from the root for numType and
    /// speace4D. Non-zero special odds for this exact number replace the first value after being
    /// multiplied by 10000 and truncated. For example, 1.25 becomes 12500.
    /// </summary>
    private void WirteOddsDisc(string betNum, string myCoin)
    {
        if (numType > 0 && myCoin != string.Empty)
        {
            LotteryProto.roomOdds curOdds = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(numType, UIGame40Root.GetInstance().speace4D);
            WriteAllCoinData.WirteOddsNum(odds[0], curOdds.odds);
            WriteAllCoinData.WirteOddsNum(odds[1], curOdds.odds_1);
            WriteAllCoinData.WirteOddsNum(odds[2], curOdds.odds_2);
            double specialOdds = UIGame40Root.GetInstance().WriteCurGameSpecialOdds(numType, betNum);
            if (specialOdds != 0)
            {
                WriteAllCoinData.WirteOddsNum(odds[0], (int)(specialOdds * 10000f));
            }
            SetTextActive(true);
            odds[0].transform.localPosition = new Vector3(-57, 488, 0);
            // Codes 21 and 22 (4D and 3D with speace4D 2) show all three odds in a smaller font.
            // Every other type shows only the first odds, larger and lower on screen.
            if (numType > 20)
            {
                if (numType <= 22)
                {
                    odds[1].gameObject.SetActive(true);
                    odds[2].gameObject.SetActive(true);
                    odds[0].fontSize = 40;
                }
                else
                {
                    odds[1].gameObject.SetActive(false);
                    odds[2].gameObject.SetActive(false);
                    odds[0].fontSize = 60;
                    odds[0].transform.localPosition = new Vector3(-57, 450, 0);
                }
            }
            else
            {
                odds[1].gameObject.SetActive(false);
                odds[2].gameObject.SetActive(false);
                odds[0].fontSize = 60;
                odds[0].transform.localPosition = new Vector3(-57, 450, 0);
            }
            // The discount field chosen depends on the digit count: 4D, 3D, or any of the three 2D
            // layouts.
            switch (numType)
            {
                case 1:
                case 21:
                    disc.text = (discT.disc_4d / 100) + "%";
                    break;
                case 2:
                case 22:
                    disc.text = (discT.disc_3d / 100) + "%";
                    break;
                case 3:
                case 23:
                case 4:
                case 24:
                case 5:
                case 25:
                    disc.text = (discT.disc_2d / 100) + "%";
                    break;
            }
            UIGame40Root.GetInstance().ChangeAddSlip(true);
        }
        else
        {
            SetTextActive(false);
            UIGame40Root.GetInstance().ChangeAddSlip(false);
        }
    }

    /// <summary>
    /// First rejects a number listed as blocked for this bet type, showing "&lt;number&gt; is
    /// block". Then, in the first hidden slip, the stake times the room multiple must fall within
    /// minCoin to maxCoin. For example, a stake of 50 with multiple 10 is checked as 500. If every
    /// slip panel is already active, nothing is added, but the input is still cleared.
    /// </summary>
    public override void OnClickAddSlip()
    {
        Debug.Log("写入当前的预制体数据");
        for (int i = 0; i < roomDatas.blockNum.Length; i++)
        {
            if (roomDatas.blockNum[i].betType == numType)
            {
                for (int j = 0; j < roomDatas.blockNum[i].detail.Length; j++)
                {
                    if (roomDatas.blockNum[i].detail[j].specalNum == betNum)
                    {
                        string str = betNum + " is block";
                        UIGame40Root.GetInstance().ShowMessageTips(str);
                        return;
                    }
                }
            }
        }
        for (int i = 0; i < objSlip.Length; i++)
        {
            if (!objSlip[i].gameObject.activeSelf)
            {//是没有处于激活状态的
                if (long.Parse(curBet) * multiple < minCoin || long.Parse(curBet) * multiple > maxCoin)
                {
                    string str = "The bet Number must be >= " + minCoin + " and <= " + maxCoin;
                    UIGame40Root.GetInstance().ShowMessageTips(str);
                    return;
                }
                // CurBetData is called once for the stored bet and once more for the slip display.
                bets.Add(UIGame40Root.GetInstance().CurBetData(roomDatas, betNum, curBet, numType, 0));
                objSlip[i].GetComponent<GameSlipItem>().WriteAllData(UIGame40Root.GetInstance().CurBetData(roomDatas, betNum, curBet, numType, 0), UIGame40Root.GetInstance().speace4D);
                break;
            }
        }
        UIGame40Root.GetInstance().DownKeysData();
        ClearWriteData();
        UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
    }

    /// <summary>
    /// Starts the flip animation on the selected button, from its current digit (0 when empty) to
    /// num. When num equals that digit, it is bumped so the flip still shows a change: 0 becomes 1,
    /// 9 becomes 0, and otherwise 1 is added. For example, 4 to 4 becomes 4 to 5. This needs a
    /// selected button and index.
    /// </summary>
    public override void ReciveLucklyNum(int num)
    {
        int numOld = 0;
        if (numBet[index] != -1)
        {
            numOld = numBet[index];
        }
        if (numOld == num)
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
                num += 1;
            }
        }
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(numOld, num);
    }

    /// <summary>
    /// Animates the stake of the most recent slip, found as betJetton divided by the room multiple.
    /// For example, 5000 with multiple 10 gives 500. A typed stake becomes the animation's start
    /// value, trimmed to the stake's digit count: stake 500 with "12345" typed starts from 345. The
    /// typed stake is then cleared.
    /// </summary>
    public override void WriteLastAmount()
    {
        if (bets.Count > 0)
        {
            lastAmountAni.gameObject.SetActive(true);
            long stakeAmount = bets[bets.Count - 1].betJetton / roomDatas.multiple;
            int lastHomeNum = 0;
            if (curBet != string.Empty)
            {
                if ((stakeAmount.ToString().Length) >= curBet.Length)
                {
                    lastHomeNum = int.Parse(curBet);
                }
                else
                {
                    lastHomeNum = int.Parse(curBet.Remove(0, curBet.Length - stakeAmount.ToString().Length));
                }
                curBet = string.Empty;
            }
            lastAmountAni.GetComponent<LastAmountManager>().StartLastAmountAni(stakeAmount.ToString().Length, lastHomeNum, (int)stakeAmount);
        }
    }

    /// <summary>
    /// Needs a selected button, because the animation lives under curBtn.
    /// </summary>
    public override void StopLucklyAnima()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }

    public override void StopLastAmount()
    {
        lastAmountAni.GetComponent<LastAmountManager>().StopAnimation();
    }

    /// <summary>
    /// Removes bet id, hides the first ten slip panels, then refills panels from 0 with the
    /// remaining bets. This closes the gap so each panel's id again matches its bet's position. For
    /// example, deleting id 1 of three moves the old third slip into panel 1.
    /// </summary>
    private void DeleteItem(int id)
    {
        if (bets.Count > 0)
        {
            bets.RemoveAt(id);
            for (int i = 0; i < 10; i++)
            {
                objSlip[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < bets.Count; i++)
            {
                objSlip[i].GetComponent<GameSlipItem>().WriteAllData(bets[i], UIGame40Root.GetInstance().speace4D);
            }
            UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
        }
        else
        {
            allJetton.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the room's multiple, stake limits, discounts and blocked numbers for later checks and
    /// display. Odds are appended to oddsT without clearing it first.
    /// </summary>
    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        roomDatas = roomData;
        multiple = roomData.multiple;
        txtMultiple.text = "(x" + roomData.multiple.ToString()+")";
        txtMultiple1.text = "(x" + roomData.multiple.ToString()+")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        discT = roomData.disc;
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            oddsT.Add(roomData.odds[i]);
        }
    }

    /// <summary>
    /// Hides every slip and empties bets, then resets all entry state. Start calls it so the panel
    /// opens blank.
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
    /// Resets the number and stake entry, every button's display and the selection. numBet gets a
    /// new all-empty array.
    /// </summary>
    private void ClearWriteData()
    {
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
        numBet = new int[] { -1, -1, -1, -1 };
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
    /// Blinks TextS on the selected button, 0.7 s on and 0.7 s off. It restarts itself by name, so
    /// StopCoroutine("LoopFlash") ends the chain. Each cycle reads curBtn again, so it blinks
    /// whichever button is selected at that moment.
    /// </summary>
    IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

}
