/*
 * Lets a player enter a string of digits and a stake, pick combination kinds with toggles, and
 * expand the digits into every distinct arrangement of four, three or two digits, with two-digit
 * ones tagged F, M or R. The arrangements show in a scrolling list drawn from a fixed pool of row
 * objects, then go out as bets. Keypad input arrives through ReciveNum and ReciveBet and is
 * written into whichever field button (curBtn) was clicked last. GetAllType checks the input and
 * fills allTNums1, which Update redraws every frame while openUp is set. SendBitJudgeCorrect turns
 * allTNums1 into oneBet records and checks them against the blocked numbers of the room data
 * stored by WriteOddsDisc; after the player confirms, SendBet sends them, and OnEnable and
 * OnDisable add and remove listeners in pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game3Combinations : GameIDManager
{
    /// <summary>
    /// Fixed pool of list rows, each carrying a Game3Item. Rows are reused by matching curItemId,
    /// never instantiated; DeleteItemData reads the first ten, SetShowContentItem the first eight
    /// and SetShowContentItemS the first nine.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem;

    [SerializeField]
    private Button mask;

    /// <summary>
    /// Input panel; it is swapped with betList by GetAllType (input to list) and by BackMainPage
    /// (list to input).
    /// </summary>
    [SerializeField]
    private GameObject combinations;
    [SerializeField]
    private GameObject betList;
    /// <summary>
    /// Field button for the digit string; its children "TextNum", "TextS", "Texth" and "ImageBg"
    /// are looked up by name and toggled on and off.
    /// </summary>
    [SerializeField]
    private Button numCombination;
    [SerializeField]
    private Button curBet;
    /// <summary>
    /// A toggle's array index is the kind code stored in illegalItem: 0 feeds FourArray, 1 feeds
    /// ThreeArray, and 2, 3 and 4 feed TwoArray with "F", "M" and "R".
    /// </summary>
    [SerializeField]
    private Toggle[] toggleComb;
    /// <summary>
    /// Shown while the keypad is up; clicking it calls OnClickMask.
    /// </summary>
    [SerializeField]
    private Button maskObj;
    [SerializeField]
    private Button generate;
    /// <summary>
    /// The serialized value is replaced in OnEnable by one of the root's return buttons.
    /// </summary>
    [SerializeField]
    private Button getBackGenerate;
    // 使用Mask滑动
    [SerializeField]
    private GameObject mContent;
    [SerializeField]
    private Text txtMultiple;
    /// <summary>
    /// Summary block that the list methods reparent under mContent and place below the last row.
    /// </summary>
    [SerializeField]
    private GameObject allMoney;

    /// <summary>
    /// Taken from the root in OnEnable; HiddenConbetBtn checks both for null.
    /// </summary>
    private GameObject btnConbet;
    private GameObject btnConbetS;

    /// <summary>
    /// Every stake is multiplied by this. It stays 0 until WriteOddsDisc runs, so every product
    /// made from it is 0 until then.
    /// </summary>
    private int multiple = 0; //当前房间倍数
    /// <summary>
    /// minCoin and maxCoin are compared with stake times multiple in GetAllType.
    /// </summary>
    private int minCoin = 0;// 当前最小投注金额
    private int maxCoin = 0;// 当前最大投注金额

    /// <summary>
    /// While true, Update redraws the list every frame. GetAllType sets it on success; BackMainPage
    /// and ClearGameData clear it.
    /// </summary>
    private bool openUp=false;//是否打开了上部分 T3

    // 当前点击Item的唯一ID
    private int ItemId = 0;
    // 当前点击的按钮
    private GameObject curBtn;
    // 保存toggle限制于数字
    private List<int> illegalItem = new List<int> ();
    // 保存个位、十位、百位、千位输入数字
    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]> ();
    //实时保存数字
    private string curFiveNums = string.Empty;
    //实时保存投注金额
    private string curBetNum = string.Empty;
    //所有类型
    private List<string> allTNums1 = new List<string> ();
    /// <summary>
    /// Rebuilt on each SendBitJudgeCorrect call and read by SendBet.
    /// </summary>
    private List<LotteryProto.oneBet> oneBet = new List<LotteryProto.oneBet> ();

    /// <summary>
    /// Holds default contents until WriteOddsDisc replaces it; supplies blockNum for the block
    /// check and disc for the totals.
    /// </summary>
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom ();

    /// <summary>
    /// InitItemID has an empty body, so only the panel swap takes effect.
    /// </summary>
    void Start ()
    {
        InitItemID ();
        betList.SetActive (false);
        combinations.SetActive (true);
    }

    /// <summary>
    /// The Screen preference picks which layout draws the list: value 1 uses the 80-unit rows,
    /// anything else the 163-unit rows.
    /// </summary>
    void Update ()
    {
        //显示内容，当增加数量或者点击完成重新生成，开启此开关
        if(PlayerPrefs.GetInt("Screen")==1){
            if (openUp) {
                SetShowContentItem ();
            }
        }else{
            if (openUp) {
                SetShowContentItemS ();
            }
        }
        
    }

    void OnEnable ()
    {
        btnConbet = UIGame40Root.GetInstance ().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.GetInstance ().ButtonConbetS.gameObject;
        mask.onClick.AddListener (OnClickMask);
        for (int i = 0; i < toggleComb.Length; i++) {
            // Copy of the loop variable. A C# for loop shares i across iterations, so a lambda
            // capturing i would report toggleComb.Length for every toggle.
            int index = i;
            toggleComb [i].onValueChanged.AddListener ((x) => OnClickToggle (x, index));
        }
        numCombination.onClick.AddListener (OnClickFiveNum);
        curBet.onClick.AddListener (OnClickBetNum);
        maskObj.onClick.AddListener (OnClickMask);
        generate.onClick.AddListener (GetAllType);

        betList.SetActive (false);
        combinations.SetActive (true);

        // onValueChanged fires only on change, so toggles that are already on are read back into
        // illegalItem here.
        illegalItem.Clear ();
        for (int i = 0; i < toggleComb.Length; i++) {
            if (toggleComb [i].isOn) {
                illegalItem.Add (i);
            }
        }
        for (int i = 0; i < objItem.Length; i++) {
            // Must stay paired with the removal in OnDisable; otherwise each enable adds another
            // DeleteItemData call per row event.
            objItem [i].GetComponent<Game3Item> ().clearD += DeleteItemData;
        }

        HiddenConbetBtn (false);
        // OnDisable removes BackMainPage from whichever button is chosen here.
        if (PlayerPrefs.GetInt ("Screen") == 1) {
            getBackGenerate = UIGame40Root.GetInstance ().btnReturnScend;
        } else {
            getBackGenerate = UIGame40Root.GetInstance ().btnReturnScendS;
        }

        getBackGenerate.onClick.AddListener (BackMainPage);
    }

    /// <summary>
    /// Toggles use RemoveAllListeners because the lambdas added in OnEnable have no reference to
    /// remove them by.
    /// </summary>
    void OnDisable ()
    {
        //清除数据实例
        mask.onClick.RemoveListener (OnClickMask);
        for (int i = 0; i < toggleComb.Length; i++) {
            toggleComb [i].onValueChanged.RemoveAllListeners ();
        }
        numCombination.onClick.RemoveListener (OnClickFiveNum);
        curBet.onClick.RemoveListener (OnClickBetNum);
        maskObj.onClick.RemoveListener (OnClickMask);
        generate.onClick.RemoveListener (GetAllType);
        for (int i = 0; i < objItem.Length; i++) {
            objItem [i].GetComponent<Game3Item> ().clearD -= DeleteItemData;
        }

        // Only the combinations are dropped; openUp, curFiveNums and curBetNum keep their values.
        allTNums1.Clear ();

        getBackGenerate.onClick.RemoveListener (BackMainPage);

        HiddenConbetBtn (true);
    }

    #region 生成Item
    void InitItemID ()
    {
    }
    #endregion

    #region 按钮点击事件
    /// <summary>
    /// Makes the digit field the keypad target. curBtn is set before the blink starts because
    /// LoopFlash runs to its first yield at once and reads curBtn.
    /// </summary>
    void OnClickFiveNum ()
    {
        //操作函数
        UIGame40Root.GetInstance ().btnData = UIGame40Root.BtnData.num;
        ButtonData (numCombination.transform);
        curBtn = numCombination.gameObject;
        //判断文本是闪动的空缺或者是有数值
        if (curFiveNums != string.Empty) {
            numCombination.transform.Find ("TextS").gameObject.SetActive (false);
            numCombination.transform.Find ("TextNum").gameObject.SetActive (true);
        } else {
            // An empty field blinks its "TextS" child until ButtonData or a keypad entry stops it.
            StartCoroutine ("LoopFlash");
            (numCombination.transform.Find ("TextNum")).gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Same steps as OnClickFiveNum, for the stake field and curBetNum.
    /// </summary>
    void OnClickBetNum ()
    {

        //操作函数
        UIGame40Root.GetInstance ().btnData = UIGame40Root.BtnData.bet;

        ButtonData (curBet.transform);
        curBtn = curBet.gameObject;
        //判断文本是闪动的空缺或者是有数值
        if (curBetNum != string.Empty) {
            curBet.transform.Find ("TextS").gameObject.SetActive (false);
            curBet.transform.Find ("TextNum").gameObject.SetActive (true);
        } else {
            StartCoroutine ("LoopFlash");
            (curBet.transform.Find ("TextNum")).gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Stops any blink, raises the keypad through the root, highlights the clicked button and shows
    /// maskObj. If a different button was active before, its highlight is removed and its
    /// placeholder restored through NumBtnOrBetBtn.
    /// </summary>
    void ButtonData (Transform btnTrans)
    {
        StopCoroutine ("LoopFlash");
        UIGame40Root.GetInstance ().UpKeysData ();
        UIGame40Root.GetInstance ().ChangeLucklyData ();
        btnTrans.Find ("ImageBg").gameObject.SetActive (true);
        btnTrans.Find ("Texth").gameObject.SetActive (false);
        maskObj.gameObject.SetActive (true);
        // curBtn is null on the first click and after ClearGameData, so there is nothing to
        // restore then. A previous button named "ButtonBet" is treated as the stake field; any
        // other name as the digit field.
        if (curBtn != btnTrans.gameObject && curBtn != null) {
            curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);
            if (curBtn.name == "ButtonBet") {
                NumBtnOrBetBtn (false);
                Debug.Log ("上一个按钮是钱");
            } else {
                NumBtnOrBetBtn (true);
                Debug.Log ("上一个按钮是数字");
            }
        }
    }

    /// <summary>
    /// isNum picks which stored string is checked. When it is empty, the "Texth" placeholder comes
    /// back and "TextS" is hidden, since a stopped blink can leave it visible; otherwise the
    /// placeholder stays hidden.
    /// </summary>
    void NumBtnOrBetBtn (bool isNum)
    {
        //判断上一个点击的按钮是数字还是金额
        if (isNum) {
            //判断上个按钮的值为空还是有值
            if (curFiveNums == string.Empty) {
                curBtn.transform.Find ("Texth").gameObject.SetActive (true);
                curBtn.transform.Find ("TextS").gameObject.SetActive (false);
            } else {
                curBtn.transform.Find ("Texth").gameObject.SetActive (false);
            }
        } else {
            if (curBetNum == string.Empty) {
                curBtn.transform.Find ("Texth").gameObject.SetActive (true);
                curBtn.transform.Find ("TextS").gameObject.SetActive (false);
            } else {
                curBtn.transform.Find ("Texth").gameObject.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Turning a toggle on also closes the keypad and removes the field highlight. illegalItem is a
    /// list, so repeated on events can add an index twice; the generators skip any combination
    /// already present, so the result is the same.
    /// </summary>
    void OnClickToggle (bool x, int i)
    {
        //点击执行的函数
        //当toggle为true,将它的顺序Id放入list
        if (x) {
            toggleComb [i].transform.Find ("Image").gameObject.SetActive (true);
            OnClickMask ();
            illegalItem.Add (i);
            if (curBtn != null && curBtn.transform.Find ("ImageBg") != null) {
                curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);
            }
            Debug.Log ("当前写入:" + i + "  当前长度为:" + illegalItem.Count);
        } else {
            toggleComb [i].transform.Find ("Image").gameObject.SetActive (false);
            // List.Remove drops only the first matching entry.
            illegalItem.Remove (i);
            Debug.Log ("当前移除:" + i + "  当前长度为:" + illegalItem.Count);
        }
    }
    #endregion

    // 接收传过来的值，显示在上面
    public override void WriteGameType (int type)
    {
        curRoomType = type;
    }

    /// <summary>
    /// -1 removes the last digit ("123" becomes "12"); any other value is appended while the string
    /// is shorter than 7, so an eighth digit is ignored. curBtn must already be set by a field
    /// click, because the text is written through it.
    /// </summary>
    public override void ReciveNum (int num)
    {
        //清空num内容以及数字点号
        if (num == -1) {
            if (curFiveNums != string.Empty) {
                curFiveNums = curFiveNums.Substring (0, curFiveNums.Length - 1);
            }
        }
            //添加数字不能超过7位
            else if (curFiveNums.Length < 7) {
            curFiveNums += num;
        }
        //切接收清空就删除所有内容
        if (curFiveNums != string.Empty) {
            StopCoroutine ("LoopFlash");
            (curBtn.transform.Find ("TextNum")).GetComponent<Text> ().text = curFiveNums;
            (curBtn.transform.Find ("TextS")).gameObject.SetActive (false);
            (curBtn.transform.Find ("TextNum")).gameObject.SetActive (true);
        } else {
            (curBtn.transform.Find ("TextNum")).gameObject.SetActive (false);
            StartCoroutine ("LoopFlash");
        }
    }

    /// <summary>
    /// -1 removes the last digit. A 0 is ignored while the field is empty, so the stake never
    /// starts with zero. Further digits are appended up to the root's betCount; with betCount 3,
    /// the inputs 0,1,0,0,5 give "100".
    /// </summary>
    public override void ReciveBet (int bet)
    {
        if (bet == -1) {
            if (curBetNum != string.Empty) {
                curBetNum = curBetNum.Substring (0, curBetNum.Length - 1);
            }
        } else if (curBetNum == string.Empty && bet != 0) {
            curBetNum += bet;
        } else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance ().betCount) {
            curBetNum += bet;
        }

        if (curBetNum != string.Empty) {
            StopCoroutine ("LoopFlash");
            (curBtn.transform.Find ("TextNum")).GetComponent<Text> ().text = curBetNum;
            (curBtn.transform.Find ("TextS")).gameObject.SetActive (false);
            (curBtn.transform.Find ("TextNum")).gameObject.SetActive (true);
        } else {
            (curBtn.transform.Find ("TextNum")).gameObject.SetActive (false);
            StartCoroutine ("LoopFlash");
        }
    }

    public override void ReciveItemId (int item)
    {
        Debug.Log ("当前点击的item为" + item);
    }

    public override void IllegalItem (bool ille)
    {
    }

    // 投注信息发送
    public override void SendBitJudgeCorrect ()
    {
        // Cleared so that entries from an earlier attempt are not sent again.
        oneBet.Clear ();
        for (int i = 0; i < allTNums1.Count; i++) {
            LotteryProto.oneBet obet = new LotteryProto.oneBet ();
            obet.countryType = UIGame40Root.GetInstance ().curCountryId;
            if (UIGame40Root.GetInstance ().curGameId >= 4) {
                obet.roomType = UIGame40Root.GetInstance ().curGameId;
            } else {
                obet.roomType = UIGame40Root.GetInstance ().speace4D;
            }
            // Three-character entries ending in F, M or R come from TwoArray and get betType 3, 4
            // or 5, with only the two digits as betNumber ("12M" gives betType 4 and "12"). Plain
            // three digits give betType 2; four digits give betType 1.
            if (allTNums1[i].Length == 3) {
                if (allTNums1[i].Contains ("F")) {
                    obet.betType = 3;
                    obet.betNumber = allTNums1[i].ToString ().Substring (0, 2);
                } else if (allTNums1[i].Contains ("M")) {
                    obet.betType = 4;
                    obet.betNumber = allTNums1[i].ToString ().Substring (0, 2);
                } else if (allTNums1[i].Contains ("R")) {
                    obet.betType = 5;
                    obet.betNumber = allTNums1[i].ToString ().Substring (0, 2);
                } else {
                    obet.betType = 2;
                    obet.betNumber = allTNums1[i].ToString ();
                }
            } else if (allTNums1[i].Length == 4) {
                obet.betType = 1;
                obet.betNumber = allTNums1[i].ToString ();
            }
            // With speace4D equal to 2 the type is shifted by 20 ("12M" becomes 24), and the block
            // check below compares this shifted type.
            if (UIGame40Root.GetInstance ().speace4D == 2) {
                obet.betType += 20;
            }
            // For every block entry of the same betType, any specalNum equal to the bet number
            // stops the method.
            for (int a = 0; a < curRoomList.blockNum.Length; a++) {
                //4D 3D 2D匹配block单一
                if (obet.betType == curRoomList.blockNum[a].betType) {
                    //具体钱数匹配对象
                    for (int s = 0; s < curRoomList.blockNum[a].detail.Length; s++) {
                        if (obet.betNumber == curRoomList.blockNum[a].detail[s].specalNum) {
                            string tips = obet.betNumber + " is block";
                            UIGame40Root.GetInstance ().ShowMessageTips (tips);
                            return;
                        }
                    }
                }
            }
            obet.odds = 0;
            obet.odds_1 = 0;
            obet.odds_2 = 0;
            // Each bet carries stake times multiple; with stake "5" and multiple 100 that is 500.
            obet.betJetton = long.Parse (curBetNum) * multiple;
            oneBet.Add (obet);
        }

        GameObject msgbox = UGUITools.Push (UGUITools.S_MESSAGEBOX);
        // The dialog opens only when at least one bet was built. OK pops the box and sends; cancel
        // only pops it.
        if (oneBet.Count != 0 && msgbox != null) {
            UIMessageBoxPage pagebox = msgbox.GetComponent<UIMessageBoxPage> ();
            if (pagebox != null) {
                pagebox.OpenMessageBox (enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance ().sendText, x => {
                    UGUITools.Pop (UGUITools.S_MESSAGEBOX);
                    if (x == enBoxType.OK) {
                        Debug.Log ("向服务器发送 赌注信息");
                        SendBet ();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Plays the click sound, serializes oneBet with JsonUtility into a CS_SUBS_SEND_BET message,
    /// pushes the network page and sends the message through UGUITools.
    /// </summary>
    void SendBet ()
    {
        LMMonoSingleton<SoundManager>.GetInstance ().PlaySound (LMMonoSingleton<LocManager>.GetInstance ().GetSoundName (enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string msgContent = JsonUtility.ToJson (new LotteryProto.CS_SUBS_SEND_BET () {
            betLists = oneBet.ToArray ()
        });
        UGUITools.Push (UGUITools.S_NETWORKPAGE);
        UGUITools.SendGameMessageReq (ClientProto.command.CMD_GAME_MESSAGE, "40", LotteryProto.lottery_game_message_id.CS_SUBS_SEND_BET, msgContent);
    }

    public override void StopLucklyAnima ()
    {
    }

    public override void ReciveLucklyNum (int num)
    {
    }

    // 收起键盘并隐藏遮罩
    public override void OnClickMask ()
    {
        UIGame40Root.GetInstance ().DownKeysData ();
        maskObj.gameObject.SetActive (false);
    }

    //清除上一个游戏记录数据
    public override void ClearGameData ()
    {
        //清除当前游戏的选中键盘数字以及投注金额
        numCombination.transform.Find ("TextNum").gameObject.SetActive (false);
        numCombination.transform.Find ("ImageBg").gameObject.SetActive (false);
        numCombination.transform.Find ("TextS").gameObject.SetActive (false);
        numCombination.transform.Find ("Texth").gameObject.SetActive (true);
        curBet.transform.Find ("TextNum").gameObject.SetActive (false);
        curBet.transform.Find ("ImageBg").gameObject.SetActive (false);
        curBet.transform.Find ("TextS").gameObject.SetActive (false);
        curBet.transform.Find ("Texth").gameObject.SetActive (true);
        //取消已经选中的toggle
        for (int i = 0; i < toggleComb.Length; i++) {
            if (toggleComb[i].isOn) {
                toggleComb[i].isOn = false;
                toggleComb[i].transform.Find ("Image").gameObject.SetActive (false);
            }
        }
        for (int i = 0; i < objItem.Length; i++) {
            objItem [i].SetActive (false);
        }
        // Clearing curBtn means the next field click has no earlier button to restore.
        curBtn = null;
        curFiveNums = string.Empty;
        curBetNum = string.Empty;
        //点击的数字
        allTNums1.Clear ();
        openUp=false;
        BackMainPage();
    }
    #region 闪烁
    /// <summary>
    /// Shows "TextS" for 0.7 s and hides it for 0.7 s, then restarts itself by name. Starting it by
    /// string lets StopCoroutine("LoopFlash") stop the chain. curBtn is read at each step, so the
    /// blink follows the current button.
    /// </summary>
    IEnumerator LoopFlash ()
    {
        (curBtn.transform.Find ("TextS")).gameObject.SetActive (true);
        yield return new WaitForSeconds (0.7f);
        (curBtn.transform.Find ("TextS")).gameObject.SetActive (false);
        yield return new WaitForSeconds (0.7f);
        StartCoroutine ("LoopFlash");
    }
    #endregion

    #region 创建不同类型的数字组合
    /// <summary>
    /// The kinds and the stake are checked first. Then stake times multiple must lie within
    /// [minCoin, maxCoin]; with stake "5" and multiple 100, 500 is compared with the limits.
    /// </summary>
    void GetAllType ()
    {
        //判断整体输入是否完整
        string tips = "has the wrong type or amount";
        if (illegalItem.Count <= 0 || curBetNum == string.Empty) {
            UIGame40Root.GetInstance ().ShowMessageTips (tips);
            return;
        }
        //判断num 是否规定范围
        tips = "The bet must be >=" + minCoin+"and less than <="+maxCoin;
        if (int.Parse (curBetNum) * multiple < minCoin || int.Parse (curBetNum) * multiple > maxCoin) {
            UIGame40Root.GetInstance ().ShowMessageTips (tips);
            return;
        }
        //清空之前的数据 重新生成
        allTNums1.Clear ();
        //创建char数组，进行数组的变化
        char[] nums = curFiveNums.ToCharArray ();
        Array.Sort (nums);
        //最后要显示出来的tips
        enLanguage_Lottery keyStr = enLanguage_Lottery.KEY_NONE;
        keyStr = enLanguage_Lottery.KEY_NONE;
        // Sorted so that TwoArray runs in toggle-index order (F, then M, then R), which fixes the
        // list order.
        illegalItem.Sort ();
        // Two digits with both toggles 0 and 1 on, three digits with toggle 0 on, or fewer than
        // two digits give a tip. FourArray adds nothing for fewer than four digits, so two digits
        // with only toggle 0 on reach the list panel with nothing added.
        if (nums.Length == 2) {
            //2位 只有2,6 可选
            if (illegalItem.Contains (0) && illegalItem.Contains (1)) {
                keyStr = enLanguage_Lottery.KEY_GAMENAME_DONT4D;
            } else {
                ChangeType (nums);
            }
        } else if (nums.Length == 3) {
            //3位 只有0123456全可以
            if (!illegalItem.Contains (0)) {
                ChangeType (nums);
            } else {
                Debug.Log ("数字错误");
                keyStr = enLanguage_Lottery.KEY_GAMENAME_DONT3D;
            }
        } else if (nums.Length >= 4) {
            //4位 都可以
            ChangeType (nums);
        } else {
            keyStr = enLanguage_Lottery.KEY_GAMENAME_DONTNumber;
        }
        //提示语言
        if (keyStr != enLanguage_Lottery.KEY_NONE) {
            GameObject tipsObj = UGUITools.Push (UGUITools.S_TIPSPAGE);
            if (tipsObj != null) {
                UITipsPage pagetip = tipsObj.GetComponent<UITipsPage> ();
                if (pagetip != null) {
                    string teststr = LMMonoSingleton<LocManager>.GetInstance ().GetText (keyStr);
                    pagetip.OpenTipsPage (teststr, 1.0f);
                }
            }
        } else {
            HiddenConbetBtn (true);
            betList.SetActive (true);
            combinations.SetActive (false);
            openUp = true;
            getBackGenerate.gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Four-digit combinations are added before three-digit ones, then two-digit ones for each
    /// selected kind from 2 to 4.
    /// </summary>
    void ChangeType (char[] digits)
    {
        if (illegalItem.Contains (0) && illegalItem.Contains (1)) {
            FourArray (digits);
            ThreeArray (digits);
        } else if (illegalItem.Contains (1)) {
            ThreeArray (digits);
        } else if (illegalItem.Contains (0)) {
            FourArray (digits);
        }
        for (int i = 0; i < illegalItem.Count; i++) {
            if (illegalItem[i] == 2) {
                TwoArray (digits, "F");
            } else if (illegalItem[i] == 3) {
                TwoArray (digits, "M");
            } else if (illegalItem[i] == 4) {
                TwoArray (digits, "R");
            }
        }
    }

    /// <summary>
    /// Lists ordered picks of four distinct positions. The outer skip drops a first digit equal to
    /// the previous sorted digit, and Contains removes the other repeats. "1123" gives 12 entries;
    /// "12345" gives 5·4·3·2 = 120.
    /// </summary>
    void FourArray (char[] digits)
    {
        for (int i = 0; i < digits.Length; i++) {
            if (i < digits.Length && i >= 1 && digits[i] == digits[i - 1]) {
                continue;
            }
            for (int j = 0; j < digits.Length; j++) {
                if (j == i) {
                    continue;
                }
                for (int m = 0; m < digits.Length; m++) {
                    if (j == m || m == i) {
                        continue;
                    }
                    for (int n = 0; n < digits.Length; n++) {
                        if (m == n || n == j || n == i) {
                            continue;
                        }
                        string combo = digits[i].ToString () + digits[j].ToString () + digits[m].ToString () + digits[n].ToString ();
                        if (!allTNums1.Contains (combo)) {
                            allTNums1.Add (combo);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ordered picks of three distinct positions, deduplicated the same way. "123" gives 6 entries;
    /// "112" gives 3 (112, 121, 211).
    /// </summary>
    void ThreeArray (char[] digits)
    {
        for (int i = 0; i < digits.Length; i++) {
            if (i < digits.Length && i >= 1 && digits[i] == digits[i - 1]) {
                continue;
            }
            for (int j = 0; j < digits.Length; j++) {
                if (j == i) {
                    continue;
                }
                for (int m = 0; m < digits.Length; m++) {
                    if (j == m || m == i) {
                        continue;
                    }
                    string combo = digits[i].ToString () + digits[j].ToString () + digits[m].ToString ();
                    if (!allTNums1.Contains (combo)) {
                        allTNums1.Add (combo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ordered pairs of distinct positions with the kind letter appended. "123" with "F" gives 12F,
    /// 13F, 21F, 23F, 31F and 32F; "11" gives only 11F.
    /// </summary>
    void TwoArray (char[] digits, string type)
    {
        for (int i = 0; i < digits.Length; i++) {
            if (i < digits.Length && i >= 1 && digits[i] == digits[i - 1]) {
                continue;
            }
            for (int j = 0; j < digits.Length; j++) {
                if (j == i) {
                    continue;
                }
                string combo = digits[i].ToString () + digits[j].ToString () + type;
                if (!allTNums1.Contains (combo)) {
                    allTNums1.Add (combo);
                }

            }
        }
    }
    #endregion

    // 当Item删除时，删除对应集合的数据
    void DeleteItemData (int curItemId)
    {
        //删掉集合数据-重新显示
        allTNums1.RemoveAt (curItemId);
        for (int i = 0; i < 10; i++) {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game3Item> ().curItemId >= curItemId) {
                objItem [i].SetActive (false);
            }
        }
    }

    #region 显示投注信息
    /// <summary>
    /// Rows are 80 units tall and the window covers eight ids from mixh. A content y of 250 gives
    /// mixh 3, so ids 3 to 10 are drawn.
    /// </summary>
    void SetShowContentItem ()
    {
        #region 滑动
        float curHeight = mContent.transform.localPosition.y; //移动时滑动的距离
        int mixh = curHeight < 0 ? 0 : (int)curHeight / 80;
        int maxh = mixh + 8;

        // 出现过Id，不用改变位置了。
        for (int i = 0; i < 8; i++) {
            // At most one row outside the window is hidden per call because of the break; Update
            // calls this every frame, so the rest go in later frames.
            if (objItem[i].GetComponent<Game3Item> ().curItemId < mixh || objItem[i].GetComponent<Game3Item> ().curItemId >= maxh) {
                objItem [i].SetActive (false);
                break;
            }
        }

        string roomInfo = null;
        Game3Item cardItem = null;
        for (int i = mixh >= 0 ? mixh : 0; i < allTNums1.Count && i < maxh; i++) {
            roomInfo = allTNums1[i];
            WriteCardData (cardItem, i, roomInfo, false);
        }
        // The height is never less than 438. Five entries (400) give 438; six give 480 + 160 =
        // 640.
        mContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (300, allTNums1.Count * 80 < 438 ? 438 : allTNums1.Count * 80 + 160);
        //底部信息显示
        allMoney.transform.SetParent (mContent.transform);
        allMoney.SetActive (true);
        allMoney.transform.localPosition = new Vector2 (529, -allTNums1.Count * 80 - 60);
        // The three amounts are stake·multiple·count, then the per-bet discount using
        // disc_2d/10000 and truncated before multiplying by count, then stake·multiple·(1 −
        // disc_2d/10000)·count truncated once. With stake 10, multiple 2, disc_2d 1000 and 6
        // entries: 120, 12 and 108.
        allMoney.transform.Find ("TextBet").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator (long.Parse (curBetNum) * multiple * allTNums1.Count);
        allMoney.transform.Find ("TextDis").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator ((long)((long.Parse (curBetNum) * multiple) * (curRoomList.disc.disc_2d / 10000.0f)) * allTNums1.Count);
        allMoney.transform.Find ("TextSub").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator ((long)(int.Parse (curBetNum) * multiple * (1 - curRoomList.disc.disc_2d / 10000.0f) * allTNums1.Count));
        #endregion
    }

    /// <summary>
    /// Same steps as SetShowContentItem with 163-unit rows, a nine-id window, width 1100, extra
    /// height 300 and the summary 80 below the last row. Two entries (326) still give the minimum
    /// height of 438.
    /// </summary>
    void SetShowContentItemS ()
    {
        #region 滑动
        float curHeight = mContent.transform.localPosition.y; //移动时滑动的距离
        int mixh = curHeight < 0 ? 0 : (int)curHeight / 163;
        int maxh = mixh + 9;

        // 出现过Id，不用改变位置了。
        for (int i = 0; i < 9; i++) {
            if (objItem[i].GetComponent<Game3Item> ().curItemId < mixh || objItem[i].GetComponent<Game3Item> ().curItemId >= maxh) {
                objItem [i].SetActive (false);
                break;
            }
        }

        string roomInfo = null;
        Game3Item cardItem = null;
        for (int i = mixh >= 0 ? mixh : 0; i < allTNums1.Count && i < maxh; i++) {
            roomInfo = allTNums1[i];
            WriteCardData (cardItem, i, roomInfo, true);
        }
        mContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1100, allTNums1.Count * 163 < 438 ? 438 : allTNums1.Count * 163 + 300);
        //底部信息显示
        allMoney.transform.SetParent (mContent.transform);
        allMoney.SetActive (true);
        allMoney.transform.localPosition = new Vector2 (571.5f, -allTNums1.Count * 163 - 80);
        allMoney.transform.Find ("TextBet").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator (long.Parse (curBetNum) * multiple * allTNums1.Count);
        allMoney.transform.Find ("TextDis").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator ((long)((long.Parse (curBetNum) * multiple) * (curRoomList.disc.disc_2d / 10000.0f)) * allTNums1.Count);
        allMoney.transform.Find ("TextSub").GetComponent<Text> ().text = MoneyConvert.GetThousandsSeparator ((long)(int.Parse (curBetNum) * multiple * (1 - curRoomList.disc.disc_2d / 10000.0f) * allTNums1.Count));
        #endregion
    }

    // 写入卡牌数据
    void WriteCardData (Game3Item cardItem, int i, string roomInfo, bool isShu)
    {
        //要显示的东西，先看object池是否有，若没有，再创建。
        bool isNew = false;
        cardItem = null;
        for (int j = 0; j < objItem.Length; j++) {
            if (objItem [j].gameObject.activeSelf && objItem [j].GetComponent<Game3Item> ().curItemId == i) {
                isNew = true;
                break;
            }
        }

        //池中没有现成的，找一个缓存里的
        if (!isNew) {
            for (int j = 0; j < objItem.Length; j++) {
                if (!objItem [j].gameObject.activeSelf) {
                    cardItem = objItem [j].GetComponent<Game3Item> ();
                    break;
                }
            }

            /* 新出现的，创建。
             * 这里是创建，但无论如何这个item处于游戏池之中。在运行。
             * 是否找到 - 新游戏是否开始 - 数据是否不为空*/
            if (cardItem != null && roomInfo != "0" && roomInfo != string.Empty && roomInfo != null) {
                cardItem.gameObject.SetActive (true);
                float position = 0;
                // y comes from the Screen preference: with value 1, index 2 sits at 2·(−80) − 40 =
                // −200. x comes from isShu instead, which Update passes as true for the other
                // layout.
                if (PlayerPrefs.GetInt ("Screen") == 1) {
                    position = i * (-80) - 40;
                } else {
                    position = i * (-163) - 82;
                }
                cardItem.GetComponent<Game3Item> ().SetDisplay (i, curBetNum, allTNums1[i], curRoomList);
                if (isShu) {
                    cardItem.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (568, position);
                } else {
                    cardItem.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (538, position);
                }
            }
        }
    }
    #endregion
    //返回主页面
    void BackMainPage ()
    {
        HiddenConbetBtn (false);
        openUp = false;
        combinations.SetActive (true);
        betList.SetActive (false);
        if (getBackGenerate != null) {
            getBackGenerate.gameObject.SetActive (false);
        }
        for (int i = 0; i < objItem.Length; i++) {
            objItem [i].SetActive (false);
        }
    }

    #region 读取消息赔率
    /// <summary>
    /// Must run before GetAllType, because until then multiple is 0 and each range check compares 0
    /// with the limits.
    /// </summary>
    public override void WriteOddsDisc (LotteryProto.oneRoom roomData)
    {
        curRoomList = roomData;
        txtMultiple.text = "(x" + roomData.multiple.ToString () + ")";
        minCoin = roomData.minBet;
        maxCoin = roomData.maxBet;
        multiple = roomData.multiple;
    }
    #endregion
    /// <summary>
    /// true shows both buttons and false hides them; they are null until OnEnable fetches them.
    /// </summary>
    void HiddenConbetBtn (bool isShow)
    {
        if (btnConbet != null) {
            btnConbet.SetActive (isShow);
        }

        if (btnConbetS != null) {
            btnConbetS.SetActive (isShow);
        }
    }
}
