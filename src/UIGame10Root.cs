/*
 * Drives the client table screen for a multi-seat bandar round game. MyStart subscribes to room
 * and game events, UpdateRoomInfo rebuilds the whole table from the room-enter snapshot, and each
 * server game message is then applied in turn. Each game message that carries a logic sequence is
 * checked against the stored one first, and a gap makes the client ask the server to revert the
 * game instead of applying it. A round moves through betting, dealing, hand-card viewing and
 * hitting, comparison and cleanup, with per-seat visuals delegated to the UIGame10Player objects
 * in curTableS. One shared index field feeds both the betting countdown and the dealing countdown,
 * which Update ticks once per second, and button requests open a waiting page that the matching
 * reply closes while restyling the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using GameBD;
using UnityEngine;
using UnityEngine.UI;

public class UIGame10Root : MonoBehaviour
{
    /// <summary>
    /// Seconds left on whichever countdown is running. TimeDown and CDDown both read and decrement
    /// it, both reset it to 9 once it drops below zero, and its digits select the countdown
    /// sprites.
    /// </summary>
    public int index = 9;
    [SerializeField] private Text roomNum;
    [SerializeField] private Text minStakes;

    [SerializeField] private Text roomNum_v;
    [SerializeField] private Text minStakes_v;

    [SerializeField] private Text maxStakes;
    [SerializeField] private Text pGameNum;

    [SerializeField] private Text myStakes;
    [SerializeField] private Text AllStakes;

    [SerializeField] private Button renRoom;
    [SerializeField] private Button rules;
    [SerializeField] private Button history;
    [SerializeField] private Button history_v;
    [SerializeField] private Button standUp;
    [SerializeField] private Button sameGame;
    /// <summary>
    /// Indexed by a history value minus one in RefresHis, so value 1 uses slot 0.
    /// </summary>
    [SerializeField] private Sprite[] hisRecord;
    /// <summary>
    /// Digit sprites for the betting countdown: index % 10 picks the ones digit and index / 10 the
    /// tens digit.
    /// </summary>
    [SerializeField] private Sprite[] times;
    /// <summary>
    /// Handle of the RecycleCard run started by HitCardAnimation, kept so the hit-card and
    /// comparison messages can stop it before it finishes.
    /// </summary>
    private Coroutine coroutine;
    /// <summary>
    /// Last accepted server logic sequence. It is -1 after a gap was found, until UpdateRoomInfo
    /// loads it again from the room snapshot.
    /// </summary>
    private int mLogicSeq;
    /// <summary>
    /// Seat views. ProcessPlayerLayout assigns this array to curTableS, so its length sets how many
    /// seats every seat loop visits.
    /// </summary>
    [SerializeField] private UIGame10Player[] tab9;
    /// <summary>
    /// Tip sprites chosen by ShowTipText; slots 0, 1 and 2 are used in this class.
    /// </summary>
    [SerializeField] private Sprite[] Tips;
    private bool isShu;
    [SerializeField] private GameObject timePg;
    /// <summary>
    /// Half-card face sprites, indexed by a digit minus one in SpliceCard.
    /// </summary>
    [SerializeField] private Sprite[] cardPoint;
    /// <summary>
    /// Button looks: slot 0 goes with a disabled button, slot 1 with the normal state, and slot 2
    /// with a request the server has confirmed.
    /// </summary>
    [SerializeField] private Sprite[] btnDelay;

    [SerializeField] private GameObject contentHis;

    [SerializeField] private GameObject contentHis_v;

    private UIGame10Player[] curTableS;

    [SerializeField] private GameObject ImgWin;
    [SerializeField] private GameObject TipsImg;

    /// <summary>
    /// Hand-card viewer shown while renRoom's z rotation is below 45 degrees; HandCard_v is the
    /// counterpart shown at 45 degrees and above.
    /// </summary>
    [SerializeField] private GameObject HandCard;

    [SerializeField] private GameObject HandCard_v;

    [SerializeField] private GameObject tipsPage;
    /// <summary>
    /// Chair numbers that hold a seated player. TableData rebuilds it, and sit-down and stand-up
    /// events keep it in step without duplicates.
    /// </summary>
    List<int> tablePeople = new List<int>();
    /// <summary>
    /// True while TimeDown runs the betting countdown.
    /// </summary>
    private bool gameStar;
    /// <summary>
    /// Seconds gathered toward the next betting-countdown tick.
    /// </summary>
    private float time;
    /// <summary>
    /// This client's chips on the table, as last reported by a sit-down, a reconnect snapshot or a
    /// comparison result.
    /// </summary>
    private long tableMoney;
    /// <summary>
    /// Set from the repeat-bet reply; when true, ProcessGameStart does not open the stake page for
    /// this client.
    /// </summary>
    private bool sameGameBet;
    private bool breakRoom;
    /// <summary>
    /// Room limits from the room snapshot. banderBuy is set to the same minGold value and is the
    /// chip level ShowTipFont and BandarEngh compare seats and coins against.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    private int banderBuy;
    [SerializeField] private GameObject TipsTime;
    [SerializeField] private GameObject WinCoin;
    [SerializeField] private GameObject FeeCoin;
    [SerializeField] private GameObject ImgChip;
    [SerializeField] private Sprite[] CD;
    [SerializeField] public Sprite[] redTimeCD;
    [SerializeField] private Image TimeCD;
    [SerializeField] private Button ShowCard;
    [SerializeField] private Sprite[] See;

    [SerializeField] private UIGameWhirlManager mWhirlMgScp;

    [SerializeField] private UIBandarLiveStream m_LiveStream;

    [SerializeField] public GameObject mHistoryObj;

    [SerializeField] private Button SHSwitch;
    private int roomId1;
    /// <summary>
    /// Chairs whose bet was already drawn during this betting phase. ProcessShowOtherBet passes an
    /// extra false flag for them and then clears the list.
    /// </summary>
    List<int> betPeople = new List<int>();
    /// <summary>
    /// Chairs whose cards were already hit or shown this round; RotateCard skips them, and
    /// HiddenData clears the list.
    /// </summary>
    List<int> hitCardP = new List<int>();
    private int curMaxTable;
    /// <summary>
    /// Whether this client is seated; it picks the Escape key path and whether free-seat markers
    /// are shown.
    /// </summary>
    private bool isSite;
    private bool isPlay;
    /// <summary>
    /// Set by ShowTipFont once two or more seats hold chips and one of them reaches banderBuy;
    /// while it is true, BandarEngh returns false.
    /// </summary>
    private bool roomPlya;
    /// <summary>
    /// True while CDDown runs the dealing countdown; timeCD gathers its seconds.
    /// </summary>
    private bool tipsCD;
    /// <summary>
    /// Escape toggle while seated: false means the next press sends a stand-up request, true means
    /// it sends back-to-lobby.
    /// </summary>
    private bool btnState;
    private float timeCD;
    /// <summary>
    /// Update returns at once until MyStart sets this.
    /// </summary>
    private bool canDoUpdate;
    private float canRotateScreenTime;

    /// <summary>
    /// Bandar chair from the last game start, or -1 when none; it gates the tip image at stop-bet
    /// and at hand-card time.
    /// </summary>
    private int bandarId = -1;

    private AduQProto.enGameState gameState;
    /// <summary>
    /// This client's chair, -1 when standing; IsWatch, sit-down, stand-up and game-start handling
    /// overwrite the starting 5.
    /// </summary>
    private int myChair = 5;
    /// <summary>
    /// Open while hit-card messages may still play. RotateCard closes it, and HiddenData opens it
    /// again for the next round.
    /// </summary>
    private bool zaiPai = true;
    /// <summary>
    /// Set in Awake; SpliceCard reads card sprites through GetInstance rather than this.
    /// </summary>
    private static UIGame10Root _instance;
    /// <summary>
    /// Toggled by the ShowCard button; when false, the hand-card viewer is loaded but does not open
    /// by itself when this client's cards arrive.
    /// </summary>
    private bool cardDis = true;

    public static UIGame10Root GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Entry point called from outside this class; Awake only registers the instance.
    /// </summary>
    public void MyStart()
    {
        AllStakes.text = " ";
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlayBG(LMMonoSingleton<LocManager>.GetInstance()
                .GetSoundName(enSound_BanderADuQ.BANDERADuQ_BG), true);
        //设置游戏基本参数
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_BanderADuQ;
        // Each subscription here has a matching UnSubscribeEvent in OnDestroy, so a new event
        // needs an entry in both places.
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);

        // The stream is started before UpdateRoomInfo, which then passes it the video address from
        // the snapshot.
        m_LiveStream.MyStart();
        UpdateRoomInfo();
        // The lobby button starts in its normal look; ProcessLobby and IsWatch through BoolLobby
        // change it later.
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        // Set last, so the countdowns and key handling in Update start only after UpdateRoomInfo
        // has filled curTableS.
        canDoUpdate = true;
        canRotateScreenTime = Time.time + 0.5f;
    }

    void Update()
    {
        if (!canDoUpdate)
        {
            return;
        }

        TimeDown();
        CDDown();
        // While seated, Escape alternates between a stand-up request and a back-to-lobby request
        // using btnState; while standing, it goes straight to the lobby request.
        if (Input.GetKeyDown(KeyCode.Escape))
            if (isSite)
            {
                if (!btnState)
                {
                    StandUp();
                    btnState = true;
                }
                else
                {
                    HandleBackRoomEvent();
                    btnState = false;
                }
            }
            else
            {
                HandleBackRoomEvent();
            }

        // Q and W force the vertical or horizontal layout and toggle the chip image; they leave
        // isShu unchanged, which OnClickHS reads.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
            ImgChip.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }


        if (Input.GetKeyDown(KeyCode.W))
        {
            mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
            ImgChip.GetComponent<UnityEngine.UI.Image>().enabled = true;
        }

        // While a hand-card viewer is open, the visible one follows the layout, read from
        // renRoom's z rotation: below 45 degrees HandCard, otherwise HandCard_v.
        if (HandCard.activeSelf || HandCard_v.activeSelf)
        {
            if (renRoom.transform.rotation.eulerAngles.z < 45)
            {
                HandCard.SetActive(true);
                HandCard_v.SetActive(false);
            }
            else if (renRoom.transform.rotation.eulerAngles.z >= 45)
            {
                HandCard_v.SetActive(true);
                HandCard.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Dealing countdown: while tipsCD is set, it draws index with CD sprites, lowers it once per
    /// full second, and after it passes zero it hides TipsTime and starts RotateCard with a
    /// one-second delay.
    /// </summary>
    private void CDDown()
    {
        if (tipsCD)
        {
            timeCD += Time.deltaTime;
            // Two digits: the tens sprite goes on TimeCD and the ones sprite on its ImCD1 child,
            // and the group shifts left. Example: index 12 shows CD[1] then CD[2].
            if (index >= 10)
            {
                TimeCD.sprite = CD[index/10];
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index%10];
                TimeCD.transform.localPosition = new Vector3(17.3f, 7, 0);

            }
            else
            {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(26, 8, 0);
            }
            // timeCD goes back to 0 instead of subtracting 1, so any fraction beyond one second is
            // dropped.
            if (timeCD >= 1)
            {
                timeCD = 0;
                index--;
            }
            // Resetting index to 9 matches the default TimeDown uses; the rotate then runs one
            // second later.
            if (index < 0)
            {
                tipsCD = false;
                index = 9;
                TipsTime.SetActive(false);
                StartCoroutine(RotateCard(1f));
            }
        }
    }
    /// <summary>
    /// Betting countdown, gated by gameStar, with the same one-tick-per-second pattern as CDDown.
    /// </summary>
    private void TimeDown()
    {
        if (gameStar)
        {
            time += Time.deltaTime;
            // The ones digit turns red at 3 or below. Example: index 13 shows times[3] in Img and
            // times[1] in Img1; index 3 shows redTimeCD[3] with Img moved back to x 0.
            if (index <= 3)
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = redTimeCD[index % 10];
            }
            else
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index % 10];
            }
            if (index >= 10)
            {
                timePg.transform.Find("Img1").gameObject.SetActive(true);
                timePg.transform.Find("Img1").GetComponent<Image>().sprite = times[index / 10];
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(20.5f, -4.5f);//x0=20.5  x1=0
            }
            else
            {
                timePg.transform.Find("Img1").gameObject.SetActive(false);
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -4.5f);//x0=20.5  x1=0
            }
            if (time > 1)
            {
                time = 0;
                index--;
                // The warning sound plays on the ticks that land on 3, 2, 1 and 0.
                if (index <= 3 && index >= 0)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
                        .GetSoundName(enSound_BanderADuQ.BANDERADuQ_TIME));
                }
            }
            // Ends the betting countdown and resets index to the default 9.
            if (index < 0)
            {
                gameStar = false;
                index = 9;
            }
        }
    }
    /// <summary>
    /// Listeners are added on every enable and removed on every disable, so enable and disable
    /// cycles do not stack them.
    /// </summary>
    void OnEnable()
    {
        renRoom.onClick.AddListener(HandleBackRoomEvent);
        rules.onClick.AddListener(OpenRules);
        history.onClick.AddListener(OpenHistory);
        history_v.onClick.AddListener(OpenHistory);
        sameGame.onClick.AddListener(SameGame);
        standUp.onClick.AddListener(StandUp);
        ShowCard.onClick.AddListener(ShowCardDomino);
        SHSwitch.onClick.AddListener(OnClickHS);
    }

    void OnDisable()
    {
        renRoom.onClick.RemoveListener(HandleBackRoomEvent);
        rules.onClick.RemoveListener(OpenRules);
        history.onClick.RemoveListener(OpenHistory);
        history_v.onClick.RemoveListener(OpenHistory);
        sameGame.onClick.RemoveListener(SameGame);
        standUp.onClick.RemoveListener(StandUp);
        ShowCard.onClick.RemoveListener(ShowCardDomino);
        SHSwitch.onClick.RemoveListener(OnClickHS);
    }

    void OnDestroy()
    {
        // Unity runs OnDisable before OnDestroy, so nulling these references here comes after the
        // listeners were removed.
        renRoom = null;
        rules = null;
        history = null;
        history_v = null;
        m_LiveStream = null;
        // The unsubscribes run only when GetInstanceWithoutCreate returns a notifier.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        }
    }

    #region UIGAME10 站起事件

    /// <summary>
    /// Applies a stand-up after the sequence check: it clears the seat's wait marker, drops the
    /// chair from tablePeople and resets the seat view. When the seat is this client's, it sets
    /// myChair to -1, shows the wallet and greys out the seated-only buttons.
    /// </summary>
    private void HandleUpdateStandUpEvent(int iEventID, object args)
    {
        Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
        int masterChairIDReal = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        EventArgs_StandUp standUpInfo = (EventArgs_StandUp) args;
        if (ProcessNeedRevertGame(standUpInfo.standUpInfo.logicSeq))
        {
            return;
        }

        int iChairID = standUpInfo.iChairID;
        AccountBaseInfo myInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        curTableS[iChairID].ShowWait(false);
        if (tablePeople.Contains(iChairID))
        {
            tablePeople.Remove(iChairID);
        }

        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + iChairID);
        // This client's seat is recognised by comparing display names, not account ids.
        if (myInfo.name == curTableS[iChairID].mName)
        {
            Debug.Log("我站起来了++++++++++++++++++++");
            myChair = -1;
            Debug.Log("当前我的钱为" + myInfo.coin);
            Debug.Log("当前桌子上的钱为" + tableMoney);
            myStakes.text = MoneyConvert.GetThousandsSeparator(myInfo.coin);
            UpdateSitBtn(false);
            isSite = false;
        }
        else
        {
            Debug.Log("别人站起来了++++++++++++++++++++");
        }

        Debug.Log("座位号为" + iChairID);
        curTableS[iChairID].InitChair("",iChairID);
        // With isSite now false for this client, UpdateSiteState shows free-seat markers again.
        UpdateSiteState(isSite);
        ShowTipFont();
       
        // reason is a numeric text key. It is shown only for the master chair and only when it
        // parses above zero, and its number is cast to enLanguage to fetch the message; it must
        // parse as an integer at this point.
        if (standUpInfo.standUpInfo.reason != null && standUpInfo.standUpInfo.reason.Length > 0 && standUpInfo.standUpInfo.chair == masterChairIDReal && int.Parse(standUpInfo.standUpInfo.reason) > 0)
        {
            Debug.Log("坐不下去的原因"+standUpInfo.standUpInfo.reason);
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)int.Parse(standUpInfo.standUpInfo.reason)));
        }
    }

    public void ShowTips(string strMsg)
    {
        // Does nothing when tipsPage is not assigned.
        if (tipsPage != null)
        {
            tipsPage.GetComponent<UIGameBDPrompt>().Show(strMsg, 2);
        }
    }

    #endregion

    private void HandleUpdateRoomDataEvent(int iEventID, object args)
    {
        // Any room-data change rebuilds the whole table view.
        UpdateRoomInfo();
    }

    #region UIGAME10 游戏开始事件

    /// <summary>
    /// Two passes over the same command. The first runs the sequence check for commands that carry
    /// logicSeq, and the second dispatches only when no revert was requested. SHOW_CARD passes with
    /// no check and does nothing, while HIT_CARD appears only in the second switch, so it is
    /// dispatched without a check.
    /// </summary>
    private void HandleGameMessageEvent(int iEventID, object args)
    {
        UnityEngine.Debug.Log(args.ToString());
        Game10_EventArgs_GameMsg gameMsg = (Game10_EventArgs_GameMsg) args;
        UnityEngine.Debug.Log(gameMsg);
        bool needRevert = false;
        Debug.Log("显示当前的CMD" + gameMsg.iCmd);
        switch (gameMsg.iCmd)
        {
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_GAME_ADDJETTON:
                needRevert = ProcessNeedRevertGame(gameMsg.mAddChips.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_GAME_START:
                needRevert = ProcessNeedRevertGame(gameMsg.mGameStart.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_HAND_CARD:
                needRevert = ProcessNeedRevertGame(gameMsg.mSendHandCard.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SHOW_CARD:
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_COMP_CARDS:
                needRevert = ProcessNeedRevertGame(gameMsg.mCompCardsRes.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_sBACK_LOBBY:
                needRevert = ProcessNeedRevertGame(gameMsg.mBackLobby.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SAME_GAME:
                needRevert = ProcessNeedRevertGame(gameMsg.mSameGame.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_STAND_UP:
                needRevert = ProcessNeedRevertGame(gameMsg.mStandUp.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SEND_BET:
                needRevert = ProcessNeedRevertGame(gameMsg.mSendBet.logicSeq);
                Debug.Log("发送赌注后接收赌注" + needRevert);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_STOP_BET:
                needRevert = ProcessNeedRevertGame(gameMsg.mStopBet.logicSeq);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_GAME_DEALING:
                needRevert = ProcessNeedRevertGame(gameMsg.mDealing.logicSeq);
                break;
        }

        // The message is dropped; mLogicSeq stays -1 until UpdateRoomInfo loads it again.
        if (needRevert)
        {
            return;
        }

        switch (gameMsg.iCmd)
        {
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_GAME_ADDJETTON:
                ProcessAddChips(gameMsg.mAddChips);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_GAME_START:
                ProcessGameStart(gameMsg.mGameStart);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_HAND_CARD:
                ProcessSendHandCard(gameMsg.mSendHandCard);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_GAME_DEALING:
                ProcessSieveDealing(gameMsg.mDealing);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_COMP_CARDS:
                ProcessCompCardsRes(gameMsg.mCompCardsRes);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SHOW_CARD:
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_sBACK_LOBBY:
                ProcessLobby(gameMsg.mBackLobby);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SAME_GAME:
                ProcessSameGame(gameMsg.mSameGame);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_STAND_UP:
                ProcessStandUp(gameMsg.mStandUp);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SEND_BET:
                ProcessSendBet(gameMsg.mSendBet);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_STOP_BET:
                ProcessShowOtherBet(gameMsg.mStopBet);
                break;
            case (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_HIT_CARD:
                ProcessHitCard(gameMsg.mHitCard);
                break;
        }
    }

    /// <summary>
    /// Accepts a sequence equal to the stored one or up to two ahead, and stores it. Example: with
    /// 10 stored, 10, 11 or 12 pass; 9 or 13 sets mLogicSeq to -1, moves the next heartbeat two
    /// seconds out, sends a revert request and returns true. While -1 is stored, only -1, 0 and 1
    /// pass.
    /// </summary>
    bool ProcessNeedRevertGame(int iLogicSeq)
    {
        Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
        if (mLogicSeq != iLogicSeq && mLogicSeq != iLogicSeq - 1 && mLogicSeq != iLogicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2);
            NetworkManager.SendRevertGame();
            return true;
        }

        mLogicSeq = iLogicSeq;
        return false;
    }

    /// <summary>
    /// Starts a round. It cancels this component's coroutines, clears last round's visuals, starts
    /// the betting countdown, refreshes history and seat masks, then records bets already placed
    /// and finds this client's chair.
    /// </summary>
    private void ProcessGameStart(AduQProto.SC_SUBS_GAME_START gameStart)
    {
        Debug.Log("游戏开始");
        // Cancels pending stake pages, cleanup delays and card animations from the previous round
        // that were started on this component.
        StopAllCoroutines();
        HiddenData();
        pGameNum.text = ":" + gameStart.gameUniqueId;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_START));
        AccountBaseInfo myInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // waitTime is in milliseconds and the division truncates: 14500 gives 14 seconds.
        index = gameStart.waitTime / 1000;
        Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;
        RefresHis(gameStart.shortHistory);
        ShowMask(gameStart.playerIdList);
        bandarId = gameStart.button;
        // A button value of -1 means no seat holds the bandar this round. The client then treats
        // itself as not playing, and it clears every bandar marker.
        if (gameStart.button == -1)
        {
            Debug.Log("当前没有Bander 无人参加游戏");
            isPlay = false;
            for (int i = 0; i < 9; i++)
            {
                curTableS[i].ShowBander(false);
            }

            return;
        }

        // ShowStakesPage checks this state after its one-second wait, and ProcessShowOtherBet
        // replaces it when betting stops.
        gameState = AduQProto.enGameState.enGameState_bet;
        Debug.Log("游戏开始++++++++++++++玩家下注");
        Debug.Log("当前Bander的座位号为" + gameStart.button);
        Debug.Log("当前的座位有" + gameStart.playerIdList.Length);
        // Seats that already have a bet go into betPeople, so the stop-bet step passes its extra
        // false flag for them.
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            if (gameStart.playerIdList[i].bet > 0)
            {
                betPeople.Add(gameStart.playerIdList[i].charId);
                curTableS[gameStart.playerIdList[i].charId].ShowMoneyData(true, gameStart.playerIdList[i].bet,
                    gameStart.playerIdList[i].jetton);
            }
        }

        // With repeat-bet on, the stake page is not opened; myChair and isPlay are still set below.
        if (sameGameBet)
        {
            Debug.Log("我点击了自动下注");
        }

        // The stake page opens only for this client, only with repeat-bet off and only when this
        // client is not the bandar chair.
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            if (gameStart.playerIdList[i].playerid == myInfo.id)
            {
                myChair = gameStart.playerIdList[i].charId;
                isPlay = gameStart.playerIdList[i].isPlaying;
                Debug.Log("自己的座位号为" + myChair);
                if (!sameGameBet && gameStart.button != gameStart.playerIdList[i].charId)
                {
                    Debug.Log("当前我拿上桌子的钱为" + gameStart.playerIdList[i].jetton);
                    StartCoroutine(ShowStakesPage(gameStart.playerIdList[i].charId, gameStart.playerIdList[i].jetton));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Opens the stake page a second later, if the round is still betting by then; index is read
    /// after the wait, so the page counts down from the time left.
    /// </summary>
    private IEnumerator ShowStakesPage(int chairId, long jetton)
    {
        yield return new WaitForSeconds(1);
        if (gameState == AduQProto.enGameState.enGameState_bet)
        {
            curTableS[chairId].ShowStakes(minCoin, maxCoin, jetton, index);
        }
    }

    /// <summary>
    /// Moves the bandar marker. It finds the first seat whose FindActiveDTransform returns a
    /// transform, clears the marker on every seat, then sets it on the new chair, starting from
    /// that transform when one was found. The local index shadows the countdown field and leaves it
    /// unchanged.
    /// </summary>
    private void BanderTween(int bander)
    {
        int index = -1;
        Transform mTransform = null;
        for (int i = 0; i < curTableS.Length; i++)
        {
            mTransform = curTableS[i].FindActiveDTransform();
            if (mTransform != null)
            {
                index = i;
                break;
            }
        }

        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].SetDPlayer(false, null, false);
        }

        if (index >= 0)
        {
            curTableS[bander].SetDPlayer(true, mTransform, false).OnComplete((() => { }));
        }
        else
        {
            curTableS[bander].SetDPlayer(true, null, false).OnComplete((() => { }));
        }
    }

    /// <summary>
    /// Shows another player's bet as it arrives; zero bets and negative chairs are ignored. A chair
    /// can be added to betPeople more than once, and only Contains is read from it.
    /// </summary>
    private void ProcessSendBet(AduQProto.SC_SUBS_SEND_BET addBet)
    {
        Debug.Log("接收其他人的赌注");
        if (addBet.betCount == 0)
        {
            return;
        }

        if (addBet.iCharId > -1)
        {
            Debug.Log("当前座位ID为" + addBet.iCharId + "赌注为" + addBet.betCount + "我还剩下的钱为" + addBet.allPacketJetton);
            betPeople.Add(addBet.iCharId);
            curTableS[addBet.iCharId].ShowMoneyData(true, addBet.betCount, addBet.totalJetton);
        }
    }

    /// <summary>
    /// Ends betting. It closes the stake page, takes gameState from the server so a pending
    /// ShowStakesPage no longer opens, hides and moves every seat's cards, then redraws each
    /// nonzero bet and sums them.
    /// </summary>
    private void ProcessShowOtherBet(AduQProto.SC_SUBS_GAME_STOP_BET mStopBet)
    {
        Debug.Log("接收所有人的赌注成功");
        UGUITools.Pop(UGUITools.S_GAME10_UIBDSTAKES);
        if (bandarId != -1)
        {
            ShowTipText(true, 2);
        }

        gameState = mStopBet.gameStatus;
        Debug.Log("此时应该是停止下注状态" + gameState);
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HiddenCard(false, true, true);
            curTableS[i].MoveCard();
        }

        int totalStakes = 0;
        AduQProto.betSure[] chairBet = mStopBet.chairBetSure;
        for (int i = 0; i < chairBet.Length; i++)
        {
            if (chairBet[i].bet <= 0)
            {
                Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
                continue;
            }

            Debug.Log("其他人的赌注为" + chairBet[i].bet);
            // Chairs already drawn during betting get the extra false flag; the others are drawn
            // here for the first time.
            if (!betPeople.Contains(chairBet[i].charId))
            {
                curTableS[chairBet[i].charId]
                    .ShowMoneyData(true, chairBet[i].bet, chairBet[i].totalJetton);
            }
            else
            {
                curTableS[chairBet[i].charId]
                    .ShowMoneyData(true, chairBet[i].bet, chairBet[i].totalJetton, false);
            }

            totalStakes += chairBet[i].bet;
            if (chairBet[i].charId == myChair)
            {
                // If this client's table chips minus its bet fall below the room minimum, the
                // take-coin page opens with the wallet remainder. Example: minCoin 1000,
                // totalJetton 1500 and bet 800 leave 700, so it opens with allPacketJetton minus
                // 1500.
                if (chairBet[i].totalJetton - chairBet[i].bet < minCoin)
                {
                    GameObject MessageBox = UGUITools.Push(UGUITools.S_GAME10_UIBDTip, GameConfig.GAME_NAME_BANDARDADU);
                    if (MessageBox != null)
                    {
                        UIBandarADQTip center = MessageBox.GetComponent<UIBandarADQTip>();
                        if (center != null)
                        {
                            center.OpenTakeCoinPage(chairBet[i].allPacketJetton - chairBet[i].totalJetton, minCoin,
                                banderBuy,roomId1,myChair);
                        }
                    }
                }

                Debug.Log("我的座位是" + myChair + "当前下发的座位是" + chairBet[i].charId + "我拿上桌子的赌注" +
                          chairBet[i].totalJetton +
                          "我的押注" + chairBet[i].bet);
                Debug.Log("接收自己的赌注成功");
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(chairBet[i].allPacketJetton);
            }
        }

        // Shows the sum of the nonzero bets from this message.
        AllStakes.text = MoneyConvert.GetThousandsSeparator(totalStakes).ToString();
        // Cleared so the next betting phase starts empty.
        betPeople.Clear();
        
    }

    #endregion

    #region UIGAME10 砸牌事件
    /// <summary>
    /// Plays one seat's hit-card animation. Once RotateCard has closed zaiPai, hit messages are
    /// ignored. For this client's own seat, the viewer closes and RecycleCard stops first, so the
    /// automatic recycle does not also run.
    /// </summary>
    private void ProcessHitCard(AduQProto.SC_SUBS_SHOW_CARD showCard)
    {
        if (!zaiPai)
        {
            Debug.Log("进入转牌动画了 不能再砸牌");
            return;
        }

        if (showCard.charId == myChair)
        {
            Debug.Log("已经砸过卡牌 停止继续往下走");
            HandCard.SetActive(false);
            HandCard_v.SetActive(false);
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }

        // Recorded so RotateCard does not flip this seat again.
        hitCardP.Add(showCard.charId);
        StartCoroutine(curTableS[showCard.charId].PaizhuoziAnimation(showCard.cardList));
    }

    #endregion

    /// <summary>
    /// Applies an add-chips reply for this client's chair. Example: allPacketJetton 10000,
    /// addToJetton 3000 and bet 500 give the seat AddChips(2500) and show a wallet of 7000.
    /// </summary>
    private void ProcessAddChips(AduQProto.SC_SUBS_ADD_CHIPS addChips)
    {
        Debug.Log("接收我新添加的筹码");
        if (myChair == addChips.iCharId)
        {
            curTableS[myChair].AddChips(addChips.addToJetton - addChips.bet);
            Debug.Log("当前我接收的筹码为" + addChips.addToJetton + "添加前我所有的筹码" + addChips.allPacketJetton + "当前我的押注为" + addChips.bet);
            long myAll = addChips.allPacketJetton - addChips.addToJetton;
            myStakes.text = MoneyConvert.GetThousandsSeparator(myAll);
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(myAll);
        }

        // The buy page closes for an add-chips message from any chair.
        UGUITools.Pop(UGUITools.S_GAME10_UIBDBUY);
    }

    /// <summary>
    /// Hands the shared index from the betting countdown to the dealing countdown. gameStar goes
    /// off first so TimeDown stops, then tipsCD starts with the new seconds, again in milliseconds
    /// divided by 1000.
    /// </summary>
    private void ProcessSieveDealing(AduQProto.SC_SUBS_GAME_DEALING mDeling)
    {
        Debug.Log("等待接收卡牌信息");
        gameStar = false;
        tipsCD = true;
        index = mDeling.waitTime / 1000;
    }

    /// <summary>
    /// Shows one seat's dealt cards. For this client's seat while it is playing, it also loads both
    /// viewers with the cards and opens one when cardDis is on.
    /// </summary>
    private void ProcessSendHandCard(AduQProto.SC_SUBS_SEND_HAND_CARD sendHandCard)
    {
        Debug.Log("已经接收到卡牌信息");
        if (bandarId != -1)
        {
            ShowTipText(false);
        }

        timePg.SetActive(false);
        // A non-empty cardList is read at [0] and [1] in the log, so it is expected to hold at
        // least two values.
        if (sendHandCard.cardList.Length > 0)
        {
            Debug.Log("当前筛子一值为" + sendHandCard.cardList[0] + "二值为" + sendHandCard.cardList[1]);
            curTableS[sendHandCard.charId].ShowSieveAni(sendHandCard.cardList);
            if (sendHandCard.charId == myChair)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(enSound_BanderADuQ.BANDERADuQ_PLAYRSELF));
            }
        }
        else
        {
            Debug.LogError("筛子没收到值");
        }

        if (myChair == sendHandCard.charId&&isPlay)
        {
            Debug.Log("当前我的座位号为" + myChair + "出现偷看界面");
            TipsTime.SetActive(true);
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().InitCard(sendHandCard.cardList);
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().InitCard(sendHandCard.cardList);
            if (cardDis)
            {
                HitCardAnimation(sendHandCard.cardList);
            }
        }
    }


    /// <summary>
    /// Opens the viewer that matches the layout and hides the small card on this client's seat. It
    /// enables drag and click on both viewers, and starts RecycleCard, whose handle is kept so the
    /// hit and comparison steps can stop it.
    /// </summary>
    private void HitCardAnimation(int[] Num)
    {
        Debug.Log("是否进行砸牌");
        if (renRoom.transform.rotation.eulerAngles.z < 45)
        {
            HandCard.SetActive(true);
        }
        else if (renRoom.transform.rotation.eulerAngles.z >= 45)
        {
            HandCard_v.SetActive(true);
        }

        
        curTableS[myChair].HiddenCard(false, false, false);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().StartDrag();
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().StartClick(HandleBigCardEvent);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().StartDrag();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().StartClick(HandleBigCardEvent);
        // Puts HandleBigCardEvent into its double-click mode for this hand.
        enCurHandleType = ECurHandleType.cuopai;
        coroutine= StartCoroutine(RecycleCard(Num));
    }

    /// <summary>
    /// Shows the comparison result. It closes the viewers and stops RecycleCard, then draws each
    /// player's win or loss and hole cards. After that it ends every seat's card display and
    /// schedules a cleanup 15 seconds later.
    /// </summary>
    private void ProcessCompCardsRes(AduQProto.SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        Debug.Log("进入卡牌比较页面");
        //隐藏砸牌页面 与回收 会回收为先倒扣的卡牌
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        Debug.Log("当前砸牌的人数为"+hitCardP.Count);
        Debug.Log("当前的玩家数量为" + compCardsRes.AllPlayerCmpRes.Length);
        if (compCardsRes.AllPlayerCmpRes.Length > 0)
        {
            AduQProto.CmpPlayer[] AllPlayerCmpRes = compCardsRes.AllPlayerCmpRes;
            for (int i = 0; i < AllPlayerCmpRes.Length; i++)
            {
                Debug.Log("座位号为" + AllPlayerCmpRes[i].CharId + "得的人当前下了多少注" + AllPlayerCmpRes[i].bet + "当前赢得钱" +
                          AllPlayerCmpRes[i].winJetton + "当前输的钱?" + AllPlayerCmpRes[i].feeJetton + "当前拿上桌子的筹码" +
                          AllPlayerCmpRes[i].totalJetton);
                // Winners get their payout drawn after one second through MoveCoin; losers are
                // drawn at once.
                if (AllPlayerCmpRes[i].winJetton > 0)
                {
                    StartCoroutine(MoveCoin(AllPlayerCmpRes[i]));
                    if (AllPlayerCmpRes[i].playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        ImgWin.SetActive(true);
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
                            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_WIN));
                        tableMoney = AllPlayerCmpRes[i].totalJetton;
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(AllPlayerCmpRes[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + AllPlayerCmpRes[i].allPacketJetton);
                        // continue skips the hole-card display for this client's own winning
                        // entry.
                        continue;
                    }
                    else
                    {
                        curTableS[AllPlayerCmpRes[i].CharId].ShowWin(true);
                    }
                }
                else
                {
                    curTableS[AllPlayerCmpRes[i].CharId]
                        .ShowWinOrLoss(false, 0, AllPlayerCmpRes[i].winJetton, AllPlayerCmpRes[i].totalJetton,AllPlayerCmpRes[i].bet);
                    if (AllPlayerCmpRes[i].playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        tableMoney = AllPlayerCmpRes[i].totalJetton;
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(AllPlayerCmpRes[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + AllPlayerCmpRes[i].allPacketJetton);
                    }
                }

                if (AllPlayerCmpRes[i].holeCards.Length > 0)
                {
                    curTableS[AllPlayerCmpRes[i].CharId].ShowSieveAni(AllPlayerCmpRes[i].holeCards);
                }
            }

            // Only the first entry's hole cards are checked; if that list is empty, the
            // network-problem tip is shown.
            if (AllPlayerCmpRes[0].holeCards.Length <= 0)
            {
                Debug.Log("没收到筛子的值");
                ShowTips(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_NETPROBLEM));
            }

          
        }
       
        
        
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ShowCardEnd();
            curTableS[i].HiddenCard(true, false, false);
        }

        // HiddenData runs 15 seconds later unless a new game start or room reload stops this
        // coroutine first.
        StartCoroutine(InitPlayer(15f));
    }


    /// <summary>
    /// After the delay, it closes hit-card handling and flips the hand cards of every other seat
    /// not yet in hitCardP, but only when this client is playing. The default 8 seconds matches
    /// RecycleCard's total wait of 6 plus 0.5 plus 1.5; CDDown passes 1.
    /// </summary>
    private IEnumerator RotateCard(float delay = 8f)
    {
        yield return new WaitForSeconds(delay);
        zaiPai = false;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (isPlay && i != myChair && !hitCardP.Contains(i))
            {
                curTableS[i].RotHandCard(null);
            }
        }
    }

    private IEnumerator MoveCoin(AduQProto.CmpPlayer player)
    {
        // The one-second delay lets the loser results, drawn at once, appear before the winners'
        // payout.
        yield return new WaitForSeconds(1f);
        curTableS[player.CharId].ShowWinOrLoss(true, player.winJetton, 0, player.totalJetton,player.bet);
    }

    private IEnumerator InitPlayer(float time)
    {
        yield return new WaitForSeconds(time);
        HiddenData();
    }

    /// <summary>
    /// Per-round reset, used at game start, after comparison and on room reload. It hides the win
    /// and fee coins at their start positions, closes the viewers, clears hitCardP, opens zaiPai
    /// again, blanks the stake total, resets the drag cards and calls HiddenSieves on each seat.
    /// </summary>
    private void HiddenData()
    {
        FeeCoin.SetActive(false);
        WinCoin.SetActive(false);
        FeeCoin.transform.localPosition = new Vector3(-36, 0, 0);
        WinCoin.transform.localPosition = new Vector3(0, 0, 0);
        ImgWin.SetActive(false);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        hitCardP.Clear();
        zaiPai = true;
        AllStakes.text = " ";
        RestoreRCard();
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HiddenSieves();
        }
    }

    #region UIGAME5 站起请求

    /// <summary>
    /// Reply to this client's stand-up request; replies for other chairs are ignored. It closes the
    /// waiting page. A confirmed request shows the confirmed look and a tip and puts the lobby
    /// button back to normal, and a refused one restores the normal look.
    /// </summary>
    private void ProcessStandUp(AduQProto.SC_SUBS_WILL_STANDUP StandUp)
    {
        if (StandUp.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (StandUp.willStandUp)
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                ShowTips(
                    LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_STANDUP));
                BoolLobby(false);
            }
            else
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            }
        }
    }

    /// <summary>
    /// Sets the stand-up button look without sending anything; IsWatch and ProcessLobby use it.
    /// </summary>
    private void BoolStand(bool isStand)
    {
        if (isStand)
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }

    #endregion

    #region UIGAME5 返回大厅请求

    /// <summary>
    /// Reply to this client's back-to-lobby request, mirroring ProcessStandUp: a confirmed request
    /// also puts the stand-up button back to normal.
    /// </summary>
    private void ProcessLobby(AduQProto.SC_SUBS_WILL_LOBBY lobby)
    {
        if (lobby.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (lobby.willLobby)
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                ShowTips(
                    LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_LOBBY));
                BoolStand(false);
            }
            else
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            }
        }
    }

    /// <summary>
    /// Sets the lobby button look without sending anything; IsWatch and ProcessStandUp use it.
    /// </summary>
    private void BoolLobby(bool isLobby)
    {
        if (isLobby)
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }

    #endregion

    #region UIGAME5 自动下注请求

    /// <summary>
    /// Reply to this client's repeat-bet request. Besides the button look, it stores sameGameBet,
    /// which decides whether the next game start opens the stake page.
    /// </summary>
    private void ProcessSameGame(AduQProto.SC_SUBS_WILL_SAME_GAME SameGame)
    {
        if (SameGame.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (SameGame.willSameGame)
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                sameGameBet = true;
            }
            else
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
                sameGameBet = false;
            }
        }
    }

    /// <summary>
    /// Sets the repeat-bet button look without sending anything; IsWatch restores it from
    /// sameGameBet.
    /// </summary>
    private void BoolSame(bool same)
    {
        if (same)
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }

    #endregion

    /// <summary>
    /// On a reconnect whose snapshot sequence is nonzero and equal to the stored one, the view
    /// already matches and the rebuild is skipped; any other room-enter rebuilds the table.
    /// </summary>
    private void HandleRoomRevertEvent(int iEventId, object args)
    {
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null)
        {
            return;
        }

        FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        AduQProto.FixRoomTexasInfo fixRoomPrivate =
            JsonUtility.FromJson<AduQProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        if (roomEnterBody.isReconnect && fixRoomPrivate.gameStatus.logicSeq != 0 && fixRoomPrivate.gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }

        UpdateRoomInfo();
    }

    #region UIGAME10 加载房间

    /// <summary>
    /// Rebuilds the table from the room-enter snapshot held by LobbyManager. It reads room limits
    /// and the sequence, restores the betting countdown, lays out seats, clears round visuals and
    /// replays the current phase.
    /// </summary>
    private void UpdateRoomInfo()
    {
        // Stopping coroutines and the dealing countdown first keeps timers from the old view out
        // of the rebuilt one.
        StopAllCoroutines();
        TipsTime.SetActive(false);
        tipsCD = false;
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody != null)
        {
            UGUITools.Pop(UGUITools.S_GAME10_UIBDBUY);
            if (roomEnterBody.isReconnect)
            {
                ShowTips(
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_REVERT_OVER));
            }

            FixRoomInfo roomInfo = roomEnterBody.roomInfo;
            if (roomInfo == null)
            {
                UnityEngine.Debug.LogError("RoomInfo is null !!");
            }

            string fixPrivate = roomInfo.fixRoomPrivate;
            if (fixPrivate == null)
            {
                UnityEngine.Debug.LogError("fixRoomPrivate is null !!");
            }

            AduQProto.FixRoomTexasInfo fixRoomPrivate =
                JsonUtility.FromJson<AduQProto.FixRoomTexasInfo>(fixPrivate);
            if (fixRoomPrivate == null)
            {
                UnityEngine.Debug.LogError("fixRoomTexasInfo is null !!");
            }

            // Rich text colours the room type label and puts the room id after it; the vertical
            // layout gets the same text.
            roomNum.text = "<color=#" + "FFDE00" + ">" +
                           GetRoomType((ClientProto.enRoomType) roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            roomNum_v.text = "<color=#" + "FFDE00" + ">" +
                             GetRoomType((ClientProto.enRoomType) roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            minStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomPrivate.minGold);
            minStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomPrivate.minGold);
            minCoin = fixRoomPrivate.minGold;
            maxStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomPrivate.maxGold);
            maxCoin = fixRoomPrivate.maxGold;
            // The bandar threshold is the room's minimum, the same value as minCoin.
            banderBuy = fixRoomPrivate.minGold;
            pGameNum.text = ":" + fixRoomPrivate.gameStatus.gameUniqueId;
            // Taking the sequence from the snapshot is what lets ProcessNeedRevertGame accept
            // messages again after a revert.
            mLogicSeq = fixRoomPrivate.gameStatus.logicSeq;
            Debug.Log("当前赋值 的数字为" + mLogicSeq);
            // countDownTime is used as seconds directly, unlike the millisecond fields divided by
            // 1000 in the game messages.
            index = roomEnterBody.countDownTime;
            gameStar = roomEnterBody.isCountDownStart;
            m_LiveStream.OnPathPrepared(fixRoomPrivate.gameStatus.vedioAddress,
                true);
            // Layout must come before HiddenData and ProcessGameStatus, because it assigns
            // curTableS, which both loop over.
            ProcessPlayerLayout(roomEnterBody);
            HiddenData();
            Debug.LogError("isContDownStart:" + roomEnterBody.isCountDownStart);
            ProcessGameStatus(fixRoomPrivate.gameStatus, roomEnterBody.isCountDownStart);
        }
    }

    /// <summary>
    /// Replays the current phase after a room reload, chosen by the numeric gameStatus. Every case
    /// refreshes history and seat masks; the later cases also redraw chips and the bandar marker
    /// and rebuild card state.
    /// </summary>
    private void ProcessGameStatus(AduQProto.SC_SUBS_GAME_STATUS gameStatus, bool isF)
    {
        int[] his = gameStatus.shortHistory;
        RefresHis(his);
        AduQProto.ChairStatus[] chairUserData = gameStatus.chairStatusList;
        switch (gameStatus.gameStatus)
        {
            case 0:
            {
                Debug.Log("等待下注界面");
                ShowMask(chairUserData);
                break;
            }
            
            // Betting phase: restarts the betting countdown from the remaining milliseconds, e.g.
            // 9000 gives 9.
            case 1:
            {
                Debug.Log("进入下注阶段===========");
                HandCard.SetActive(false);
                HandCard_v.SetActive(false);
                index = gameStatus.curOpRemainSec / 1000;
                Debug.Log("当前剩余时间为" + index);
                gameStar = true; 
                timePg.SetActive(true);
                ShowMask(chairUserData);
                ShowJetton(chairUserData, gameStatus);
                break;
            }
            // Cases 2 and 3 index curTableS and chairUserData by the same i, so they stop when the
            // lengths differ.
            case 2:
            {
                ShowMask(chairUserData);
                ShowJetton(chairUserData, gameStatus);
                Debug.Log("进入筛子转动页面");
                timePg.SetActive(false);
                if (curTableS.Length != chairUserData.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }

                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].HiddenCard(false, true, true);
                    curTableS[i].MoveCard();
                }

                // Only the viewers are loaded here; they are not opened during this phase.
                for (int i = 0; i < chairUserData.Length; i++)
                {
                    if (chairUserData[i].charId == myChair&&chairUserData[i].isPlaying)
                    {
                        if (chairUserData[i].cardList.Length > 0)
                        {
                            HandCard.transform.Find("BigCardBkg")
                                .GetComponent<UIGame10DragCard>().InitCard(chairUserData[i].cardList);
                            HandCard_v.transform.Find("BigCardBkg")
                                .GetComponent<UIGame10DragCards>().InitCard(chairUserData[i].cardList);
                        }

                        break;
                    }
                }

                break;
            }
            case 3:
            {
                ShowMask(chairUserData);
                ShowJetton(chairUserData, gameStatus);
                Debug.Log("显示各个卡片的转动结果==========");
                if (curTableS.Length != chairUserData.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }

                // Milliseconds since the reveal phase started. Example: curOpAllSce 10000 and
                // curOpRemainSec 4000 give 6000, below 8000, so this client's hand-card viewer
                // opens again if its cards were not shown yet.
                float startAnimationElapse = gameStatus.curOpAllSce - gameStatus.curOpRemainSec;
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].HiddenCard(true, true, true);
                    if (chairUserData[i].cardList.Length > 0)
                    {
                        Debug.Log("当前筛子一值为" + chairUserData[i].cardList[0] + "二值为" +
                                  chairUserData[i].cardList[1]);
                        curTableS[i].ShowSieveAni(chairUserData[i].cardList);
                    }

                    // Shown cards are flipped and recorded in hitCardP, so a later RotateCard
                    // leaves them alone.
                    if (chairUserData[i].isShowCard)
                    {
                        curTableS[chairUserData[i].charId].RotHandCard(chairUserData[i].cardList);
                        hitCardP.Add(chairUserData[i].charId);
                    }
                    else if ((chairUserData[i].charId == myChair && startAnimationElapse < 8000))
                    {
                        HitCardAnimation(chairUserData[i].cardList);
                    }
                }

                for (int i = 0; i < chairUserData.Length; i++)
                {
                    if (chairUserData[i].charId == myChair&&chairUserData[i].isPlaying)
                    {
                        if (chairUserData[i].cardList.Length > 0)
                        {
                            HandCard.transform.Find("BigCardBkg")
                                .GetComponent<UIGame10DragCard>().InitCard(chairUserData[i].cardList);
                            HandCard_v.transform.Find("BigCardBkg")
                                .GetComponent<UIGame10DragCards>().InitCard(chairUserData[i].cardList);
                        }

                        break;
                    }
                }

                break;
            }
            // Settlement phase: flips every seat's cards, draws winners' payouts without
            // MoveCoin's delay and clears the table after 5.5 seconds.
            case 4:
            {
                ShowMask(chairUserData);
                ShowJetton(chairUserData, gameStatus);
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].RotHandCard(chairUserData[i].cardList);
                }

                Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");
                if (gameStatus.lastResult.AllPlayerCmpRes.Length > 0)
                {
                    AduQProto.CmpPlayer[] AllPlayerCmpRes = gameStatus.lastResult.AllPlayerCmpRes;
                    for (int i = 0; i < AllPlayerCmpRes.Length; i++)
                    {
                        if (AllPlayerCmpRes[i].winJetton > 0)
                        {
                            Debug.Log("当前 赢家筹码为" + AllPlayerCmpRes[i].feeJetton);
                            Debug.Log("当前 赢家筹码为" + AllPlayerCmpRes[i].bet);
                            curTableS[AllPlayerCmpRes[i].CharId].ShowWinOrLoss(true,
                                AllPlayerCmpRes[i].winJetton, 0, AllPlayerCmpRes[i].totalJetton, AllPlayerCmpRes[i].bet);
                        }
                    }
                }

                StartCoroutine(InitPlayer(5.5f));
                break;
            }
        }
    }

    /// <summary>
    /// Applies a sit-down after the sequence check. A negative chair is a failed sit-down and shows
    /// an OK box. Another player's seat gets a head and wait marker, while this client's seat also
    /// sets myChair and isPlay, updates the wallet and enables the seated-only buttons.
    /// </summary>
    private void HandleUpdateSitdownEvent(int iEventID, object args)
    {
        EventArgs_SitDown sitdownInfo = (EventArgs_SitDown) args;
        if (ProcessNeedRevertGame(sitdownInfo.sitdownInfo.logicSeq))
        {
            return;
        }

        int iChairID = sitdownInfo.iChairID;
        if (iChairID < 0)
        {
            var MessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (MessageBox != null)
            {
                var center = MessageBox.GetComponent<UIMessageBoxPage>();
                if (center != null)
                {
                    center.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        HandleSitdownMessageBoxEvent);
                }
            }

            return;
        }

        RoomMember memberInfo = sitdownInfo.sitdownInfo.member;
        AccountBaseInfo myInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // Read for every sit-down, so tableMoney takes the chips of whoever just sat, not only
        // this client.
        tableMoney = memberInfo.jetton;


        if (memberInfo.id != myInfo.id)
        {
            Debug.Log("别人坐下了++++++++++++++++++++");
            bool IsGaming = sitdownInfo.sitdownInfo.isPlaying;
            curTableS[sitdownInfo.iChairID].ShowWait(!IsGaming);
            curTableS[sitdownInfo.iChairID].HiddenMask(!IsGaming);
            curTableS[sitdownInfo.iChairID].InitPlayerHead(memberInfo, false);
        }
        else
        {
            UGUITools.Pop(UGUITools.S_GAME10_UIBDBUY);
            myChair = iChairID;
            isPlay = sitdownInfo.sitdownInfo.isPlaying;
            Debug.Log("当前坐下时是否可以加入游戏"+isPlay);
            curTableS[sitdownInfo.iChairID].ShowWait(!isPlay);
            curTableS[sitdownInfo.iChairID].HiddenMask(!isPlay);
            // Wallet shown is coin minus table chips: coin 5000 with jetton 2000 shows 3000.
            myStakes.text = MoneyConvert.GetThousandsSeparator(myInfo.coin - tableMoney);
            Debug.Log("我坐下了++++++++++++++++++++");
            UpdateSitBtn(true);
            isSite = true;
            curTableS[sitdownInfo.iChairID].InitPlayerHead(memberInfo, true);
            // Sitting down into a round in progress joins its betting, the stake page a second later.
            if (isPlay)
            {
                gameState = AduQProto.enGameState.enGameState_bet;
                StartCoroutine(ShowStakesPage(sitdownInfo.iChairID, memberInfo.jetton));
            }
        }

        // Added only once, so tablePeople stays free of duplicates.
        if (!tablePeople.Contains(iChairID))
        {
            tablePeople.Add(iChairID);
        }

        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + iChairID);
        Debug.Log("座位号为" + iChairID);
        // The first argument is this client's isPlay, also when another player sat down.
        curTableS[sitdownInfo.iChairID].ShowMoneyData(isPlay, 0, tableMoney);
        UpdateSiteState(isSite);
        ShowTipFont();
    }

    #endregion

    #region UIGAME4 getroomtype

    /// <summary>
    /// Maps a room type to its localised label; a type with no case returns string.Empty.
    /// </summary>
    string GetRoomType(ClientProto.enRoomType roomType)
    {
        string roomyType = string.Empty;
        switch (roomType)
        {
            case ClientProto.enRoomType.enRoomType_Smallest:
                roomyType = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case ClientProto.enRoomType.enRoomType_Small:
                roomyType = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case ClientProto.enRoomType.enRoomType_Medium:
                roomyType = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case ClientProto.enRoomType.enRoomType_Large:
                roomyType = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;
            case ClientProto.enRoomType.enRoomType_VIP:
                roomyType = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return roomyType;
    }

    #endregion

    private void HandleSitdownMessageBoxEvent(enBoxType eType)
    {
        // Closes the message box whichever button was pressed.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    #region UIGAME10 布置玩家参加游戏 处理拿满50的情况

    /// <summary>
    /// curTableS is set to tab9 whatever maxmember is; maxmember 5 or anything else only changes
    /// the count passed to TableData.
    /// </summary>
    private void ProcessPlayerLayout(SC_CMD_ROOM_ENTER_body roomEnterBody)
    {
        if (roomEnterBody == null)
        {
            return;
        }

        FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        RoomMember[] members = roomEnterBody.memberlist;
        curMaxTable = roomInfo.maxmember;
        curTableS = tab9;
        if (curMaxTable == 5)
        {
            TableData(5, members, roomInfo.roomId);
        }
        else
        {
            TableData(9, members, roomInfo.roomId);
        }
    }

    /// <summary>
    /// Parses the snapshot's private room JSON again, resets every seat, and fills heads for
    /// occupied chairs, marking this client's own. Status is indexed by seat position i, so
    /// chairStatusList needs at least one entry per seat.
    /// </summary>
    private void TableData(int tableNum, RoomMember[] member, string roomId)
    {
        
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        AduQProto.FixRoomTexasInfo gameStatus =
            JsonUtility.FromJson<AduQProto.FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
        AduQProto.ChairStatus[] Status = gameStatus.gameStatus.chairStatusList;
        tablePeople.Clear();
        AccountBaseInfo myinfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].InitChair(roomId, i);
            if (Status[i].bIsSet)
            {
                tablePeople.Add(i);
                for (int j = 0; j < member.Length; j++)
                {
                    if (Status[i].charId == member[j].chair)
                    {
                        if (myinfo.id == member[j].id)
                        {
                            curTableS[Status[i].charId].InitPlayerHead(member[j], true);
                        }
                        else
                        {
                            curTableS[Status[i].charId].InitPlayerHead(member[j], false);
                        }

                        break;
                    }
                }
            }
        }

        Debug.Log("当前座位上的人数为" + tablePeople.Count);
        ShowTipFont();
        myStakes.text = MoneyConvert.GetThousandsSeparator(myinfo.coin);
        // Besides the answer, IsWatch sets myChair, isPlay, the wallet text and the three button
        // looks. A watcher gets disabled seated-only buttons and free-seat markers.
        if (IsWatch())
        {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            sameGame.enabled = false;
            UpdateSiteState(false);
        }
        else
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            sameGame.enabled = true;
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            UpdateSiteState(true);
        }
    }

    /// <summary>
    /// Counts seats holding chips and checks whether any seat reaches banderBuy, then picks the
    /// tip. Two or more seats with no bandar candidate show tip 0, and two or more with a candidate
    /// hide it and set roomPlya. A single seat shows tip 1 with a candidate, tip 0 without, and no
    /// seats hide it. Example: banderBuy 1000 with seats at 500 and 1200 hides the tip.
    /// </summary>
    private void ShowTipFont()
    {
        int priPeo = 0;
        bool haveBander = false;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].curJetton > 0)
            {
                priPeo += 1;
            }
        }

        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].curJetton >= banderBuy)
            {
                haveBander = true;
                break;
            }
        }

        Debug.Log("当前玩家的人数为" + priPeo + "当前是否有Bandar" + haveBander);
        if (priPeo >= 2&&!haveBander)
        {
            ShowTipText(true);
            Debug.Log("玩家人数》2  等待bander");
        }
        else if (priPeo >= 2&&haveBander)
        {
            ShowTipText(false);
            roomPlya = true;
        }

        if (priPeo == 1)
        {
            if (haveBander)
            {
                ShowTipText(true, 1);
                Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            }
            else
            {
                ShowTipText(true);
                Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }
        }

        if (priPeo <= 0)
        {
            ShowTipText(false);
        }
    }

    #endregion

    #region UIGAME10 是否自己加入参加游戏

    /// <summary>
    /// Returns false when this client is in the member list, true otherwise. It resets myChair and
    /// isPlay, then fills them, the wallet, tableMoney and the three button looks from the matching
    /// chair's status.
    /// </summary>
    private bool IsWatch()
    {
        bool bWatching = true;
        AccountBaseInfo myInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        AduQProto.FixRoomTexasInfo gameStatus =
            JsonUtility.FromJson<AduQProto.FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
        AduQProto.ChairStatus[] Status = gameStatus.gameStatus.chairStatusList;
        if (myInfo != null && roomEnterBody != null)
        {
            string myUserID = myInfo.id;
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < roomEnterBody.memberlist.Length; i++)
            {
                RoomMember member = roomEnterBody.memberlist[i];

                if (member.id == myUserID)
                {
                    myChair = member.chair;
                    Debug.Log("我的座位为++++++++++++++++" + myChair);
                    bWatching = false;
                    Debug.Log("当前我的筹码为" + member.jetton);
                    Debug.Log("当前我钱包的钱为" + Status[member.chair].allPacketJetton);
                    // Wallet shown is the packet total minus table chips: 8000 and 3000 show 5000.
                    myStakes.text = MoneyConvert.GetThousandsSeparator(Status[member.chair].allPacketJetton - member.jetton);
                    tableMoney = member.jetton;
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(Status[member.chair].allPacketJetton);
                    bool willStandUp = Status[member.chair].willStandUp;
                    breakRoom = Status[member.chair].willLobby;
                    isPlay = Status[member.chair].isPlaying;
                    Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom + "是否在游戏中" + isPlay);
                    BoolStand(willStandUp);
                    BoolLobby(breakRoom);
                    BoolSame(sameGameBet);
                    break;
                }
            }
        }

        return bWatching;
    }

    #endregion

    #region UIGAME4 UI请求活动

    private void OpenRules()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        UGUITools.Push(UGUITools.S_GAME10_UIBDRULE, GameConfig.GAME_NAME_BANDARDADU);
    }

    private void OpenHistory()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame10History>().OpenHistory();
    }

    /// <summary>
    /// Draws up to nine history entries. A value of 0 leaves its slot as it was, and a value v uses
    /// hisRecord[v - 1]. Example: {2, 0, 1} sets slot 0 to hisRecord[1], skips slot 1 and sets slot
    /// 2 to hisRecord[0].
    /// </summary>
    private void RefresHis(int[] his)
    {
        int len = 0;
        if (his.Length >= 9)
        {
            len = 9;
        }
        else
        {
            len = his.Length;
        }

        for (int i = 0; i < len; i++)
        {
            if (his[i] == 0)
            {
                continue;
            }

            contentHis.transform.GetChild(i).gameObject.SetActive(true);
            contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[his[i] - 1];
            contentHis_v.transform.GetChild(i).gameObject.SetActive(true);
            contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[his[i] - 1];
        }
    }

    /// <summary>
    /// Repeat-bet request. StandUp and HandleBackRoomEvent send the same betCount 0 body under game
    /// id "10", differing only in sub-command, and each opens the network page that its reply
    /// handler pops.
    /// </summary>
    private void SameGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string jsonStr = JsonUtility.ToJson(new AduQProto.CS_SUBS_SEND_BET
        {
            betCount = 0
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "10",
            (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_SAME_GAME, jsonStr);
    }

    private void StandUp()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        string jsonStr = JsonUtility.ToJson(new AduQProto.CS_SUBS_SEND_BET
        {
            betCount = 0
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "10",
            (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_STAND_UP, jsonStr);
    }

    /// <summary>
    /// Back-to-lobby request. It records the room type on GameManager, sets breakRoom and stops any
    /// coroutine started under the name BackLobby before sending.
    /// </summary>
    private void HandleBackRoomEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        UnityEngine.Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        StopCoroutine("BackLobby");
        SC_CMD_ROOM_ENTER_body roomBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomBody != null)
        {
            LMMonoSingleton<GameManager>.GetInstance().backRoomType = roomBody.roomInfo.roomtype;
        }

        breakRoom = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        string jsonStr = JsonUtility.ToJson(new AduQProto.CS_SUBS_SEND_BET
        {
            betCount = 0
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "10",
            (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_sBACK_LOBBY, jsonStr);
    }

    //砸牌
    private void HitCard()
    {
        // Sends the hit-card request with no waiting page; HIT_CARD messages are handled by
        // ProcessHitCard.
        string jsonStr = JsonUtility.ToJson(new AduQProto.CS_SUBS_SEND_BET
        {
            betCount = 0
        });
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_BanderADuQ.BANDERADuQ_LOST));
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "10",
            (int) AduQProto.enGameStatusID.enGameStatusID_SUBS_HIT_CARD, jsonStr);
        Debug.Log("发送砸牌协议");
    }

    #endregion

    #region UIGAME4 用于最后比较结算让其他玩家产生动画

    /// <summary>
    /// True when some seated chair plus one equals ichair, so ichair counts from 1 against
    /// tablePeople. This client's chair and negative values give false first. Example: tablePeople
    /// {0, 3} with ichair 4 gives true.
    /// </summary>
    public bool IsHavePlayer(int ichair)
    {
        if (ichair == myChair)
        {
            return false;
        }

        if (ichair < 0)
        {
            return false;
        }

        if (tablePeople == null)
        {
            return false;
        }

        for (int i = 0; i < tablePeople.Count; i++)
        {
            if (tablePeople[i] + 1 == ichair && tablePeople[i] >= 0)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region UIGAME10 判断Bander

    /// <summary>
    /// True only for a standing client while roomPlya is unset, when at most one seat is free and
    /// the coin is below banderBuy. Example: curMaxTable 9, eight seated and coin 500 against 1000
    /// gives true.
    /// </summary>
    public bool BandarEngh(long coin)
    {
        if (myChair != -1 || roomPlya)
        {
            return false;
        }

        if (tablePeople.Count >= curMaxTable - 1 && coin < banderBuy)
        {
            return true;
        }

        return false;
    }

    #endregion

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    #region UIGAME10 修改是否可以下注

    /// <summary>
    /// Stores isSite and sets every seat's sit marker. A seated client sees none; a standing one
    /// sees markers on free chairs, and none at all once tablePeople reaches curMaxTable.
    /// </summary>
    private void UpdateSiteState(bool isSit)
    {
        isSite = isSit;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (isSit)
            {
                curTableS[i].HiddenOtherSit(false);
            }
            else
            {
                Debug.Log("我没有坐下");
                if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable)
                {
                    Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
                    curTableS[i].HiddenOtherSit(false);
                }
                else
                {
                    curTableS[i].HiddenOtherSit(true);
                }
            }
        }
    }

    #endregion

    #region UIGAME10 切换固定按钮样式

    /// <summary>
    /// true enables the stand-up and repeat-bet buttons in their normal look; false greys and
    /// disables them.
    /// </summary>
    private void UpdateSitBtn(bool sit)
    {
        if (sit)
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            sameGame.enabled = true;
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
        else
        {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            sameGame.enabled = false;
        }
    }

    #endregion

    #region UIGAME10 选手泡泡状态

    /// <summary>
    /// Masks every seat first, then unmasks seated chairs that are playing and puts the wait marker
    /// on seated chairs that are not; every caller here passes an array.
    /// </summary>
    private void ShowMask(AduQProto.ChairStatus[] chairState = null)
    {
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HiddenMask(true);
        }

        Debug.Log("当前座位的玩家个数" + chairState.Length);
        for (int i = 0; i < chairState.Length; i++)
        {
            if (chairState[i].bIsSet)
            {
                if (chairState[i].isPlaying)
                {
                    curTableS[chairState[i].charId].HiddenMask(false);
                    curTableS[chairState[i].charId].ShowWait(false);
                }
                else
                {
                    curTableS[chairState[i].charId].HiddenMask(true);
                    curTableS[chairState[i].charId].ShowWait(true);
                }
            }
        }
    }

    #endregion

    #region UIGAME10 Bander切换和玩家准备状态

    /// <summary>
    /// Redraws chips and the bandar marker for each seated chair. The bandar seat shows its chips
    /// without a bet. The total uses the bet of the last playing seat visited times the number of
    /// playing seats: three players with a last bet of 500 show 1500.
    /// </summary>
    private void ShowJetton(AduQProto.ChairStatus[] chairState, AduQProto.SC_SUBS_GAME_STATUS gameStatus)
    {
        int players = 0;
        int stakes = 0;
        for (int i = 0; i < chairState.Length; i++)
        {
            if (chairState[i].bIsSet)
            {
                if (chairState[i].isPlaying)
                {
                    players++;
                    for (int j = 0; j < curTableS.Length; j++)
                    {
                        if (j == chairState[i].charId)
                        {
                            stakes = chairState[i].bet;
                            curTableS[j].ShowWait(false);
                            curTableS[j].HiddenMask(false);
                            if (j == gameStatus.button)
                            {
                                curTableS[j]
                                    .ShowMoneyData(false, 0, chairState[i].jetton);
                                curTableS[j].ShowBander(true);
                            }
                            else
                            {
                                curTableS[j]
                                    .ShowMoneyData(true, chairState[i].bet,
                                        chairState[i].jetton);
                                curTableS[j].ShowBander(false);
                            }

                            break;
                        }
                    }
                }
                else
                {
                    // Seated chairs that are not playing are reached by position i, while playing
                    // ones go through charId.
                    curTableS[i].ShowWait(true);
                    curTableS[i].HiddenMask(true);
                    curTableS[i].ShowBander(false);
                }
            }
        }

        AllStakes.text = MoneyConvert.GetThousandsSeparator(players * stakes).ToString();
    }

    #endregion

    #region UIGAME10 和局提示

    private void ShowTipText(bool show, int index = 0)
    {
        // index 0 is the default tip; 1 and 2 are passed by ShowTipFont and ProcessShowOtherBet.
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[index];
        TipsImg.SetActive(show);
    }

    #endregion

    #region UIGAME10 选手点击事件

    /// <summary>
    /// Click mode for the big hand card; HitCardAnimation sets cuopai, and paizhuozi sends the hit
    /// on any click.
    /// </summary>
    private enum ECurHandleType
    {
        cuopai,
        paizhuozi,
        temp
    }

    private ECurHandleType enCurHandleType = ECurHandleType.cuopai;
    private float mOnclickTimeFirst;
    private float mOnclickTimeSecond;

    /// <summary>
    /// In cuopai mode, a second click within two seconds of the previous one sends the hit request,
    /// and other clicks play the look sound. Example: clicks at 10.0 and 11.5 are 1.5 apart, so the
    /// hit goes out. Only the horizontal viewer's click listeners are removed here.
    /// </summary>
    private void HandleBigCardEvent()
    {
        mOnclickTimeSecond = Time.realtimeSinceStartup;
        if (enCurHandleType == ECurHandleType.cuopai)
        {
            if (mOnclickTimeSecond - mOnclickTimeFirst <= 2.0f && mOnclickTimeSecond - mOnclickTimeFirst > 0f)
            {
                Debug.Log("我要砸牌+++++++++++++");
                HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().RemoveAllClick();
                HitCard();
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(enSound_BanderADuQ.BANDERADuQ_SEE));
            }
        }
        else if (enCurHandleType == ECurHandleType.paizhuozi)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().RemoveAllClick();
            HitCard();
        }

        // Each click becomes the reference for the next, so three quick clicks can pass the
        // two-second test twice.
        mOnclickTimeFirst = mOnclickTimeSecond;
    }

    public Sprite GetCarFornt(int index)
    {
        // Falls back to the first sprite when the chosen slot holds a null reference.
        return cardPoint[index] ?? cardPoint[0];
    }


    /// <summary>
    /// Builds a two-part card face from a two-digit value: the tens digit goes on PokerUp and the
    /// ones digit on PokerDown, each using cardPoint[digit - 1], and a zero digit hides its half.
    /// Example: 53 gives PokerUp cardPoint[4] and PokerDown cardPoint[2].
    /// </summary>
    public void SpliceCard(Image cardImg, int value)
    {
        int UpCar = value % 10; //个位数
        int DownCar = value / 10 % 10; //十位数
        Debug.Log("拼接牌：" + UpCar + " " + DownCar);
        if (DownCar > 0)
        {
            cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
            cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite =
                GetInstance().GetCarFornt(DownCar - 1);
        }
        else
        {
            cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
        }

        if (UpCar > 0)
        {
            cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
            cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite =
                GetInstance().GetCarFornt(UpCar - 1);
        }
        else
        {
            cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
        }
    }

    #endregion

    #region 砸牌动画

    /// <summary>
    /// Automatic end of the hand-card view. After 6 seconds it stops dragging on both viewers and
    /// removes their clicks, and after 0.5 more it runs RotateEnd on each viewer whose static card2
    /// flag is false. After 1.5 more it hides both viewers and returns the cards to this client's
    /// seat.
    /// </summary>
    private IEnumerator RecycleCard(int[] cardNums)
    {
        yield return new WaitForSeconds(6f);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().StopDrag(UIGame10DragCard.card2);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().RemoveAllClick();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().StopDrag(UIGame10DragCards.card2);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().RemoveAllClick();
        yield return new WaitForSeconds(0.5f);
        if (!UIGame10DragCard.card2)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame10DragCard>().RotateEnd(cardNums);
        }
        if (!UIGame10DragCards.card2)
        {
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame10DragCards>().RotateEnd(cardNums);
        }
        yield return new WaitForSeconds(1.5f);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        curTableS[myChair].RecyclingCard(cardNums);
    }
    #endregion

    /// <summary>
    /// Puts both viewers' card transforms back to their start state: card back shown at (0, 5, 0)
    /// and Card2 hidden at x 76. HiddenData calls it so the next hand starts unflipped.
    /// </summary>
    private void RestoreRCard()
    {
        HandCard.transform.Find("BigDragCard/CardMain").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card").localRotation = new Quaternion(0, 0, 0, 0);

        HandCard_v.transform.Find("BigDragCard/CardMain").localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        HandCard_v.transform.Find("BigDragCard/CardMain/Card").localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        var card = HandCard.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        var card_v = HandCard_v.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        card.gameObject.SetActive(true);
        card.localPosition = new Vector3(0, 5, 0);
        card.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        card_v.gameObject.SetActive(true);
        card_v.localPosition = new Vector3(0, 5, 0);
        card_v.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

       HandCard.transform.Find("BigDragCard/CardMain/Card2").localPosition = new Vector3(76f, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);

        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").localPosition = new Vector3(76f, 0, 0);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);
    }

    private void ShowCardDomino()
    {
        // cardDis is read when hand cards arrive; See[1] marks the off state and See[0] the on
        // state.
        if (cardDis)
        {
            cardDis = false;
            ShowCard.GetComponent<Image>().sprite = See[1];
        }
        else
        {
            cardDis = true;
            ShowCard.GetComponent<Image>().sprite = See[0];
        }
    }

    void OnClickHS()
    {
        // Flips isShu and switches to the matching layout; the Q and W keys change the layout
        // without updating isShu.
        if (isShu)
        {
            isShu = false;
            mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
        }
        else
        {
            isShu = true;
            mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
        }
    }
}
