/*
 * Drives a game lobby screen that keeps two parallel sets of widgets, a horizontal set and a
 * vertical set whose names end in V, and updates whichever member of each pair is assigned. Start
 * sets visibility from login flags, the server game list and locally present bundles, subscribes
 * to jackpot and unread-mail events, and may reopen the room page of the game recorded in
 * GameManager's func. Game icons call the Open methods, and for bundle-based games those methods
 * first pass through a download check. Asset bundle callbacks then update progress bars and the
 * loading and presence flags that the Open methods read. Update polls balance and jackpot on
 * timers and handles the Escape key, and a static instance lets other code reach the lobby.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using com.CalriTia.StateMachine;
using ClientProto;
using UnityEngine.SceneManagement;

/// <summary>
/// Awake stores the latest instance in a static field, so GetInstance returns whichever lobby woke
/// last, or null before any Awake has run.
/// </summary>
public class UILobbyForVerticalReal : MonoBehaviour
{
    /// <summary>
    /// Set to true by FindGameLocalHave when GameManager's local game list holds "7", and by the
    /// number game finish handler after a successful download. OpenNumberGameRoomPage loads the
    /// room prefab only while this is true; otherwise it starts a download.
    /// </summary>
    private bool isHaveNumberGame;
    /// <summary>
    /// Set to true by FindGameLocalHave when the local game list holds "6", and by the seven poker
    /// finish handler on success. OpenSevenRoomPage reads it to choose between loading the room
    /// prefab and starting a download.
    /// </summary>
    private bool isHaveSevenPoker;
    /// <summary>
    /// Each widget in this horizontal group has a twin in the vertical group further down. Code
    /// touches each one only after a null check, so a scene may assign either set or both.
    /// </summary>
    [Space(10)]
    [Header("Horizontal")]
    [SerializeField]
    private Button mMailButton;
    [SerializeField]
    private Button mTutorialButton;
    [SerializeField]
    private Button mSettingButton;
    [SerializeField]
    private Button mHistoryButton;
    [SerializeField]
    private Button mJackpotButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mTransactionButton;
    [SerializeField]
    private Button mShareInviteCodeButton;
    /// <summary>
    /// Hidden whenever a room page is opened through OpenSevenRoomPage or OpenRoomPageByRoomIndex,
    /// and when room pages are closed.
    /// </summary>
    [SerializeField]
    private GameObject mBroadcast;
    /// <summary>
    /// Although serialized, this is reassigned at run time to the pushed Texas room page and set
    /// back to null when pages close. Update tests it with Unity's implicit bool to decide whether
    /// Escape closes a room page and whether jackpot queries run.
    /// </summary>
    [SerializeField]
    private GameObject mRoomPage;
    /// <summary>
    /// Holds the pushed domino room page. Like mRoomPage, Update tests it for Escape handling and
    /// to pause jackpot queries, and both close methods null it.
    /// </summary>
    [SerializeField]
    private GameObject mDuononoRoomPage;
    /// <summary>
    /// Holds the pushed seven poker room page once OpenSevenRoomPage succeeds. The Escape branch in
    /// Update checks it after the Texas and domino pages.
    /// </summary>
    [SerializeField]
    private GameObject mSevenRoomPage;
    /// <summary>
    /// Holds the pushed number game page. Only CloseRoomPage clears it, and Update does not test it
    /// for Escape handling.
    /// </summary>
    [SerializeField]
    private GameObject mNumberGamePage;
    [SerializeField]
    private GameObject mBandarDaDuPage;
    [SerializeField]
    private GameObject mBandarQPage;
    [SerializeField]
    private GameObject mBandarADuQPage;
    [SerializeField]
    private GameObject mBandarSKPage;
    [SerializeField]
    private GameObject mBig2Page;
    [SerializeField]
    private GameObject mSlotRoomPage;
    [SerializeField]
    private Text mJackpotNameText;

    /// <summary>
    /// Reused at run time to hold the five-joker room page pushed by OpenFiveJokerRoomPage.
    /// </summary>
    [SerializeField]
    private GameObject mFiveJoker;
    /// <summary>
    /// Reused at run time to hold the lottery page pushed by OpenLotteryRoomPage.
    /// </summary>
    [SerializeField]
    private GameObject mLottery;
    [SerializeField]
    private Text mJackpotVlaueText;

    [SerializeField]
    private GameObject mOpenRoomBtnFather;
    [SerializeField]
    private GameObject mOpenRoomJustOneFather;
    [SerializeField]
    private GameObject mCachierFather;
    [SerializeField]
    private GameObject mLiveStreamGameBtn;

    [SerializeField]
    private GameObject mDominoSelectGo;
    [SerializeField]
    private GameObject mSevenSelectGo;
    [SerializeField]
    private GameObject mTexasSelectGo;
    [SerializeField]
    private GameObject mNumberSelectGO;
    [SerializeField]
    private GameObject mBandarDaDuSelectGo;
    [SerializeField]
    private GameObject mBandarQSelectGo;
    [SerializeField]
    private GameObject mBandarADuQSelectGo;
    [SerializeField]
    private GameObject mBandarSKSelectGo;
    [SerializeField]
    private GameObject mBig2SelectGo;
    [SerializeField]
    private GameObject mSlotMachineSelectGo;

    /// <summary>
    /// ControlGameItemShow sets its spacing from mSpacing or to zero, depending on how many game
    /// icons it removed.
    /// </summary>
    [SerializeField]
    private HorizontalLayoutGroup mHLG;

    [SerializeField]
    private GameObject mFiveJokerSelectGo;
    [SerializeField]
    private GameObject mLotterySelectGo;


    /// <summary>
    /// ControlGameItemShow sets initPageIndex here, choosing which icon page the centered view
    /// starts on.
    /// </summary>
    [SerializeField]
    private CenterViewPanel mCVP;

    /// <summary>
    /// Index 0 is read when LoginManager has no game id list, and index 1 when exactly one icon is
    /// removed. The array therefore needs two entries whenever either case can occur.
    /// </summary>
    [SerializeField]
    private int[] mSpacing;



    [SerializeField]
    private Image mNumbergameDownloadBtnImg;

    [SerializeField]
    private Image mNumbergameProgressBarImg;

    [SerializeField]
    private Text mNumbergameProgressBarText;

    /// <summary>
    /// True from the start of a download until its finish handler runs. The number game Open
    /// methods return false while it is set, and each progress callback sets it again.
    /// </summary>
    private bool IsNumberGameLoading = false;
    private DownLoadProgress DownloadProgressNumberGame;
    // seven poker
    [SerializeField]
    private Image mSevenDownloadBtnImg;

    [SerializeField]
    private Image mSevenProgressBarImg;

    [SerializeField]
    private Text mSevenProgressBarText;

    /// <summary>
    /// Seven poker counterpart of IsNumberGameLoading. OpenSevenRoomPage refuses to open or start a
    /// new download while it is true.
    /// </summary>
    private bool IsSevenPokerLoading = false;
    private DownLoadProgress DownloadProgressSevenPoker;


    /// <summary>
    /// Root searched by InitDoItemDownScp for UIDoItemDownScp components to initialize.
    /// </summary>
    [SerializeField]
    private GameObject mGameIconRoot;

    [Space(10)]
    [Header("Vertical")]
    [SerializeField]
    private Button mMailButtonV;
    [SerializeField]
    private Button mTutorialButtonV;
    [SerializeField]
    private Button mSettingButtonV;
    [SerializeField]
    private Button mHistoryButtonV;
    [SerializeField]
    private Button mJackpotButtonV;
    [SerializeField]
    private Button mCashierButtonV;
    [SerializeField]
    private Button mTransactionButtonV;
    [SerializeField]
    private Button mShareInviteCodeButtonV;
    [SerializeField]
    private GameObject mBroadcastV;



    [SerializeField]
    private Text mJackpotNameTextV;

    [SerializeField]
    private Text mJackpotVlaueTextV;

    [SerializeField]
    private GameObject mOpenRoomBtnFatherV;
    [SerializeField]
    private GameObject mOpenRoomJustOneFatherV;
    [SerializeField]
    private GameObject mCachierFatherV;
    [SerializeField]
    private GameObject mLiveStreamGameBtnV;

    [SerializeField]
    private GameObject mDominoSelectGoV;
    [SerializeField]
    private GameObject mSevenSelectGoV;
    [SerializeField]
    private GameObject mTexasSelectGoV;
    [SerializeField]
    private GameObject mNumberSelectGOV;
    [SerializeField]
    private GameObject mBandarDaDuSelectGoV;
    [SerializeField]
    private GameObject mBandarQSelectGoV;
    [SerializeField]
    private GameObject mBandarADuQSelectGoV;
    [SerializeField]
    private GameObject mBandarSKSelectGoV;
    [SerializeField]
    private GameObject mBig2SelectGoV;
    [SerializeField]
    private GameObject mSlotMachineSelectGoV;

    [SerializeField]
    private HorizontalLayoutGroup mHLGV;

    /// <summary>
    /// Start passes these to the Change methods, and the domino, seven and number game Open methods
    /// return false when the matching flag is false.
    /// </summary>
    bool isShowDomino = true;
    bool isShowSeven = true;
    bool isShowNumberGame = true;

    [SerializeField]
    private GameObject mFiveJokerSelectGoV;
    [SerializeField]
    private GameObject mLotterySelectGoV;

    [SerializeField]
    private CenterViewPanel mCVPV;

    // number game
    [SerializeField]
    private Image mNumbergameDownloadBtnImgV;

    [SerializeField]
    private Image mNumbergameProgressBarImgV;

    [SerializeField]
    private Text mNumbergameProgressBarTextV;

    // seven poker
    [SerializeField]
    private Image mSevenDownloadBtnImgV;

    [SerializeField]
    private Image mSevenProgressBarImgV;

    [SerializeField]
    private Text mSevenProgressBarTextV;

    [SerializeField]
    private GameObject mGameIconRootV;



    /// <summary>
    /// Time.time deadlines for the next jackpot query and balance check. Start sets them 10 and 11
    /// seconds ahead, and Update moves each one forward by the same interval after it fires.
    /// </summary>
    private float mNextQueryJeackPotTime;
    private float mNextCheckBalanceTime;

    /// <summary>
    /// Holds the exit confirmation box pushed by ShowTuiChuBox. Update pushes a new one only while
    /// this compares equal to null, and in Unity that comparison also holds for a destroyed object.
    /// </summary>
    private GameObject mEscapeMessageBox;

    private static UILobbyForVerticalReal _instance;


    public static UILobbyForVerticalReal GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// ControlGameItemShow fills these from LoginManager's GameId list to decide which game icons
    /// to destroy. They stay true when that list is null or empty.
    /// </summary>
    bool isShowTexas2 = true;
    bool isShowSeven2 = true;
    bool isShowDomin2 = true;
    bool isShowNumberGame2 = true;

    /// <summary>
    /// Runs before Start, so the mail buttons are already hidden and the instance is registered
    /// before any lobby setup reads them.
    /// </summary>
    private void Awake()
    {
        // The live app id hides the mail buttons on every platform except iPhone. Start can hide
        // them again when the store flag is on.
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            
            if (mMailButton != null)
            {
                mMailButton.gameObject.SetActive(false);
            }

            if (mMailButtonV != null)
            {
                mMailButtonV.gameObject.SetActive(false);
            }
        }

        // Called with its result discarded, before Start reads the cashier and store flags from
        // LoginManager.
        LoginManager.GetInstance().GetIsShowCashier();

        _instance = this;
    }
    /// <summary>
    /// Scans GameManager's local game list: entry "7" marks the number game as present and "6"
    /// marks seven poker, while other entries are only logged. These flags are only ever set to
    /// true here, never cleared.
    /// </summary>
    private void FindGameLocalHave()
    {
        string[] localGame = GameManager.GetInstance().LocalGameList;
        for (int i = 0; i < localGame.Length; i++)
        {
            Debug.Log("!!!!!!game have " + localGame[i]);
            switch (localGame[i])
            {
                case "7":
                    isHaveNumberGame = true;
                    break;
                case "6":
                    isHaveSevenPoker = true;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Hides the download button and the progress bar's parent object, then starts the icon's
    /// particle effect if it is stopped.
    /// </summary>
    private void OpenDownShow(bool isHaveGame, Image btnImg, Image progressBarImg, GameObject selectGo)
    {
        btnImg.gameObject.SetActive(false);
        progressBarImg.transform.parent.gameObject.SetActive(false);

        ParticleSystem particleSystem = selectGo.GetComponentInChildren<ParticleSystem>();
        if (particleSystem != null && particleSystem.isStopped)
        {
            particleSystem.Play();
        }
    }
    /// <summary>
    /// Branches on isHaveGame. Without the game it shows the download button, hides the bar and
    /// stops the particles; with it, it destroys the button and the bar's parent and starts the
    /// particles.
    /// </summary>
    private void OpenDownShow_Old(bool isHaveGame, Image btnImg, Image progressBarImg, GameObject selectGo)
    {
        if (!isHaveGame)
        {
            btnImg.gameObject.SetActive(true);
            progressBarImg.transform.parent.gameObject.SetActive(false);
            ParticleSystem particleSystem = selectGo.GetComponentInChildren<ParticleSystem>();
            if (particleSystem != null && !particleSystem.isStopped)
            {
                particleSystem.Stop();
            }
        }
        else
        {
            Destroy(btnImg.gameObject);
            Destroy(progressBarImg.transform.parent.gameObject);
            ParticleSystem particleSystem = selectGo.GetComponentInChildren<ParticleSystem>();
            if (particleSystem != null && particleSystem.isStopped)
            {
                particleSystem.Play();
            }
        }
    }
    /// <summary>
    /// Applies OpenDownShow to each assigned horizontal and vertical pair, each with its own
    /// progress bar and icon. The number game pairs use isHaveNumberGame and the seven pairs use
    /// isHaveSevenPoker.
    /// </summary>
    private void ShowDownloadButton()
    {
        if (mNumbergameDownloadBtnImg)
        {
            OpenDownShow(isHaveNumberGame, mNumbergameDownloadBtnImg, mNumbergameProgressBarImg, mNumberSelectGO);
        }
        if (mNumbergameDownloadBtnImgV)
        {
            OpenDownShow(isHaveNumberGame, mNumbergameDownloadBtnImgV, mNumbergameProgressBarImgV, mNumberSelectGOV);
        }
        if (mSevenDownloadBtnImg)
        {
            OpenDownShow(isHaveSevenPoker, mSevenDownloadBtnImg, mSevenProgressBarImg, mSevenSelectGo);
        }
        if (mSevenDownloadBtnImgV)
        {
            OpenDownShow(isHaveSevenPoker, mSevenDownloadBtnImgV, mSevenProgressBarImgV, mSevenSelectGoV);
        }
    }
    /// <summary>
    /// The order matters here. Icon states and download UI are set before ControlGameItemShow,
    /// which may destroy icons, and ShowDownloadButton reads the flags that FindGameLocalHave has
    /// just filled.
    /// </summary>
    private void Start()
    {
        SoundManager.GetInstance().PlayBG(SoundConfig.BGM);

        // All three flags start true, so these calls put each icon in its shown state, with
        // particles playing and game-name labels applied.
        ChangeDomino(isShowDomino);
        ChangeSevenPoker(isShowSeven);
        ChangeNumberGame(isShowNumberGame);

        FindGameLocalHave();
        ShowDownloadButton();
        // If AssetBundleManager reports a download still running for these bundles, the lobby
        // hooks its handlers to it and shows the download page with progress starting at 0%.
        NumerGameInStart();
        SevenPokerInStart();

        // Runs before ControlGameItemShow, so the download helpers on icons that will be destroyed
        // are also initialized.
        InitDoItemDownScp();

        ControlGameItemShow();

        // Under these skin flags the jackpot and tutorial buttons are hidden in both layouts.
        if (LoginManager.GetInstance().IsSkin11Copy || LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            if (mJackpotButton != null)
            {
                mJackpotButton.gameObject.SetActive(false);
            }

            if (mJackpotButtonV != null)
            {
                mJackpotButtonV.gameObject.SetActive(false);
            }

            if (mTutorialButton != null)
            {
                mTutorialButton.gameObject.SetActive(false);
            }

            if (mTutorialButtonV != null)
            {
                mTutorialButtonV.gameObject.SetActive(false);
            }
        }

        // Cashier group visibility comes from the lobby-only cashier flag. The store check just
        // below can switch it back on no matter what this branch chose.
        if (LoginManager.GetInstance().GetIsShowCashierOnlyForLobby())
        {
            if (mCachierFather != null)
            {
                mCachierFather.gameObject.SetActive(true);
            }

            if (mCachierFatherV != null)
            {
                mCachierFatherV.gameObject.SetActive(true);
            }
        }
        else
        {
            if (mCachierFather != null)
            {
                mCachierFather.gameObject.SetActive(false);
            }

            if (mCachierFatherV != null)
            {
                mCachierFatherV.gameObject.SetActive(false);
            }
        }

        if (LoginManager.GetInstance().IsShowStore)
        {
            if (mCachierFather != null)
            {
                mCachierFather.gameObject.SetActive(true);
            }

            if (mCachierFatherV != null)
            {
                mCachierFatherV.gameObject.SetActive(true);
            }
        }

       



        // The live stream buttons are destroyed when the server game list has no entry with gameid
        // "1000". When the list body is null they are left alone.
        SC_CMD_GAMELIST_body GameListBody = LoginManager.GetInstance().GetGameListBody();
        if (GameListBody != null)
        {
            bool isHave = false;
            for (int i = 0; i < GameListBody.gamelist.Length; i++)
            {
                if (GameListBody.gamelist[i].gameid == "1000")
                {
                    isHave = true;
                    break;
                }
            }

            if (!isHave)
            {
                if (mLiveStreamGameBtn != null)
                {
                    GameObject.Destroy(mLiveStreamGameBtn);
                }

                if (mLiveStreamGameBtnV != null)
                {
                    GameObject.Destroy(mLiveStreamGameBtnV);
                }
            }
        }
        // Fetched here but read only after the store checks, when deciding whether to ask for a
        // name.
        AccountBaseInfo mAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // These subscriptions are paired with the UnSubscribeEvent calls in OnDestroy.
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, HandleQueryMailReadEvent);

        // The first jackpot query goes out immediately. Periodic jackpot queries begin 10 seconds
        // later and balance checks 11 seconds later.
        mNextQueryJeackPotTime = Time.time + 10.0f;
        mNextCheckBalanceTime = Time.time + 11.0f;
        LobbyManager.GetInstance().SendQueryJackPot();
        Debug.Log("<color=#00ff00> is show store is " + LoginManager.GetInstance().IsShowStore + "</color>");
        // With the store flag on, the transaction, mail, tutorial and jackpot buttons are hidden
        // in both layouts.
        if (LoginManager.GetInstance().IsShowStore)
        {
            if (mTransactionButton != null)
            {
                mTransactionButton.gameObject.SetActive(false);
            }
            if (mTransactionButtonV != null)
            {
                mTransactionButtonV.gameObject.SetActive(false);
            }
            if (mMailButton != null)
            {
                mMailButton.gameObject.SetActive(false);
            }
            if (mMailButtonV != null)
            {
                mMailButtonV.gameObject.SetActive(false);
            }
            if (mTutorialButton != null)
            {
                mTutorialButton.gameObject.SetActive(false);
            }
            if (mTutorialButtonV != null)
            {
                mTutorialButtonV.gameObject.SetActive(false);
            }
            if (mJackpotButton != null)
            {
                mJackpotButton.gameObject.SetActive(false);
            }
            if (mJackpotButtonV != null)
            {
                mJackpotButtonV.gameObject.SetActive(false);
            }
        }
        // An account with a null or empty name gets the name-entry page and Start returns here. On
        // that path no room page is restored, the back-lobby tip is not shown and LobbyManager's
        // message queue is not cleared.
        if (mAccountBaseInfo != null)
        {
            if (mAccountBaseInfo.name == null || mAccountBaseInfo.name.Equals(string.Empty))
            {
                Debug.LogError("startPage");
                GameObject inputNameObj = UGUITools.Push(UGUITools.S_INPUTNAMEPAGE);
                if (inputNameObj != null)
                {
                    UIInputNamePage page = inputNameObj.GetComponent<UIInputNamePage>();
                    if (page != null)
                    {
                        page.OpenInputNamePage();
                    }
                }
                return;
            }
        }

        // Reopens the room page for the game the player came back from. GameManager's func picks
        // the page, and backRoomType minus 2 becomes its room type index, so a backRoomType of 3
        // passes 1.
        if (GameManager.GetInstance().func == enFunc.enFunc_RoomPage)
        {
            OpenRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_DominoPage)
        {
            OpenDominoRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_SevenPage)
        {
            OpenSevenRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_NumbergamePage)
        {
            OpenNumberGameRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_BanderDaDu)
        {
            OpenDaDuGameRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_BanderQ)
        {
            OpenQGameRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_BanderADuQ)
        {
            OpenADuQGameRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_WelmeTor)
        {
            OpenSKGameRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_Big2)
        {
            OpenBig2RoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_SlotMachine || GameManager.GetInstance().func == enFunc.enFunc_FiveDragon || GameManager.GetInstance().func == enFunc.enFunc_CashCove || GameManager.GetInstance().func == enFunc.enFunc_SDDeluxe || GameManager.GetInstance().func == enFunc.enFunc_SuperDragon || GameManager.GetInstance().func == enFunc.enFunc_BirdParty || GameManager.GetInstance().func == enFunc.enFunc_NostrumGems)
        {
            OpenSlotMachineRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if(GameManager.GetInstance().func >= enFunc.enFunc_SlotMachineStart && GameManager.GetInstance().func <= enFunc.enFunc_SlotMachineEnd)
        {
            OpenSlotMachineRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_5Joker)
        {
            OpenFiveJokerRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else if (GameManager.GetInstance().func == enFunc.enFunc_Lottery)
        {
            OpenLotteryRoomPage(GameManager.GetInstance().backRoomType - 2);
        }
        else
        {
            // Only when no page is restored does the lobby query unread mail here; several Open
            // methods send that query themselves.
            SendQueryMailRead();
        }

        Debug.LogError("backReason:" + LobbyManager.GetInstance().mBackLobbyInfo);
        // A non-empty back-lobby reason from LobbyManager is shown once in a tips page and then
        // cleared, so it does not appear again the next time the lobby starts.
        if (LobbyManager.GetInstance().mBackLobbyInfo != null && string.Empty != LobbyManager.GetInstance().mBackLobbyInfo)
        {
            GameObject tipGo = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (tipGo != null)
            {
                UITipsPage uiTips = tipGo.GetComponent<UITipsPage>();
                if (uiTips != null)
                {
                    Debug.LogError("backReason222:" + LobbyManager.GetInstance().mBackLobbyInfo);
                    uiTips.OpenTipsPage(LobbyManager.GetInstance().mBackLobbyInfo);
                }
            }
            LobbyManager.GetInstance().mBackLobbyInfo = string.Empty;
        }
        LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
    }

    /// <summary>
    /// Per-frame loop that handles Escape, fires the two polling timers, and never blocks.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With a Texas, domino or seven room page open, Escape pops the coin, quick-seat and
            // both bank pages, then closes room pages through CloseRoomPageWithoutLeaveMessage.
            // Otherwise Escape asks whether to leave the lobby.
            if (mRoomPage)
            {
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
                CloseRoomPageWithoutLeaveMessage();
            }
            else if (mDuononoRoomPage)
            {
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
                CloseRoomPageWithoutLeaveMessage();
            }
            else if (mSevenRoomPage)
            {
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                UGUITools.Pop(UGUITools.S_QUICKSEATPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE);
                UGUITools.Pop(UGUITools.S_BANKPAGE_GARTARO);
                CloseRoomPageWithoutLeaveMessage();
            }
            else
            {
                if (mEscapeMessageBox == null)
                {
                   ShowTuiChuBox();
                }
            }
        }

        // The balance check keeps running while room pages are open.
        if (Time.time > mNextCheckBalanceTime)
        {
            mNextCheckBalanceTime = Time.time + 11.0f;
            LobbyManager.GetInstance().SendCheckBalance();
        }

        // Jackpot queries pause while the Texas or domino room page is held. The deadline is not
        // moved while paused, so a query is sent on the first frame after the page closes.
        if (Time.time > mNextQueryJeackPotTime && !mRoomPage && !mDuononoRoomPage)
        {
            mNextQueryJeackPotTime = Time.time + 10.0f;
            LobbyManager.GetInstance().SendQueryJackPot();
        }


    }

    /// <summary>
    /// Sends the unread-mail query as JSON through NetworkManager, except when the store flag is
    /// on. The reply arrives through HandleQueryMailReadEvent.
    /// </summary>
    private void SendQueryMailRead()
    {
        if (!LoginManager.GetInstance().IsShowStore)
        {
            CS_SUBS_QUERY_MAIL_ISREAD req = new CS_SUBS_QUERY_MAIL_ISREAD() { cmd = (int)ClientProto.command.CMD_LOBBY_QUERY_MAIL_ISREAD };
            string msg = JsonUtility.ToJson(req);
            NetworkManager.Send(msg);
        }
    }

    /// <summary>
    /// The cast assumes the event always carries EventArgs_MailIsRead. The unread count is
    /// formatted into the localized content text, and the player's choice goes to
    /// QueryMailCallBack.
    /// </summary>
    private void HandleQueryMailReadEvent(int iEventID, object args)
    {
        EventArgs_MailIsRead mailIsRead = (EventArgs_MailIsRead)args;
         if (mailIsRead.mMailIsRead.isHaveUnreadMail) 
         {
            GameObject msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX);
            if (msgBoxObj) 
             {
                 UIMessageBoxPage msgBox =  msgBoxObj.GetComponent<UIMessageBoxPage>();
                msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_READ_CLOSE, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_TITLE), string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_UNREAD_MESSAGE_CONTENT), mailIsRead.mMailIsRead.unreadMailCount), new HandleMessageBoxDelegate(QueryMailCallBack));
            }
         }
    }

    /// <summary>
    /// OK opens the mail page before popping the message box, and cancel only pops it. Any other
    /// choice leaves the box on screen.
    /// </summary>
    private void QueryMailCallBack(enBoxType eType)
    {
        switch (eType)
        {
            case enBoxType.OK:
                {
                    HandleMailEvent();

                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                }
                break;
            case enBoxType.CANCEL:
                {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stores the pushed box in mEscapeMessageBox so repeated Escape presses do not stack boxes.
    /// The reply goes to SendBackMsg.
    /// </summary>
    private void ShowTuiChuBox()
    {
        mEscapeMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        UIMessageBoxPage msgBox = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (msgBox != null)
        {
            msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ESCAPE_LOBBY), new HandleMessageBoxDelegate(SendBackMsg));
        }
    }

    /// <summary>
    /// Copies the pushed jackpot name and amount into both the horizontal and the vertical labels,
    /// skipping any label that is not assigned.
    /// </summary>
    private void HandleJackpotPushEvent(int iEventID, object args)
    {
        EventArgs_JackpotPush pushArgs = (EventArgs_JackpotPush)args;
        SC_CMD_JACKPOT_PUSH JackpotPushRes = pushArgs.mJackpotPushRes;

        long coin = JackpotPushRes.body.coin;
        // Amounts above 999999999 are capped before formatting, so a push of 1500000000 is shown
        // as 999999999 with thousands separators.
        if (coin > 999999999L)
        {
            coin = 999999999L;
        }
        string str_coin = MoneyConvert.GetThousandsSeparator(coin);
        string str_name = JackpotPushRes.body.name;


        if (mJackpotNameText != null)
        {
            mJackpotNameText.text = str_name;
        }
        

        if (mJackpotNameTextV != null)
        {
            mJackpotNameTextV.text = str_name;
        }

        if (mJackpotVlaueText != null)
        {
            mJackpotVlaueText.text = str_coin;
        }

        if (mJackpotVlaueTextV != null)
        {
            mJackpotVlaueTextV.text = str_coin;
        }
    }

    /// <summary>
    /// Pops the message box for any choice. Only OK switches the state machine to the login state.
    /// </summary>
    private void SendBackMsg(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            // back to login scene
            CStateMachine.ChangeState("CStateLogin", false);
        }
    }

    /// <summary>
    /// Pops only the Texas, domino, seven and DaDu pages and clears the three references Update
    /// tests. It then releases asset bundles and unused assets and queries unread mail; the Escape
    /// path in Update uses it.
    /// </summary>
    public void CloseRoomPageWithoutLeaveMessage()
    {
        if (mBroadcast != null)
        {
            mBroadcast.SetActive(false);
        }
        if (mBroadcastV != null)
        {
            mBroadcastV.SetActive(false);
        }

        UGUITools.Pop(UGUITools.S_ROOMPAGE_TEXAS);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_DOMINO);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_SEVENPOKER);
        UGUITools.Pop(UGUITools.S_GAME8_BANDERDADUPAGE);

        mRoomPage = null;
        mDuononoRoomPage = null;
        mSevenRoomPage = null;

        AssetBundleManager.ClearAssetBundle();
        Resources.UnloadUnusedAssets();

        SendQueryMailRead();
    }

    /// <summary>
    /// Pops every room page this class can open and clears the page references, so Update's Escape
    /// and jackpot checks see the plain lobby again. Bundle and asset cleanup and the mail query
    /// follow.
    /// </summary>
    public void CloseRoomPage()
    {
        if (mBroadcast != null)
        {
            mBroadcast.SetActive(false);
        }
        if (mBroadcastV != null)
        {
            mBroadcastV.SetActive(false);
        }

        UGUITools.Pop(UGUITools.S_ROOMPAGE_TEXAS);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_DOMINO);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_SEVENPOKER);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_NUMBERGAME);
        UGUITools.Pop(UGUITools.S_GAME8_BANDERDADUPAGE);
        UGUITools.Pop(UGUITools.S_GAME9_BANDERQPAGE);
        UGUITools.Pop(UGUITools.S_GAME10_BANDERPAGE);
        UGUITools.Pop(UGUITools.S_GAME11_WELMETORPAGE);
        UGUITools.Pop(UGUITools.S_GAME14_BIG2PAGE);
        UGUITools.Pop(UGUITools.S_ROOMPAGE_SLOTMACHINE);
        UGUITools.Pop(UGUITools.S_GAME30_5JOKERPAGE);
        UGUITools.Pop(UGUITools.S_GAME40_LOTTERYPAGE);

        mRoomPage = null;
        mDuononoRoomPage = null;
        mSevenRoomPage = null;
        mNumberGamePage = null;

        mBandarDaDuPage = null;
        mBandarQPage = null;
        mBandarADuQPage = null;
        mBandarSKPage = null;

        mSlotRoomPage = null;

        AssetBundleManager.ClearAssetBundle();
        Resources.UnloadUnusedAssets();

        SendQueryMailRead();
    }

    /// <summary>
    /// Reads the name of the gameid "1000" entry as two parts split at its first colon. The part
    /// before the colon becomes the package checked and launched, and the part after it is the
    /// link; a name of "a.b:xyz" gives package "a.b" and link "xyz". The name is expected to
    /// contain a colon.
    /// </summary>
    public void OpenDownLoadOldApk()
    {
        SC_CMD_GAMELIST_body GameListBody = LoginManager.GetInstance().GetGameListBody();
        string LinkString = string.Empty;
        if (GameListBody != null)
        {
            for (int i = 0; i < GameListBody.gamelist.Length; i++)
            {
                if (GameListBody.gamelist[i].gameid == "1000")
                {
                    string appSchemeString = GameListBody.gamelist[i].name.Substring(0, GameListBody.gamelist[i].name.IndexOf(':'));
                    string appLinkString = GameListBody.gamelist[i].name.Substring(GameListBody.gamelist[i].name.IndexOf(':') + 1);
                    Debug.LogError("DOwnLinK:" + appSchemeString + ":" + appLinkString);
                    oldApkPackageName = appSchemeString;
                    LinkString = appLinkString;
                    break;
                }
            }
        }

        Debug.LogError("appId:" + oldApkPackageName + ":LINK:" + LinkString);
        GameObject messageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        UIMessageBoxPage msgBox = messageBox.GetComponent<UIMessageBoxPage>();
        // The same Android package name is passed for both arguments.
        bool canOpen = IsInstallApp(oldApkPackageName, oldApkPackageName);
        if (msgBox != null)
        {
            // Relabels the single OK button through its child named "Text". Both the button label
            // and the prompt depend on whether the app can be launched.
            UGUILocText tips = msgBox.mSingleOkButton.transform.Find("Text").GetComponent<UGUILocText>();
            tips.SetLocId(canOpen ? enLanguage.KEY_JUMP_APP_NO_EXIST_6 : enLanguage.KEY_JUMP_APP_NO_EXIST_5);

            string showString0 = LMMonoSingleton<LocManager>.GetInstance().GetText(canOpen ? enLanguage.KEY_JUMP_APP_NO_EXIST_6_PROMPT : enLanguage.KEY_JUMP_APP_NO_EXIST_5_PROMPT);
            // Only the not-installed prompt gets the link, which replaces its {LINK} placeholder.
            if (!canOpen)
            {
                showString0 = showString0.Replace("{LINK}", LinkString);
            }
            if (canOpen)
            {
                msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), showString0, new HandleMessageBoxDelegate(StartOpenApp));
            }
            else
            {
                msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), showString0, new HandleMessageBoxDelegate(StartOpenLink));
            }
        }
    }

    /// <summary>
    /// On OK this reads the link from the game list again, rather than reusing the value shown in
    /// the prompt, and opens it with Application.OpenURL.
    /// </summary>
    void StartOpenLink(enBoxType eType)
    {
        if (eType == enBoxType.OK)
        {
            SC_CMD_GAMELIST_body GameListBody = LoginManager.GetInstance().GetGameListBody();
            if (GameListBody != null)
            {
                for (int i = 0; i < GameListBody.gamelist.Length; i++)
                {
                    if (GameListBody.gamelist[i].gameid == "1000")
                    {
                        string appLinkString = GameListBody.gamelist[i].name.Substring(GameListBody.gamelist[i].name.IndexOf(':') + 1);

                        Application.OpenURL(appLinkString);
                        break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// On OK this launches the package name that OpenDownLoadOldApk last stored.
    /// </summary>
    void StartOpenApp(enBoxType eType)
    {

        if (eType == enBoxType.OK)
        {
            openPackage(oldApkPackageName);
            return;
        }
    }

    /// <summary>
    /// Default package name, overwritten by OpenDownLoadOldApk when the game list has the matching
    /// entry. Because it is static, the value carries over from one lobby instance to the next.
    /// </summary>
    static string oldApkPackageName = "net.dalmerix";

    /// <summary>
    /// Asks Android's PackageManager, through the current Unity activity, for a launch intent; a
    /// non-null intent counts as installed. Any exception from the Java calls yields false.
    /// </summary>
    public static bool IsInstallApp(string packageAndroidName, string packageIOSName)
    {
        try
        {
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
                    {
                        AndroidJavaObject launchIntent = null;
                        try
                        {
                            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageAndroidName);
                        }
                        catch (Exception)
                        {

                        }
                        if (launchIntent == null)
                        {

                            return false;
                        }
                        else
                        {

                            return true;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }
    /// <summary>
    /// Starts the package's launch activity if one exists. Unlike IsInstallApp it has no try/catch,
    /// so errors from the Java calls propagate to the caller.
    /// </summary>
    public void openPackage(string pkgName)
    {
        using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
                {
                    using (AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", pkgName))
                    {
                        if (launchIntent != null)
                        {
                            currentActivity.Call("startActivity", launchIntent);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes the Texas room page and opens it as game "4" with the given index. It returns true
    /// whenever it completes.
    /// </summary>
    public bool OpenRoomPage(int roomTypeIndex)
    {
        mRoomPage = UGUITools.Push(UGUITools.S_ROOMPAGE_TEXAS);
        UIRoomPage page = mRoomPage.GetComponentInChildren<UIRoomPage>();
        page.OpenRoomPage("4", roomTypeIndex);


        return true;
    }

    /// <summary>
    /// Ignores roomTypeIndex and opens game "5". Returns false when the domino flag is off.
    /// </summary>
    public bool OpenDominoRoomPage(int roomTypeIndex)
    {
        if (!isShowDomino)
        {
            return false;
        }

        mDuononoRoomPage = UGUITools.Push(UGUITools.S_ROOMPAGE_DOMINO);
        UIRoomDuominoPage page = mDuononoRoomPage.GetComponentInChildren<UIRoomDuominoPage>();
        page.OpenRoomPage("5");

        return true;
    }

    /// <summary>
    /// Refuses while the icon is hidden or a seven poker download is running. With the bundle
    /// present it loads the room prefab from the seven poker bundle, pushes it, hides the
    /// broadcasts and records it; the page's OpenRoomPage is called only in horizontal mode.
    /// </summary>
    public bool OpenSevenRoomPage(int roomTypeIndex)
    {
        if (!isShowSeven)
        {
            return false;
        }



        if (!isShowSeven)
        {
            return false;
        }

        if (IsSevenPokerLoading)
        {
            return false;
        }




        if (isHaveSevenPoker)
        {
            // push public room page
            GameObject tPage = null;
            if (tPage == null)
            {
                tPage = AssetBundleManager.GetAssetObject(enResType.enResType_Prefab, UGUITools.S_ROOMPAGE_SEVENPOKER, GameConfig.GAME_NAME_SEVENPOKER) as GameObject;
            }

            if (tPage != null)
            {
                tPage = UGUITools.Push(tPage);
                if (mBroadcast != null)
                {
                    mBroadcast.SetActive(false);
                }
                if (mBroadcastV != null)
                {
                    mBroadcastV.SetActive(false);
                }
                mSevenRoomPage = tPage;
                if (!LoginManager.IsVerticalMode)
                {
                    UIRoomSevenPage page = tPage.GetComponentInChildren<UIRoomSevenPage>();
                    page.OpenRoomPage("6", true);
                }

                SendQueryMailRead();
                return true;
            }
        }
        // When the bundle is absent or the prefab cannot be loaded, this starts the download at
        // once by handing OK to the callback, with no prompt, and returns false.
        SevenPokerDownloadCallBack(enBoxType.OK);

        return false;
    }

    /// <summary>
    /// Same gating and fallback as OpenSevenRoomPage, using the number game flags, bundle and
    /// callback.
    /// </summary>
    public bool OpenNumberGameRoomPage(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }


        if (IsNumberGameLoading)
        {
            return false;
        }

        if (isHaveNumberGame)
        {
            // push public room page
            GameObject tPage = null;
            if (tPage == null)
            {
                tPage = AssetBundleManager.GetAssetObject(enResType.enResType_Prefab, UGUITools.S_ROOMPAGE_NUMBERGAME, GameConfig.GAME_NAME_NUMBERGAME) as GameObject;
            }

            if (tPage != null)
            {
                tPage = UGUITools.Push(tPage);
                mNumberGamePage = tPage;

                // The page stays inactive while it is opened and, in vertical mode, given a
                // UIWhirlScp bound to the first children of its NumberGameRoomPage_H and
                // NumberGameRoomPage_V objects. Only after that is it activated.
                tPage.SetActive(false);
                tPage.GetComponent<UIRoomCasinoRoulettePage>().OpenRoomPage("7");
                if(LoginManager.IsVerticalMode)
                {
                    UIWhirlScp whirlScp = tPage.AddComponent<UIWhirlScp>();
                    GameObject hPage = whirlScp.transform.Find("NumberGameRoomPage_H").gameObject;
                    GameObject vPage = whirlScp.transform.Find("NumberGameRoomPage_V").gameObject;
                    hPage.SetActive(true);
                    vPage.SetActive(true);
                    whirlScp.InitFromComponentAdd(hPage.transform.GetChild(0).gameObject, vPage.transform.GetChild(0).gameObject);
                    // The vertical canvas is pointed at Camera.main.
                    vPage.GetComponent<Canvas>().worldCamera = Camera.main;
                }

                tPage.SetActive(true);

                SendQueryMailRead();
                return true;
            }
        }
        NumberGameDownloadCallBack(enBoxType.OK);

        return false;
    }

    /// <summary>
    /// A true result from CheckAndDoDownload means a download was started or is being handled, so
    /// no page is pushed. All four Bandar variants share the DaDu bundle and pass the same eight
    /// icons, so the download display covers all four.
    /// </summary>
    public bool OpenDaDuGameRoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, proTips, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV))
        {
            return false;
        }

        mBandarDaDuPage = UGUITools.Push(UGUITools.S_GAME8_BANDERDADUPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarDaDuPage != null)
        {
            mBandarDaDuPage.GetComponent<UIRoomBanderDaDuPage>().OpenRoomPage("8");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same flow as OpenDaDuGameRoomPage, pushing the Q page and opening game "9".
    /// </summary>
    public bool OpenQGameRoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARQ);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, proTips, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV))
        {
            return false;
        }

        mBandarQPage = UGUITools.Push(UGUITools.S_GAME9_BANDERQPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarQPage != null)
        {
            mBandarQPage.GetComponent<UIRoomBanderQPage>().OpenRoomPage("9");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same flow as OpenDaDuGameRoomPage, pushing the ADuQ page and opening game "10".
    /// </summary>
    public bool OpenADuQGameRoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARADUQ);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, proTips, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV))
        {
            return false;
        }
        mBandarADuQPage = UGUITools.Push(UGUITools.S_GAME10_BANDERPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarADuQPage != null)
        {
            mBandarADuQPage.GetComponent<UIRoomBanderADQPage>().OpenRoomPage("10");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same flow as OpenDaDuGameRoomPage, pushing the SK page and opening game "11".
    /// </summary>
    public bool OpenSKGameRoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_DOWNLOAD_PROMPT_CONTENT_BABDARSK);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BANDARDADU, proTips, mBandarDaDuSelectGo, mBandarDaDuSelectGoV, mBandarQSelectGo, mBandarQSelectGoV, mBandarADuQSelectGo, mBandarADuQSelectGoV, mBandarSKSelectGo, mBandarSKSelectGoV))
        {
            return false;
        }
        mBandarSKPage = UGUITools.Push(UGUITools.S_GAME11_WELMETORPAGE, GameConfig.GAME_NAME_BANDARDADU);
        if (mBandarSKPage != null)
        {
            mBandarSKPage.GetComponent<UIRoomBanderSaKongPage>().OpenRoomPage("11");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passes roomTypeIndex and false to the Big2 page. The download check covers only the two Big2
    /// icons.
    /// </summary>
    public bool OpenBig2RoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_DOWNLOAD_CONTENT_BIG2);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_BIG2, proTips, mBig2SelectGo, mBig2SelectGoV))
        {
            return false;
        }

        mBig2Page = UGUITools.Push(UGUITools.S_GAME14_BIG2PAGE, GameConfig.GAME_NAME_BIG2);
        if (mBig2Page != null)
        {
            mBig2Page.GetComponent<UIBig2RoomPage>().OpenRoomPage("14", roomTypeIndex, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Has no download check and pushes the slot machine room page directly, opening it without a
    /// game id or room index.
    /// </summary>
    public bool OpenSlotMachineRoomPage(int roomTypeIndex)
    {
        mSlotRoomPage = UGUITools.Push(UGUITools.S_ROOMPAGE_SLOTMACHINE);
        if (mSlotRoomPage != null)
        {
            mSlotRoomPage.GetComponent<UIRoomSlotMachine>().OpenRoomPage();
            return true;
        }

        return false;
      
    }

    /// <summary>
    /// Opens the room with SpecialGameDef.GameId and stores the pushed page in mFiveJoker.
    /// </summary>
    public bool OpenFiveJokerRoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_5Poker.KEY_GAME30_DOWNLOAD_CONTENT_FiveJoker);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_FiveJoker, proTips, mFiveJokerSelectGo, mFiveJokerSelectGoV))
        {
            return false;
        }

        mFiveJoker = UGUITools.Push(UGUITools.S_GAME30_5JOKERPAGE, GameConfig.GAME_NAME_FiveJoker);
        if (mFiveJoker != null)
        {
            mFiveJoker.GetComponent<UIRoomFivePage>().OpenRoomPage(SpecialGameDef.GameId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the lottery bundle, then pushes the lottery page and opens game "40".
    /// </summary>
    public bool OpenLotteryRoomPage(int roomTypeIndex)
    {
        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMELOTTORY_DOWNLOAD);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_LOTTERY, proTips, mLotterySelectGo, mLotterySelectGoV))
        {
            return false;
        }

        mLottery = UGUITools.Push(UGUITools.S_GAME40_LOTTERYPAGE, GameConfig.GAME_NAME_LOTTERY);
        if (mLottery != null)
        {
            mLottery.GetComponent<UILotteryPage>().OpenRoomPage("40");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Number game entry that uses CheckAndDoDownload with the number game and seven icons instead
    /// of the presence flag. Once the download check passes it returns true, even if the push
    /// returns null.
    /// </summary>
    public bool OpenNumberGameRoomPage2(int roomTypeIndex)
    {
        if (!isShowNumberGame)
        {
            return false;
        }


        if (IsNumberGameLoading)
        {
            return false;
        }

        string proTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_DOWNLOAD_PROMPT_CONTENT_NUMBERGAME);
        if (CheckAndDoDownload(GameConfig.GAME_NAME_NUMBERGAME, proTips, mNumberSelectGO, mNumberSelectGOV, mSevenSelectGo, mSevenSelectGoV))
        {
            return false;
        }

        mNumberGamePage = UGUITools.Push(UGUITools.S_ROOMPAGE_NUMBERGAME, GameConfig.GAME_NAME_NUMBERGAME);
        if (mNumberGamePage != null)
        {
            mNumberGamePage.GetComponent<UIRoomCasinoRoulettePage>().OpenRoomPage("7");
            if (LoginManager.IsVerticalMode)
            {
                UIWhirlScp whirlScp = mNumberGamePage.AddComponent<UIWhirlScp>();
                GameObject hPage = whirlScp.transform.Find("NumberGameRoomPage_H").gameObject;
                GameObject vPage = whirlScp.transform.Find("NumberGameRoomPage_V").gameObject;
                hPage.SetActive(true);
                vPage.SetActive(true);
                whirlScp.InitFromComponentAdd(hPage.transform.GetChild(0).gameObject, vPage.transform.GetChild(0).gameObject);
                vPage.GetComponent<Canvas>().worldCamera = Camera.main;
            }
        }
        return true;
    }

    /// <summary>
    /// Maps an icon's room index string to its Open method, passing -10 as the room type index.
    /// "100" shows the old-app prompt and leaves the open state false, and an unmatched index does
    /// nothing.
    /// </summary>
    public void OpenRoomPageByRoomIndex(string roomTypeIndex)
    {
        bool bOpenState = false;
        if (roomTypeIndex == "4")
        {
            // texas
            bOpenState = OpenRoomPage(-10);
        }
        else if (roomTypeIndex == "5")
        {
            // domino
            bOpenState = OpenDominoRoomPage(-10);
        }
        else if (roomTypeIndex == "100")
        {
            OpenDownLoadOldApk();
        }
        else if (roomTypeIndex == "6")
        {
            // seven
            bOpenState = OpenSevenRoomPage(-10);
        }
        else if (roomTypeIndex == "7")
        {
            // numbergame
            bOpenState = OpenNumberGameRoomPage(-10);
        }
        else if (roomTypeIndex == "8")
        {
            // badardadu
            bOpenState = OpenDaDuGameRoomPage(-10);
        }
        else if (roomTypeIndex == "9")
        {
            // baderq
            bOpenState = OpenQGameRoomPage(-10);
        }
        else if (roomTypeIndex == "10")
        {
            // banderadq
            bOpenState = OpenADuQGameRoomPage(-10);
        }
        else if (roomTypeIndex == "11")
        {
            // welmeTor
            bOpenState = OpenSKGameRoomPage(-10);
        }
        else if (roomTypeIndex == "14")
        {
            // Big2
            bOpenState = OpenBig2RoomPage(-10);
        }
        else if (roomTypeIndex == "17")
        {
            // slot machine
            bOpenState = OpenSlotMachineRoomPage(-10);
        }
        else if (roomTypeIndex == SpecialGameDef.GameId)
        {
            bOpenState = OpenFiveJokerRoomPage(-10);
        }
        else if (roomTypeIndex == "40")
        {
            bOpenState = OpenLotteryRoomPage(-10);
        }

        // Only a successful open hides the broadcasts and queries unread mail.
        if (bOpenState)
        {
            if (mBroadcast != null)
            {
                mBroadcast.SetActive(false);
            }
            if (mBroadcastV != null)
            {
                mBroadcastV.SetActive(false);
            }

            SendQueryMailRead();
        }
    }

    /// <summary>
    /// Removes the same bundle callback pairs that NumerGameInStart and SevenPokerInStart hand to
    /// AssetBundleManager. It unsubscribes the Start events only while the notifier still exists,
    /// and nulls the button fields after OnDisable has removed their listeners.
    /// </summary>
    private void OnDestroy()
    {
        AssetBundleManager.RemoveEvent(GameConfig.GAME_NAME_SEVENPOKER, OnAssetBundleInitFinishSevenPoker, OnAssetBundleProgressSevenPoker);
        AssetBundleManager.RemoveEvent(GameConfig.GAME_NAME_NUMBERGAME, OnAssetBundleInitFinishNumberGame, OnAssetBundleProgressNumberGame);
        
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, HandleQueryMailReadEvent);
        }

        mMailButton = null;
        mMailButtonV = null;
        mTutorialButton = null;
        mTutorialButtonV = null;
        mSettingButton = null;
        mSettingButtonV = null;
        mHistoryButton = null;
        mHistoryButtonV = null;
        mJackpotButton = null;
        mJackpotButtonV = null;
        mCashierButton = null;
        mCashierButtonV = null;
        mTransactionButton = null;
        mTransactionButtonV = null;
        mShareInviteCodeButton = null;
        mShareInviteCodeButtonV = null;
    }

    /// <summary>
    /// Listeners are added on every enable and removed in OnDisable, so each button holds its
    /// handler once no matter how often the lobby is toggled.
    /// </summary>
    private void OnEnable()
    {
        if (mMailButton != null)
        {
            mMailButton.onClick.AddListener(HandleMailEvent);
        }

        if (mMailButtonV != null)
        {
            mMailButtonV.onClick.AddListener(HandleMailEvent);
        }

        if (mTutorialButton != null)
        {
            mTutorialButton.onClick.AddListener(HandleTutorialEvent);
        }

        if (mTutorialButtonV != null)
        {
            mTutorialButtonV.onClick.AddListener(HandleTutorialEvent);
        }

        if (mSettingButton != null)
        {
            mSettingButton.onClick.AddListener(HandleSettingEvent);
        }

        if (mSettingButtonV != null)
        {
            mSettingButtonV.onClick.AddListener(HandleSettingEvent);
        }

        if (mHistoryButton != null)
        {
            mHistoryButton.onClick.AddListener(HandleHistoryEvent);
        }

        if (mHistoryButtonV != null)
        {
            mHistoryButtonV.onClick.AddListener(HandleHistoryEvent);
        }

        if (mJackpotButton != null)
        {
            mJackpotButton.onClick.AddListener(HandleJackpotEvent);
        }

        if (mJackpotButtonV != null)
        {
            mJackpotButtonV.onClick.AddListener(HandleJackpotEvent);
        }

        if (mCashierButton != null)
        {
            mCashierButton.onClick.AddListener(HandleCashierEvent);
        }

        if (mCashierButtonV != null)
        {
            mCashierButtonV.onClick.AddListener(HandleCashierEvent);
        }

        if (mTransactionButton != null)
        {
            mTransactionButton.onClick.AddListener(HandleTransactionEvent);
        }

        if (mTransactionButtonV != null)
        {
            mTransactionButtonV.onClick.AddListener(HandleTransactionEvent);
        }

        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.AddListener(HandleShareInviteCodeEvent);
        }

        if (mShareInviteCodeButtonV != null)
        {
            mShareInviteCodeButtonV.onClick.AddListener(HandleShareInviteCodeEvent);
        }
    }

    /// <summary>
    /// Mirror of OnEnable, removing exactly the handler each button was given.
    /// </summary>
    private void OnDisable()
    {
        if (mMailButton != null)
        {
            mMailButton.onClick.RemoveListener(HandleMailEvent);
        }

        if (mMailButtonV != null)
        {
            mMailButtonV.onClick.RemoveListener(HandleMailEvent);
        }

        if (mTutorialButton != null)
        {
            mTutorialButton.onClick.RemoveListener(HandleTutorialEvent);
        }

        if (mTutorialButtonV != null)
        {
            mTutorialButtonV.onClick.RemoveListener(HandleTutorialEvent);
        }

        if (mSettingButton != null)
        {
            mSettingButton.onClick.RemoveListener(HandleSettingEvent);
        }

        if (mSettingButtonV != null)
        {
            mSettingButtonV.onClick.RemoveListener(HandleSettingEvent);
        }

        if (mHistoryButton != null)
        {
            mHistoryButton.onClick.RemoveListener(HandleHistoryEvent);
        }

        if (mHistoryButtonV != null)
        {
            mHistoryButtonV.onClick.RemoveListener(HandleHistoryEvent);
        }

        if (mJackpotButton != null)
        {
            mJackpotButton.onClick.RemoveListener(HandleJackpotEvent);
        }

        if (mJackpotButtonV != null)
        {
            mJackpotButtonV.onClick.RemoveListener(HandleJackpotEvent);
        }

        if (mCashierButton != null)
        {
            mCashierButton.onClick.RemoveListener(HandleCashierEvent);
        }

        if (mCashierButtonV != null)
        {
            mCashierButtonV.onClick.RemoveListener(HandleCashierEvent);
        }

        if (mTransactionButton != null)
        {
            mTransactionButton.onClick.RemoveListener(HandleTransactionEvent);
        }

        if (mTransactionButtonV != null)
        {
            mTransactionButtonV.onClick.RemoveListener(HandleTransactionEvent);
        }

        if (mShareInviteCodeButton != null)
        {
            mShareInviteCodeButton.onClick.RemoveListener(HandleShareInviteCodeEvent);
        }

        if (mShareInviteCodeButtonV != null)
        {
            mShareInviteCodeButtonV.onClick.RemoveListener(HandleShareInviteCodeEvent);
        }
    }

    /// <summary>
    /// LoginManager.IsVerticalMode picks between the vertical and the horizontal mail page
    /// component. If the pushed page lacks the matching component, nothing opens.
    /// </summary>
    private void HandleMailEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("邮件");

        // push mail page
        GameObject mailPage = UGUITools.Push(UGUITools.S_MAILPAGE);
        if (mailPage != null)
        {
            if (LoginManager.IsVerticalMode)
            {
                UIMailPageForVertical page = mailPage.GetComponent<UIMailPageForVertical>();
                if (page != null)
                {
                    page.OpenMailPage();
                }
            }
            else
            {
                UIMailPage page = mailPage.GetComponent<UIMailPage>();
                if (page != null)
                {
                    page.OpenMailPage();
                }
            }
        }
    }

    /// <summary>
    /// Pushes the tutorial page and opens it when the page and its component are found.
    /// </summary>
    private void HandleTutorialEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("教程");

        // push tutorial page
        GameObject messagePage = UGUITools.Push(UGUITools.S_TUTORIALPAGE);
        if (messagePage != null)
        {
            UITutorialPage page = messagePage.GetComponent<UITutorialPage>();
            if (page != null)
            {
                page.OpenTutorialPage();
            }
        }
    }

    /// <summary>
    /// Pushes the settings page and opens it when the page and its component are found.
    /// </summary>
    private void HandleSettingEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("设置");

        // push setting page
        GameObject tSetPage = UGUITools.Push(UGUITools.S_SETTINGPAGE);
        if (tSetPage != null)
        {
            UISettingPage taskPage = tSetPage.GetComponent<UISettingPage>();
            if (taskPage != null)
            {
                taskPage.OpenSettingPage();
            }
        }
    }

    /// <summary>
    /// Pushes the history page and opens it when the page and its component are found.
    /// </summary>
    private void HandleHistoryEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("历史回放");

        // push history page
        GameObject messagePage = UGUITools.Push(UGUITools.S_HISTORYPAGE);
        if (messagePage != null)
        {
            UIHistoryPage page = messagePage.GetComponent<UIHistoryPage>();
            if (page != null)
            {
                page.OpenHistoryPage();
            }
        }
    }

    /// <summary>
    /// Pushes the jackpot page; the label text itself is updated separately by
    /// HandleJackpotPushEvent.
    /// </summary>
    private void HandleJackpotEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("Jackpot");

        // push jackpot page
        GameObject jackpotPage = UGUITools.Push(UGUITools.S_JACKPOTPAGE);
        if (jackpotPage != null)
        {
            UIJackpotPage page = jackpotPage.GetComponent<UIJackpotPage>();
            if (page != null)
            {
                page.OpenJackpotPage();
            }
        }
    }

    private void HandleCashierEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("现金兑换");

        // Every app id other than the live one, and every iPhone build, uses the standard bank
        // page. The live app on other platforms uses the Gartaro bank page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE);
            if (bankPage != null)
            {
                // IsBankRequireRule, not the vertical mode flag, decides whether the
                // UIBankPageForVertical component is used.
                if (!LoginManager.IsBankRequireRule)
                {
                    UIBankPage page = bankPage.GetComponent<UIBankPage>();
                    if (page != null)
                    {
                        page.OpenBankPage(false, true);
                    }
                }
                else
                {
                    UIBankPageForVertical pageV = bankPage.GetComponent<UIBankPageForVertical>();
                    if (pageV != null)
                    {
                        pageV.OpenBankPage(false, true);
                    }
                }
            }
        }
        else
        {
            GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);
            if (bankPage != null)
            {
                UIBankGartaroPage page = bankPage.GetComponent<UIBankGartaroPage>();
                if (page != null)
                {
                    page.OpenBankPage(false, true);
                }
            }
        }
    }

    /// <summary>
    /// Opens the bank record page in its Lobby context.
    /// </summary>
    private void HandleTransactionEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("银行存取记录");

        // push bank record page
        GameObject bankPage = UGUITools.Push(UGUITools.S_BANKRECORDPAGE);
        if (bankPage != null)
        {
            UIBankRecordPage page = bankPage.GetComponent<UIBankRecordPage>();
            if (page != null)
            {
                page.OpenBankRecordPage(UIBankRecordPageWlClick.enCurPageType.Lobby);
            }
        }
    }

    /// <summary>
    /// Pushes the bonus page and opens it when the page and its component are found.
    /// </summary>
    private void HandleShareInviteCodeEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.Log("分享邀请码");

        // push bonus page
        GameObject bankPage = UGUITools.Push(UGUITools.S_BOUNSPAGE);
        if (bankPage != null)
        {
            UIBonusPage page = bankPage.GetComponent<UIBonusPage>();
            if (page != null)
            {
                page.OpenBonusPage();
            }
        }
    }

    /// <summary>
    /// The Change methods apply the same state to both the horizontal and the vertical icon.
    /// ChangeState skips any icon that is null.
    /// </summary>
    public void ChangeDomino(bool isShow)
    {
        ChangeState(mDominoSelectGo, isShow);
        ChangeState(mDominoSelectGoV, isShow);
    }

    public void ChangeSevenPoker(bool isShow)
    {
        ChangeState(mSevenSelectGo, isShow);
        ChangeState(mSevenSelectGoV, isShow);
    }
    public void ChangeNumberGame(bool isShow)
    {
        ChangeState(mNumberSelectGO, isShow);
        ChangeState(mNumberSelectGOV, isShow);
    }

    /// <summary>
    /// Switches an icon between its shown and coming-soon looks through images, particles and
    /// localized labels. Any exception is caught and logged with the icon's name.
    /// </summary>
    private void ChangeState(GameObject target, bool isShow)
    {
        if (target == null)
        {
            return;
        }

        try
        {
            // With at least two images, the first is enabled in the shown state and the second in
            // the hidden state.
            if (target.GetComponentsInChildren<Image>().Length >= 2)
            {
                target.GetComponentsInChildren<Image>()[0].enabled = isShow;
                target.GetComponentsInChildren<Image>()[1].enabled = !isShow;
            }
            if (isShow)
            {
                ParticleSystem particleSystem = target.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null)
                {
                    particleSystem.Play();
                }
            }
            else
            {
                ParticleSystem particleSystem = target.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null)
                {
                    particleSystem.Stop();
                }
            }

            if (isShow)
            {
                Text[] tempText = target.GetComponentsInChildren<Text>();

                // With fewer than two Text children the method returns here, skipping the label
                // refresh at the end.
                if (tempText == null || tempText.Length < 2)
                {
                    return;
                }

                tempText[1].enabled = false;
                // The icon's object name picks the game-name key: "5", "6" and "7" each have their
                // own key, and only "6" turns the second line back on.
                if (target.name.Equals("5"))
                {
                    target.GetComponentInChildren<UGUILocText>().locType = enLanguage.KEY_GAME5_GAME_NAME_UP;
                }
                else if (target.name.Equals("6"))
                {
                    target.GetComponentInChildren<UGUILocText>().locType = enLanguage.KEY_GAME6_GAMENAME;
                    tempText[1].enabled = true;
                    tempText[1].GetComponent<UGUILocText>().locType = enLanguage.KEY_GAME6_GAMENAME_DOWN;
                }
                else if (target.name.Equals("7"))
                {
                    target.GetComponentInChildren<UGUILocText>().locType = enLanguage.KEY_GAME7_GAME_NAME;
                }
            }
            else
            {
                // A hidden icon's Title label and its first child switch to the coming-soon keys.
                Text tempText = target.transform.Find("Title").GetComponent<Text>();
                tempText.GetComponent<UGUILocText>().locType = enLanguage.KEY_LOBBY_COME_SOON_UP;
                tempText.transform.GetChild(0).GetComponent<Text>().enabled = true;
                tempText.transform.GetChild(0).GetComponent<UGUILocText>().locType = enLanguage.KEY_LOBBY_COME_SOON_DOWN;
            }

            // Calling changeText on the first two UGUILocText under Title applies the new keys. A
            // missing Title, or fewer than two components, ends in the catch block.
            target.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[0].changeText();
            target.transform.Find("Title").GetComponentsInChildren<UGUILocText>()[1].changeText();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("set text error at lobby " + target.name + " " + ex.Message);
        }
    }

    /// <summary>
    /// A null or empty GameId list keeps every icon and uses mSpacing[0] with start page 1.
    /// Otherwise the Texas, domino, seven and number icons whose ids 4, 5, 6 and 7 are absent are
    /// destroyed and counted.
    /// </summary>
    private void ControlGameItemShow()
    {
        if (LoginManager.GetInstance().GameId == null || LoginManager.GetInstance().GameId.Length < 1)
        {
            if (mHLG)
            {
                mHLG.spacing = mSpacing[0];
            }

            if (mHLGV)
            {
                mHLGV.spacing = mSpacing[0];
            }

            if (mCVP)
            {
                mCVP.initPageIndex = 1;
            }

            if (mCVPV)
            {
                mCVPV.initPageIndex = 1;
            }

            return;
        }

        isShowTexas2 = false;
        isShowDomin2 = false;
        isShowSeven2 = false;
        isShowNumberGame2 = false;

        for (int i = 0; i < LoginManager.GetInstance().GameId.Length; i++)
        {
            if (LoginManager.GetInstance().GameId[i] == 4)
            {
                isShowTexas2 = true;
            }
            else if (LoginManager.GetInstance().GameId[i] == 5)
            {
                isShowDomin2 = true;
            }
            else if (LoginManager.GetInstance().GameId[i] == 6)
            {
                isShowSeven2 = true;
            }
            else if (LoginManager.GetInstance().GameId[i] == 7)
            {
                isShowNumberGame2 = true;
            }
        }

        int shrinkCount = 0;

        if (!isShowTexas2)
        {
            if (mTexasSelectGo)
            {
                Destroy(mTexasSelectGo);
            }

            if (mTexasSelectGoV)
            {
                Destroy(mTexasSelectGoV);
            }

            shrinkCount += 1;
        }

        if (!isShowDomin2)
        {
            if (mDominoSelectGo != null)
            {
                Destroy(mDominoSelectGo);
            }

            if (mDominoSelectGoV != null)
            {
                Destroy(mDominoSelectGoV);
            }

            shrinkCount += 1;
        }

        if (!isShowSeven2)
        {
            if (mSevenSelectGo)
            {
                Destroy(mSevenSelectGo);
            }

            if (mSevenSelectGoV)
            {
                Destroy(mSevenSelectGoV);
            }

            shrinkCount += 1;
        }

        if (!isShowNumberGame2)
        {
            if (mNumberSelectGO)
            {
                Destroy(mNumberSelectGO);
            }

            if (mNumberSelectGOV)
            {
                Destroy(mNumberSelectGOV);
            }

            shrinkCount += 1;
        }

        // For example, GameId {4,5,6} removes only the number icon, giving mSpacing[1] and start
        // page 0. GameId {4,5} removes two, giving spacing 0 and start page 2 / 2 = 1, and
        // {4,5,6,7} removes none, giving spacing 0 and page 2.
        if (shrinkCount == 1)
        {
            if (mHLG)
            {
                mHLG.spacing = mSpacing[1];
            }

            if (mHLGV)
            {
                mHLGV.spacing = mSpacing[1];
            }

            if (mCVP)
            {
                mCVP.initPageIndex = 0;
            }

            if (mCVPV)
            {
                mCVPV.initPageIndex = 0;
            }
        }
        else
        {
            if (mHLG)
            {
                mHLG.spacing = 0;
            }

            if (mHLGV)
            {
                mHLGV.spacing = 0;
            }

            if (mCVP)
            {
                mCVP.initPageIndex = LoginManager.GetInstance().GameId.Length / 2;
            }

            if (mCVPV)
            {
                mCVPV.initPageIndex = LoginManager.GetInstance().GameId.Length / 2;
            }
        }
    }
    /// <summary>
    /// AssetBundleManager receives this page's finish and progress handlers, and OnDestroy later
    /// removes the same pair. When a download is reported as running, the download page opens for
    /// both number icons with the bars reset to 0% and the loading flag set.
    /// </summary>
    private void NumerGameInStart()
    {
        bool isDownloading = AssetBundleManager.HaveDownLoadProgress(GameConfig.GAME_NAME_NUMBERGAME, OnAssetBundleInitFinishNumberGame, OnAssetBundleProgressNumberGame);

        Debug.Log(" DownloadProgress " + isDownloading);
        if (isDownloading)
        {
            if (mNumbergameDownloadBtnImg)
            {
                mNumbergameDownloadBtnImg.gameObject.SetActive(false);
            }
            if (mNumbergameDownloadBtnImgV)
            {
                mNumbergameDownloadBtnImgV.gameObject.SetActive(false);
            }

            UIDoItemDownPageScp.Open();
            UIDoItemDownPageScp.SetItemDisplay(mNumberSelectGO);
            UIDoItemDownPageScp.SetItemDisplay(mNumberSelectGOV);

            if (mNumbergameProgressBarImg)
            {
                mNumbergameProgressBarImg.transform.parent.gameObject.SetActive(false);
                mNumbergameProgressBarImg.fillAmount = 0;
            }
            if (mNumbergameProgressBarImgV)
            {
                mNumbergameProgressBarImgV.transform.parent.gameObject.SetActive(false);
                mNumbergameProgressBarImgV.fillAmount = 0;
            }
            if (mNumbergameProgressBarText)
            {
                mNumbergameProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mNumbergameProgressBarTextV)
            {
                mNumbergameProgressBarTextV.text = string.Format("{0}%", 0);
            }

            IsNumberGameLoading = true;
        }
        else
        {
            Debug.Log("cur not down load");
        }
    }

    /// <summary>
    /// 包准备完成
    /// </summary>
    /// <param name="bOK"></param>
    /// <param name="strErrMsg"></param>
    protected void OnAssetBundleInitFinishNumberGame(bool bOK, string strErrMsg)
    {
        // Clears the loading state and closes the download page before branching, so the Open
        // methods accept the number game again whatever the outcome.
        DownloadProgressNumberGame = null;
        IsNumberGameLoading = false;

        UIDoItemDownPageScp.Close();

        Debug.Log("This is numbergame finish now!");

        if (bOK)
        {
            if (mNumbergameProgressBarImg != null)
            {
                if (mNumbergameDownloadBtnImg != null)
                {
                    // On success the button and the bar's parent are destroyed after 0.5 seconds
                    // and their fields nulled, so later null checks skip them. Setting
                    // isHaveNumberGame then lets OpenNumberGameRoomPage load the room prefab.
                    Destroy(mNumbergameDownloadBtnImg.gameObject, 0.5f);
                }
                Destroy(mNumbergameProgressBarImg.transform.parent.gameObject, 0.5f);
                mNumbergameDownloadBtnImg = null;
                mNumbergameProgressBarImg = null;
                mNumbergameProgressBarText = null;
                DownloadProgressNumberGame = null;

                ParticleSystem particleSystem = mNumberSelectGO.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null && particleSystem.isStopped)
                {
                    particleSystem.Play();
                }
            }

            if (mNumbergameProgressBarImgV != null)
            {
                if (mNumbergameDownloadBtnImgV != null)
                {
                    Destroy(mNumbergameDownloadBtnImgV.gameObject, 0.5f);
                }
                Destroy(mNumbergameProgressBarImgV.transform.parent.gameObject, 0.5f);
                mNumbergameDownloadBtnImgV = null;
                mNumbergameProgressBarImgV = null;
                mNumbergameProgressBarTextV = null;

                ParticleSystem particleSystem = mNumberSelectGOV.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null && particleSystem.isStopped)
                {
                    particleSystem.Play();
                }
            }

            GameObject tipGo = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (tipGo)
            {
                UITipsPage uitips = tipGo.GetComponent<UITipsPage>();
                uitips.OpenTipsPage("game download success!!!");
            }

            isHaveNumberGame = true;
        }
        else
        {
            // On failure the buttons and bars are hidden and reset to 0%, and AssetBundleManager
            // is asked to delete this bundle's download. A tip appears only for a non-empty error
            // message, and the presence flag is cleared.
            if (mNumbergameDownloadBtnImg)
            {
                mNumbergameDownloadBtnImg.gameObject.SetActive(false);
            }
            if (mNumbergameDownloadBtnImgV)
            {
                mNumbergameDownloadBtnImgV.gameObject.SetActive(false);
            }
            if (mNumbergameProgressBarImg)
            {
                mNumbergameProgressBarImg.fillAmount = 0;
            }
            if (mNumbergameProgressBarImgV)
            {
                mNumbergameProgressBarImgV.fillAmount = 0;
            }
            if (mNumbergameProgressBarText)
            {
                mNumbergameProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mNumbergameProgressBarTextV)
            {
                mNumbergameProgressBarTextV.text = string.Format("{0}%", 0);
            }

            if (mNumbergameProgressBarImg)
            {
                mNumbergameProgressBarImg.transform.parent.gameObject.SetActive(false);
            }
            if (mNumbergameProgressBarImgV)
            {
                mNumbergameProgressBarImgV.transform.parent.gameObject.SetActive(false);
            }

            AssetBundleManager.DeleteDownload(GameConfig.GAME_NAME_NUMBERGAME);

            Debug.Log("OnAssetBundleInitFinish Failed : " + strErrMsg);
            if (!string.IsNullOrEmpty(strErrMsg))
            {
                GameObject tTipsPage = UGUITools.Push(UGUITools.S_TIPSPAGE);
                UITipsPage tkicktips = tTipsPage.GetComponent<UITipsPage>();
                tkicktips.OpenTipsPage("Sorry. Game download failed. Please try again.",3.0f);
            }

            isHaveNumberGame = false;
        }
    }

    /// <summary>
    /// 更新进度
    /// </summary>
    /// <param name="process"></param>
    protected void OnAssetBundleProgressNumberGame(float process)
    {
        // Logs only on every 30th frame. The bars take process directly as a 0-to-1 fill and the
        // label rounds up, so 0.423 shows 43%; each call also sets the loading flag again.
        if (Time.frameCount % 30 == 0)
        {
            Debug.Log("<color=#00ff00ff>dowload process count is </color>" + process);
        }

        if (mNumbergameProgressBarImg)
        {
            mNumbergameProgressBarImg.fillAmount = process;
        }
        if (mNumbergameProgressBarImgV)
        {
            mNumbergameProgressBarImgV.fillAmount = process;
        }

        if (mNumbergameProgressBarText)
        {
            mNumbergameProgressBarText.text = Mathf.CeilToInt(process * 100).ToString() + "%";
        }
        if (mNumbergameProgressBarTextV)
        {
            mNumbergameProgressBarTextV.text = Mathf.CeilToInt(process * 100).ToString() + "%";
        }

        UIDoItemDownPageScp.SetProcess(process);
        IsNumberGameLoading = true;
    }


    /// <summary>
    /// Seven poker counterpart of NumerGameInStart, with the same handler pairing and 0% reset.
    /// </summary>
    private void SevenPokerInStart()
    {
        bool isDownloading = AssetBundleManager.HaveDownLoadProgress(GameConfig.GAME_NAME_SEVENPOKER, OnAssetBundleInitFinishSevenPoker, OnAssetBundleProgressSevenPoker);
        if (isDownloading)
        {
            if (mSevenDownloadBtnImg)
            {
                mSevenDownloadBtnImg.gameObject.SetActive(false);
            }
            if (mSevenDownloadBtnImgV)
            {
                mSevenDownloadBtnImgV.gameObject.SetActive(false);
            }

            UIDoItemDownPageScp.Open();
            UIDoItemDownPageScp.SetItemDisplay(mSevenSelectGo);
            UIDoItemDownPageScp.SetItemDisplay(mSevenSelectGoV);

            if (mSevenProgressBarImg)
            {
                mSevenProgressBarImg.transform.parent.gameObject.SetActive(false);
                mSevenProgressBarImg.fillAmount = 0;
            }
            if (mSevenProgressBarImgV)
            {
                mSevenProgressBarImgV.transform.parent.gameObject.SetActive(false);
                mSevenProgressBarImgV.fillAmount = 0;
            }
            if (mSevenProgressBarText)
            {
                mSevenProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mSevenProgressBarTextV)
            {
                mSevenProgressBarTextV.text = string.Format("{0}%", 0);
            }

            IsSevenPokerLoading = true;
        }
        else
        {
            Debug.Log("cur not down load");
        }
    }

    /// <summary>
    /// 包准备完成
    /// </summary>
    /// <param name="bOK"></param>
    /// <param name="strErrMsg"></param>
    protected void OnAssetBundleInitFinishSevenPoker(bool bOK, string strErrMsg)
    {
        // Same flow as the number game finish handler, except that on success the button and the
        // bar parent are also deactivated at once, before their delayed destroy.
        Debug.Log("This is sevenpoker now!");
        DownloadProgressSevenPoker = null;
        IsSevenPokerLoading = false;

        UIDoItemDownPageScp.Close();
        if (bOK)
        {
            if (mSevenProgressBarImg != null)
            {
                if (mSevenDownloadBtnImg != null)
                {
                    mSevenDownloadBtnImg.gameObject.SetActive(false);
                    Destroy(mSevenDownloadBtnImg.gameObject, 0.5f);
                }
                mSevenProgressBarImg.transform.parent.gameObject.SetActive(false);
                Destroy(mSevenProgressBarImg.transform.parent.gameObject, 0.5f);

                mSevenDownloadBtnImg = null;
                mSevenProgressBarImg = null;
                mSevenProgressBarText = null;

                ParticleSystem particleSystem = mSevenSelectGo.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null && particleSystem.isStopped)
                {
                    particleSystem.Play();
                }
            }

            if (mSevenProgressBarImgV != null)
            {
                if (mSevenDownloadBtnImgV != null)
                {
                    mSevenDownloadBtnImgV.gameObject.SetActive(false);
                    Destroy(mSevenDownloadBtnImgV.gameObject, 0.5f);
                }
                mSevenProgressBarImgV.transform.parent.gameObject.SetActive(false);
                Destroy(mSevenProgressBarImgV.transform.parent.gameObject, 0.5f);

                mSevenDownloadBtnImgV = null;
                mSevenProgressBarImgV = null;
                mSevenProgressBarTextV = null;

                ParticleSystem particleSystem = mSevenSelectGoV.GetComponentInChildren<ParticleSystem>();
                if (particleSystem != null && particleSystem.isStopped)
                {
                    particleSystem.Play();
                }
            }

            IsSevenPokerLoading = false;
            GameObject tipGo = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (tipGo)
            {
                UITipsPage uitips = tipGo.GetComponent<UITipsPage>();
                uitips.OpenTipsPage("game download success!!!");
            }

            isHaveSevenPoker = true;
        }
        else
        {
            if (mSevenDownloadBtnImg)
            {
                mSevenDownloadBtnImg.gameObject.SetActive(false);
            }
            if (mSevenDownloadBtnImgV)
            {
                mSevenDownloadBtnImgV.gameObject.SetActive(false);
            }
            if (mSevenProgressBarImg)
            {
                mSevenProgressBarImg.fillAmount = 0;
            }
            if (mSevenProgressBarImgV)
            {
                mSevenProgressBarImgV.fillAmount = 0;
            }
            if (mSevenProgressBarText)
            {
                mSevenProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mSevenProgressBarTextV)
            {
                mSevenProgressBarTextV.text = string.Format("{0}%", 0);
            }

            if (mSevenProgressBarImg)
            {
                mSevenProgressBarImg.transform.parent.gameObject.SetActive(false);
            }
            if (mSevenProgressBarImgV)
            {
                mSevenProgressBarImgV.transform.parent.gameObject.SetActive(false);
            }
            IsSevenPokerLoading = false;

            AssetBundleManager.DeleteDownload(GameConfig.GAME_NAME_SEVENPOKER);

            Debug.Log("OnAssetBundleInitFinish Failed : " + strErrMsg);
            if (!string.IsNullOrEmpty(strErrMsg))
            {
                GameObject tTipsPage = UGUITools.Push(UGUITools.S_TIPSPAGE);
                UITipsPage tkicktips = tTipsPage.GetComponent<UITipsPage>();
                tkicktips.OpenTipsPage("Sorry. Game download failed. Please try again.",3.0f);
            }

            isHaveSevenPoker = false;
        }
    }

    /// <summary>
    /// 更新进度
    /// </summary>
    /// <param name="process"></param>
    protected void OnAssetBundleProgressSevenPoker(float process)
    {
        // Same fill and round-up rules as the number game progress handler, applied to the seven
        // bars.
        if (Time.frameCount % 30 == 0)
        {
            Debug.Log("dowload process count is " + process);
        }

        if (mSevenProgressBarImg != null)
        {
            mSevenProgressBarImg.fillAmount = process;
        }
        if (mSevenProgressBarImgV != null)
        {
            mSevenProgressBarImgV.fillAmount = process;
        }

        if (mSevenProgressBarText != null)
        {
            mSevenProgressBarText.text = Mathf.CeilToInt(process * 100).ToString() + "%";
        }
        if (mSevenProgressBarTextV != null)
        {
            mSevenProgressBarTextV.text = Mathf.CeilToInt(process * 100).ToString() + "%";
        }

        UIDoItemDownPageScp.SetProcess(process);
        IsSevenPokerLoading = true;
    }

    /// <summary>
    /// Pops the message box first for any choice; OpenNumberGameRoomPage also calls it directly
    /// with OK, without pushing a box. OK starts the bundle download with DownloadURL for both URL
    /// arguments and this page's handlers, then hides the buttons, shows the download page for both
    /// icons, resets the bars and sets the loading flag.
    /// </summary>
    private void NumberGameDownloadCallBack(enBoxType type)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);

        if (type == enBoxType.CANCEL)
        {
            return;
        }
        else if (type == enBoxType.OK)
        {
            AssetBundleManager.InitlizeAssetBundle(GameConfig.GAME_NAME_NUMBERGAME, LoginManager.GetInstance().DownloadURL, LoginManager.GetInstance().DownloadURL, OnAssetBundleInitFinishNumberGame, OnAssetBundleProgressNumberGame);
            if (mNumbergameDownloadBtnImg)
            {
                mNumbergameDownloadBtnImg.gameObject.SetActive(false);
            }
            if (mNumbergameDownloadBtnImgV)
            {
                mNumbergameDownloadBtnImgV.gameObject.SetActive(false);
            }

            UIDoItemDownPageScp.Open();
            UIDoItemDownPageScp.SetItemDisplay(mNumberSelectGO);
            UIDoItemDownPageScp.SetItemDisplay(mNumberSelectGOV);

            if (mNumbergameProgressBarImg)
            {
                mNumbergameProgressBarImg.transform.parent.gameObject.SetActive(false);
                mNumbergameProgressBarImg.fillAmount = 0;
            }
            if (mNumbergameProgressBarImgV)
            {
                mNumbergameProgressBarImgV.transform.parent.gameObject.SetActive(false);
                mNumbergameProgressBarImgV.fillAmount = 0;
            }
            if (mNumbergameProgressBarText)
            {
                mNumbergameProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mNumbergameProgressBarTextV)
            {
                mNumbergameProgressBarTextV.text = string.Format("{0}%", 0);
            }

            IsNumberGameLoading = true;
        }
    }

    /// <summary>
    /// Seven poker counterpart of NumberGameDownloadCallBack, with the same ordering and the same
    /// effect of the OK choice.
    /// </summary>
    private void SevenPokerDownloadCallBack(enBoxType type)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);

        if (type == enBoxType.CANCEL)
        {
            return;
        }
        else if (type == enBoxType.OK)
        {
            AssetBundleManager.InitlizeAssetBundle(GameConfig.GAME_NAME_SEVENPOKER, LoginManager.GetInstance().DownloadURL, LoginManager.GetInstance().DownloadURL, OnAssetBundleInitFinishSevenPoker, OnAssetBundleProgressSevenPoker);
            if (mSevenDownloadBtnImg)
            {
                mSevenDownloadBtnImg.gameObject.SetActive(false);
            }
            if (mSevenDownloadBtnImgV)
            {
                mSevenDownloadBtnImgV.gameObject.SetActive(false);
            }

            UIDoItemDownPageScp.Open();
            UIDoItemDownPageScp.SetItemDisplay(mSevenSelectGo);
            UIDoItemDownPageScp.SetItemDisplay(mSevenSelectGoV);


            if (mSevenProgressBarImg)
            {
                mSevenProgressBarImg.transform.parent.gameObject.SetActive(false);
                mSevenProgressBarImg.fillAmount = 0;
            }
            if (mSevenProgressBarImgV)
            {
                mSevenProgressBarImgV.transform.parent.gameObject.SetActive(false);
                mSevenProgressBarImgV.fillAmount = 0;
            }
            if (mSevenProgressBarText)
            {
                mSevenProgressBarText.text = string.Format("{0}%", 0);
            }
            if (mSevenProgressBarTextV)
            {
                mSevenProgressBarTextV.text = string.Format("{0}%", 0);
            }

            IsSevenPokerLoading = true;
        }
    }

    /// <summary>
    /// Collects the UIDoItemDownScp of each non-null target, and returns true only when the first
    /// one reports a needed download and accepts it. A false result lets the caller go on to push
    /// its page.
    /// </summary>
    private bool CheckAndDoDownload(string gameName, string contentShowText, params GameObject[] targets)
    {
        if (targets != null)
        {
            List<UIDoItemDownScp> didScps = new List<UIDoItemDownScp>();
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i] != null)
                {
                    UIDoItemDownScp scp = targets[i].GetComponent<UIDoItemDownScp>();
                    if (scp != null)
                    {
                        didScps.Add(scp);
                    }
                }
            }

            // At least one target must carry UIDoItemDownScp, or indexing didScps[0] throws.
            // TryDownload runs only when CheckDownload is true, and its callback shows the first
            // icon first, then adds the rest and syncs their progress.
            if (didScps[0].CheckDownload() && didScps[0].TryDownload(contentShowText, () =>
            {
                UIDoItemDownPageScp.Open();
                UIDoItemDownPageScp.SetItemDisplay(didScps[0].gameObject); //优先显示第一个
                for (int i = 1; i < didScps.Count; i++)
                {
                    UIDoItemDownPageScp.SetItemDisplay(didScps[i].gameObject);
                    didScps[i].TrySyncDownloadProgress();
                }
            }))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Calls Init on every UIDoItemDownScp found under each assigned icon root, horizontal and
    /// vertical.
    /// </summary>
    private void InitDoItemDownScp()
    {
        if (mGameIconRoot != null)
        {
            UIDoItemDownScp[] scps = mGameIconRoot.GetComponentsInChildren<UIDoItemDownScp>();
            foreach (var scp in scps)
            {
                scp.Init();
            }
        }

        if (mGameIconRootV != null)
        {
            UIDoItemDownScp[] scps = mGameIconRootV.GetComponentsInChildren<UIDoItemDownScp>();
            foreach (var scp in scps)
            {
                scp.Init();
            }
        }
    }
}
