/*
 * Runs the lottery lobby page, keeping two parallel sets of widgets in step: an unsuffixed set and
 * an S-suffixed set under the Vertical header. OpenRoomPage records the game ID, subscribes to the
 * game-message and lobby-word events, and sends the room-list query and the box request. When a
 * country-list message arrives, ProvessCountryList shows the country buttons, starts the
 * countdowns and fills gameList, countryName and the video list. OnClickMain, OnClickTypeA and
 * OnClickTypeB then read gameList, mCountyrID and speace4D to send the room-enter request. The
 * PlayerPrefs key "Screen" picks which widget set the video methods drive, and OnClickSetting
 * switches that key between 1 and 2.
 */
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OnClickSetting calls GetComponent&lt;UIWhirlSet&gt;() on this GameObject, so a UIWhirlSet must
/// be attached here or a settings click throws NullReferenceException.
/// </summary>
public class UILotteryPage : MonoBehaviour
{
    /// <summary>
    /// Indexed by country type: ProvessCountryList uses each value in haveCountryTypes directly as
    /// an index. OnEnable wires only index 1 and up, so slot 0 never gets a click handler. Every
    /// loop also indexes countryBtnS with the same index, so countryBtnS needs at least as many
    /// entries as this array.
    /// </summary>
    [SerializeField]
    private Button[] countryBtn;
    [SerializeField]
    private GameObject countryPage;

    [SerializeField]
    private GameObject choosePage;

    [SerializeField]
    private Button betList;

    [SerializeField]
    private Button cashier;

    [SerializeField]
    private Button transaction;

    [SerializeField]
    private Button prizeNum;

    [SerializeField]
    private Button rules;

    [SerializeField]
    private Button mail;

    [SerializeField]
    private Button setting;

    [SerializeField]
    private Button returnCountry;

    [SerializeField]
    private Button typeA;

    [SerializeField]
    private Button typeB;

    [SerializeField]
    private Button closeChoose;

    [SerializeField]
    private Button openVideo;

    [SerializeField]
    private GameObject videoObj;

    

    /// <summary>
    /// Static panel shown for CHINA4D entries whose status is haveImage; OnClickToggle writes the
    /// first draw time into its first child's Text.
    /// </summary>
    [SerializeField]
    private GameObject china4Dimag;

    

    /// <summary>
    /// Static panel for other countries' haveImage entries; OnClickToggle expects children
    /// "Image1/Text1" and "Image2/Text2" and fills one or both of them.
    /// </summary>
    [SerializeField]
    private GameObject indoImage;

    [SerializeField]
    private GameObject titleChina4D;

    [SerializeField]
    private GameObject titleIndo;
    /// <summary>
    /// Used only while PlayerPrefs "Screen" is 1; m_LiveStreamS is used for every other value.
    /// </summary>
    [SerializeField]
    private UILotteryLiveStream m_LiveStream;
    #region 直屏
    /// <summary>
    /// Each field below mirrors the unsuffixed field of the same name, and almost every handler
    /// updates both copies together.
    /// </summary>
    [Space(10)]
    [Header("Vertical")]
    [SerializeField]
    private Button[] countryBtnS;
    [SerializeField]
    private GameObject countryPageS;

    [SerializeField]
    private GameObject choosePageS;

    [SerializeField]
    private Button betListS;

    [SerializeField]
    private Button cashierS;

    [SerializeField]
    private Button transactionS;

    [SerializeField]
    private Button prizeNumS;

    [SerializeField]
    private Button rulesS;

    [SerializeField]
    private Button mailS;

    [SerializeField]
    private Button settingS;

    [SerializeField]
    private Button returnCountryS;

    [SerializeField]
    private Button typeAS;

    [SerializeField]
    private Button typeBS;

    [SerializeField]
    private Button closeChooseS;

    [SerializeField]
    private Button openVideoS;

    [SerializeField]
    private GameObject videoObjS;

    

    [SerializeField]
    private GameObject china4DimagS;


    [SerializeField]
    private GameObject indoImageS;

    [SerializeField]
    private GameObject titleChina4DS;

    [SerializeField]
    private GameObject titleIndoS;
    [SerializeField]
    private UILotteryLiveStream m_LiveStreamS;
    /// <summary>
    /// Video entries from the last country list with a non-empty vidioShow. The field stays null
    /// until one arrives, and InitBtnN and OnClickToggle index it directly, so they must not run
    /// before then. A later list with no videos keeps the old array.
    /// </summary>
    private oneVeido[] gameMsg1;

    

    /// <summary>
    /// 当前从游戏服拿到的房间ID
    /// </summary>
    string mGameID = null;
    /// <summary>
    /// 当前客户端选择的国家ID
    /// </summary>
    int mCountyrID = 0;
    /// <summary>
    /// 下次查询JeackPot的时间
    /// </summary>
    float mNextQueryJeackPotTime = 0.0f;
    #endregion
    /// <summary>
    /// 存储对应国家对应的玩法
    /// </summary>
    private Dictionary<int, int[]> gameList = new Dictionary<int, int[]>();
    /// <summary>
    /// 点击的4D房间类型
    /// </summary>
    private int speace4D = -1;
    /// <summary>
    /// 存储国家ID及名字
    /// </summary>
    private Dictionary<int, string> countryName = new Dictionary<int, string>();
    /// <summary>
    /// 存储国家按钮开盘倒计时
    /// </summary>
    private Dictionary<int, float> openLeftSecond = new Dictionary<int, float>();
    // Use this for initialization
    void Start()
    {
        //播放背景音乐
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_LOST_BG), true);
    }


    /// <summary>
    /// Moves mNextQueryJeackPotTime 10 seconds ahead each time the game clock passes it;
    /// ProvessCountryList also resets it to now plus 10.
    /// </summary>
    void Update()
    {
        if (Time.time > mNextQueryJeackPotTime)
        {
            mNextQueryJeackPotTime = Time.time + 10.0f;
        }
    }

    /// <summary>
    /// 监听按钮的点击
    /// </summary>
    void OnEnable()
    {
        // Starts at 1, so slot 0 is neither hidden nor wired here. Every country button is hidden
        // until a country list turns the present ones back on.
        for (int i = 1; i < countryBtn.Length; ++i)
        {
            // Copied into a fresh local on each pass so that each lambda captures its own country
            // type and not the shared loop variable.
            int countryType = i;
            countryBtn[i].gameObject.SetActive(false);
            // Anonymous lambdas can't be taken back with RemoveListener, so OnDisable clears these
            // buttons with RemoveAllListeners.
            countryBtn[i].onClick.AddListener(() =>
            {
                OnClickMain(countryType);
            });

            countryBtnS[i].gameObject.SetActive(false);
            countryBtnS[i].onClick.AddListener(() =>
            {
                OnClickMain(countryType);
            });
        }
        // Every listener added here is removed in OnDisable, so disabling and re-enabling the page
        // does not stack duplicate handlers.
        returnCountry.onClick.AddListener(OnClickReturnCountry);
        cashier.onClick.AddListener(OnClickCashier);
        setting.onClick.AddListener(OnClickSetting);
        mail.onClick.AddListener(OnClickMaile);
        rules.onClick.AddListener(OnClickRule);
        betList.onClick.AddListener(OnClickBetList);
        transaction.onClick.AddListener(OnClickTransaction);
        prizeNum.onClick.AddListener(OnClickPrizeNumber);
        typeA.onClick.AddListener(OnClickTypeA);
        typeB.onClick.AddListener(OnClickTypeB);
        closeChoose.onClick.AddListener(OnClickCloseChoose);
        openVideo.onClick.AddListener(OnClickVideo);
        // openVideoS is wired here next to openVideo, and both call the same OnClickVideo handler.
        openVideoS.onClick.AddListener(OnClickVideo);

        returnCountryS.onClick.AddListener(OnClickReturnCountry);
        cashierS.onClick.AddListener(OnClickCashier);
        settingS.onClick.AddListener(OnClickSetting);
        mailS.onClick.AddListener(OnClickMaile);
        rulesS.onClick.AddListener(OnClickRule);
        betListS.onClick.AddListener(OnClickBetList);
        transactionS.onClick.AddListener(OnClickTransaction);
        prizeNumS.onClick.AddListener(OnClickPrizeNumber);
        typeAS.onClick.AddListener(OnClickTypeA);
        typeBS.onClick.AddListener(OnClickTypeB);
        closeChooseS.onClick.AddListener(OnClickCloseChoose);

    }

    void OnDisable()
    {
        for (int i = 1; i < countryBtn.Length; ++i)
        {
            // Removes every listener on these buttons, including any added outside this class.
            countryBtn[i].onClick.RemoveAllListeners();
            countryBtnS[i].onClick.RemoveAllListeners();
        }
        returnCountry.onClick.RemoveListener(OnClickReturnCountry);
        cashier.onClick.RemoveListener(OnClickCashier);
        setting.onClick.RemoveListener(OnClickSetting);
        mail.onClick.RemoveListener(OnClickMaile);
        rules.onClick.RemoveListener(OnClickRule);
        betList.onClick.RemoveListener(OnClickBetList);
        transaction.onClick.RemoveListener(OnClickTransaction);
        prizeNum.onClick.RemoveListener(OnClickPrizeNumber);
        typeA.onClick.RemoveListener(OnClickTypeA);
        typeB.onClick.RemoveListener(OnClickTypeB);
        closeChoose.onClick.RemoveListener(OnClickCloseChoose);
        openVideo.onClick.RemoveListener(OnClickVideo);
        openVideoS.onClick.RemoveListener(OnClickVideo);

        returnCountryS.onClick.RemoveListener(OnClickReturnCountry);
        cashierS.onClick.RemoveListener(OnClickCashier);
        settingS.onClick.RemoveListener(OnClickSetting);
        mailS.onClick.RemoveListener(OnClickMaile);
        rulesS.onClick.RemoveListener(OnClickRule);
        betListS.onClick.RemoveListener(OnClickBetList);
        transactionS.onClick.RemoveListener(OnClickTransaction);
        prizeNumS.onClick.RemoveListener(OnClickPrizeNumber);
        typeAS.onClick.RemoveListener(OnClickTypeA);
        typeBS.onClick.RemoveListener(OnClickTypeB);
        closeChooseS.onClick.RemoveListener(OnClickCloseChoose);

        // Only the lobby-word subscription is dropped here. The game-message subscription stays
        // until OnDestroy, so country lists still reach a disabled page.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
    }

    void OnDestroy()
    {
        // GetInstanceWithoutCreate is used so that teardown does not create a new event singleton
        // just to unsubscribe from it.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        }
        // Gives rotation back to the device in all four orientations when the page is destroyed.
        UnityEngine.Screen.orientation = ScreenOrientation.AutoRotation;
        UnityEngine.Screen.autorotateToPortrait = true;
        UnityEngine.Screen.autorotateToLandscapeLeft = true;
        UnityEngine.Screen.autorotateToLandscapeRight = true;
        UnityEngine.Screen.autorotateToPortraitUpsideDown = true;
        // Ends any TimeCountDown coroutines still running on this behaviour.
        StopAllCoroutines();
    }
    #region 打开房间
    /// <summary>
    /// 打开游戏房
    /// </summary>
    /// <param name="strGameID"></param>
    public void OpenRoomPage(string strGameID)
    {
        // Every later room-enter request from this page sends this ID.
        mGameID = strGameID;
        // Unsubscribing before subscribing keeps exactly one registration, even when OpenRoomPage
        // is called more than once.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(strGameID, -8);

        // Subscribed before SendBoxShowRequest sends, so a reply raised on this event already has
        // a handler waiting.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_LOBBY_WORD_7POKER, HandleLobbyBoxShowEvent);
        SendBoxShowRequest();
    }
    #endregion
    #region 事件处理
    private void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        // The cast throws InvalidCastException if this event ever carries any other argument type.
        Game40_EventArgs_GameMsg mArgs = (Game40_EventArgs_GameMsg)args;
        bool bIsClose = false;

        Debug.Log("显示当前的CMD" + mArgs.iCmd);
        switch (mArgs.iCmd)
        {
            case (int)LotteryProto.command.SUBS_QUERY_ROOMLIST:
                break;
            case (int)LotteryProto.command.SUBS_QUERY_COUNTRYLISTS:
                break;
        }

        // Nothing in the switch above sets bIsClose, so control always reaches the dispatch below.
        if (bIsClose) return;
        switch (mArgs.iCmd)
        {
            // Only the country-list command is acted on. Its payload comes in the mRoomList field,
            // typed as SC_SUBS_QUERY_COUNTRYLIST.
            case (int)LotteryProto.command.SUBS_QUERY_COUNTRYLISTS:
                ProvessCountryList(mArgs.mRoomList);
                break;
        }
    }

    private void HandleJackpotAndPlayerCountPushEvent(int iEventID, System.Object args)
    {
        EventArgs_PlayerCountAndJackPot mArgs = (EventArgs_PlayerCountAndJackPot)args;
        SC_CMD_QUERY_ROOM_PLAYER_COUNT JackpotAndPlayerCount = mArgs.mPlayerCountAndJackpotPushRes;

    }
    /// <summary>
    /// 处理国家列表信息
    /// </summary>
    /// <param name="gameMsg"></param>
    void ProvessCountryList(SC_SUBS_QUERY_COUNTRYLIST gameMsg)
    {
        // Receiving a list pushes the next query time 10 seconds out.
        mNextQueryJeackPotTime = Time.time + 10.0f;
        openLeftSecond.Clear();
        // Closes the waiting page pushed by OnClickMain or OnClickBetList.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        // An empty haveCountryTypes falls to the else branch, which hides every button in both
        // sets.
        if (gameMsg.haveCountryTypes.Length > 0)
        {
            for (int i = 0; i < gameMsg.haveCountryTypes.Length; i++)
            {
                // Country types that appear in haveCountryTypes are switched on. Buttons not named
                // keep whatever visibility they had before.
                countryBtn[gameMsg.haveCountryTypes[i]].gameObject.SetActive(true);
                countryBtnS[gameMsg.haveCountryTypes[i]].gameObject.SetActive(true);
                // Searches countryList for the entry with the same countryType and stops at the
                // first match.
                for (int j = 0; j < countryBtn.Length; j++)
                {
                    if (gameMsg.haveCountryTypes[i] == gameMsg.countryList[j].countryType)
                    {
                        countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image").gameObject.SetActive(true);
                        countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image").gameObject.SetActive(true);
                        // Three cases. If betting is open with seconds left, the button counts
                        // down and shows openShowStr. If closed with a non-empty notOpenShowStr,
                        // it shows a fixed date in red at size 25. Otherwise the info panel is
                        // hidden.
                        if (gameMsg.countryList[j].betIsOpen && gameMsg.countryList[j].openLeftSecond != 0)
                        {
                            // Each set gets its own coroutine. For example, 3725 seconds first
                            // shows "01:02:05" and then counts down once per second.
                            StartCoroutine(TimeCountDown(gameMsg.countryList[j].openLeftSecond, countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>()));
                            StartCoroutine(TimeCountDown(gameMsg.countryList[j].openLeftSecond, countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>()));
                            //总共下督多少钱
                            countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTotal").GetComponent<Text>().text = gameMsg.countryList[j].openShowStr;
                            countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTotal").GetComponent<Text>().text = gameMsg.countryList[j].openShowStr;
                        }
                        else if (gameMsg.countryList[j].notOpenShowStr != null && gameMsg.countryList[j].notOpenShowStr.Length > 0)
                        {
                            countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>().text = gameMsg.countryList[j].notOpenShowDate;
                            countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>().text = gameMsg.countryList[j].notOpenShowDate;
                            countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTotal").GetComponent<Text>().text = gameMsg.countryList[j].notOpenShowStr;
                            countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTotal").GetComponent<Text>().text = gameMsg.countryList[j].notOpenShowStr;
                            countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>().color = Color.red;
                            countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>().color = Color.red;
                            countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>().fontSize = 25;
                            countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image/TextTime").GetComponent<Text>().fontSize = 25;
                        }
                        else
                        {
                            countryBtn[gameMsg.haveCountryTypes[i]].transform.Find("Image").gameObject.SetActive(false);
                            countryBtnS[gameMsg.haveCountryTypes[i]].transform.Find("Image").gameObject.SetActive(false);
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            // Starts at 0, so this also hides slot 0, which OnEnable never touches.
            for (int i = 0; i < countryBtn.Length; i++)
            {
                countryBtn[i].gameObject.SetActive(false);
                countryBtnS[i].gameObject.SetActive(false);
            }
        }
        // Both maps are rebuilt from countryList. Dictionary.Add throws ArgumentException if one
        // message repeats a countryType.
        gameList.Clear();
        countryName.Clear();
        for (int j = 0; j < gameMsg.countryList.Length; j++)
        {
            // OnClickMain reads these room-type lists. countryName is handed to the bet-history
            // and winning-number pages.
            gameList.Add(gameMsg.countryList[j].countryType, gameMsg.countryList[j].roomTypeList);
            countryName.Add(gameMsg.countryList[j].countryType, gameMsg.countryList[j].showName);
        }
        // The video button shows only when vidioShow has entries. SetDownButtonPos gets true in
        // that case and false when there are none.
        if (gameMsg.vidioShow == null || gameMsg.vidioShow.Length == 0)
        {
            openVideo.gameObject.SetActive(false);
            openVideoS.gameObject.SetActive(false);
            SetDownButtonPos(false);
        }
        else
        {
            openVideo.gameObject.SetActive(true);
            openVideoS.gameObject.SetActive(true);
            SetDownButtonPos(true);
            gameMsg1 = gameMsg.vidioShow;
        }
 

        int index = 0;
        // On failure, a reason that parses as an integer is used as a localisation key. For
        // example, "12" shows GetText((enLanguage)12), while any other text such as "busy" is
        // shown as it is.
        if (!gameMsg.result)
        {
            GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (tipsObj != null)
            {
                UITipsPage tips = tipsObj.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    if (int.TryParse(gameMsg.reason, out index))
                    {
                        tips.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)int.Parse(gameMsg.reason)), 1f);
                    }
                    else {
                        tips.OpenTipsPage(gameMsg.reason, 1f);
                    }
                }
            }
        }
    }

    #endregion
    #region 按钮点击事件
    //返回大厅
    void OnClickReturnCountry()
    {
        // Plays two click sounds, the lottery click and SoundConfig.CLICK, before closing the room
        // page.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UnityEngine.Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        UILobbyForVerticalReal.GetInstance().CloseRoomPage();
    }

    /// <summary>
    /// a is the clicked button's index, which the code uses as the country type and as the key into
    /// gameList.
    /// </summary>
    void OnClickMain(int a)
    {
        mCountyrID = a;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // The indexer throws KeyNotFoundException if the last country list had no entry for a. An
        // empty or null list skips type selection and still falls through to the send below, using
        // whatever speace4D last held.
        if (gameList[a] == null || gameList[a].Length == 0)
        {
            //房东服务器未开放这个国家
        }
        else
        {
            // Wraps the int array so Contains can test for room types 1 and 2.
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList(gameList[a]);
            // When both types are offered, the player chooses on the choose page. The early return
            // means no request is sent until OnClickTypeA or OnClickTypeB runs.
            if (arrayList.Contains(1) && arrayList.Contains(2))
            {
                string typeBText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_CNTYPETYPEB);
                // Replaces the {CM} placeholder in the localised label with a comma.
                typeBText = typeBText.Replace("{CM}", ",");
                typeB.transform.Find("Text").GetComponent<Text>().text = typeBText;
                typeBS.transform.Find("Text").GetComponent<Text>().text = typeBText;
                choosePage.SetActive(true);
                choosePageS.SetActive(true);
                return;
            }
            else if (arrayList.Contains(1))
            {
                speace4D = 1;
            }
            else if (arrayList.Contains(2))
            {
                speace4D = 2;
            }
            else
            {
                // Neither type 1 nor type 2 is offered. For example, {3} gives -1, which the send
                // below turns into sub-type 0.
                speace4D = -1;
            }
            UGUITools.Push(UGUITools.S_WAITPAGE, false);
        }
        // Maps speace4D to the sub-type argument: 1 sends 0, 2 sends 1, and -1 sends 0.
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mCountyrID.ToString(), speace4D == -1 ? 0 : speace4D - 1);
        // Saved so the value can be read back later under the same "Special4D" key.
        PlayerPrefs.SetInt("Special4D", speace4D);
    }

    void OnClickTypeA()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // Type A always sends sub-type 0. The choose pages are left open here; only
        // OnClickCloseChoose hides them.
        speace4D = 1;
        PlayerPrefs.SetInt("Special4D", speace4D);
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mCountyrID.ToString(), speace4D - 1);
    }

    void OnClickTypeB()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // Type B always sends sub-type 1.
        speace4D = 2;
        PlayerPrefs.SetInt("Special4D", speace4D);
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameID, mCountyrID.ToString(), speace4D - 1);
    }

    void OnClickCloseChoose()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        choosePage.SetActive(false);
        choosePageS.SetActive(false);

    }
    //开盘结果  注单
    void OnClickBetList()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // The waiting page is pushed first, and ProvessCountryList pops it when the next country
        // list arrives.
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        GameObject betListObj = UGUITools.Push(UGUITools.S_GAME40_BETLIST, GameConfig.GAME_NAME_LOTTERY);
        if (betListObj != null)
        {
            // Country names are passed in before OpenHistory, which this code calls next.
            betListObj.GetComponent<UIGame40HisBetList>().InitCountryName(countryName);
            betListObj.GetComponent<UIGame40HisBetList>().OpenHistory(0, false);
        }


    }
    //帐变记录
    void OnClickTransaction()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UnityEngine.Debug.Log("银行存取记录");
        GameObject bankRecordObj = UGUITools.Push(UGUITools.S_BANKRECORDPAGE, false);
        if (bankRecordObj != null)
        {
            UIBankRecordPage bankRecordPage = bankRecordObj.GetComponent<UIBankRecordPage>();
            // The page's UIWhirlScp is swapped for a UIWhirlSet. Destroy takes effect at the end
            // of the frame, so both components exist briefly.
            UIWhirlScp uiWhirlScp = bankRecordObj.GetComponent<UIWhirlScp>();
            if (uiWhirlScp != null)
            {
                Destroy(bankRecordObj.GetComponent<UIWhirlScp>());
            }
            bankRecordObj.AddComponent<UIWhirlSet>();
            
            if (bankRecordPage != null)
            {
                bankRecordPage.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
            }
        }

    }
    //中奖号码
    void OnClickPrizeNumber()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        GameObject lotteryNumberObj = UGUITools.Push(UGUITools.S_GAME40_NUMBER, GameConfig.GAME_NAME_LOTTERY);
        if (lotteryNumberObj != null)
        {
            lotteryNumberObj.GetComponent<UIGame40LotteryNumber>().InitCountryName(countryName);
            lotteryNumberObj.GetComponent<UIGame40LotteryNumber>().OpenWinnerNumber(0, false);
        }
    }

    //游戏说明
    void OnClickRule()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UGUITools.Push(UGUITools.S_GAME40_GAMEGUIDE, GameConfig.GAME_NAME_LOTTERY);
    }

    //银行
    void OnClickCashier()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // The vertical bank page is used when the app identifier differs from NORMAL_APP_LIVE_ID
        // or when running as a Windows player. Otherwise the Gartaro bank page is used. Both
        // receive game ID "40", the same ID SendBoxShowRequest sends.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankPageObj = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (bankPageObj != null)
            {
                UIBankPageForVertical UIBank = bankPageObj.GetComponent<UIBankPageForVertical>();
                if (UIBank != null)
                {
                    UIBank.OpenBankPage(true, false, "40", false);


                }
            }
        }
        else
        {
            GameObject gartaroPageObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (gartaroPageObj != null)
            {
                UIBankGartaroPage UIBank = gartaroPageObj.GetComponent<UIBankGartaroPage>();
                if (UIBank != null)
                {
                    UIBank.OpenBankPage(true, false, "40");
                }
            }
        }

    }

    //设置
    void OnClickSetting()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // A missing key reads as 0, which is not 1, so the first click stores 1 and calls
        // SetWhirl(true). After that, each click flips between 1 and 2.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            PlayerPrefs.SetInt("Screen", 2);
            GetComponent<UIWhirlSet>().SetWhirl(false);
        }
        else
        {
            PlayerPrefs.SetInt("Screen", 1);
            GetComponent<UIWhirlSet>().SetWhirl(true);
        }
    }
    //邮箱
    void OnClickMaile()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        GameObject mailPageObj = UGUITools.Push(UGUITools.S_MAILPAGE, false);
        if (mailPageObj != null)
        {
            UIMailPageForVertical UIMail = mailPageObj.GetComponent<UIMailPageForVertical>();
            // Swaps the whirl component in the same way OnClickTransaction does for the bank
            // record page.
            UIWhirlScp uiWhirlScp = mailPageObj.GetComponent<UIWhirlScp>();
            if (uiWhirlScp != null)
            {
                Destroy(mailPageObj.GetComponent<UIWhirlScp>());
            }
            mailPageObj.AddComponent<UIWhirlSet>();
            if (UIMail != null)
            {
                UIMail.OpenMailPage();
            }
        }

    }
    public void LiveInit(int index)
    {
        // Starts the stream in the set chosen by "Screen", then loads entry index into it through
        // OnClickToggle.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            m_LiveStream.MyStart();
        }
        else
        {
            m_LiveStreamS.MyStart();
        }
        OnClickToggle(index);
    }
    public void StopLive()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            // The stream is paused through its OnApplicationPause(true) method, and the video
            // panel of the same set is hidden.
            m_LiveStream.OnApplicationPause(true);

            videoObj.SetActive(false);
        }
        else
        {
            m_LiveStreamS.OnApplicationPause(true);
            videoObjS.SetActive(false);
        }
    }
    public void InitBtnN(Text cn1, Text cn2)
    {
        // With one entry, only cn1 is filled and cn2's parent is hidden. With two or more, only
        // the first two names are used. With none, both labels are left as they were.
        if (gameMsg1.Length > 0)
        {
            if (gameMsg1.Length == 1)
            {
                cn1.text = gameMsg1[0].countryName;
                cn2.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                cn1.text = gameMsg1[0].countryName;
                cn2.text = gameMsg1[1].countryName;
            }
        }

    }

    /// <summary>
    /// index must be a valid position in gameMsg1. Entries whose status is neither haveVideo nor
    /// haveImage change nothing.
    /// </summary>
    public void OnClickToggle(int index)
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            // For a video entry, both static panels are hidden, a title is picked by country, and
            // the address goes to the stream.
            if (gameMsg1[index].videoStatus == enVedioButtonType.haveVideo)
            {
                //优先级放在第一位
                china4Dimag.SetActive(false);
                indoImage.SetActive(false);
                if (gameMsg1[index].countryType == (int)enCountryType.CHINA4D)
                {
                    titleChina4D.SetActive(true);
                    titleIndo.SetActive(false);
                }
                else
                {
                    titleChina4D.SetActive(false);
                    titleIndo.SetActive(true);
                }
                m_LiveStream.OnPathPrepared(gameMsg1[index].timeVedioAddress, true);
                Debug.Log("当前播放第：" + index + "个视频  地址为：" + gameMsg1[index].timeVedioAddress);
            }
            else if (gameMsg1[index].videoStatus == enVedioButtonType.haveImage)
            {
                if (gameMsg1[index].countryType == (int)enCountryType.CHINA4D)
                {
                    china4Dimag.SetActive(true);
                    indoImage.SetActive(false);
                    china4Dimag.transform.GetChild(0).GetComponent<Text>().text = gameMsg1[index].timeVedioTime[0];
                }
                else
                {
                    indoImage.SetActive(true);
                    china4Dimag.SetActive(false);
                    // Entries with one time hide Image1 and put that time in Image2. Entries with
                    // two or more fill Image1 then Image2. Image1 is not shown again here after it
                    // has been hidden.
                    if (gameMsg1[index].timeVedioTime.Length == 1)
                    {
                        indoImage.transform.Find("Image1").gameObject.SetActive(false);
                        indoImage.transform.Find("Image2/Text2").GetComponent<Text>().text = gameMsg1[index].timeVedioTime[0];
                    }
                    else if (gameMsg1[index].timeVedioTime.Length > 1)
                    {
                        indoImage.transform.Find("Image1/Text1").GetComponent<Text>().text = gameMsg1[index].timeVedioTime[0];
                        indoImage.transform.Find("Image2/Text2").GetComponent<Text>().text = gameMsg1[index].timeVedioTime[1];
                    }
                }
            }
        }
        else
        {
            // Same logic as the branch above, applied to the S-suffixed widgets and m_LiveStreamS.
            if (gameMsg1[index].videoStatus == enVedioButtonType.haveVideo)
            {
                //优先级放在第一位
                china4DimagS.SetActive(false);
                indoImageS.SetActive(false);
                if (gameMsg1[index].countryType == (int)enCountryType.CHINA4D)
                {
                    titleChina4DS.SetActive(true);
                    titleIndoS.SetActive(false);
                }
                else
                {
                    titleChina4DS.SetActive(false);
                    titleIndoS.SetActive(true);
                }
                m_LiveStreamS.OnPathPrepared(gameMsg1[index].timeVedioAddress, true);
            }
            else if (gameMsg1[index].videoStatus == enVedioButtonType.haveImage)
            {
                if (gameMsg1[index].countryType == (int)enCountryType.CHINA4D)
                {
                    china4DimagS.SetActive(true);
                    indoImageS.SetActive(false);
                    china4DimagS.transform.GetChild(0).GetComponent<Text>().text = gameMsg1[index].timeVedioTime[0];
                }
                else
                {
                    indoImageS.SetActive(true);
                    china4DimagS.SetActive(false);
                    if (gameMsg1[index].timeVedioTime.Length == 1)
                    {
                        indoImageS.transform.Find("Image1").gameObject.SetActive(false);
                        indoImageS.transform.Find("Image2/Text2").GetComponent<Text>().text = gameMsg1[index].timeVedioTime[0];
                    }
                    else if (gameMsg1[index].timeVedioTime.Length > 1)
                    {
                        indoImageS.transform.Find("Image1/Text1").GetComponent<Text>().text = gameMsg1[index].timeVedioTime[0];
                        indoImageS.transform.Find("Image2/Text2").GetComponent<Text>().text = gameMsg1[index].timeVedioTime[1];
                    }
                }
            }
        }
    }

    /// <summary>
    /// 4.2 盒子发送弹窗请求
    /// </summary>
    private void SendBoxShowRequest()
    {
        Debug.Log("发送盒子信息");
        // Builds the request with game ID "40" and sends it as JSON.
        CS_CMD_LOBBY_WORD_GAME mCs_CMD_LOBBY_WORD_GAME = new CS_CMD_LOBBY_WORD_GAME();
        mCs_CMD_LOBBY_WORD_GAME.cmd = (int)ClientProto.command.CMD_LOBBY_WORD_GAME;
        mCs_CMD_LOBBY_WORD_GAME.body = new CS_CMD_LOBBY_WORD_GAME_body();
        mCs_CMD_LOBBY_WORD_GAME.body.gameId = "40";

        // JsonUtility serialises only public or [SerializeField] fields of serialisable types, so
        // only those fields of the request reach the wire.
        string data = JsonUtility.ToJson(mCs_CMD_LOBBY_WORD_GAME);
        NetworkManager.Send(data, false);
    }

    /// <summary>
    /// 4.2 事件分发
    /// </summary>
    private void HandleLobbyBoxShowEvent(int iEventID, System.Object oArgs)
    {
        Debug.Log("接收盒子信息");
        SC_CMD_LOBBY_WORD_GAME_body mArgs = (SC_CMD_LOBBY_WORD_GAME_body)oArgs;

        string lobbyWord = mArgs.word;

        // A null or empty word shows no box.
        if (string.IsNullOrEmpty(lobbyWord))
        {
            return;
        }

        GameObject mMsgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (mMsgBox)
        {
            UIMessageBoxPage mMsgBoxScript = mMsgBox.GetComponent<UIMessageBoxPage>();
            if (mMsgBoxScript != null)
            {
                // Content wrapping is set before the box opens. Pressing OK pops the message box
                // page.
                mMsgBoxScript.SetContentAuto(VerticalWrapMode.Overflow);
                mMsgBoxScript.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_LOBBY_BOX_TITLE),
                    lobbyWord, delegate (enBoxType eType)
                    {
                        if (eType == enBoxType.OK)
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        }
                    });
            }
        }

    }

    void OnClickVideo()
    {
        // Shows the video panel for the current "Screen" set. LiveInit or OnClickToggle then loads
        // a stream into it.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            videoObj.SetActive(true);
        }
        else
        {
            videoObjS.SetActive(true);
        }
    }

    public void SetDownButtonPos(bool NoVideo)
    {
        // Only the unsuffixed transaction, prize-number and rules buttons are moved; the
        // S-suffixed copies keep their positions. true gives x = -77, 83.5, 223 and false gives x
        // = -169, 17, 198, with y = 4 in both cases.
        Vector2 v2Left = new Vector2(-169, 4);
        Vector2 v2Center = new Vector2(17, 4);
        Vector2 v2Right = new Vector2(198, 4);
        if (NoVideo)
        {
             v2Left = new Vector2(-77, 4);
             v2Center = new Vector2(83.5f, 4);
             v2Right = new Vector2(223, 4);
        }
        transaction.GetComponent<RectTransform>().anchoredPosition = v2Left;
        prizeNum.GetComponent<RectTransform>().anchoredPosition = v2Center;
        rules.GetComponent<RectTransform>().anchoredPosition = v2Right;
    }

    static string secToTime(int time)
    {
        string timeStr = null;
        int hour = 0;
        int minute = 0;
        int second = 0;
        // For example, 3725 gives minute 62, then hour 1 and minute 2, then second 3725 - 3600 -
        // 120 = 5, which formats as "01:02:05".
        if (time <= 0)
            return "00:00:00";
        else
        {
            minute = time / 60;
            hour = minute / 60;
            // 100 hours is 360000 seconds. From that value up, the result is capped at "99:59:59".
            if (hour > 99)
            {
                return "99:59:59";
            }
            minute = minute % 60;
            second = time - hour * 3600 - minute * 60;

            timeStr = unitFormat(hour) + ":" + unitFormat(minute) + ":" + unitFormat(second);
        }
        return timeStr;
    }

    static string unitFormat(int i)
    {
        string retStr = null;
        // Pads 0 to 9 to two digits. secToTime only passes values from 0 to 99, so every part
        // comes out at least two characters wide.
        if (i >= 0 && i < 10)
            retStr = "0" + i;
        else
            retStr = "" + i;
        return retStr;
    }

    /// <summary>
    /// Updates the text once per second, decreasing after each wait. At 0 it hides the text's
    /// parent panel and ends. WaitForSeconds uses scaled time.
    /// </summary>
    IEnumerator TimeCountDown(int TimeLeft, Text countD)
    {

        while (true)
        {

            countD.text = secToTime(TimeLeft);
            // Set green on every tick, which overrides the red that ProvessCountryList gives
            // closed countries.
            countD.color = Color.green;
            // The text is written before this test, so "00:00:00" is shown just before the parent
            // panel hides. A starting value of 0 or less hides the panel at once.
            if (TimeLeft <= 0)
            {
                countD.transform.parent.gameObject.SetActive(false);
                yield break;
            }

            yield return new WaitForSeconds(1);
            TimeLeft--;
        }
    }
    #endregion
}
