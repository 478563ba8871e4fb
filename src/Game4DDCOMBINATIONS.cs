/*
 * Drives a two-digit combination betting panel. The player picks one of three position types,
 * optional odd/even and big/small filters, and types a stake through ReciveBet. OnClickGenerate
 * checks the stake times the room multiple against the room's min and max, then GenerateData fills
 * myNumsBet with every number from 0 to 99 that passes both filters and swaps mainPage for
 * itemPage. While that page is open, Update redraws pooled Game4Item rows for the visible scroll
 * window and the totals block, with the layout chosen by the "Screen" preference. Confirming
 * through SendBitJudgeCorrect sends one oneBet per remaining number as JSON.
 */
using ClientProto;
using LotteryProto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game4DDCOMBINATIONS : GameIDManager
{
    [SerializeField]
    private Button betNums;
    [SerializeField]
    private Button Generate;
    [SerializeField]
    private Button[] toogleType;
    [SerializeField]
    private Button[] oddEvent;
    [SerializeField]
    private Button[] bigSmall;
    [SerializeField]
    private GameObject mainPage;
    [SerializeField]
    private Button returnBtn;
    [SerializeField]
    private GameObject itemPage;
    [SerializeField]
    private GameObject[] objItem;
    [SerializeField]
    private GameObject mContent;
    [SerializeField]
    private Text txtMultiple;
    [SerializeField]
    private GameObject allMoney;
    private GameObject btnConbet;
    private GameObject btnConbetS;

    /// <summary>
    /// Index of the chosen position type, 0 to 2, or -1 when none is chosen. It is the offset of
    /// the digit pair in Game4Item and is mapped to bet types 3, 4 or 5 in SendBet.
    /// </summary>
    private int typeLast = -1;
    /// <summary>
    /// -1 keeps every number, 0 keeps odd numbers and 1 keeps even numbers, as applied in ChangeOE.
    /// </summary>
    private int oELast = -1;
    /// <summary>
    /// -1 covers 0 to 99, 0 covers 0 to 49 and 1 covers 50 to 99, as applied in GenerateData.
    /// </summary>
    private int bSLast = -1;
    /// <summary>
    /// Stake digits typed on the keypad. ReciveBet never lets the text start with 0, so it is
    /// either empty or a positive number.
    /// </summary>
    private string curBetNum = string.Empty;
    /// <summary>
    /// Numbers as unpadded strings such as "7". A number's list index is the row id held by
    /// Game4Item.curItemId.
    /// </summary>
    private List<string> myNumsBet = new List<string>();
    /// <summary>
    /// Room multiple from WriteOddsDisc. The amount per number is the stake times this value.
    /// </summary>
    private int multiple;

    private GameObject curBtn;
    private int minCoin;
    private int maxCoin;
    private oneRoom curRoomList = new oneRoom();
    private List<oneBet> onebtes = new List<oneBet>();
    /// <summary>
    /// True while itemPage is shown. Update only redraws rows while it is set.
    /// </summary>
    private bool openUp;

    private void Start()
    {

    }

    /// <summary>
    /// Redraws every frame while the list is open so rows follow scrolling. Preference value 1
    /// selects the layout with 80-unit rows, and any other value selects 163-unit rows.
    /// </summary>
    private void Update()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (openUp)
            {
                SetShowContentItem();
            }
        }
        else
        {
            if (openUp)
            {
                SetShowContentItemS();
            }
        }
    }

    private void OnEnable()
    {
        btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copies the index for each pass so every listener passes its own button index and not
            // the value the loop ends with.
            int j = i;
            toogleType[i].onClick.AddListener(delegate
            {
                OnClickTypeToggle(j);
            });
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            int j = i;
            oddEvent[i].onClick.AddListener(delegate
            {
                OnClickOEToggle(j);
            });
        }

        for (int i = 0; i < bigSmall.Length; i++)
        {
            int j = i;
            bigSmall[i].onClick.AddListener(delegate
            {
                OnClickBSToggle(j);
            });
        }

        // Subscribes to each pooled row's clear callback so removing a row reaches DeleteItemData.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game4Item>().clearD += new Game4Item.ClearData(DeleteItemData);
        }

        HiddenConbetBtn(false);
        Generate.onClick.AddListener(OnClickGenerate);
        betNums.onClick.AddListener(OnClickBetNum);
        // The return button comes from the root and depends on the screen layout. OnDisable
        // removes the listener from the button stored here.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            returnBtn = UIGame40Root.GetInstance().btnReturnScend;
        }
        else
        {
            returnBtn = UIGame40Root.GetInstance().btnReturnScendS;
        }

        returnBtn.onClick.AddListener(ReturnChangePage);
        mainPage.SetActive(true);
        itemPage.SetActive(false);
    }

    private void OnDisable()
    {
        // RemoveAllListeners is used because each lambda added in OnEnable is a separate delegate
        // that can't be removed by value.
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            oddEvent[i].onClick.RemoveAllListeners();
        }

        for (int i = 0; i < bigSmall.Length; i++)
        {
            bigSmall[i].onClick.RemoveAllListeners();
        }

        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game4Item>().clearD -= new Game4Item.ClearData(DeleteItemData);
        }

        // Shows the shared Conbet buttons again when the panel goes away.
        HiddenConbetBtn(true);
        Generate.onClick.RemoveListener(OnClickGenerate);
        betNums.onClick.RemoveListener(OnClickBetNum);
        returnBtn.onClick.RemoveListener(ReturnChangePage);
    }

    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }

    public override void ReciveNum(int num)
    {

    }

    /// <summary>
    /// A value of -1 acts as backspace. A leading 0 is ignored, and length is capped by the root's
    /// betCount. With betCount 3, the keys 0,5,0,0,7 give "", "5", "50", "500", and then 7 is
    /// rejected.
    /// </summary>
    public override void ReciveBet(int bet)
    {
        if (bet == -1)
        {
            if (curBetNum != string.Empty)
            {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }
        }
        else
        {
            if (curBetNum == string.Empty && bet != 0)
            {
                curBetNum += bet.ToString();
            }
            else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount)
            {
                curBetNum += bet.ToString();
            }
        }
        // A non-empty stake stops the blinking hint and shows the digits. An empty stake restarts
        // the blinking.
        if (curBetNum != string.Empty)
        {
            StopCoroutine("LoopFlash");
            betNums.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
            betNums.transform.Find("TextS").gameObject.SetActive(false);
            betNums.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            betNums.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
        }
    }

    public override void ReciveItemId(int item)
    {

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

    /// <summary>
    /// Asks for confirmation in a message box. Only OK sends the bets, and both answers close the
    /// box.
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        GameObject messageObject = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UnityEngine.Debug.Log("没有不合法的 押注");
        if (messageObject != null)
        {
            UIMessageBoxPage messageBoxPage = messageObject.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, delegate (enBoxType x)
                {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                    if (x == enBoxType.OK)
                    {
                        UnityEngine.Debug.Log("向服务器发送 赌注信息");
                        SendBet();
                    }
                }); ;
            }
        }
    }

    public override void OnClickMask()
    {

    }

    /// <summary>
    /// Clears the selections, stake and row visuals, then returns to the main page. myNumsBet
    /// itself is rebuilt on the next Generate.
    /// </summary>
    public override void ClearGameData()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
        }
        for (int i = 0; i < bigSmall.Length; i++)
        {
            bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }

        betNums.transform.Find("TextNum").gameObject.SetActive(false);
        betNums.transform.Find("ImageBg").gameObject.SetActive(false);
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        betNums.transform.Find("Texth").gameObject.SetActive(true);
        typeLast = -1;
        oELast = -1;
        bSLast = -1;
        curBetNum = string.Empty;
        curBtn = null;
        ReturnChangePage();
    }

    /// <summary>
    /// Stores the room used later for the stake limits, the totals and each row's odds.
    /// </summary>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        curRoomList = roomData;
        txtMultiple.text = "(" + roomData.multiple.ToString() + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        multiple = roomData.multiple;
    }

    /// <summary>
    /// Blinks TextS for 0.7 seconds on and 0.7 seconds off. It restarts itself by name so
    /// StopCoroutine("LoopFlash") can end it.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        betNums.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }
    #region ChangeButtonStatus
    /// <summary>
    /// Points the shared keypad at stake entry and gives the stake button focus.
    /// </summary>
    private void OnClickBetNum()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(betNums.transform);
        if (curBetNum != string.Empty)
        {
            betNums.transform.Find("TextS").gameObject.SetActive(false);
            betNums.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            betNums.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A transform named "ButtonBet" means the stake field got focus, so the keypad is raised and
    /// the highlight shown. Any other case, including the toggles' null, lowers the keypad and
    /// removes the highlight, and brings back the hint when no stake exists.
    /// </summary>
    private void ButtonData(Transform obj)
    {
        StopCoroutine("LoopFlash");
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        UIGame40Root.GetInstance().ChangeLucklyData();
        if (obj != null && obj.name == "ButtonBet")
        {
            UIGame40Root.GetInstance().UpKeysData();
            obj.Find("ImageBg").gameObject.SetActive(true);
            obj.Find("Texth").gameObject.SetActive(false);
        }
        else
        {
            UIGame40Root.GetInstance().DownKeysData();
            betNums.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBetNum == string.Empty)
            {
                betNums.transform.Find("Texth").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Acts as a radio group that can be cleared: clicking the chosen button clears it, and
    /// clicking another selects it and clears the rest. The loop covers three buttons.
    /// </summary>
    private void OnClickTypeToggle(int j)
    {
        for (int i = 0; i < 3; i++)
        {
            if (j == i)
            {
                if (typeLast == j)
                {
                    typeLast = -1;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(false);
                    toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
                }
                else
                {
                    typeLast = j;
                    toogleType[j].transform.Find("Image").gameObject.SetActive(true);
                    toogleType[i].transform.Find("Checkmark").gameObject.SetActive(true);
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
                toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
            }
        }
        ButtonData(null);
    }

    /// <summary>
    /// Same select-or-clear logic over the two odd/even buttons.
    /// </summary>
    private void OnClickOEToggle(int j)
    {
        for (int i = 0; i < 2; i++)
        {
            if (j == i)
            {
                if (oELast == j)
                {
                    oELast = -1;
                    oddEvent[j].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    oELast = j;
                    oddEvent[j].transform.Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        ButtonData(null);
    }

    /// <summary>
    /// Same select-or-clear logic over the two big/small buttons.
    /// </summary>
    private void OnClickBSToggle(int j)
    {
        for (int i = 0; i < 2; i++)
        {
            if (j == i)
            {
                if (bSLast == j)
                {
                    bSLast = -1;
                    bigSmall[j].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    bSLast = j;
                    bigSmall[j].transform.Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        ButtonData(null);
    }
    #endregion

    /// <summary>
    /// The return button is shown before the checks, so it stays visible even when they fail. With
    /// stake "50" and multiple 100, 5000 must lie between minCoin and maxCoin.
    /// </summary>
    private void OnClickGenerate()
    {
        string errortext = "has the wrong type or amount";
        returnBtn.gameObject.SetActive(true);
        if (typeLast == -1 || curBetNum == string.Empty)
        {
            UIGame40Root.GetInstance().ShowMessageTips(errortext);
            return;
        }
        if ((int.Parse(curBetNum) * multiple) < minCoin || (int.Parse(curBetNum) * multiple) > maxCoin)
        {
            UIGame40Root.GetInstance().ShowMessageTips(errortext);
            return;
        }
        HiddenConbetBtn(true);
        myNumsBet.Clear();
        GenerateData();
        for (int i = 0; i < myNumsBet.Count; i++)
        {
            UnityEngine.Debug.Log("当前数字为: " + myNumsBet[i]);
        }
        mainPage.SetActive(false);
        itemPage.SetActive(true);
        openUp = true;
    }

    /// <summary>
    /// Each range is passed through the odd/even filter. With no filters this gives 100 numbers.
    /// With bSLast 0 and oELast 1 it gives the 25 even numbers from 0 to 48.
    /// </summary>
    private void GenerateData()
    {
        switch (bSLast)
        {
            case -1:
                for (int i = 0; i <= 99; i++)
                {
                    ChangeOE(i);
                }
                break;
            case 0:
                for (int i = 0; i <= 49; i++)
                {
                    ChangeOE(i);
                }
                break;
            case 1:
                for (int i = 50; i <= 99; i++)
                {
                    ChangeOE(i);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only numbers that pass the filter chosen by oELast are added. Values outside -1 to 1 add
    /// nothing.
    /// </summary>
    private void ChangeOE(int i)
    {
        string curStr = string.Empty;
        curStr = i.ToString();
        switch (oELast)
        {
            case -1:
                myNumsBet.Add(curStr);
                break;
            case 0:
                if (i % 2 != 0)
                {
                    myNumsBet.Add(curStr);
                }
                break;
            case 1:
                if (i % 2 == 0)
                {
                    myNumsBet.Add(curStr);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The first visible row is the scroll offset divided by 80, clamped at 0, and the window
    /// covers 8 rows. With y = 250, idP is 3 and rows 3 to 10 are drawn.
    /// </summary>
    private void SetShowContentItem()
    {
        var y = mContent.transform.localPosition.y;
        int idP = (int)((y < 0f) ? 0f : y) / 80;
        int lastP = idP + 8;
        for (int i = 0; i < 8; i++)
        {
            int curItem = objItem[i].GetComponent<Game4Item>().curItemId;
            if (curItem < idP || curItem >= lastP)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string roomInfo = null;
        Game4Item objGame4 = null;
        for (int i = (idP >= 0 ? idP : 0); i < myNumsBet.Count && i < lastP; i++)
        {
            roomInfo = myNumsBet[i];
            WriteCardData(objGame4, i, roomInfo, 540);
        }

        // Content height is the row count times 80 plus 160, with a minimum of 438. With 100 rows
        // that is 8160.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, (myNumsBet.Count * 80 < 438) ? 438 : myNumsBet.Count * 80 + 160);

        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        // Places the totals block just below the last row.
        allMoney.transform.localPosition = new Vector2(529f, -myNumsBet.Count * 80 - 60);
        // disc_2d is read as a fraction of 10000. With stake 50, multiple 100, 25 numbers and
        // disc_2d 500, the total is 125000, the discount is 250 × 25 = 6250 and the subtotal is
        // 118750.
        allMoney.transform.Find("TextBet").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator(long.Parse(curBetNum) * multiple * myNumsBet.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
        allMoney.transform.Find("TextSub").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator((long)(int.Parse(curBetNum) * multiple * (1 - curRoomList.disc.disc_2d / 10000f) * myNumsBet.Count));
    }

    /// <summary>
    /// Layout for the other screen mode: 163-unit rows, a 9-row window, wider content, and the same
    /// total sums as SetShowContentItem.
    /// </summary>
    private void SetShowContentItemS()
    {
        var y = mContent.transform.localPosition.y;
        int idP = (int)((y < 0f) ? 0f : y) / 163;
        int lastP = idP + 9;
        for (int i = 0; i < 9; i++)
        {
            int curItem = objItem[i].GetComponent<Game4Item>().curItemId;
            if (curItem < idP || curItem >= lastP)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string roomInfo = null;
        Game4Item objGame4 = null;
        for (int i = (idP >= 0 ? idP : 0); i < myNumsBet.Count && i < lastP; i++)
        {
            roomInfo = myNumsBet[i];
            WriteCardData(objGame4, i, roomInfo, 570);
        }
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100f, (myNumsBet.Count * 163 < 438) ? 438 : myNumsBet.Count * 163 + 230);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition = new Vector2(571.5f, -myNumsBet.Count * 163 - 80);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator(long.Parse(curBetNum) * multiple * myNumsBet.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text =
          MoneyConvert.GetThousandsSeparator((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
        allMoney.transform.Find("TextSub").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator((long)(int.Parse(curBetNum) * multiple * (1 - curRoomList.disc.disc_2d / 10000f) * myNumsBet.Count));
    }

    /// <summary>
    /// Pads single digits, so "7" becomes "07". A row already shown by an active item is skipped.
    /// Otherwise the first inactive pooled item is used, and when none is free the row isn't drawn
    /// this frame. The length argument is the x position.
    /// </summary>
    private void WriteCardData(Game4Item obj, int i, string roomInfo, int length)
    {
        bool isNeed = false;
        obj = null;
        if (int.Parse(roomInfo) < 10)
        {
            roomInfo = "0" + roomInfo;
        }
        for (int j = 0; j < objItem.Length; j++)
        {
            if (objItem[j].gameObject.activeSelf && objItem[j].GetComponent<Game4Item>().curItemId == i)
            {
                isNeed = true;
                break;
            }
        }
        if (!isNeed)
        {
            for (int j = 0; j < objItem.Length; j++)
            {
                if (!objItem[j].gameObject.activeSelf)
                {
                    obj = objItem[j].GetComponent<Game4Item>();
                    break;
                }
            }
            if (obj != null && roomInfo != string.Empty && roomInfo != null)
            {
                obj.gameObject.SetActive(true);
                float mYPos = 0;
                if (PlayerPrefs.GetInt("Screen") == 1)
                {
                    // Centers the row within its slot. Row 3 gets -280 here, or -571 in the other
                    // layout.
                    mYPos = i * -80 - 40;
                }
                else
                {
                    mYPos = i * -163 - 82;
                }
                obj.GetComponent<Game4Item>().SetDisplay(i, curBetNum, roomInfo, typeLast, curRoomList);
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(length, mYPos);
            }
        }
    }

    /// <summary>
    /// Hides every row so the next opening redraws from scratch. The shared Conbet buttons are
    /// hidden while the main page shows.
    /// </summary>
    private void ReturnChangePage()
    {
        mainPage.SetActive(true);
        itemPage.SetActive(false);
        openUp = false;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }
        HiddenConbetBtn(false);
        if (returnBtn != null)
        {
            returnBtn.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// After the number is removed, later rows move up one index. Hiding items whose id is at or
    /// after the removed one lets the next Update redraw them at their new positions.
    /// </summary>
    private void DeleteItemData(int curItemId)
    {
        myNumsBet.RemoveAt(curItemId);
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].gameObject.activeSelf &&
               objItem[i].GetComponent<Game4Item>().curItemId >= curItemId)
            {
                objItem[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds one oneBet per remaining number, all with the same type and amount.
    /// </summary>
    private void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        CS_SUBS_SEND_BET proto = new CS_SUBS_SEND_BET();
        onebtes.Clear();
        for (int i = 0; i < myNumsBet.Count; i++)
        {
            oneBet list = new oneBet();
            list.countryType = UIGame40Root.GetInstance().curCountryId;
            list.roomType = UIGame40Root.GetInstance().speace4D;
            // Position types 0, 1 and 2 map to 3, 4 and 5. 20 is added when speace4D is 2,
            // matching Game4Item's sType. For example, type 1 gives 24.
            int temp = typeLast == 0 ? 3 : typeLast == 1 ? 4 : 5;
            list.betType = UIGame40Root.GetInstance().speace4D == 2 ? temp + 20 : temp;
            list.betNumber = int.Parse(myNumsBet[i]) < 10 ? "0" + myNumsBet[i] : myNumsBet[i];
            // Amount per number is the stake times the multiple, not divided across the numbers.
            list.betJetton = long.Parse(curBetNum) * multiple;
            onebtes.Add(list);
        }
        proto.betLists = onebtes.ToArray();
        string JSON = JsonUtility.ToJson(proto);
        // Pushes the network page before the request is sent.
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, JSON);
    }

    /// <summary>
    /// Passing true shows the buttons. The null checks cover calls made before OnEnable has fetched
    /// them.
    /// </summary>
    private void HiddenConbetBtn(bool isShow)
    {
        if (btnConbet != null)
        {
            btnConbet.gameObject.SetActive(isShow);
        }
        if (btnConbetS != null)
        {
            btnConbetS.gameObject.SetActive(isShow);
        }
    }
}
