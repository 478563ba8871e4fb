/*
 * Drives the table screen of a card game: it turns room snapshots and server game messages into
 * seat views, dealing animations, side-pot chip stacks, a dealer Spine character, a rolling
 * jackpot counter and a text move history. Start subscribes to global events and builds the table
 * from the stored room-enter body through UpdateRoomInfo. Each game message first passes the
 * logicSeq check in ProcessNeedRevertGame and is then routed to one Process method. Most handlers
 * index mGamePlayerList by server chair id, so SetChair must have built that list first.
 * mAllGameChip, the side-pot stack objects and mSetOpenSet are shared by the pot, result and
 * layout code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

using Game5;


/// <summary>
/// Table controller MonoBehaviour. Unity calls Awake, OnEnable and Start in that order. Start
/// subscribes the event handlers and OnDestroy unsubscribes them, so one instance's subscriptions
/// last exactly as long as the object does.
/// </summary>
public class UIGame5Root : MonoBehaviour 
{
    #region control command data
    [SerializeField]
    private UIGame5Root mAnotherGame5Root;
    [SerializeField]
    private List<Text> mCenterText; //显示的字
    [SerializeField]
    private List<Text> mOtherText; //用于跳动的字
    /// <summary>
    /// Value the jackpot counter shows now. IEDoTextJump rolls from this value toward mToJumpValue
    /// and writes the target back here when it finishes.
    /// </summary>
    public long mCurJumpValue;
    public long mToJumpValue;
    /// <summary>
    /// Set by TextJump to +1 when the target is larger and -1 otherwise. SetCenterNumber uses the
    /// sign to choose whether digits slide down or up.
    /// </summary>
    private int mJumpSpeed; //跳动方向
    public float mAllJumpTime = 1.3f; //跳动总时间
    /// <summary>
    /// Used twice: as the wait between roll steps in IEDoTextJump and as the length of each digit
    /// slide in DoJumpTween.
    /// </summary>
    public float mJumpTime = 0.1f; //跳动时间
    public float mJumpDelay = 0.02f; //跳动延迟
    /// <summary>
    /// Picks one of the two digit-stopping loops in IEDoTextJump. When true, only the digit at the
    /// current stop position may settle, so digits settle left to right. When false, any digit may
    /// settle on its own.
    /// </summary>
    public bool mJumpTemp = true;
    public int mStopChar = 5;

    /// <summary>
    /// Seat number chosen by the player. When it is not -1 and a sit-down refresh follows,
    /// UpdateRoomInfo rotates every seat's position starting from this number.
    /// </summary>
    public int mCurSitNum = -1; //点击的座位号    
    /// <summary>
    /// Handle of the running IEDoTextJump. TextJump stops it before starting a new one, so only one
    /// roll runs at a time.
    /// </summary>
    private Coroutine mJumpCor;
    /// <summary>
    /// Slide tweens from the previous roll step. SetCenterNumber completes and removes all of them
    /// before it starts new ones, so a digit never carries two position tweens at once.
    /// </summary>
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();
    #endregion

    #region define new
    /// <summary>
    /// Placeholder tokens. The history helpers replace them inside localized template strings, for
    /// example "{NAME}" with a player's nickname and "{MONEY}" with an amount.
    /// </summary>
    public const string MOVEHIS_KEY_MONEY = "{MONEY}";
    public const string MOVEHIS_KEY_NAME = "{NAME}";
    public const string MOVEHIS_KEY_CARDTYPE = "{CARDTYPE}";
    public const string MOVEHIS_KEY_CARD = "{CARD}";
    public const string MOVEHIS_KEY_GAMENUM = "{GAMENUM}";
    public const string MOVEHIS_KEY_FEE= "{FEE}";
    public const string CHECK_CARD_KEY_TIME = "{TIME}";

    /// <summary>
    /// Number of message slots in moveHistory. Index 0 is reserved, so the list grows to 191
    /// entries before AddMoveHistoryStr starts overwriting old messages.
    /// </summary>
    public const int MAX_HISTOYR_STR_COUNT = 190;

    /// <summary>
    /// Index 0 is a change flag read by the chat page. AddMoveHistoryStr sets it to UnDone after
    /// every add. Later entries are the history lines, which become a ring buffer once the list is
    /// full.
    /// </summary>
    private List<string> moveHistory = new List<string>() { "0" };
    private bool mIsFindD = true;
    private int mPreSelectIndex = -1; //0:需要主动选择  1：下个开始前选择过check  2：下个开始前选择过call in any  3：既选择过下个开始前的操作按钮，也选择过需要主动选择的操作按钮

    private bool mChatPageIsChat = true;

    /// <summary>
    /// Escape opens the leave prompt only while this reference is null. ShowTuiChuBox stores the
    /// page it pushed here.
    /// </summary>
    private GameObject mEscapeMessageBox; //tuichu
    private bool mIsSitDown;
    private bool mIsRoomPositionChange = true;

    private Text[,] mJackPotTexts;
    private List<Tween>                 mTextJumpTweenLst;
    /// <summary>
    /// Seat views reordered by SetChair so that the index is the server chair id. Nearly every
    /// message handler writes mGamePlayerList[chairId], so this list must be rebuilt whenever the
    /// local player's chair changes.
    /// </summary>
    private List<UIGame5Player> mGamePlayerList = new List<UIGame5Player>();  //玩家缓存       
    private List<int> mPublicPokerList = new List<int>();   //公共牌缓存
    /// <summary>
    /// Button chair taken from SUBS_GAME_START or from a status snapshot. IsDPlayer compares
    /// against it when SendCardAnimation picks who is dealt to last.
    /// </summary>
    private int mZhuangJiaChair = -1;
    /// <summary>
    /// Room size set by InitTable. It bounds the table-number loops and chooses the seat columns
    /// InitMyChair looks at.
    /// </summary>
    private int mMaxTableNum= 7;
    /// <summary>
    /// Seat layout size, 5 or 7, chosen by InitTable. It is the wrap point when UpdateRoomInfo
    /// rotates seats after a sit-down.
    /// </summary>
    private int mMaxTableCapatily = 7;
    private float mPkTweenTime = 2f; //pk动画时长 2s -- pk位移动画时长
    private float mPkWaitTime = 1f; //pk结束后停顿时间 1s
    /// <summary>
    /// Pending history line. UpdateRoomInfo appends it and then clears it on the next refresh.
    /// </summary>
    private string PlayerWinHisStr = string.Empty;
    /// <summary>
    /// Next moveHistory slot to overwrite once the history is full. It stays within
    /// 1..MAX_HISTOYR_STR_COUNT because index 0 is the change flag.
    /// </summary>
    private int curHistoryStrHeadIndex = 1; //对moveHistory的index再做一次循环，代表当前列表开头头部
    #endregion

    #region serialized ui
    [SerializeField]
    private GameObject[] mPlayerFivePtn;
    [SerializeField]
    private GameObject[] mPlayerSevenPtn;
    [SerializeField]
    private GameObject mAllJackpotRoot;
    [SerializeField]
    private Text mLastTurnBuyJackPotValue;
    [SerializeField]
    private Text mJackPotAllValue;
    [SerializeField]
    private Text mTypeText;
    [SerializeField]
    private Text mChipsText;
    [SerializeField]
    private Text mRoomUniqueId;
    [SerializeField]
    private Text mCheckCardTimeText;
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mChatButton;
    [SerializeField]
    private Button mJackpotButton;
    [SerializeField]
    private Button mAddChipsButton;
    [SerializeField]
    private Animator mBackAnimator;
    [SerializeField]
    private Animator mChatAnimator;
    [SerializeField]
    private Animator mJackpotAnimator;
    [SerializeField]
    private Animator mHisdtoryAnimator;
    [SerializeField]
    private GameObject mTableChipsRootObj;
    [SerializeField]
    private Text mTableChipsText;
    [SerializeField]
    private UIGame5Player[] mGame4PlayerArray;
    [SerializeField]
    private GameObject mGame4CutdownRoot;
    [SerializeField]
    private GameObject mGame4ChipsRoot;
    [SerializeField]
    private Text mGame4ChipsText;
    [SerializeField]
    private GameObject[] mGame5AllinChipsRoot;
    [SerializeField]
    private Text[] mGame5AllinChipsText;
    [SerializeField]
    private UIGame5TurnBar mTurnBar;
    [SerializeField]
    private UIGame5UserBar mUserBar;
    [SerializeField]
    private Button mHistoryButton;
    [SerializeField]
    private UIBroadcastForVertical mBroadcast;
    [SerializeField]
    private UIGame5BuyJackpot mGame4BuyJackpot;
    [SerializeField]
    private UIGame5ResultControl mGameResultControl;
    [SerializeField]
    private RectTransform mChipAniFather;
    [SerializeField]
    private SkeletonAnimation mGrilAni;
    [SerializeField]
    private Sprite[] mEmojAllSpriteLists;
    [SerializeField]
    private Text[] mTableNum;
    [SerializeField]
    private Sprite[] cardFornt;
    [SerializeField]
    private Texture[] cardForntTexture;
    #endregion

    /// <summary>
    /// Realtime at which the hand-check countdown ends. A value of 0 or below hides the label;
    /// SendCardAnimation sets -1 for a first-turn deal and ProcessNoticeBet sets a time in the
    /// past.
    /// </summary>
    private float mCheckCardEndTime;
    /// <summary>
    /// Realtime of the last idle dealer animation. Update starts another one once
    /// mRandomDoSpacingTime seconds have passed since this time.
    /// </summary>
    private float mCurRandomDoStartTime;
    /// <summary>
    /// Countdown display window in seconds. The label shows only while remaining time minus
    /// mCountSubTime is at most this value; with 0 the label never shows, because it also needs the
    /// end time to lie in the future.
    /// </summary>
    private float mCountAllTime;
    private float mCountSubTime;
    /// <summary>
    /// Room settings parsed from fixRoomPrivate by UpdateRoomInfo. HandleJackpotEvent does nothing
    /// while this is null.
    /// </summary>
    private DominoProto.FixRoomTexasInfo mFixRoomTexasInfoCache;
    /// <summary>
    /// Number of dealer loops finished in the current action. TrackEntryComplete compares it with
    /// grilAniDoMost to decide when the action is over.
    /// </summary>
    private int grilAniDoTimes;
    private int grilAniDoMost;
    /// <summary>
    /// Scaled time of the next jackpot query. Start sets it to -1 so the first Update sends a query
    /// at once.
    /// </summary>
    private float mNextQueryJeackPotTime;
    [SpineAnimation]
    public string mGrilFaPaiAniName;
    [SpineAnimation]
    public string mGrilStandAniName;
    [SpineAnimation]
    public string mGrilWinkAniName;
    [SpineAnimation]
    public string mGrilHairAniName;
    [SpineAnimation]
    public string mGrilTableAniName;
    private bool mNowIsFaPaiAni;
    private bool mNowIsRandomDoAni;
    private bool mNowIsTableAni;
    /// <summary>
    /// Allows Update to start idle dealer animations. ClearGirlMove clears it, and
    /// TrackEntryComplete sets it again when a flagged animation ends.
    /// </summary>
    private bool mIsGrilRandomDo = true;
    private float mRandomDoSpacingTime = 7f;
    /// <summary>
    /// Countdown window in seconds used for later betting rounds. It is also added to the end time
    /// in SendCardAnimation.
    /// </summary>
    private float mCountTableTime = 8f;
    /// <summary>
    /// Count of history-page opens. Only the first open calls SetGetHeartBeatTimeNow.
    /// </summary>
    private int mOpenHistoryPageTimes;
    [HideInInspector]
    public string mGameID;
    private string mRoomID;
    /// <summary>
    /// Room capacity and the row index into mSetOpenSet. It must be 0..7, because that table has
    /// eight rows.
    /// </summary>
    private int mMaxPlayer;
    /// <summary>
    /// Set when comparison results arrive and cleared at game start. EndShow clears the table only
    /// while it is set.
    /// </summary>
    private bool mIsStartPlayResult;
    [SerializeField]
    private long mAllGameChip;
    /// <summary>
    /// True while a hand is in progress. A player who sits down while it is true gets the head mask
    /// at once.
    /// </summary>
    private bool mIsGameStart;
    /// <summary>
    /// Last accepted server sequence number. ProcessNeedRevertGame sets it to -1 after asking the
    /// server for a fresh snapshot.
    /// </summary>
    private int mLogicSeq;
    [SerializeField]
    private Sprite[] mChipsImage;
    [SerializeField]
    private Text mTableJackPotText;
    [SerializeField]
    private Animation mXipaiAnimation;
    [SerializeField]
    private GameObject mTable;
    [SerializeField]
    private GameObject[] mTableNumGo;
    [SerializeField]
    private Transform[] numFiveTrans;
    [SerializeField]
    private Transform[] numSevenTrans;
    /// <summary>
    /// Latest tween started by ChangeTextCount. Several callers call Kill(true) on it so the text
    /// jumps to its final value; earlier tweens are no longer referenced once it is overwritten.
    /// </summary>
    private Tweener mTablePotChange;
    /// <summary>
    /// Coroutine from the latest UpdateGameChipImage call. Only the most recent one is kept, and
    /// UpdateRoomInfo stops it.
    /// </summary>
    private Coroutine chipsCoroutine;
    [SerializeField]
    private Animator mChipsAnimator;
    /// <summary>
    /// Chip level reached by growth that did not start from zero. Start-of-hand and refresh code
    /// reset it to 0.
    /// </summary>
    private int curChipsLevel;
    private Coroutine mChipTextChangeCor;
    /// <summary>
    /// Counts how many side-pot stacks GetLastAllinTableChips has activated.
    /// </summary>
    private int mCurChipsCount;
    [SerializeField]
    private GameObject mTablePKGo;
    [SerializeField]
    private GameObject mTablePkTxt;
    [SerializeField]
    private Transform[] mPkGoTf;
    [SerializeField]
    private Transform[] mPkTxtTf;
    private Tweener mPkGoTweener;
    private Tweener mPkTxtTweener;
    /// <summary>
    /// WaitTimeShowPK coroutine. StopPkCor stops it and puts the PK objects back at position 0.
    /// </summary>
    private Coroutine pkCoroutine;
    [SerializeField]
    private UIGame5JackpotWin m5JackpotWin;
    private int textNum;
    private int mSmallBlind;
    /// <summary>
    /// Local player's hand. ProcessSendHandCard stores the pushed message, and ProcessGameStatus
    /// rebuilds it from holeCards after a reconnect.
    /// </summary>
    private TexaspokerProto.SC_SUBS_SEND_HAND_CARD mSendHandCard;
    private int valueIndex;
    /// <summary>
    /// Frame counter. Update advances it up to mMaxFrame and then parks it at -1, where it stays.
    /// </summary>
    private int mCurFrame;
    private int mCurTestIndex;
    private int[] value = new int[] { 999, 9999, 99999, 999999, 999999999 };
    private int mMaxFrame = 60;
    private int[][] mTestCard = new int[][] { new int[] { 2 }, new int[] { 12, 12 }, new int[] { 33, 33, 33 }, new int[] { 44, 44, 44, 44 } };

    #region control command func
    public int GetMaxTableCapatily
    {
        get { return mMaxTableCapatily; }
    }

    public bool IsSitDown { set { mIsSitDown = value; } }

    private static UIGame5Root _instance;
    /// <summary>
    /// Returns the instance Awake chose, which is the UIGame5Root found first under this object's
    /// parent, not necessarily the one whose Awake ran last.
    /// </summary>
    public static UIGame5Root GetInstance()
    {
        //因为第一次获取跑在awake之前，所以判空访问会因为激活位置不同导致访问为不同GameObject的实例
        //将来要再添加UI组件脚本(转盘，彩池展示之类的)就要在awake也加转换代码
        return _instance;
    }

    /// <summary>
    /// The ?? fallback only catches a slot that is C# null; an index outside the array still
    /// throws.
    /// </summary>
    public Sprite GetCarFornt(int index)
    {
        return cardFornt[index] ?? cardFornt[0];
    }

    /// <summary>
    /// Chip level is 1-based and capped at 5: level 1 gives mChipsImage[0] and level 7 gives
    /// mChipsImage[4]. Level 0 or below produces a negative index and throws.
    /// </summary>
    public Sprite GetChipsImage(int index)
    {
        index = index > 5 ? 5 : index;
        return mChipsImage[index - 1] ?? mChipsImage[0];
    }

    public Texture GetCarForntTexture(int index)
    {
        return cardForntTexture[index] ?? cardForntTexture[0];
    }

    public GameObject GetFivePosition(int index)
    {
        // Any index outside 0..4 is replaced by 0, so 7 returns the first anchor instead of
        // throwing.
        index = index >= 0 && index <= 4 ? index : 0;
        return mPlayerFivePtn[index];
    }

    public GameObject GetSevenPosition(int index)
    {
        index = index >= 0 && index <= 6 ? index : 0;
        return mPlayerSevenPtn[index];
    }

    /// <summary>
    /// True only when some cached seat has this chair id and a non-empty player id, so empty seats
    /// and negative chairs report false.
    /// </summary>
    public bool IsHavePlayer(int ichair)
    {
        if (ichair < 0)
        {
            return false;
        }
        if (mGamePlayerList == null)
        {
            return false;
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].ChairId == ichair && !string.IsNullOrEmpty(mGamePlayerList[i].GetPlayerId()))
            {
                return true;
            }
        }
        return false;
    }

    private void Awake()
    {
        _instance = this;
        // Replaces the first assignment with the first UIGame5Root found under the parent, so
        // every root sharing that parent reports the same instance whatever order their Awake
        // calls run in.
        _instance = base.gameObject.transform.parent.GetComponentInChildren<UIGame5Root>();
    }

    /// <summary>
    /// Setup order: sounds, event subscriptions, result-control callbacks and the Spine hook come
    /// first. Then the chair is reset and UpdateRoomInfo builds the table from the stored
    /// room-enter body.
    /// </summary>
    private void Start()
    {
        mIsRoomPositionChange = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BACKGROUND), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_GAME_IN));
              

        mSendHandCard = null;
        mGamePlayerList.Clear();
        mPublicPokerList.Clear();
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventNotify.SCMD_ROOM_EVENT_UPDATEROOMDATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventNotify.GAME_MESSAGE_EVENT, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventNotify.ROOM_COUNTDOWN, HandleRoomCountdownEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventNotify.SCMD_ROOM_SIT_DOWN, HandleUpdateSitdownEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventNotify.SCMD_ROOM_STAND_UP, HandleUpdateStandUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventNotify.ROOM_REVERT, HandleRoomRevertEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_BUY_JACKPOT_FALSE, HandleJackpotPushEvent);
        // Result playback calls back into this class through these five delegates. OnDestroy
        // removes exactly the same set.
        mGameResultControl.OnShowPlayerCard += ShowPlayerCard;
        mGameResultControl.OnShowPot += ShowPot;
        mGameResultControl.OnEnd += EndShow;
        mGameResultControl.OnShowJackPotWin += ShowJackPotWin;
        mGameResultControl.OnSetFinalJetton += SetResultFinalJetton;

        mGrilAni.AnimationState.ClearTracks();
        Spine.AnimationState grilState = mGrilAni.AnimationState;
        grilState.Complete += TrackEntryComplete;
        // A negative time makes the first Update query the jackpot at once instead of waiting ten
        // seconds.
        mNextQueryJeackPotTime = -1;

        // Resetting the chair to -1 makes InitMyChair, called inside UpdateRoomInfo, choose a
        // chair again for this room.
        LMMonoSingleton<LobbyManager>.GetInstance().mChairId = -1;

        UpdateRoomInfo();

        // Clears LobbyManager.msgQueue once the room has been built from the room-enter body.
        LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
    }

    /// <summary>
    /// Runs only while the chair is unknown. It walks the open seat columns for the room size and
    /// counts them until it reaches an open column at index 3 or more (five-seat table) or 4 or
    /// more (seven-seat table), then sets chair = maxmember - count. Example: maxmember 5 on a
    /// five-seat table uses row {1,1,1,1,1,0,0}; columns 0..2 give count 3, column 3 qualifies, so
    /// the chair becomes 2. It reads mMaxTableNum, so InitTable must run first.
    /// </summary>
    private void InitMyChair()
    {
        if (LMMonoSingleton<LobbyManager>.GetInstance().mChairId < 0)
        {
            int tMaxCount = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.maxmember;
            int tOpenCount = 0;
            LMMonoSingleton<LobbyManager>.GetInstance().mChairId = 0;
            for (int tChairId = 0; tChairId < mSetOpenSet.GetLength(1); tChairId++)
            {
                if (mSetOpenSet[tMaxCount, tChairId] > 0)
                {
                    //自己的位置在this3 this4 this5 this6上的时候
                    if (tChairId >= ((mMaxTableNum == 5) ? 3 : 4))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().mChairId = tMaxCount - tOpenCount;
                        return;
                    }
                    tOpenCount++;
                }
            }
        }
    }
    
    /// <summary>
    /// Room sizes 1..5 use the five-seat art and capacity 5, and sizes 6..7 use the seven-seat art
    /// and capacity 7. Any other size logs an error, shows the seven-seat art and keeps the
    /// previous capacity. mTableNumGo and mGame4PlayerArray must have at least roomCount entries.
    /// </summary>
    private void InitTable(int roomCount)
    {
        mMaxTableNum = roomCount;
        Transform[] mTableNumPoint = null;
        //根绝桌子大小 初始化桌子
        switch (roomCount)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                // Clone makes a shallow copy of the anchor array; only the anchors' positions are
                // read from it.
                mTableNumPoint = numFiveTrans.Clone() as Transform[];
                mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = true;
                mTable.GetComponent<Image>().enabled = false;
                mMaxTableCapatily = 5;
                break;
            case 6:
            case 7:
                mTableNumPoint = numSevenTrans.Clone() as Transform[];
                mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                mTable.GetComponent<Image>().enabled = true;
                mMaxTableCapatily = 7;
                break;
            default:
                //7
                mTableNumPoint = numSevenTrans.Clone() as Transform[];
                mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                mTable.GetComponent<Image>().enabled = true;

                Debug.LogError("error player count form server : " + roomCount);
                break;
        }
        // Places and shows one table-number object per seat, and resets each seat view to its
        // default position with InitLocalPosition(-1, -1).
        for (int i = 0; i < roomCount; i++)
        {
            if (mTableNumGo[i] != null)
            {
                mTableNumGo[i].transform.position = mTableNumPoint[i].position;
                mTableNumGo[i].SetActive(true);
            }
            else
            {
                Debug.LogError("error table num counts ." + i);
            }

            if (mGame4PlayerArray[i] != null)
            {
                mGame4PlayerArray[i].InitLocalPosition(-1, -1);
            }
            else
            {
                Debug.LogError("error player array : " + i);
            }
        }
        // Hides table numbers beyond the room size so that a smaller room does not keep labels
        // from a larger one.
        for (int i = roomCount; i < mTableNumGo.Length; i++)
        {
            mTableNumGo[i].SetActive(false);
        }
        mGame4ChipsText.text = 0.ToString();
        curChipsLevel = 0;
    }
    
    /// <summary>
    /// Per-frame work: open the leave prompt on Escape, schedule idle dealer animations, query the
    /// jackpot every ten seconds, refresh the check-card countdown text and advance the frame
    /// counter.
    /// </summary>
    private void Update()
    {   
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox == null)
            {
                ShowTuiChuBox();
            }
        }
        // The idle check uses realtime, so it keeps running while Time.timeScale is 0.
        if (mIsGrilRandomDo && mCurRandomDoStartTime + mRandomDoSpacingTime < Time.realtimeSinceStartup)
        {
            Debug.LogError("=============doGirRandom===========");
            Spine.AnimationState spineAnimationState = mGrilAni.AnimationState;
            if (spineAnimationState != null)
            {

                // Idle animations play at double speed.
                spineAnimationState.TimeScale = 2;
                // The integer Random.Range excludes its upper bound, so this yields 0..8 and each
                // of the three animations has a 3-in-9 chance. Wink and hair set a completion
                // count of 1 and raise mNowIsRandomDoAni, so TrackEntryComplete returns the dealer
                // to idle after one loop. Stand changes no flags.
                int randomPtn = Random.Range(0, 9);
                switch (randomPtn)
                {
                    case 0:
                    case 1:
                    case 2:
                        grilAniDoMost = 1;
                        grilAniDoTimes = 0;
                        spineAnimationState.SetAnimation(0, mGrilWinkAniName, false);
                        mNowIsRandomDoAni = true;
                        break;
                    case 3:
                    case 4:
                    case 5:
                        spineAnimationState.SetAnimation(0, mGrilStandAniName, false);
                        break;
                    case 6:
                    case 7:
                    case 8:
                        grilAniDoMost = 1;
                        grilAniDoTimes = 0;
                        spineAnimationState.SetAnimation(0, mGrilHairAniName, false);
                        mNowIsRandomDoAni = true;
                        break;
                    default:
                        break;
                }
                
            }
            // The timestamp is refreshed even when the Spine state is null, so the next attempt
            // waits a full interval.
            mCurRandomDoStartTime = Time.realtimeSinceStartup;
        }
        // 10秒拉取一次最新彩池
        if (Time.time > mNextQueryJeackPotTime && !base.gameObject.name.ToLower().EndsWith("v"))
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryJackPot();
        }

        if (mCheckCardEndTime > 0)
        {
            // Example: end time 12.3 s away, window 8, sub 0. The label stays empty until 8 s or
            // less remain, then shows Mathf.Ceil of the remaining time, so 7.2 s shows "8".
            if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
            {
                string tBaseString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_CHECK_CARD_TIME);
                mCheckCardTimeText.text = tBaseString.Replace(CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup).ToString());
            }
            else
            {
                mCheckCardTimeText.text = string.Empty;
            }
        }
        else
        {

            mCheckCardTimeText.text = string.Empty;
        }

        // Counts 60 frames from 0 and then parks at -1; nothing in this class restarts it.
        if (mCurFrame >= 0 && mCurFrame < mMaxFrame)
        {
            mCurFrame++;
            if (mCurFrame == mMaxFrame)
            {
                mCurFrame = -1;
            }
        }

    }

    /// <summary>
    /// Mirrors Start: removes the same subscriptions and callbacks. GetInstanceWithoutCreate keeps
    /// the teardown from creating the notifier singleton when it is already gone.
    /// </summary>
    private void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventNotify.SCMD_ROOM_EVENT_UPDATEROOMDATA, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventNotify.GAME_MESSAGE_EVENT, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventNotify.ROOM_COUNTDOWN, HandleRoomCountdownEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventNotify.SCMD_ROOM_SIT_DOWN, HandleUpdateSitdownEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventNotify.SCMD_ROOM_STAND_UP, HandleUpdateStandUpEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventNotify.ROOM_REVERT, HandleRoomRevertEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_BUY_JACKPOT_FALSE, HandleJackpotPushEvent);
        }
        if (mGameResultControl != null)
        {
            mGameResultControl.OnShowPlayerCard -= ShowPlayerCard;
            mGameResultControl.OnShowPot -= ShowPot;
            mGameResultControl.OnEnd -= EndShow;
            mGameResultControl.OnShowJackPotWin -= ShowJackPotWin;
            mGameResultControl.OnSetFinalJetton -= SetResultFinalJetton;
        }
        if (mGrilAni != null && mGrilAni.AnimationState != null)
        {
            Spine.AnimationState grilState = mGrilAni.AnimationState;
            grilState.ClearTracks();
            grilState.Complete -= TrackEntryComplete;
        }
        // Drops the serialized references after the callbacks and Spine hook have been released.
        mPlayerFivePtn = null;
        mPlayerSevenPtn = null;
        mTypeText = null;
        mChipsText = null;

        mBackButton = null;
        mChatButton = null;
        mJackpotButton = null;

        mBackAnimator = null;
        mChatAnimator = null;
        mJackpotAnimator = null;
        mHisdtoryAnimator = null;
        mChipsAnimator = null;

        mTableChipsRootObj = null;
        mTableChipsText = null;

        mGame4PlayerArray = null;

        mGame4CutdownRoot = null;
        mGame4ChipsRoot = null;

        mGame5AllinChipsRoot = null;

        mTurnBar = null;
        mUserBar = null;
        mHistoryButton = null;
        mBroadcast = null;
        mGame4BuyJackpot = null;

        mXipaiAnimation = null;

        mTableNumGo = null;
        mTableJackPotText = null;
        mTablePotChange = null;
        chipsCoroutine = null;

        mTablePKGo = null;
        mTablePkTxt = null;
        mPkGoTf = null;
        mPkTxtTf = null;
        mPkGoTweener = null;
        mPkTxtTweener = null;
        pkCoroutine = null;
        mChipTextChangeCor = null;
        xipaiCoroutine = null;
    }

    /// <summary>
    /// Button listeners are added here and removed in OnDisable, so disabling and enabling the root
    /// again never registers a handler twice.
    /// </summary>
    private void OnEnable()
    {
        mBackButton.onClick.AddListener(HandleBackEvent);
        mChatButton.onClick.AddListener(HandleChatEvent);
        mJackpotButton.onClick.AddListener(HandleJackpotEvent);
        mHistoryButton.onClick.AddListener(HandleHistoryEvent);
        mAddChipsButton.onClick.AddListener(HandleAddChipsEvent);
        // Resets the table chip label and the chip level each time the root is enabled.
        mGame4ChipsText.text = 0.ToString();
        curChipsLevel = 0;
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleBackEvent);
        mChatButton.onClick.RemoveListener(HandleChatEvent);
        mJackpotButton.onClick.RemoveListener(HandleJackpotEvent);
        mHistoryButton.onClick.RemoveListener(HandleHistoryEvent);
        mAddChipsButton.onClick.RemoveListener(HandleAddChipsEvent);
    }

    /// <summary>
    /// Pushes an OK/Cancel message box and stores it, so Update opens no second box while this
    /// reference is set.
    /// </summary>
    private void ShowTuiChuBox()
    {
        mEscapeMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UIMessageBoxPage sendMessageBoxPage = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (sendMessageBoxPage != null)
        {
            sendMessageBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ESCAPE_TABLE), SendBackMsg);
        }
    }

    /// <summary>
    /// The box is popped for either answer. Only OK records the target page and game id, shows the
    /// network page and sends a CMD_ROOM_BACKLOBBY request serialized with JsonUtility.
    /// </summary>
    private void SendBackMsg(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_DominoPage;
            LMMonoSingleton<GameManager>.GetInstance().gameID = mGameID;
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            //向服务器发送退出游戏消息
            ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            request.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string json = JsonUtility.ToJson(request);
            NetworkManager.Send(json, false);
        }
    }

    /// <summary>
    /// getRoomtype
    /// </summary>
    /// <param name="roomType"></param>
    /// <returns></returns>
    private string GetRoomType(ClientProto.enRoomType roomType)
    {
        string roomTypeStr = "";
        switch (roomType)
        {
            case ClientProto.enRoomType.enRoomType_Smallest:
                roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case ClientProto.enRoomType.enRoomType_Small:
                roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case ClientProto.enRoomType.enRoomType_Medium:
                roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case ClientProto.enRoomType.enRoomType_Large:
                roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;
            case ClientProto.enRoomType.enRoomType_VIP:
                roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return roomTypeStr;
    }

    /// <summary>
    /// Chair numbers count open columns of the mSetOpenSet row for mMaxPlayer, and the first one no
    /// room member holds is returned. Example: row 3 is {0,1,1,1,...}, so columns 1..3 are chairs
    /// 0..2; with members on chairs 0 and 1 the result is 2. A full room or a missing enter body
    /// also returns 0.
    /// </summary>
    private int GetEmptyChairID()
    {
        int tEmptyChairID = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (tRoomEnterBody != null)
        {
            int memberlistCount = tRoomEnterBody.memberlist.Length;
            int chairIndex = 0;
            for (int i = 0; i < mSetOpenSet.GetLength(1); i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    bool bIsFind = false;
                    for (int j = 0; j < memberlistCount; j++)
                    {
                        ClientProto.RoomMember member = tRoomEnterBody.memberlist[j];
                        int chair = member.chair;
                        if (chairIndex == chair)
                        {
                            //这个位置已被占用
                            bIsFind = true;
                            break;
                        }
                    }
                    if (!bIsFind)
                    {
                        //这个位置未被占用
                        tEmptyChairID = chairIndex;
                        break;
                    }
                    chairIndex++;
                }
            }
        }
        return tEmptyChairID;
    }

    /// <summary>
    /// These three helpers loop over every seat view in the array, including seats the current room
    /// size does not use.
    /// </summary>
    private void ClearTurnChip()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].ClearTurnChip();
        }
    }

    private void ClearBetState()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].ClearBetState();
        }
    }

    private void ClearIsPlaying()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].SetIsPlaying(false);
        }
    }

    /// <summary>
    /// 关闭带入金币界面
    /// </summary>
    private void CloseTakeInCoinPage()
    {
        // The take-coin page is popped only when the local player holds a chair.
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        if (tMasterChairID >= 0)
        {
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
        }
    }

    /// <summary>
    /// 是否观战
    /// </summary>
    /// <returns></returns>
    private bool IsWatch()
    {
        // Defaults to watching. The result is false only when both the account and the enter body
        // exist and the account id appears in the member list.
        bool bIsWatch = true;
        ClientProto.AccountBaseInfo tAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (tAccountBaseInfo != null && tRoomEnterBody != null)
        {
            string myId = tAccountBaseInfo.id;
            for (int i = 0; i < tRoomEnterBody.memberlist.Length; i++)
            {
                ClientProto.RoomMember member = tRoomEnterBody.memberlist[i];
                if (member.id == myId)
                {
                    bIsWatch = false;
                    break;
                }
            }
        }
        return bIsWatch;
    }

    /// <summary>
    /// 根据服务器数据，初始化界面
    /// </summary>
    private void UpdateRoomInfo()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (tRoomEnterBody != null)
        {
            if (!string.IsNullOrEmpty(PlayerWinHisStr))
            {
                AddMoveHistoryStr(PlayerWinHisStr);
                PlayerWinHisStr = null;               
            }
            // After a sit-down the seats rotate to start from mCurSitNum, wrapping at capacity.
            // With capacity 5 and mCurSitNum 3, the views get 3, 4, 0, 1, 2 and then play their
            // path move. Any other refresh stops seat tweens and rebuilds the table and chair
            // instead.
            if (mIsSitDown)
            {
                mIsSitDown = false;

                int tMasterChairTwo = mCurSitNum;
                for (int j = 0; j < mGame4PlayerArray.Length && mCurSitNum != -1; j++)
                {
                    mGame4PlayerArray[j].InitLocalPosition(tMasterChairTwo, -1);
                    tMasterChairTwo++;
                    tMasterChairTwo = tMasterChairTwo > mMaxTableCapatily - 1 ? 0 : tMasterChairTwo;
                }
                for (int k = 0; k < mMaxTableCapatily && mCurSitNum != -1; k++)
                {
                    mGame4PlayerArray[k].DoPositionPathMove();
                }
            }
            else
            {
                for (int k = 0; k < mMaxTableCapatily && mCurSitNum != -1; k++)
                {
                    mGame4PlayerArray[k].StopMoveTween();
                }
                //根据人数初始化牌桌及自己的位置
                InitTable(tRoomEnterBody.roomInfo.maxmember);
                InitMyChair();
            }

            if (mTurnBar != null)
            {
                mTurnBar.CloseImmediately();
            }
            if (mUserBar != null)
            {
                mUserBar.CloseImmediately();
            }

            // Stops the PK, hand-reveal and chip coroutines and puts the PK objects back so
            // nothing from the old state keeps animating.
            StopPkCor();

            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }

            if (chipsCoroutine != null)
            {
                StopCoroutine(chipsCoroutine);
                chipsCoroutine = null;
            }

            if (mTablePKGo != null)
            {
                ResetPkPosition(0);
            }

            if (mChipTextChangeCor != null)
            {
                StopCoroutine(mChipTextChangeCor);
                mChipTextChangeCor = null;
                ResetPkPosition(0);
            }

            //（筹码已经被归属到玩家身上，但是没有参与结算筹码，此处为了表现臭荷官发多了或者减少了）
            if (mGame5AllinChipsRoot != null)
            {
                // Shrinks every active side-pot stack to its first chip image, hides it and sets
                // its label to "0" so the snapshot can rebuild the pots.
                for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
                {
                    if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                    {
                        mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                        mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].SetActive(false);                       
                    }
                    if (mGame5AllinChipsText[i] != null)
                    {
                        mGame5AllinChipsText[i].text = "0";
                    }
                }
            }
            


            // Closes the wait, top-tips and confirm pages left over from before the refresh.
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            UGUITools.Pop(UGUITools.S_GAME5_TOPTIPSPAGE);
            UGUITools.Pop(UGUITools.S_GAME5_CONFIRMPAGE);
            // On a reconnect, shows a one-second tip after the rebuild.
            if (tRoomEnterBody.isReconnect)
            {                
                GameObject tipsPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipsPage != null)
                {
                    UITipsPage tipsPageSc = tipsPage.GetComponent<UITipsPage>();
                    if (tipsPageSc != null)
                    {
                        tipsPageSc.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_REVERT_OVER), 1f);
                    }
                }
            }

            ClientProto.FixRoomInfo tRoomInfo = tRoomEnterBody.roomInfo;
            if (tRoomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string tFixRoomPrivate = tRoomInfo.fixRoomPrivate;
            if (tFixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null !!");
            }
            // fixRoomPrivate is a JSON string inside the room info. The parsed settings are cached
            // for the jackpot page, and their maxGold becomes the scale for chip levels.
            DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(tFixRoomPrivate);
            mFixRoomTexasInfoCache = fixRoomTexasInfo;
            mMaxGold = fixRoomTexasInfo.maxGold;
            if (fixRoomTexasInfo == null)
            {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }
            // The room number is padded to three digits: 7 becomes "007", 42 becomes "042" and 123
            // stays "123". int.Parse throws on a non-numeric roomId.
            int tRoomID = int.Parse(tRoomInfo.roomId);
            string tRoomIDStr = string.Empty;
            if (tRoomID < 10)
            {
                tRoomIDStr = "00" + tRoomID.ToString();
            }
            else if (tRoomID >= 10 && tRoomID < 100)
            {
                tRoomIDStr = "0" + tRoomID.ToString();
            }
            else
            {
                tRoomIDStr = tRoomID.ToString();
            }

            mTypeText.text = GetRoomType((ClientProto.enRoomType)tRoomInfo.roomtype) + " " + tRoomIDStr;

            //设置底注 小盲
            long tSmallStake = fixRoomTexasInfo.smallStake;
            mChipsText.text = MoneyConvert.GetKg((int)tSmallStake);
            // The small stake is both shown through MoneyConvert.GetKg and kept for GetSmallBlind.
            mSmallBlind = (int)tSmallStake;
            mMaxPlayer = tRoomInfo.maxmember;

            bool isCountDownStart = tRoomEnterBody.isCountDownStart;
            int countDownTime = tRoomEnterBody.countDownTime;

            mGameID = tRoomEnterBody.gameid;
            mRoomID = tRoomEnterBody.roomid;
            if (mGame4BuyJackpot != null)
            {
                mGame4BuyJackpot.SetMoney(fixRoomTexasInfo.buyjackpot1, fixRoomTexasInfo.buyjackpot2, fixRoomTexasInfo.buyjackpot3);
            }

            // The shuffle animation starts only when the room countdown has begun; otherwise any
            // shuffle is stopped and hidden.
            if (tRoomEnterBody.isCountDownStart)
            {
                StartXipaiAnimation(true);
            }
            else
            {
                StartXipaiAnimation(false);
            }

            // Puts every open seat back in default mode before ProcessPlayerLayout picks watch or
            // game mode.
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].InitMode(Game5.enPlayerMode.enPlayerMode_Default, false);
                }
            }

            // Adopts the snapshot's sequence, so the next message must carry this number or one of
            // the two after it.
            mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;

            ProcessPlayerLayout(tRoomEnterBody);

            Debug.LogError("isContDownStart:" + tRoomEnterBody.isCountDownStart);

            ProcessGameStatus(fixRoomTexasInfo.gameStatus, tRoomEnterBody.isCountDownStart);

            UpdateChatButton();
        }

    }

    /// <summary>
    /// Sets watch or game mode on every open seat, depending on whether the local account is in the
    /// member list, and then rebuilds the chair mapping in both cases.
    /// </summary>
    private void ProcessPlayerLayout(ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody)
    {
        Debug.LogError("===============ProcessPlayerLayout=============");
        if (IsWatch())
        {
            //设置观战模式
            //设置开放的位置 观战模式所有位置开放
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].InitMode(Game5.enPlayerMode.enPlayerMode_Watch, true);
                }
            }
            SetChair();
        }
        else
        {
            //设置游戏模式
            //设置开放的位置
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].InitMode(Game5.enPlayerMode.enPlayerMode_Game, true);
                }
            }
            SetChair();
        }
    }

    /// <summary>
    /// 根据主视角所在位置修正位置偏移
    /// </summary>
    /// <param name="iMasterChair"></param>
    /// <returns></returns>
    private int GetFirstChair(int iMasterChair)
    {
        return iMasterChair == 0 ? 0 : mMaxPlayer - iMasterChair;
    }

    /// <summary>
    /// 是否是D视角(用于断线重连的时候和sendHandCard协议)
    /// </summary>
    /// <param name="ichair"></param>
    /// <returns></returns>
    public bool IsDPlayer(int ichair)
    {
        if (ichair < 0)
        {
            return false;
        }

        if (ichair == mZhuangJiaChair)
        {
            return true;
        }
        return false;
    }

    public int GetSmallBlind()
    {
        return mSmallBlind;
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    public void SetPreSelectIndex(int iSelectIndex)
    {
        mPreSelectIndex = iSelectIndex;
    }

    public int GetPreSelectIndex()
    {
        return mPreSelectIndex;
    }

    private void ProcessSet(int iMasterChair, int iFirstChair)
    {
    }

    /// <summary>
    /// Shows exactly the seat views marked 1 in the mSetOpenSet row for mMaxPlayer and hides the
    /// rest.
    /// </summary>
    private void SetOpenChairActive()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 0)
            {
                mGame4PlayerArray[i].gameObject.SetActive(false);
            }
            else
            {

                mGame4PlayerArray[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the iChair-th open view in array order. Example: row 3 is {0,1,1,1,...}, so chair 0
    /// is array index 1 and chair 2 is index 3. A chair beyond the open count logs an error and
    /// returns null.
    /// </summary>
    public UIGame5Player GetUIGamePlayerByChair(int iChair)
    {
        int tPlayerIndex = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (iChair == tPlayerIndex)
                {
                    return mGame4PlayerArray[i];
                }
                tPlayerIndex++;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChair + " MaxPlayer:" + mMaxPlayer + "当前玩家数量: " + mGame4PlayerArray.Length + " " + tPlayerIndex);
        return null;
    }

    /// <summary>
    /// Shows the message on every active seat whose player id matches. Content type 3 is passed as
    /// true and any other type as false, together with the emoji sprite list.
    /// </summary>
    public void ShowChatMsg(ClientProto.SC_CMD_CHAT chat)
    {
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetPlayerId() == chat.body.playerId)
            {
                mGamePlayerList[i].SetChatShow(chat.body.content.type == 3 ? true : false, chat.body.content.tent, mEmojAllSpriteLists);
            }
        }
        if (base.gameObject.name.ToLower().EndsWith("h") && mAnotherGame5Root != null)
        {
            mAnotherGame5Root.ShowChatMsg(chat);
        }
    }
    public void ChatPageIsChat(bool isChat)
    {
        mChatPageIsChat = isChat;
    }
    /// <summary>
    /// Rotates the seat list so the local player lands on the first open slot, clears every seat,
    /// and labels table numbers in seat order. It then fills each member into
    /// mGamePlayerList[chair] using the server chair directly.
    /// </summary>
    private void SetChair()
    {
        int tMasterChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChair();
        int tFirstChair = GetFirstChair(tMasterChair);

        //初始化所有位置
        SetOpenChairActive();

        mGamePlayerList.Clear();

        //根据主视角的位置对数组进行排序

        for (int i = tFirstChair; i < mMaxPlayer; i++)
        {
            // These two loops build the rotated list: chairs from the first-chair offset to the
            // end, then chairs 0 up to the offset. After this, index c of the list is the view the
            // server's chair c is drawn on.
            mGamePlayerList.Add(GetUIGamePlayerByChair(i));
        }

        for (int i = 0; i < tFirstChair; i++)
        {
            mGamePlayerList.Add(GetUIGamePlayerByChair(i));
        }

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // Clears every seat's display (null member) before the members are filled in below.
            mGamePlayerList[i].SetDisplay(null, i, mRoomID);
        }

        for (int i = 0; i < mMaxTableNum; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }

        // For each listed seat, finds its array index and shows the table number there with the
        // label i + 1.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            int reorderIndex = -1;
            for (int j = 0; j < mGame4PlayerArray.Length; j++)
            {
                if (mGamePlayerList[i] == mGame4PlayerArray[j])
                {
                    reorderIndex = j;
                    break;
                }
            }

            if (reorderIndex >= 0)
            {
                reorderIndex = reorderIndex > mMaxTableNum ? mMaxTableNum - reorderIndex : reorderIndex;
                mTableNum[reorderIndex].gameObject.SetActive(true);
                mTableNum[reorderIndex].text = (i + 1).ToString();
            }
        }



        //所有在房间里的人
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.RoomMember[] tRoomMemberLst = tRoomEnterBody.memberlist;
        for (int i = 0; i < tRoomMemberLst.Length; i++)
        {
            // Members are written by their server chair, so a chair id at or above the list length
            // throws.
            mGamePlayerList[tRoomMemberLst[i].chair].SetDisplay(tRoomMemberLst[i], tRoomMemberLst[i].chair, mRoomID);
        }
    }

    /// <summary>
    /// For every other player who is playing and has not folded, shows card backs at once: three
    /// during the send-card and public-card states, four during the betting and check-card states.
    /// </summary>
    private void ShowOtherPlayerCardImmediately(TexaspokerProto.SC_SUBS_GAME_STATUS gameStatus)
    {
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();

        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            //不是自己且正在游戏
            if (gameStatus.chairStatusList[i].charId != tMasterChairID && gameStatus.chairStatusList[i].isPlaying && gameStatus.chairStatusList[i].betType != (int)DominoProto.enTPBetState.enTPBetState_FOLD)
            {
                if (gameStatus.gamePlayingStatus == (int)DominoProto.enTPGameState.enTPGameState_PlayerSendCard)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].GetSendAnimation().ShowImmediately(3, true);
                }
                else if (gameStatus.gamePlayingStatus == (int)DominoProto.enTPGameState.enTPGameState_PublicCard)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].GetSendAnimation().ShowImmediately(3, true);
                }
                else if (gameStatus.gamePlayingStatus == (int)DominoProto.enTPGameState.enTPGameState_BetingRound)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].GetSendAnimation().ShowImmediately(4, true);
                }
                else if (gameStatus.gamePlayingStatus == (int)DominoProto.enTPGameState.enTPGameState_Checkcard)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].GetSendAnimation().ShowImmediately(4, true);
                }
            }
        }
    }

    /// <summary>
    /// leftSendCardTime / 250 is the number of single-card deals still to animate. Seats after the
    /// button come first and the button seat last. A first turn needs three deals per seat, a later
    /// turn one, so frontCount is the number of deals already done and skipped. Example:
    /// ProcessSendHandCard passes 5000000, so the count is clamped to the full deal, frontCount is
    /// 0, and with four seats the rounds get order slots 0..3, 4..7 and 8..11.
    /// </summary>
    private void SendCardAnimation(int[] cardList, int leftSendCardTime, bool isFirstTurn)
    {
        int count = leftSendCardTime / 250;
        List<UIGame5SendCardAnimation> sendCardAnimationList = new List<UIGame5SendCardAnimation>();

        int dPlayerIndex = 0;
        // Finds the first seat in a game that is the button chair; if none is found, index 0 is
        // used.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsInGamePlayer() && IsDPlayer(i))
            {
                dPlayerIndex = i;
                break;
            }
        }
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        bool iswatch = IsWatch();

        //先发荷官下家 发到座位后再发荷官
        if (dPlayerIndex + 1 < mGamePlayerList.Count)
        {
            for (int i = dPlayerIndex + 1; i < mGamePlayerList.Count; i++)
            {
                if (mGamePlayerList[i].IsInGamePlayer())
                {
                    sendCardAnimationList.Add(mGamePlayerList[i].GetSendAnimation());
                }
            }
        }
        for (int i = 0; i < dPlayerIndex + 1; i++)
        {
            if (mGamePlayerList[i].IsInGamePlayer())
            {
                sendCardAnimationList.Add(mGamePlayerList[i].GetSendAnimation());
            }
        }

        // Caps the remaining deals at the total the round needs, so frontCount never goes
        // negative.
        if (count >= sendCardAnimationList.Count * (isFirstTurn ? 3 : 1))
        {
            count = sendCardAnimationList.Count * (isFirstTurn ? 3 : 1);
        }

        int frontCount = sendCardAnimationList.Count * (isFirstTurn ? 3 : 1) - count;
        int tNowPlayerCount = 0;
        if (isFirstTurn)
        {
            int j = 0;
            int k = 0;
            for (; j < sendCardAnimationList.Count; j++)
            {
                // Only seats that are still playing and have not folded are dealt to. Play
                // receives the card round and that card's place in the deal sequence.
                if (j >= frontCount && sendCardAnimationList[j] != null && !sendCardAnimationList[j].transform.parent.parent.GetComponent<UIGame5Player>().IsPlayerFold &&
                   sendCardAnimationList[j].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                {
                    sendCardAnimationList[j].Play(0, k - frontCount);
                    k++;
                    tNowPlayerCount++;
                }
            }

            int l = 0;
            int m = 0;
            for (; l < sendCardAnimationList.Count; l++)
            {
                if (l + sendCardAnimationList.Count >= frontCount && sendCardAnimationList[l] != null && !sendCardAnimationList[l].transform.parent.parent.GetComponent<UIGame5Player>().IsPlayerFold &&
                    sendCardAnimationList[l].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                {
                    sendCardAnimationList[l].Play(1, sendCardAnimationList.Count + m - frontCount);
                    m++;
                    tNowPlayerCount++;
                }
            }

            int n = 0;
            int p = 0;
            for (; n < sendCardAnimationList.Count; n++)
            {
                if (n + sendCardAnimationList.Count * 2 >= frontCount && sendCardAnimationList[n] != null && !sendCardAnimationList[n].transform.parent.parent.GetComponent<UIGame5Player>().IsPlayerFold &&
                    sendCardAnimationList[n].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                {
                    sendCardAnimationList[n].Play(2, sendCardAnimationList.Count * 2 + p - frontCount);
                    p++;
                    tNowPlayerCount++;
                }
            }
        }
        else
        {
            int l = 0;
            int m = 0;
            for (; l < sendCardAnimationList.Count; l++)
            {
                if (l + sendCardAnimationList.Count >= frontCount && sendCardAnimationList[l] != null && !sendCardAnimationList[l].transform.parent.parent.GetComponent<UIGame5Player>().IsPlayerFold &&
                    sendCardAnimationList[l].transform.parent.parent.GetComponent<UIGame5Player>().GetIsPlaying())
                {
                    // On a later turn the first three cards appear at once and only card round 3
                    // is animated.
                    sendCardAnimationList[l].ShowImmediately(3, true);
                    sendCardAnimationList[l].Play(3, sendCardAnimationList.Count / 4 + m - frontCount);
                    m++;
                    tNowPlayerCount++;
                }
            }
        }
        // Later turns use the 8 s countdown window. First turns set the window to 0, which keeps
        // the countdown label hidden.
        if (!isFirstTurn)
        {
            mCountAllTime = mCountTableTime;
            mCountSubTime = 0;
        }
        else
        {
            mCountAllTime = 0;
            mCountSubTime = 0;
        }
        Debug.LogError("=============doGirMove===========");
        ClearGirlMove();
        // The dealer animation loops once per card dealt. TrackEntryComplete plays the deal sound
        // on each loop and returns to idle after this many.
        grilAniDoMost = tNowPlayerCount;
        grilAniDoTimes = 0;
        Spine.AnimationState spineAnimationState = mGrilAni.AnimationState;
        spineAnimationState.TimeScale = 3.2f;
        spineAnimationState.SetAnimation(0, mGrilFaPaiAniName, true);
        mNowIsFaPaiAni = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SEND_CARD));
        // Countdown end = deal time (count / 4 s) + 0.5 s + 8 s from now. Example: 4 remaining
        // deals gives 1 + 0.5 + 8 = 9.5 s. A first turn replaces this with -1.
        mCheckCardEndTime = (count / 4.0f) + 0.5f + mCountTableTime + Time.realtimeSinceStartup;
        if (isFirstTurn)
        {
            mCheckCardEndTime = -1;
        }

        // The local hand is revealed only when at least two cards were passed. The reveal starts
        // after the same deal time plus 0.5 s.
        if (cardList != null && cardList.Length > 1)
        {
            mCheckCardCor = StartCoroutine(WaitAndShowCheckCard(cardList, (count / 4.0f) + 0.5f));
        }
    }

    private Coroutine mCheckCardCor = null;
    /// <summary>
    /// With fewer than four cards, the cards are revealed one at a time, fDelay / length apart; 3
    /// cards with fDelay 1.5 reveal 1, 2 and 3 cards at 0.5 s steps. With four or more, all cards
    /// show on the next frame. Each reveal needs the local player to be seated, not folded and
    /// playing.
    /// </summary>
    private IEnumerator WaitAndShowCheckCard(int[] handCard, float fDelay)
    {
        if (handCard.Length < 4)
        {
            for (int i = 1; i <= handCard.Length; i++)
            {
                yield return new WaitForSeconds(fDelay / handCard.Length);
                mCheckCardCor = null;
                int iMyChairId = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
                if (iMyChairId >= 0 && mGamePlayerList[iMyChairId].transform.GetComponent<UIGame5Player>().IsPlayerFold == false &&
                   mGamePlayerList[iMyChairId].transform.GetComponent<UIGame5Player>().GetIsPlaying())
                {
                    mGamePlayerList[iMyChairId].ShowHandCard(0, i);

                }
            }
        }
        else
        {
            yield return null;
            mCheckCardCor = null;
            int iMyChairId = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
            if (iMyChairId >= 0)
            {
                if (!mGamePlayerList[iMyChairId].transform.GetComponent<UIGame5Player>().IsPlayerFold &&
                   mGamePlayerList[iMyChairId].transform.GetComponent<UIGame5Player>().GetIsPlaying())
                {
                    mGamePlayerList[iMyChairId].ShowHandCard(0, handCard.Length);
                }
            }
        }
    }

    /// <summary>
    /// Counts finished loops of the dealer track. Once the action's count is reached and an action
    /// flag is up, the dealer goes back to idle and the idle timer restarts. Before that, each loop
    /// of the deal animation plays the deal sound again.
    /// </summary>
    private void TrackEntryComplete(Spine.TrackEntry trackEntry)
    {
        grilAniDoTimes++;
        if (grilAniDoTimes >= grilAniDoMost)
        {
            if (mNowIsFaPaiAni || mNowIsRandomDoAni || mNowIsTableAni)
            {
                ClearGirlMove();
                mIsGrilRandomDo = true;
                mCurRandomDoStartTime = Time.realtimeSinceStartup;
            }
        }
        else
        {
            if (mNowIsFaPaiAni)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SEND_CARD));
            }
        }
    }

    /// <summary>
    /// Accepts a message whose sequence is equal to the stored one or one or two above it; example:
    /// stored 10 accepts 10, 11 and 12, while 9 or 13 triggers a revert. A revert marks the stored
    /// value -1, postpones the heartbeat by 2 s and asks the server for the game state, and the
    /// caller then drops the message.
    /// </summary>
    private bool ProcessNeedRevertGame(int iLogicSeq)
    {
        UnityEngine.Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
        if (mLogicSeq != iLogicSeq && mLogicSeq != iLogicSeq - 1 && mLogicSeq != iLogicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
            NetworkManager.SendRevertGame();
            return true;
        }
        mLogicSeq = iLogicSeq;
        return false;
    }

    /// <summary>
    /// Logs the top-up in history, stops the shuffle and the seat timer, and shows the seat's new
    /// chip total. For the local player it also updates the wallet and, once the top-up reaches the
    /// room maxGold, hides the add-chips button and closes the take-coin page.
    /// </summary>
    private void ProcessAddChips(TexaspokerProto.SC_SUBS_ADD_CHIPS addChips)
    {
        int tChairID = addChips.iCharId;
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        AddAddChipsHistory(mGamePlayerList[tChairID].GetPlayerName(), addChips.addToJetton);

        
        StartXipaiAnimation(false);
        mGamePlayerList[tChairID].CloseTimeCutDownAnimation();
        if (tMasterChairID == tChairID)
        {
            DominoProto.FixRoomTexasInfo tFixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.fixRoomPrivate);
            if (tFixRoomTexasInfo.maxGold <= addChips.addToJetton)
            {
                mAddChipsButton.gameObject.SetActive(false);
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            }
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(addChips.allPacketJetton);
        }

        mGamePlayerList[tChairID].SetGoldDisplay(addChips.addToJetton, false);
    }

    /// <summary>
    /// Resets the table for a new hand: closes bars and pages, clears the previous result, side
    /// stacks and pot label, and records the start in history. It then marks playing seats,
    /// restores the local player's wallet and jackpot purchases, replays blinds and moves the
    /// button marker.
    /// </summary>
    private void ProcessGameStart(TexaspokerProto.SC_SUBS_GAME_START gameStart)
    {
        //游戏开始,关闭计时条
        if (mUserBar != null)
        {
            mUserBar.Close();
        }
        if (mTurnBar != null)
        {
            mTurnBar.Close();
        }
        CloseTakeInCoinPage();
        // An empty line goes into the history before the start entry so that hands are visually
        // separated.
        AddMoveHistoryStr(string.Empty);
        mIsStartPlayResult = false;
        mZhuangJiaChair = gameStart.button;
        Debug.Log("========================ProcessGameStart============================");

        UGUITools.Pop(UGUITools.S_GAME4WINJACKPOTPAGE);
        mAddChipsButton.gameObject.SetActive(false);
        mGameResultControl.Stop();
        ClearAll();

        //初始化显示信息设为0
        SetPreSelectIndex(0);
        StopPkCor();
        mIsGameStart = true;
        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_ROOMID_PRE) + gameStart.gameUniqueId;
        if (gameStart.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }
        if (mGame4CutdownRoot != null)
        {
            StartXipaiAnimation(true);
        }

        if (mGame4ChipsText != null)
        {
            mGame4ChipsText.text = 0.ToString();
        }

        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
        }
        if (mTableJackPotText != null)
        {
            // Nine zeros match the PadLeft(9) format ChangeTextCount uses for this label.
            mTableJackPotText.text = "000000000";
        }
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);             
                    mGame5AllinChipsRoot[i].SetActive(false);
                }
                if (mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }
        // The pot total starts from zero; later pot-list updates measure the chips added against
        // this value.
        mAllGameChip = 0;
        curChipsLevel = 0;
        UpdateGameChipWidth(mGame4ChipsText);
        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        AddGameStart(gameStart.gameUniqueId);

        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        bool tFindMasterChair = false;

        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }
        // Marks each listed chair as playing. For the local chair it also restores the wallet,
        // shows last turn's jackpot purchase if positive, and preselects this turn's purchase.
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].SetIsPlaying(true);
            if (tMasterChairID == gameStart.playerIdList[i].charId)
            {
                tFindMasterChair = true;
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameStart.playerIdList[i].allPacketJetton);
                Debug.LogError("myJackPot:" + gameStart.playerIdList[i].lastTurnBuyJackpot + ":" + gameStart.playerIdList[i].thisTurnBuyJackpot);
                if (gameStart.playerIdList[i].lastTurnBuyJackpot > 0)
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                    mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BOUGHT_JACKPOT) + gameStart.playerIdList[i].lastTurnBuyJackpot;
                }
                else
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                }
                if (gameStart.playerIdList[i].thisTurnBuyJackpot > 0)
                {

                    mGame4BuyJackpot.SetBuyChoose(gameStart.playerIdList[i].thisTurnBuyJackpot);
                }
            }
        }

        // Each blind is replayed through ProcessSendBet as a synthesized bet, with history turned
        // off. The history gets a single blind line with an empty player name, however many blinds
        // there are.
        TexaspokerProto.SC_SUBS_SEND_BET tSendBet = new TexaspokerProto.SC_SUBS_SEND_BET();
        int addCount = 0;
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            if (gameStart.playerIdList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_BLIND)
            {
                tSendBet.betType = (int)DominoProto.enTPBetState.enTPBetState_BLIND;
                tSendBet.betCount = gameStart.playerIdList[i].iTurnJetton;
                tSendBet.totalJetton = gameStart.playerIdList[i].totalJetton;
                tSendBet.iCharId = gameStart.playerIdList[i].charId;
                tSendBet.allPacketJetton = gameStart.playerIdList[i].allPacketJetton;
                ProcessSendBet(tSendBet, false);
                if (addCount == 0)
                {
                    AddBetHistory(string.Empty, tSendBet.betType, tSendBet.betCount);
                    addCount = 1;
                }
            }
        }

        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].SetGoldDisplay(gameStart.playerIdList[i].totalJetton, false);
        }


        // Clears the fold flag on every playing seat; SendCardAnimation and the hand reveal skip
        // folded seats.
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].GetComponent<UIGame5Player>().IsPlayerFold = false;
        }

        print("-----------D切换位置开始-----------");
        // Finds the seat whose button marker is currently active, clears the marker on all seats,
        // and then animates it from that transform to the new button seat. When no marker was
        // showing, it simply appears.
        int now_d_index = -1;
        Transform active_d_tf = null;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            active_d_tf = mGamePlayerList[i].FindActiveDTransform();
            if (active_d_tf != null)
            {
                now_d_index = i;
                break;
            }
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetDPlayer(false);
        }
        if (now_d_index >= 0)
        {
            mGamePlayerList[gameStart.button].SetDPlayer(true, active_d_tf).OnComplete(() =>
            {
                print("-----------D切换位置动画播放完毕-----------");
            });
        }
        else
        {
            mGamePlayerList[gameStart.button].SetDPlayer(true).OnComplete(() =>
            {
            });
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_GAME_START));
    }

    /// <summary>
    /// Stores the hand, masks folded heads on a first turn and plays the deal. The local player's
    /// hand is set face down here and revealed later by WaitAndShowCheckCard.
    /// </summary>
    private void ProcessSendHandCard(TexaspokerProto.SC_SUBS_SEND_HAND_CARD sendHandCard)
    {
        StopPkCor();
        StartXipaiAnimation(false);
        mSendHandCard = sendHandCard;
        if (sendHandCard.isFirstTurn)
        {
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mGame4PlayerArray[i].IsPlayerFold == true)
                {
                    mGame4PlayerArray[i].SetShowHeadMaskShow();
                }
            }

        }
        // 5000000 ms makes the remaining-deal count exceed any table size, so the full deal is
        // always animated.
        SendCardAnimation(sendHandCard.cardList, 5000000, sendHandCard.isFirstTurn);
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        if (tMasterChairID >= 0)
        {

            if (sendHandCard.cardList != null)
            {
                if (sendHandCard.cardList.Length > 1)
                {
                    mGamePlayerList[tMasterChairID].SetHandCard(mSendHandCard.cardList, false, 0, false, -1);
                }
            }
        }
    }

    /// <summary>
    /// Starts a player's turn: stops PK playback and card reveals, ends the check countdown by
    /// setting its end time one second in the past, starts the seat timer, and opens the turn bar
    /// only for the local player.
    /// </summary>
    private void ProcessNoticeBet(TexaspokerProto.SC_SUBS_NOTICE_BET noticeBet)
    {
        StopPkCor();
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].StopShowCard();
        }

        mGame4PlayerArray[0].RefreshCardPoint();
        int tCharId = noticeBet.iCharId;
        int tRemaindSec = noticeBet.remaindSec;
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        Debug.LogError("MyChairId:" + tMasterChairID + ":" + noticeBet.iCharId);

        // An end time in the past makes Update clear the countdown label on the next frame.
        mCheckCardEndTime = Time.realtimeSinceStartup - 1f;

        if (tMasterChairID == tCharId)
        {
            GameObject tipsPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (tipsPage != null)
            {
                UITipsPage tipsPageSc = tipsPage.GetComponent<UITipsPage>();
                if (tipsPageSc != null)
                {
                    tipsPageSc.OpenTipsPage(GetTipsContent(noticeBet), 2f);
                }
            }
            Debug.LogError("UGUITools.S_CHECKCARD");
        }


        if (tRemaindSec > 0)
        {
            mGamePlayerList[tCharId].PlayTimeCutDown(tRemaindSec, tRemaindSec);
        }


        if (tMasterChairID == tCharId)
        {
            if (mUserBar != null)
            {
                mUserBar.Close();
            }
            if (mTurnBar != null)
            {
                long turnBet = mGamePlayerList[tCharId].GetTurnBet();
                long playerJetton = mGamePlayerList[tCharId].GetPlayerJetton();
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TRUN_ON));

                mTurnBar.Open(noticeBet, turnBet, playerJetton);
            }
        }
        else
        {
            if (mTurnBar != null)
            {
                mTurnBar.Close();
            }
        }
    }

    /// <summary>
    /// Later checks override earlier ones, so all-in wins over call and call wins over check. If
    /// none applies, the tip is an empty string.
    /// </summary>
    private string GetTipsContent(TexaspokerProto.SC_SUBS_NOTICE_BET noticeBet)
    {
        bool isCheck = noticeBet.bShowCheck;
        bool isBet = noticeBet.bShowBet;
        long callValue = noticeBet.callValue;
        long allInValue = noticeBet.iAllInVal;
        string tipsContent = string.Empty;
        if (isCheck)
        {
            tipsContent = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_TIPS_NOTE_2);
        }
        if (callValue > 0)
        {
            tipsContent = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_TIPS_NOTE_1), callValue);
        }
        if (allInValue > 0)
        {
            tipsContent = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_TIPS_NOTE_0), allInValue);
        }
        return tipsContent;
    }

    /// <summary>
    /// Applies one bet to its seat: history, sound, chip display and the head badge. For the local
    /// player it closes the turn bar and updates the wallet. A fold also shows the add-chips button
    /// when the stack is below maxGold. Blinds from ProcessGameStart come through here with history
    /// off.
    /// </summary>
    private void ProcessSendBet(TexaspokerProto.SC_SUBS_SEND_BET sendBet, bool isAddHistory = true)
    {
        StopPkCor();
        UGUITools.Pop(UGUITools.S_GAME5_CONFIRMPAGE);
        long tBetCount = sendBet.betCount;
        int tBetType = sendBet.betType;
        int tCharId = sendBet.iCharId;
        long tTotalJetton = sendBet.totalJetton;
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();

        if (isAddHistory)
        {
            // A bet that leaves totalJetton at 0 or below is logged as all-in whatever bet type
            // was sent.
            AddBetHistory(mGamePlayerList[tCharId].GetPlayerName(), sendBet.totalJetton <= 0 ? (int)DominoProto.enTPBetState.enTPBetState_ALL_IN : sendBet.betType, sendBet.betCount);
        }
        mGamePlayerList[tCharId].CloseTimeCutDownAnimation();

        if (tMasterChairID == tCharId)
        {
            if (mTurnBar != null)
            {
                mTurnBar.Close();
            }
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(sendBet.allPacketJetton);

            if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
            {
                DominoProto.FixRoomTexasInfo tFixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.fixRoomPrivate);

                if (tFixRoomTexasInfo.maxGold > sendBet.totalJetton)
                {
                    mAddChipsButton.gameObject.SetActive(true);
                }
            }
        }

        if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_FOLD));
            // Folded cards are hidden for every seat. Other players also get the fold animation,
            // while the local seat only stops its deal animation.
            mGamePlayerList[tCharId].FoldHandCard();
            if (tCharId != tMasterChairID)
            {
                mGamePlayerList[tCharId].FoldHandCardAnimation();
            }
            else
            {
                mGamePlayerList[tCharId].StopSendCardAnimation();
            }
        }

        if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_CHECK)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CHECK));
        }
        else if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_CALL)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
        }
        else if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_RAISE)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
        }
        else if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_BET)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
        }
        else if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_BLIND)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
        }
        else if (tBetType == (int)DominoProto.enTPBetState.enTPBetState_BET_BB)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
        }

        // An exactly empty stack plays the all-in sound in addition to the bet sound.
        if (tTotalJetton == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ALL_IN));
        }

        mGamePlayerList[tCharId].SetGoldDisplay(tTotalJetton, true);
        mGamePlayerList[tCharId].UserHeadShow((DominoProto.enTPBetState)tBetType, tBetCount, false);

        // After any bet except a blind, the local player's action bar is refreshed while they are
        // seated, playing and not folded.
        if (sendBet.betType != (int)DominoProto.enTPBetState.enTPBetState_BLIND && tMasterChairID >= 0 && mGamePlayerList[tMasterChairID].GetIsPlaying() && mGamePlayerList[tMasterChairID].GetBetState() != (int)DominoProto.enTPBetState.enTPBetState_FOLD)
        {
            ProcessOpenUserBar();
        }

        // A raise by a playing seat clears a preselected call on the local action bar.
        if (mGamePlayerList[tCharId].GetIsPlaying() &&
            tBetType == (int)DominoProto.enTPBetState.enTPBetState_RAISE)
        {
            mUserBar.UnSelectCallBtn();
        }
    }

    /// <summary>
    /// Picks the local player's action-bar mode from the largest turn bet among the other playing
    /// seats. Example: stack 100, own turn bet 20. Max 150 gives mode 2 because 120 ≤ 150; max 50
    /// gives mode 1; max 20 gives mode 0. An empty stack closes the bar.
    /// </summary>
    private void ProcessOpenUserBar()
    {
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        if (tMasterChairID < 0)
        {
            return;
        }
        long tMaxSendBet = 0;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].GetIsPlaying() && i != tMasterChairID && mGamePlayerList[i].GetTurnBet() > tMaxSendBet)
            {
                tMaxSendBet = mGamePlayerList[i].GetTurnBet();
            }
        }


        //切换到自己的回合
        if (mGamePlayerList[tMasterChairID].GetPlayerJetton() > 0)
        {
            if (mUserBar != null)
            {
                if (mGamePlayerList[tMasterChairID].GetPlayerJetton() + mGamePlayerList[tMasterChairID].GetTurnBet() <= tMaxSendBet)
                {
                    mUserBar.Open(2);
                }
                else if (mGamePlayerList[tMasterChairID].GetTurnBet() < tMaxSendBet)
                {
                    mUserBar.Open(1);
                }
                else
                {
                    mUserBar.Open(0);
                }
            }
        }
        else
        {
            if (mUserBar != null)
            {
                mUserBar.Close();
            }
        }
    }

    /// <summary>
    /// Ends the hand: clears turn chips, bet badges and seat chips, closes bars and stops the
    /// shuffle, updates the local wallet from the result. Result playback is then started through
    /// WaitTimeShowPK, which runs only when mTablePKGo is assigned.
    /// </summary>
    private void ProcessCompCardsRes(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        Debug.LogError("====ProcessCompCardsRes==" + compCardsRes.GameResult.Length);
        mIsStartPlayResult = true;
        if (compCardsRes == null)
        {
            Debug.LogError("1.后台数据错误！！！");
        }
        UGUITools.Pop(UGUITools.S_CHECKCARD);
        mIsGameStart = false;
        ClearTurnChip();
        ClearBetState();

        StartXipaiAnimation(false);
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].ClearStartUpChip();
            mGamePlayerList[i].ClearChips();
        }

        if (mUserBar != null)
        {
            mUserBar.Close();
        }
        if (mTurnBar != null)
        {
            mTurnBar.Close();
        }

        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();

        TexaspokerProto.PotCmpRes[] tCmpRes = compCardsRes.GameResult;
        if (tCmpRes == null)
        {
            Debug.LogError("2.后台数据错误！！！");
        }

        if (compCardsRes.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < compCardsRes.AllPlayerCmpRes.Length; i++)
            {
                if (compCardsRes.AllPlayerCmpRes[i].CharId == tMasterChairID)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(compCardsRes.AllPlayerCmpRes[i].allPacketJetton);
                }
            }
        }
        if (mTablePKGo != null)
        {
            StopPkCor();
            pkCoroutine = StartCoroutine(WaitTimeShowPK(compCardsRes));
        }
    }

    /// <summary>
    /// Shows the PK objects and waits 0.5 s. When the first pot has a non-zero winNoticeType, they
    /// slide to position 1 over mPkTweenTime, then after mPkTweenTime + mPkWaitTime (3 s) go back
    /// and hide. Afterwards the results go to the result controller and each compared player's hand
    /// is added to history.
    /// </summary>
    private IEnumerator WaitTimeShowPK(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        mTablePKGo.SetActive(true);
        mTablePkTxt.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (compCardsRes.GameResult.Length > 0 && compCardsRes.GameResult[0].winNoticeType != 0)
        {
            mPkGoTweener = mTablePKGo.transform.DOMove(mPkGoTf[1].position, mPkTweenTime).SetEase(Ease.InOutElastic).OnComplete(() =>
            {
                mPkGoTweener = null;
            });
            mPkTxtTweener = mTablePkTxt.transform.DOMove(mPkTxtTf[1].position, mPkTweenTime).SetEase(Ease.InOutElastic).OnComplete(() =>
            {
                mPkTxtTweener = null;
            });
            yield return new WaitForSeconds(mPkTweenTime + mPkWaitTime);
            ResetPkPosition(0);
        }
        pkCoroutine = null;
        mGameResultControl.SetResultData(compCardsRes, this);

        //历史记录
        for (int i = 0; i < compCardsRes.AllPlayerCmpRes.Length; i++)
        {
            AddPlayCardHistory(compCardsRes.AllPlayerCmpRes[i].nickName, compCardsRes.AllPlayerCmpRes[i].cardList, compCardsRes.AllPlayerCmpRes[i].cardType);
        }

    }

    /// <summary>
    /// Moves the PK objects to the given anchor and hides them; every caller here passes anchor 0.
    /// </summary>
    private void ResetPkPosition(int index)
    {
        mTablePKGo.transform.position = mPkGoTf[index].position;
        if (mTablePkTxt != null)
        {
            mTablePkTxt.transform.position = mPkTxtTf[index].position;
        }

        mTablePKGo.SetActive(false);
        mTablePkTxt.SetActive(false);
    }
    /// <summary>
    /// Stops the chip-text change, PK tweens and PK coroutine, putting the PK objects back where
    /// something was running, and always stops result playback as well.
    /// </summary>
    private void StopPkCor()
    {
        if (mChipTextChangeCor != null)
        {
            StopCoroutine(mChipTextChangeCor);
            mChipTextChangeCor = null;
            ResetPkPosition(0);
        }
        if (mPkGoTweener != null)
        {
            mPkGoTweener.Kill(true);
            mPkTxtTweener.Kill(true);
        }
        if (pkCoroutine != null)
        {
            StopCoroutine(pkCoroutine);
            pkCoroutine = null;
            ResetPkPosition(0);
        }
        mGameResultControl.Stop();
    }

    /// <summary>
    /// Plays one pot's result: reset seat effects, then for each compared player run the win
    /// animation, lower the pot total by their winnings and take chips from the side stacks. On the
    /// last pot all stacks are cleared. Unless the hand ended without a showdown, all cards are
    /// grayed and each compared player's key cards are highlighted.
    /// </summary>
    private void PlayResultAnimation(TexaspokerProto.PotCmpRes potCmpRes, float fAnimationTime, bool isLastOne)
    {
        if (potCmpRes == null)
        {
            Debug.LogError("3.后台数据错误！！！");
        }

        TexaspokerProto.CmpPlayer[] tCmpPlayerList = potCmpRes.CmpPlayerList;
        if (tCmpPlayerList == null)
        {
            Debug.LogError("4.后台数据错误！！！");
        }

        Debug.LogError("cmpPlayerList:" + tCmpPlayerList.Length + ":" + potCmpRes.winNoticeType + ":" + potCmpRes.WinnerList.Length);
        for (int i = 0; i < tCmpPlayerList.Length; i++)
        {
            Debug.LogError("cmp:" + i + ":" + tCmpPlayerList[i].CharId + ":" + tCmpPlayerList[i].winJetton + ":" + tCmpPlayerList[i].cardList.Length + ":" + potCmpRes.ShowKeyCard.Length);
            for (int j = 0; j < tCmpPlayerList[i].cardList.Length; j++)
            {
                Debug.LogError("cmpIn:" + i + ":" + j + ":" + tCmpPlayerList[i].cardList[j] + ":" + tCmpPlayerList[i].cardType);
            }
        }

        for (int i = 0; i < potCmpRes.ShowKeyCard.Length; i++)
        {
            Debug.LogError("keyCard:" + i + ":" + potCmpRes.ShowKeyCard[i]);
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].CloseTimeCutDownAnimation();
            mGamePlayerList[i].InitPlayerWin();
        }
        UIGame5Player tempPlayer = null;
        for (int k = 0; k < tCmpPlayerList.Length; k++)
        {
            tempPlayer = GetRightGamePlayer(tCmpPlayerList[k].playerid);
            if (tempPlayer != null)
            {
                tempPlayer.ResultShowWinAnimation(potCmpRes);
                long newAddValue = tCmpPlayerList[k].winJetton;
                long totalChip = tCmpPlayerList[k].totalJetton;
                mAllGameChip -= newAddValue;
                if (mAllGameChip < 0)
                {
                    mAllGameChip = 0;
                }
                ChangeTextCount(mAllGameChip, mTableJackPotText, true, false);
                long tempWinJeton = newAddValue;
                print("------------------cur zhixing -------------------");

                // Winnings are taken from the newest stack backwards, and only from active stacks
                // at full scale. Example: stacks [300, 200], win 250. Stack 1 (200) is covered and
                // hidden, leaving 50; stack 0 animates down to 250 and the remainder goes
                // negative, which ends the loop.
                for (int i = mGame5AllinChipsText.Length - 1; i >= 0 && tempWinJeton > 0; i--)
                {
                    if (mGame5AllinChipsRoot[i].gameObject.activeSelf == true && mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale == new Vector3(1, 1, 1))
                    {
                        long tempChipCount = 0;
                        if (long.TryParse(mGame5AllinChipsText[i].text.Replace(",", string.Empty), out tempChipCount))
                        {
                            if (tempChipCount <= tempWinJeton)
                            {

                                tempWinJeton -= tempChipCount;
                                mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                                mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[i].SetActive(false);
                            }
                            else
                            {
                                int j = i;
                                UpdateGameChipImage(tempChipCount - tempWinJeton, mGame5AllinChipsRoot[i], false, 0.1f, true);
                                ChangeTextCount(tempChipCount - tempWinJeton, mGame5AllinChipsText[i], false, true, () =>
                                {
                                    UpdateGameChipWidth(mGame5AllinChipsText[j]);

                                });
                                tempWinJeton -= tempChipCount;
                            }
                        }
                    }
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_GET_CHIPS));
                tempPlayer.PlayGetChipAnimation(newAddValue, totalChip, tCmpPlayerList[k].feeJetton);
            }
        }

        // After the last pot every remaining stack is hidden and its label reset to "0".
        if (isLastOne)
        {
            if (mGame5AllinChipsRoot != null)
            {
                for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
                {
                    if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                    {
                        mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                        mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                        mGame5AllinChipsRoot[i].SetActive(false);
                    }
                    if (mGame5AllinChipsText[i] != null)
                    {
                        mGame5AllinChipsText[i].text = "0";
                    }
                }
            }
        }

        // A single winner with directOver won without a showdown, so no cards are grayed or
        // highlighted.
        if (tCmpPlayerList.Length == 1 && tCmpPlayerList[0].directOver)
        {
            //玩家直接弃牌胜出，不翻牌，查看牌面类型 
            return;
        }

        int[] keyCard = potCmpRes.ShowKeyCard;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].PokerAllGray();
        }
        for (int i = 0; i < tCmpPlayerList.Length; i++)
        {
            tempPlayer = GetRightGamePlayer(tCmpPlayerList[i].playerid);
            if (tempPlayer != null)
            {
                tempPlayer.ProcessResultPokerInfo(tCmpPlayerList[i], keyCard);
            }
        }
    }

    /// <summary>
    /// Matches by player id among active seats only, and returns null when no active seat has that
    /// id.
    /// </summary>
    private Game5.UIGame5Player GetRightGamePlayer(string playerId)
    {
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetPlayerId() == playerId)
            {
                return mGamePlayerList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Restores a full game state from a snapshot after entering or reconnecting. It clears seats,
    /// pots and jackpot choices and rebuilds the side stacks and button. During the send-card state
    /// it also restores each chair's bet, fold and playing flags, cards and timers, and it always
    /// syncs the local wallet.
    /// </summary>
    private void ProcessGameStatus(TexaspokerProto.SC_SUBS_GAME_STATUS gameStatus, bool isStartCheckCountDown)
    {
        mSendHandCard = null;
        mZhuangJiaChair = gameStatus.button;
        ClearTurnChip();

        UGUITools.Pop(UGUITools.S_GAME4WINJACKPOTPAGE);
        mCheckCardTimeText.text = string.Empty;
        mCheckCardEndTime = 0;

        mGameResultControl.Stop();
        ClearBetState();
        mAddChipsButton.gameObject.SetActive(false);
        ClearIsPlaying();
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsInGamePlayer())
            {
                mGamePlayerList[i].InitStatus();
            }
        }
        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_ROOMID_PRE) + gameStatus.gameUniqueId;
        if (gameStatus.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }

        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].SetActive(false);
                }
                if (mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
            mTableJackPotText.text = "000000000";
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }

        mLastTurnBuyJackPotValue.gameObject.SetActive(false);

        // Rebuilds one side stack per non-zero potShow entry and sums all entries into the pot
        // label. Example: [1200, 0, 300] gives two stacks and the label "000001500".
        long tTableJackPotValue = 0;

        if (gameStatus.potShow != null)
        {
            for (int i = 0; i < gameStatus.potShow.Length; i++)
            {
                tTableJackPotValue += gameStatus.potShow[i];
                if (gameStatus.potShow[i] != 0)
                {
                    GameObject tEndChipsRoot = GetLastAllinTableChips(true).transform.parent.gameObject;
                    tEndChipsRoot.transform.localScale = new Vector3(1, 1, 1);
                    GetLastAllinTableChips(false).text = MoneyConvert.GetThousandsSeparator(gameStatus.potShow[i]);
                    UpdateGameChipWidth(GetLastAllinTableChips(false));

                    UpdateGameChipImage(gameStatus.potShow[i], tEndChipsRoot, true, 0f);
                }
            }
        }

        mTableJackPotText.text = tTableJackPotValue.ToString().PadLeft(9, '0');
        mAllGameChip = tTableJackPotValue;
        Debug.LogError("allGameChip:" + mAllGameChip);
        //刷新庄家数据
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetDPlayer(false);
        }
        Debug.LogError("Dutton:" + gameStatus.button + ":" + tMasterChairID);
        // The third argument makes the button marker appear without moving it from another seat.
        mGamePlayerList[gameStatus.button].SetDPlayer(true, null, true).OnComplete(() =>
        {
        });

        ClearGirlMove();

        mIsGameStart = false;
        // Per-chair state is restored only when the snapshot's gameStatus is the send-card state.
        if (gameStatus.gameStatus == (int)DominoProto.enTPGameState.enTPGameState_PlayerSendCard)
        {
            //自己断线，重连 只有弃牌的情况下其他人会发牌 所有需重新计算牌的数量 此处控制总弃牌者大于两人的情况（最大玩家也只能是8）
            for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
            {
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(gameStatus.chairStatusList[i].iTurnJetton);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetBetState(gameStatus.chairStatusList[i].betType);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetIsPlaying(gameStatus.chairStatusList[i].isPlaying);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetGoldDisplay(gameStatus.chairStatusList[i].totalJetton, false);
                // An all-in with no turn chips shows no badge. A fold masks the head, hides the
                // cards and shows a fold badge if chips were put in. Any other bet type moves the
                // turn chips into a badge of that type. Chips with no bet type show a fold badge.
                if (gameStatus.chairStatusList[i].betType > 0)
                {
                    if (gameStatus.chairStatusList[i].iTurnJetton == 0 && gameStatus.chairStatusList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_ALL_IN)
                    {

                    }
                    else if (gameStatus.chairStatusList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetShowHeadMaskShow();
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].FoldHandCard();

                        if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                        {
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].UserHeadShow((DominoProto.enTPBetState)DominoProto.enTPBetState.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton, true);
                        }
                    }
                    else
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].UserHeadShow((DominoProto.enTPBetState)gameStatus.chairStatusList[i].betType, gameStatus.chairStatusList[i].iTurnJetton, true);
                    }
                }
                else if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].UserHeadShow((DominoProto.enTPBetState)DominoProto.enTPBetState.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton, true);
                }

                if (!gameStatus.chairStatusList[i].isPlaying)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].SetShowHeadMaskShow();
                }
                // mIsGameStart ends up true when any chair in the snapshot is still playing.
                if (gameStatus.chairStatusList[i].isPlaying)
                {
                    mIsGameStart = true;
                }
            }

            //开局先看后看，只打开自己的操作界面
            if (mIsGameStart)
            {
                ClientProto.AccountBaseInfo tAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                for (int i = 0; i < mGamePlayerList.Count; i++)
                {
                    if (mGamePlayerList[i].IsZeroPlayer() && !mGamePlayerList[i].GetIsPlaying() && mGamePlayerList[i].GetPlayerId() == tAccountBaseInfo.id)
                    {

                        mGamePlayerList[i].SetWaitGameNext(true);
                    }
                }
            }

            bool isFind = false;
            Debug.LogError("gameStatus.leftSendCardTime:" + gameStatus.leftSendCardTime + ":" + gameStatus.leftCheckCardTime + ":" + gameStatus.gamePlayingStatus + ":" + gameStatus.leftCheckCardTime);
            // True once dealing has finished, that is, when no deal time is left.
            bool isShowCard = gameStatus.leftSendCardTime <= 0;
            bool haveShow = false;
            if (gameStatus.gamePlayingStatus >= (int)DominoProto.enTPGameState.enTPGameState_PlayerSendCard)
            {
                ShowOtherPlayerCardImmediately(gameStatus);
            }

            // leftCheckCardTime4 is converted from milliseconds to seconds and becomes the
            // countdown end, with the 8 s display window.
            if (gameStatus.gamePlayingStatus >= (int)DominoProto.enTPGameState.enTPGameState_PublicCard && gameStatus.leftCheckCardTime4 > 0)
            {
                mCheckCardEndTime = (gameStatus.leftCheckCardTime4 / 1000) + Time.realtimeSinceStartup;
                mCountAllTime = mCountTableTime;
                mCountSubTime = 0;
            }
            else
            {
                mCountAllTime = 0;
                mCountSubTime = 0;
            }

            if (gameStatus.gamePlayingStatus == (int)DominoProto.enTPGameState.enTPGameState_WillStart)
            {
                StartXipaiAnimation(true);
            }

            for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
            {
                print(i + "-------chair is playing---------- " + gameStatus.chairStatusList[i].isPlaying);
                if (gameStatus.chairStatusList[i].isPlaying)
                {
                    // For the local chair: a fold offers the add-chips button when below maxGold,
                    // otherwise the take-coin page closes. The last purchase label and the hand
                    // are restored. A deal still in progress replays its remainder, and any state
                    // other than WillStart reveals the hand with a 0.65 s delay. A four-card hand
                    // also shows its type text.
                    if (gameStatus.chairStatusList[i].charId == tMasterChairID)
                    {
                        isFind = true;
                        Debug.LogError("MyChairStatus:" + gameStatus.chairStatusList[i].betType);
                        if (gameStatus.chairStatusList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
                        {
                            DominoProto.FixRoomTexasInfo tFixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.fixRoomPrivate);

                            if (tFixRoomTexasInfo.maxGold > gameStatus.chairStatusList[i].totalJetton)
                            {
                                mAddChipsButton.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            CloseTakeInCoinPage();
                        }

                        if (gameStatus.chairStatusList[i].lastTurnBuyJackpot > 0)
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                            mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BOUGHT_JACKPOT) + gameStatus.chairStatusList[i].lastTurnBuyJackpot;
                        }
                        else
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                        }


                        //自己的钱，牌，等数据
                        mSendHandCard = new TexaspokerProto.SC_SUBS_SEND_HAND_CARD();
                        mSendHandCard.cardList = gameStatus.chairStatusList[i].holeCards;
                        Debug.LogError("isShowCard:" + gameStatus.leftSendCardTime + "isShowCard :" + isShowCard + " gameStatus.gamePlayingStatus: " + gameStatus.gamePlayingStatus);
                        if (!isShowCard && gameStatus.gamePlayingStatus >= (int)DominoProto.enTPGameState.enTPGameState_PlayerSendCard)
                        {
                            mGamePlayerList[tMasterChairID].SetHandCard(mSendHandCard.cardList, false, 0, true, gameStatus.chairStatusList[i].throughCardShow);
                            mGamePlayerList[tMasterChairID].GetSendAnimation().ShowImmediately(3, true);
                            SendCardAnimation(gameStatus.chairStatusList[i].holeCards, gameStatus.leftSendCardTime, (gameStatus.gamePlayingStatus < (int)DominoProto.enTPGameState.enTPGameState_BetingRound));
                            haveShow = true;
                        }
                        else if (gameStatus.gamePlayingStatus != (int)DominoProto.enTPGameState.enTPGameState_WillStart)
                        {
                            mGamePlayerList[tMasterChairID].SetHandCard(mSendHandCard.cardList, true, 0.65f, true, gameStatus.chairStatusList[i].throughCardShow);
                        }
                        if (mSendHandCard.cardList.Length == 4)
                        {
                            string cardTypestr = UIGame5CardTypeJudgeLogic.GetCardTypeStr(mSendHandCard.cardList);
                            mGamePlayerList[tMasterChairID].SetCardTypeShow(cardTypestr, 0);
                        }
                        break;
                    }
                    else
                    {
                        //追牌的牌显示是正面的标志
                        if (gameStatus.chairStatusList[i].throughCardShow != -1)
                        {
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].SetLastCard(gameStatus.chairStatusList[i].throughCardShow);
                        }
                    }
                }
            }

            //发牌动画播放过程中重连进入房间时，补播发牌
            if (!isShowCard && haveShow == false && gameStatus.gamePlayingStatus >= (int)DominoProto.enTPGameState.enTPGameState_PlayerSendCard)
            {
                SendCardAnimation(null, gameStatus.leftSendCardTime, (gameStatus.gamePlayingStatus < (int)DominoProto.enTPGameState.enTPGameState_BetingRound));
            }
            int tMasterChairId = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
            // When the snapshot says it is the local player's turn, the turn prompt is rebuilt
            // through ProcessNoticeBet.
            if (gameStatus.noticeBet != null && tMasterChairId == gameStatus.curOpChair)
            {
                ProcessNoticeBet(gameStatus.noticeBet);
            }

            // When it is someone else's turn, a local player still in the hand gets the action bar
            // refreshed instead.
            if (tMasterChairId != gameStatus.curOpChair)
            {
                if (tMasterChairID >= 0)
                {
                    Debug.LogError("mastPlaying:" + mGamePlayerList[tMasterChairID].GetIsPlaying());
                    if (mGamePlayerList[tMasterChairID].GetIsPlaying() && mGamePlayerList[tMasterChairID].GetBetState() != (int)DominoProto.enTPBetState.enTPBetState_FOLD)
                    {
                        ProcessOpenUserBar();
                    }
                }
            }
            if (gameStatus.curOpRemainSec > 0 && gameStatus.curOpChair >= 0)
            {
                mGamePlayerList[gameStatus.curOpChair].PlayTimeCutDown(gameStatus.curOpRemainSec, gameStatus.curOpAllSce);
            }
        }


        // Preselects this turn's jackpot purchase for the local chair, or 0 when the local chair
        // is not listed.
        int tDCount = 0;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == tMasterChairID)
            {
                tDCount = gameStatus.chairStatusList[i].thisTurnBuyJackpot;
            }
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.SetBuyChoose(tDCount);
        }

        bool isFindMe = false;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == tMasterChairID)
            {
                isFindMe = true;
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameStatus.chairStatusList[i].allPacketJetton);
                break;
            }
        }
        // When the local chair is not in the snapshot, the wallet comes from myAllPackageMoney,
        // but only if that value is 0 or more.
        if (!isFindMe && gameStatus.myAllPackageMoney >= 0)
        {
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameStatus.myAllPackageMoney);
        }

        mPublicPokerList.Clear();
    }

    /// <summary>
    /// Plays the table animation at double speed; TrackEntryComplete returns the dealer to idle
    /// after two completions.
    /// </summary>
    public void GirlShootingTable()
    {
        Debug.LogError("=============girl shoot table===========");
        grilAniDoMost = 2;
        grilAniDoTimes = 0;
        Spine.AnimationState spineAnimationState = mGrilAni.AnimationState;
        spineAnimationState.TimeScale = 2f;
        spineAnimationState.SetAnimation(0, mGrilTableAniName, false);
        mNowIsTableAni = true;
    }

    /// <summary>
    /// Puts the dealer back in the stand pose and clears every action flag and the random-idle
    /// permission. Idle animations stay off until TrackEntryComplete turns them back on after a
    /// flagged animation.
    /// </summary>
    private void ClearGirlMove()
    {
        Spine.AnimationState spineAnimationState = mGrilAni.AnimationState;
        spineAnimationState.SetAnimation(0, mGrilStandAniName, false);
        mNowIsRandomDoAni = false;
        mNowIsFaPaiAni = false;
        mNowIsTableAni = false;
        mIsGrilRandomDo = false;
        grilAniDoMost = 0;
    }

    /// <summary>
    /// Room maximum buy-in, parsed in UpdateRoomInfo. GetTargetChipsLevel and ChangeChipsImage
    /// divide it into quarters to choose chip levels.
    /// </summary>
    private long mMaxGold = 0;

    private void ProcessPreSelection(TexaspokerProto.SC_SUBS_PRE_SELECTION preSelection)
    {
        Debug.Log("==== ProcessPreSelection ====");
        if (mUserBar != null)
        {
            mUserBar.ProcessSelect(preSelection);
        }
    }
    /// <summary>
    /// Syncs side stacks with the server. Each potShow entry except the last animates its stack
    /// when the displayed number differs. The difference between the potList sum and mAllGameChip
    /// then goes onto a newly activated stack (non-zero difference) or the last active one, and the
    /// pot label moves to the new total. Example: total 1000, potList [1000, 400] gives a new stack
    /// of 400 and a pot of 1400. An empty potShow only logs.
    /// </summary>
    private void ProcessUpdatePotList(TexaspokerProto.SC_SUBS_UPDATE_POTLIST updatePotlist)
    {
        if (updatePotlist.potShow.Length <= 0)
        {
            Debug.LogError("error pot list from server !");
            return;
        }


        StopPkCor();
  
        for (int i = 0; i < updatePotlist.potShow.Length - 1; i++)
        {
            int curShow = 0;
            // int.TryParse needs the stack text to fit an int after commas are removed; text that
            // does not parse is left unanimated.
            if (int.TryParse(mGame5AllinChipsText[i].text.Replace(",", string.Empty), out curShow) && curShow != updatePotlist.potShow[i])
            {
                int index = i;
                UpdateGameChipImage(updatePotlist.potShow[i], mGame5AllinChipsRoot[i], false, 0, false);
                ChangeTextCount(updatePotlist.potShow[i], mGame5AllinChipsText[i], false, true, () =>
                {
                    UpdateGameChipWidth(mGame5AllinChipsText[index]);

                });
            }
        }
        {
            long newTotalValue = 0;
            for (int i = 0; i < updatePotlist.potList.Length; i++)
            {
                newTotalValue += updatePotlist.potList[i];

            }

            long newChipCount = newTotalValue - mAllGameChip;
            mAllGameChip = newTotalValue;
            Text targetText = null;
            targetText = GetLastAllinTableChips(newChipCount != 0);
            if (newChipCount != 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
            }
            // The same stack and pot update is queued in every seat's head animation callback.
            for (int i = 0; i < mGamePlayerList.Count; i++)
            {
                int j = i;

                mGamePlayerList[i].PlayUserHeadAnimation(() =>
                {
                    UpdateGameChipImage(newChipCount, null, false);
                    ChangeTextCount(newChipCount, targetText, false, true, () =>
                    {
                        UpdateGameChipWidth(GetLastAllinTableChips(false));
                    });
                    ChangeTextCount(mAllGameChip, mTableJackPotText, true, false);
                }, false);
            }
        }


        ClearTurnChip();
    }
    
    /// <summary>
    /// 根据底池数字长度调整底池背景宽度
    /// </summary>
    /// <param name="chipsText">底池数字文本</param>
    public void UpdateGameChipWidth(Text chipsText)
    {
        if (chipsText.text.Length > 6)
        {
            ((chipsText.transform.parent).GetComponent<RectTransform>()).sizeDelta = new Vector2(105 + 8 * (chipsText.text.Length - 6), (chipsText.transform.parent).GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            ((chipsText.transform.parent).GetComponent<RectTransform>()).sizeDelta = new Vector2(105, (chipsText.transform.parent).GetComponent<RectTransform>().sizeDelta.y);

        }
    }

    /// <summary>
    /// With no root given it uses the last active side stack. A root left at Y scale 0 by
    /// GetLastAllinTableChips is restored to full scale before the level coroutine starts.
    /// </summary>
    private void UpdateGameChipImage(long curChips, GameObject chipRootGo = null, bool isFromZero = false, float isWaite = 0.1f, bool isDelete = false)
    {
        if (chipRootGo == null)
        {
            chipRootGo = GetLastAllinTableChips().transform.parent.gameObject;
        }
        if (chipRootGo.GetComponent<RectTransform>().localScale == new Vector3(1, 0, 1))
        {
            chipRootGo.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        int tLevel = GetTargetChipsLevel(curChips);

        chipsCoroutine = StartCoroutine(ChangeChipsImage(tLevel, true, chipRootGo, curChips, isWaite, isDelete));
    }

    /// <summary>
    /// 得到当前底池的显示等级
    /// </summary>
    /// <param name="targetChips">当前的底池值</param>
    /// <returns></returns>
    public int GetTargetChipsLevel(long targetChips)
    {
        int fanRate = 1;
        if (targetChips < mMaxGold / 4)
        {
            fanRate = 1;
        }
        else if (mMaxGold / 4 < targetChips && targetChips <= mMaxGold / 2)
        {
            fanRate = 2;
        }
        else if (mMaxGold / 2 < targetChips && targetChips <= mMaxGold / 4 * 3)
        {
            fanRate = 3;
        }
        else
        {
            fanRate = 3;
        }
        return fanRate;
    }

    /// <summary>
    /// 逐步切换底池筹码图片
    /// </summary>
    /// <param name="targetLevel">目标显示等级</param>
    /// <param name="chipRootGo">底池根节点（有myTableChipsRoot的预制体）</param>
    /// <param name="curChips">当前的chip值</param>
    /// <param name="isDelete">是否为减少筹码</param>
    private IEnumerator ChangeChipsImage(int targetLevel, bool isFromZero, GameObject chipRootGo, long curChips, float isWait = 0.1f, bool isDelete = false)
    {
        chipRootGo.transform.localScale = new Vector3(1, 1, 1);
        // Level bounds are quarter, half, three quarters and all of mMaxGold; the integer
        // divisions happen on the long value before conversion to float.
        float[] levelInt = { mMaxGold / 4, mMaxGold / 2, mMaxGold / 4 * 3, mMaxGold };
        if (!isDelete)
        {
            // From-zero growth starts at level 0 and leaves curChipsLevel alone; any other growth
            // starts from and updates curChipsLevel.
            int chipsLevel = isFromZero ? 0 : curChipsLevel;
            while (chipsLevel < targetLevel)
            {
                for (int i = 1; i <= 8; i++)
                {
                    chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                }
                if (targetLevel - chipsLevel > 1)
                {
                    for (int i = 1; i <= 8; i++)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                        yield return new WaitForSeconds(isWait);
                    }
                }
                else
                {
                    //两张左基CardsGO【1】+CardsGO【2】
                    for (int i = 1; i <= 2; i++)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                        yield return new WaitForSeconds(isWait);
                    }
                    //如果需要，显示两张右基CardsGO【3】+CardsGO【4】
                    if (curChips >= levelInt[chipsLevel] / 4)
                    {
                        for (int i = 3; i <= 4; i++)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    //如果需要，显示两张中间基CardsGO【5】+CardsGO【6】
                    if (curChips >= levelInt[chipsLevel] / 2)
                    {
                        for (int i = 5; i <= 6; i++)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    //如果需要，显示两张上基CardsGO【7】+CardsGO【8】
                    if (curChips >= levelInt[chipsLevel] / 4 * 3)
                    {
                        for (int i = 7; i <= 8; i++)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                }
                chipsLevel++;
            }
            if (!isFromZero)
            {
                curChipsLevel = chipsLevel;
            }
        }
        else
        {
            // The removal path starts from the level of the stack's displayed ChipsCount value,
            // which int.Parse must accept after commas are removed. It then hides chip pairs from
            // the top down, based on where curChips falls against the bounds of that level.
            int chipsLevel = GetTargetChipsLevel(int.Parse(chipRootGo.transform.Find("ChipsCount").GetComponent<Text>().text.Replace(",", string.Empty)));
            while (chipsLevel >= targetLevel)
            {
                if (targetLevel - chipsLevel > 1)
                {
                    for (int i = 8; i >= 1; i--)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                        yield return new WaitForSeconds(isWait);
                    }
                }
                else
                {
                    for (int i = 1; i <= 8; i++)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    //隐藏两张上基CardsGO【7】+CardsGO【8】
                    for (int i = 8; i >= 7; i--)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                        yield return new WaitForSeconds(isWait);
                    }
                    //如果需要，隐藏两张中间基CardsGO【5】+CardsGO【6】
                    if (curChips <= levelInt[chipsLevel] * 3 / 4)
                    {
                        for (int i = 6; i >= 5; i--)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    //如果需要，隐藏两张右基CardsGO【3】+CardsGO【4】
                    if (curChips <= levelInt[chipsLevel] / 2)
                    {
                        for (int i = 4; i >= 3; i--)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    //如果需要，隐藏左基CardsGO【2】
                    if (curChips <= levelInt[chipsLevel] / 4)
                    {
                        for (int i = 2; i > 1; i--)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                }
                chipsLevel--;
            }
        }


        // Clears the handle when the coroutine finishes normally.
        chipsCoroutine = null;
    }

    /// <summary>
    /// Result callback: turns off all-in effects on every seat, then flips the hole cards of every
    /// compared player other than the local one, with a flip sound for each.
    /// </summary>
    public void ShowPlayerCard(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        TexaspokerProto.CmpPlayer[] tCmpPlayerList = compCardsRes.AllPlayerCmpRes;
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetNotShowAllInEffect();
        }
        for (int i = 0; i < tCmpPlayerList.Length; i++)
        {
            if (tMasterChairID != tCmpPlayerList[i].CharId)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_FLIPPING_CARDS));
                mGamePlayerList[tCmpPlayerList[i].CharId].ResultShowHandCard(tCmpPlayerList[i].holeCards, tCmpPlayerList[i].directOver);
            }
        }

    }

    /// <summary>
    /// Plays the pot animation, then logs the first compared player's win. 75 for the last pot and
    /// 74 otherwise are cast to enLanguage_Domino keys by AddWinHistory.
    /// </summary>
    public void ShowPot(TexaspokerProto.PotCmpRes potCmpRes, bool isLastOne)
    {
        PlayResultAnimation(potCmpRes, 4, isLastOne);
        int tMoveType = isLastOne ? 75 : 74;

        AddWinHistory(potCmpRes.CmpPlayerList[0].nickName, tMoveType, potCmpRes.CmpPlayerList[0].winJetton, potCmpRes.CmpPlayerList[0].feeJetton, potCmpRes.CmpPlayerList[0].cardType, potCmpRes.CmpPlayerList[0].cardList);
    }
    /// <summary>
    /// Clears the table only if a result is actually being played, so a late end callback after a
    /// new hand started changes nothing.
    /// </summary>
    public void EndShow()
    {
        if (mIsStartPlayResult)
        {
            mGameResultControl.Stop();
            ClearAll();
        }
    }

    /// <summary>
    /// Opens the jackpot win page for 3 s with the amount won and plays the jackpot sound.
    /// </summary>
    public void ShowJackPotWin(TexaspokerProto.JackpotRes jackpotRes)
    {
        Debug.LogError("showJackPotWin");
        GameObject tPaoMaDengPage = UGUITools.Push(UGUITools.S_GAME5_WINJACKPOTPAGE, false);
        if (tPaoMaDengPage != null)
        {
            UIGame5WinJackpotPage tPaoMaDengPageSC = tPaoMaDengPage.GetComponent<UIGame5WinJackpotPage>();
            if (tPaoMaDengPageSC != null)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_JACKPOT));
                tPaoMaDengPageSC.OpenWinJackpotPage(jackpotRes.winJetton, 3f);
            }
        }
    }

    /// <summary>
    /// Writes each compared player's final total onto their active seat; a null list or a player
    /// with no active seat is skipped.
    /// </summary>
    public void SetResultFinalJetton(TexaspokerProto.CmpPlayer[] AllPlayerCmpRes)
    {
        Debug.LogError("SetResultFinalJetton");
        if (AllPlayerCmpRes != null)
        {
            UIGame5Player tempPlayer = null;
            for (int i = 0; i < AllPlayerCmpRes.Length; i++)
            {
                tempPlayer = GetRightGamePlayer(AllPlayerCmpRes[i].playerid);
                if (tempPlayer != null)
                {
                    Debug.LogError("SetFinaleJetton:" + AllPlayerCmpRes[i].playerid + ":" + AllPlayerCmpRes[i].totalJetton);
                    tempPlayer.SetChips(AllPlayerCmpRes[i].totalJetton);
                }
            }
        }
    }



    #endregion

    #region Event
    private void HandleUpdateRoomDataEvent(int iEventID, System.Object args)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        UpdateRoomInfo();
    }

    /// <summary>
    /// Two passes over the command. The first checks the sequence number and stops on a mismatch;
    /// the second dispatches. SUBS_SEND_PUBLIC_CARDS only advances the sequence, and
    /// SUBS_SHOW_LAST_CARD is dispatched without a sequence check.
    /// </summary>
    private void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        Game5_EventArgs_GameMsg tGameMessageArgs = (Game5_EventArgs_GameMsg)args;
        bool tNeedRevertGame = false;
        switch (tGameMessageArgs.iCmd)
        {
            case (int)DominoProto.command.SUBS_ADD_CHIPS:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mAddChips.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_GAME_START:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mGameStart.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_SEND_HAND_CARD:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mSendHandCard.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_SEND_PUBLIC_CARDS:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mSendPublicCard.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_NOTICE_BET:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mNoticeBet.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_SEND_BET:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mSendBet.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_COMP_CARDS_RES:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mCompCardsRes.logicSeq);
                break;
            case (int)DominoProto.command.SUBS_UPDATE_POTLIST:
                tNeedRevertGame = ProcessNeedRevertGame(tGameMessageArgs.mUpdatePotlist.logicSeq);
                break;
            default:
                break;
        }

        if (tNeedRevertGame)
        {
            return;
        }
        switch (tGameMessageArgs.iCmd)
        {
            case (int)DominoProto.command.SUBS_ADD_CHIPS:
                ProcessAddChips(tGameMessageArgs.mAddChips);
                break;
            case (int)DominoProto.command.SUBS_GAME_START:
                ProcessGameStart(tGameMessageArgs.mGameStart);
                break;
            case (int)DominoProto.command.SUBS_SEND_HAND_CARD:
                ProcessSendHandCard(tGameMessageArgs.mSendHandCard);
                break;
            case (int)DominoProto.command.SUBS_NOTICE_BET:
                ProcessNoticeBet(tGameMessageArgs.mNoticeBet);
                break;
            case (int)DominoProto.command.SUBS_SEND_BET:
                ProcessSendBet(tGameMessageArgs.mSendBet);
                break;
            case (int)DominoProto.command.SUBS_COMP_CARDS_RES:
                ProcessCompCardsRes(tGameMessageArgs.mCompCardsRes);
                break;
            case (int)DominoProto.command.SUBS_UPDATE_POTLIST:
                ProcessUpdatePotList(tGameMessageArgs.mUpdatePotlist);
                break;
            case (int)DominoProto.command.SUBS_SHOW_LAST_CARD:
                ProcessCardFly(tGameMessageArgs.mShowLastCard);
                break;
        }
    }

    /// <summary>
    /// Processes a stand-up after the sequence check: logs history, switches the local seat to
    /// watch mode, resets the seat with its turn bet read before the reset, and rebuilds the member
    /// list without that chair. It then closes the action bar and refreshes icons and the chat
    /// button. A positive reason for the local chair is shown as a tip; int.Parse throws on a
    /// non-numeric reason.
    /// </summary>
    private void HandleUpdateStandUpEvent(int iEventID, System.Object args)
    {
        Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        EventArgs_StandUp tEventArgs = (EventArgs_StandUp)args;
        if (ProcessNeedRevertGame(tEventArgs.standUpInfo.logicSeq))
        {
            return;
        }
        int chairID = tEventArgs.iChairID;
        AddStandUpHistory(mGamePlayerList[chairID].GetPlayerName());
        long tCurBet = mGamePlayerList[chairID].GetTurnBet();
        if (mGamePlayerList[chairID].IsZeroPlayer())
        {
            mGamePlayerList[chairID].InitMode(Game5.enPlayerMode.enPlayerMode_Watch, true);
            CloseTakeInCoinPage();
            mAddChipsButton.gameObject.SetActive(false);
        }
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.RoomMember[] tMemberList = tRoomEnterBody.memberlist;
        mGamePlayerList[chairID].InitStandUp(tCurBet);

        for (int i = 0; i < tMemberList.Length; i++)
        {
            // The member array is rebuilt one shorter without the entry for this chair, so the
            // next SetChair no longer fills that seat.
            if (tMemberList[i].chair == chairID)
            {
                tRoomEnterBody.memberlist = new ClientProto.RoomMember[tMemberList.Length - 1];
                int tCount = 0;
                for (int j = 0; j < tMemberList.Length; j++)
                {
                    if (tMemberList[j].chair != chairID)
                    {
                        tRoomEnterBody.memberlist[tCount] = tMemberList[j];
                        tCount++;
                    }
                }
                break;
            }
        }
        if (mUserBar != null)
        {
            mUserBar.Close();
        }
        UpdateSitdownIcon();
        UpdateChatButton();
        if (tEventArgs.standUpInfo.reason != null && tEventArgs.standUpInfo.reason.Length > 0 && tEventArgs.standUpInfo.chair == tMasterChairID && int.Parse(tEventArgs.standUpInfo.reason) > 0)
        {
            GameManager.ShowReasonType(tEventArgs.standUpInfo.reason, GameManager.enMessageType.enType_Tip, string.Empty);
        }


    }

    private void AddAddChipsHistory(string playerName, long addToChips)
    {
        string tStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_ADDCHIPS);
        tStr = tStr.Replace(MOVEHIS_KEY_NAME, playerName);
        tStr = tStr.Replace(MOVEHIS_KEY_MONEY, addToChips.ToString());
        AddMoveHistoryStr(tStr);
    }

    /// <summary>
    /// Maps a bet state to its history template; other states, for example BET_BB, only log an
    /// error and add nothing.
    /// </summary>
    private void AddBetHistory(string playerName, int betType, long betCount)
    {
        enLanguage_Domino key;
        switch (betType)
        {
            case (int)DominoProto.enTPBetState.enTPBetState_FOLD:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_FORD;
                break;
            case (int)DominoProto.enTPBetState.enTPBetState_CHECK:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_CHECK;
                break;
            case (int)DominoProto.enTPBetState.enTPBetState_ALL_IN:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_ALLIN;
                break;
            case (int)DominoProto.enTPBetState.enTPBetState_CALL:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_CALL;
                break;
            case (int)DominoProto.enTPBetState.enTPBetState_RAISE:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_RAISE;
                break;
            case (int)DominoProto.enTPBetState.enTPBetState_BET:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_BET;
                break;
            case (int)DominoProto.enTPBetState.enTPBetState_BLIND:
                key = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_BLIND;
                break;
            default:
                Debug.LogError("Wrong!!! no BetType:" + betType);
                return;
        }
        string tStr = LMMonoSingleton<LocManager>.GetInstance().GetText(key);
        tStr = tStr.Replace(MOVEHIS_KEY_NAME, playerName);
        tStr = tStr.Replace(MOVEHIS_KEY_MONEY, betCount.ToString());
        AddMoveHistoryStr(tStr);
    }

    private void AddSitdownHistory(string playerName)
    {
        string tStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_SITDOWN);
        tStr = tStr.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistoryStr(tStr);
    }
    private void AddStandUpHistory(string playerName)
    {
        string tStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_STANDUP);
        tStr = tStr.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistoryStr(tStr);
    }

    /// <summary>
    /// The start line ends with a newline, which sets it apart from the previous hand's lines.
    /// </summary>
    private void AddGameStart(int gameNum)
    {
        string tStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_GAME_START);
        tStr = tStr.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        tStr += "\n";
        AddMoveHistoryStr(tStr);
    }

    /// <summary>
    /// Builds a win line from a template chosen by moveType, with name, thousands-separated amount,
    /// points, card type and fee. Points for cards from index 2 on are the sum of their tens and
    /// ones digits, each zero counted as 10, taken mod 10. Example: 34 and 56 give 3+4+5+6 = 18, so
    /// 8. A zero digit counted as 10 adds nothing after mod 10.
    /// </summary>
    private void AddWinHistory(string playerName, int moveType, long winMoney, long feeJetton, int cardType, int[] bestCard)
    {
        string tStr = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Domino)moveType);
        tStr = tStr.Replace(MOVEHIS_KEY_NAME, playerName);
        tStr = tStr.Replace(MOVEHIS_KEY_MONEY, MoneyConvert.GetThousandsSeparator(winMoney));
        string tCardStr = string.Empty;
        if (bestCard != null)
        {
            int tCountOne = 0;
            int tCountTwo = 0;
            if (bestCard.Length >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    int pokerGe = bestCard[i] % 10;
                    int pokerShi = bestCard[i] / 10 % 10;
                    tCountOne += bestCard[i] % 10 == 0 ? 10 : pokerShi;
                    tCountOne += pokerGe == 0 ? 10 : pokerGe;
                }
            }

            if (bestCard.Length >= 3)
            {
                for (int i = 2; i < bestCard.Length; i++)
                {
                    int pokerGe = bestCard[i] % 10;
                    int pokerShi = bestCard[i] / 10 % 10;
                    tCountTwo += pokerShi == 0 ? 10 : pokerShi;
                    tCountTwo += pokerGe == 0 ? 10 : pokerGe;
                }
            }

            tCountOne %= 10;
            tCountTwo %= 10;
            tCardStr = tCountOne + "/" + tCountTwo;
        }


        tStr = tStr.Replace(MOVEHIS_KEY_CARD, tCardStr);
        tStr = tStr.Replace(MOVEHIS_KEY_CARDTYPE, UIGame5CardTypeJudgeLogic.GetCardTypeStr(bestCard));
        tStr = tStr.Replace(MOVEHIS_KEY_FEE, MoneyConvert.GetThousandsSeparator(feeJetton));
        AddMoveHistoryStr(tStr);
    }

    /// <summary>
    /// A single hand is logged as two digit-sum points mod 10. Example: [12, 34, 56, 11] gives
    /// (1+2+3+4) % 10 = 0 and (5+6+1+1) % 10 = 3, so "0/3". Other types add their localized name,
    /// type 0 adds no line, and a null card list adds nothing.
    /// </summary>
    private void AddPlayCardHistory(string playerName, int[] cardList, int cardType)
    {
        string tStr = string.Empty;
        if (cardList == null)
        {
            return;
        }
        if (cardType == (int)DominoProto.enTPCardType.CT_SINGLE)
        {
            int countOne = 0;
            int countTwo = 0;
            if (cardList.Length >= 2)
            {
                countOne = (cardList[0] % 10 + cardList[0] / 10 % 10 + cardList[1] % 10 + cardList[1] / 10 % 10) % 10;

                for (int i = 2; i < cardList.Length; i++)
                {
                    countTwo += cardList[i] % 10 + cardList[i] / 10 % 10;
                }
                countTwo %= 10;
            }

            tStr = "<color=#ffffff>  " + playerName + " : </color>" + countOne + "/" + countTwo;

            AddMoveHistoryStr(tStr);
        }
        else
        {
            tStr = "<color=#ffffff>  " + playerName + " : </color>";
            switch (cardType)
            {
                case (int)DominoProto.enTPCardType.CT_BIG_CARDS:
                    tStr += LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case (int)DominoProto.enTPCardType.CT_SIX_DEVIL:
                    tStr += LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                case (int)DominoProto.enTPCardType.CT_SMALL_CARDS:
                    tStr += LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case (int)DominoProto.enTPCardType.CT_TWIN_CARDS:
                    tStr += LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
            }

            if (cardType != 0)
            {
                AddMoveHistoryStr(tStr);
            }
        }
    }

    /// <summary>
    /// Appends until the list holds 191 entries (flag plus 190 lines). After that, each line
    /// overwrites the slot at curHistoryStrHeadIndex, which advances and wraps from 190 back to 1,
    /// and the new head index is written as text into slot MAX_HISTOYR_STR_COUNT. Index 0 is set to
    /// UnDone on every add so the chat page knows the list changed.
    /// </summary>
    private void AddMoveHistoryStr(string str)
    {
        if (moveHistory.Count >= MAX_HISTOYR_STR_COUNT + 1)
        {
            moveHistory[curHistoryStrHeadIndex] = str;
            curHistoryStrHeadIndex++;
            curHistoryStrHeadIndex = curHistoryStrHeadIndex > MAX_HISTOYR_STR_COUNT ? 1 : curHistoryStrHeadIndex;

            if (moveHistory.Count == MAX_HISTOYR_STR_COUNT)
            {
                moveHistory.Add(curHistoryStrHeadIndex.ToString());
            }
            else
            {
                moveHistory[MAX_HISTOYR_STR_COUNT] = curHistoryStrHeadIndex.ToString();
            }

            moveHistory[0] = UIGame5ChatPage.enMoveListChange.UnDone.ToString();
        }
        else
        {
            moveHistory.Add(str);
            //record page first str is cursor
            moveHistory[0] = UIGame5ChatPage.enMoveListChange.UnDone.ToString();
        }
    }

    /// <summary>
    /// The jackpot-buy panel and the chat button are shown only while the local player holds a
    /// chair.
    /// </summary>
    private void UpdateChatButton()
    {
        int tMasterChiarID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        if (tMasterChiarID < 0)
        {
            mGame4BuyJackpot.gameObject.SetActive(false);
            mChatButton.gameObject.SetActive(false);
        }
        else
        {
            mGame4BuyJackpot.gameObject.SetActive(true);
            mChatButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sit-down icons are shown on the seats only while the local account is not in the member
    /// list.
    /// </summary>
    private void UpdateSitdownIcon()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.RoomMember[] tMemberList = tRoomEnterBody.memberlist;
        bool isFind = false;
        string myIdStr = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        for (int i = 0; i < tMemberList.Length; i++)
        {
            if (tMemberList[i].id == myIdStr)
            {
                isFind = true;
                break;
            }
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].UpdateSitdownShow(!isFind);
        }
    }
    private void HandleSitdownMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    /// <summary>
    /// The local player's own sit-down only adds history and returns, before the sequence check.
    /// For others: a negative chair shows a failure box, and otherwise the member is updated or
    /// appended. The layout is rebuilt when no seats are cached or the member is the local account;
    /// otherwise only that seat is filled. A hand in progress masks the new seat.
    /// </summary>
    private void HandleUpdateSitdownEvent(int iEventID, System.Object args)
    {
        EventArgs_SitDown tEventArgs = (EventArgs_SitDown)args;
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        if (tMasterChairID == tEventArgs.iChairID)
        {
            AddSitdownHistory(tEventArgs.sitdownInfo.member.name);
            return;
        }
        if (ProcessNeedRevertGame(tEventArgs.sitdownInfo.logicSeq))
        {
            return;
        }
        Debug.Log(" ========================== HandleUpdateSitdownEvent ==========================" + tEventArgs.sitdownInfo.member.jetton);
        AddSitdownHistory(tEventArgs.sitdownInfo.member.name);
        int chairID = tEventArgs.iChairID;
        if (chairID < 0)
        {
            GameObject tMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (tMessageBox != null)
            {
                UIMessageBoxPage tMessageBoxSC = tMessageBox.GetComponent<UIMessageBoxPage>();
                if (tMessageBoxSC != null)
                {
                    tMessageBoxSC.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT), HandleSitdownMessageBoxEvent);
                }
            }
            return;
        }


        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_PLAYER_SIT));
        ClientProto.RoomMember tMember = tEventArgs.sitdownInfo.member;
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.RoomMember[] tMemberList = tRoomEnterBody.memberlist;
        bool isFind = false;
        for (int i = 0; i < tMemberList.Length; i++)
        {
            if (tMemberList[i].id == tMember.id)
            {
                isFind = true;
                tMemberList[i].ip = tMember.ip;
                tMemberList[i].chair = tMember.chair;
                tMemberList[i].bReady = tMember.bReady;
                tMemberList[i].jetton = tMember.jetton;
            }
        }
        if (!isFind)
        {
            tRoomEnterBody.memberlist = new ClientProto.RoomMember[tMemberList.Length + 1];
            for (int i = 0; i < tMemberList.Length; i++)
            {
                tRoomEnterBody.memberlist[i] = tMemberList[i];
            }
            tRoomEnterBody.memberlist[tMemberList.Length] = tMember;
        }

        //原始的没计算玩家位置的数据
        if (mGamePlayerList.Count < 1)
        {
            ProcessPlayerLayout(LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody);
            if (mIsGameStart)
            {
                mGamePlayerList[chairID].SetShowHeadMaskShow();
            }
        }
        else
        {
            ClientProto.AccountBaseInfo tAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

            if (tAccountBaseInfo.id == tMember.id)
            {
                ProcessPlayerLayout(LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody);
                if (mIsGameStart)
                {
                    mGamePlayerList[chairID].SetShowHeadMaskShow();
                }
            }
            else
            {
                mGamePlayerList[chairID].SetDisplay(tMember, chairID, mRoomID);
                if (mIsGameStart)
                {
                    mGamePlayerList[chairID].SetShowHeadMaskShow();
                }
            }
        }
        if (chairID == tMasterChairID)
        {
            Debug.Log("Waiting for a new game!!");
        }
        UpdateChatButton();
    }

    /// <summary>
    /// Clears public cards, every side stack, the pot tween and label, seat state and the action
    /// bar, and stops the shuffle. It indexes mGame5AllinChipsRoot without null checks.
    /// </summary>
    private void ClearAll()
    {
        mPublicPokerList.Clear();

        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
        {
            mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
            mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].SetActive(false);
        }
        
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
            mTableJackPotText.text = "000000000";
        }
        
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].InitStatus();
        }

        if (mUserBar != null)
        {
            mUserBar.Close();
        }
        StartXipaiAnimation(false);
    }

    private void HandleBuyJackpotFalseEvent(int iEventID, System.Object args)
    {
        ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    /// <summary>
    /// 展示棋牌提示
    /// </summary>
    /// <param name="strMsg"></param>
    public void ShowTips(string strMsg)
    {
        GameObject tTipsPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (tTipsPage != null)
        {
            UITipsPage tTipsPageSC = tTipsPage.GetComponent<UITipsPage>();
            if (tTipsPageSC != null)
            {
                tTipsPageSC.OpenTipsPage(strMsg, 1f);
            }
        }
    }

    /// <summary>
    /// TextJump starts the coroutine, and Unity runs a started coroutine immediately up to its
    /// first yield. IEDoTextJump has therefore already read the old mCurJumpValue before it is
    /// overwritten on the next line.
    /// </summary>
    private void HandleJackpotPushEvent(int iEventID, object args)
    {
        EventArgs_JackpotPush tEventArgs = (EventArgs_JackpotPush)args;
        ClientProto.SC_CMD_JACKPOT_PUSH res = tEventArgs.mJackpotPushRes;
        long winCoin = res.body.coin;
        TextJump(res.body.coin);
        mCurJumpValue = res.body.coin;
    }
    /// <summary>
    /// Sets the target and the slide direction and restarts the roll. An equal value gives
    /// direction -1.
    /// </summary>
    public void TextJump(long value)
    {
        mToJumpValue = value;

        long delt = mToJumpValue - mCurJumpValue;
        mJumpSpeed = delt > 0 ? 1 : -1;
        if (mJumpCor != null)
        {
            StopCoroutine(mJumpCor);
        }
        mJumpCor = StartCoroutine(IEDoTextJump());
    }
    /// <summary>
    /// Both values are padded to nine digits. Leading digits that already match are frozen unless
    /// the current value is 0; example: 000001234 to 000001240 freezes the first seven digits. Each
    /// step adds one to every unfrozen digit, wrapping 9 to 0, and waits mJumpTime. A digit first
    /// has to return to its starting digit (state 1) and then settles when it reaches the target
    /// digit (state 2). The coroutine ends once all nine have settled.
    /// </summary>
    private IEnumerator IEDoTextJump()
    {
        long curValue = mCurJumpValue;
        char[] cEndVal = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();
        char[] cCurVal = mCurJumpValue.ToString().PadLeft(9, '0').ToCharArray();
        int curEndCount = 0;
        int[] curEndTurn = new int[cEndVal.Length];
        for (int i = 0; i < curEndTurn.Length && curValue != 0; i++)
        {
            if (cEndVal[i] == cCurVal[i])
            {
                curEndTurn[i] = 2;
                curEndCount++;
            }
            else
            {
                break;
            }
        }
        while (curEndCount < cEndVal.Length)
        {
            char[] cValue = curValue.ToString().PadLeft(9, '0').ToCharArray();
            if (mJumpTemp)
            {
                for (int i = 0; i < cValue.Length; i++)
                {
                    if (curEndTurn[i] != 2)
                    {
                        cValue[i]++;
                        cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? cValue[i] = '0' : cValue[i];

                    }
                    //当跳动到后面几位目标值时候自动停止
                    if (i == curEndCount)
                    {
                        if (cValue[i] == cCurVal[i] && curEndTurn[i] == 0)
                        {
                            curEndTurn[i] = 1;
                        }
                        if (cValue[i] == cEndVal[i] && curEndTurn[i] == 1)
                        {
                            curEndTurn[i] = 2;
                            curEndCount++;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < cValue.Length; i++)
                {
                    int index = i;
                    if (curEndTurn[index] != 2)
                    {

                        cValue[i]++;//当前的是cValue
                        cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? cValue[i] = '0' : cValue[i];

                        if (57 - cValue[i] + cEndVal[i] > 5 && curEndTurn[index] == 2)
                        {
                            cValue[i]++;
                            cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? cValue[i] = '0' : cValue[i];
                        }

                    }
                    //当跳动到后面几位目标值时候自动停止
                    if (cValue[index] == cCurVal[index] && curEndTurn[index] == 0)
                    {
                        curEndTurn[index] = 1;
                    }
                    if (cValue[index] == cEndVal[index] && curEndTurn[index] == 1)
                    {
                        curEndTurn[index] = 2;
                        curEndCount++;
                    }
                }
            }

            SetCenterNumber(cValue, true);
            // int.Parse of nine digits always fits an int, and the next step pads the value back
            // to nine digits.
            curValue = int.Parse(new string(cValue));
            yield return new WaitForSeconds(mJumpTime);
        }
        mCurJumpValue = mToJumpValue;
        mJumpCor = null;
    }
    /// <summary>
    /// Shows a digit string with index 0 as the ones place. Without tweening, the texts are set
    /// directly and missing places become "0". With tweening, each changed digit's partner is
    /// placed one text height away, both slide, and the references are swapped.
    /// </summary>
    private void SetCenterNumber(char[] value, bool isTween)
    {
        char[] tmpStr = new char[value.Length];
        value.CopyTo(tmpStr, 0);
        System.Array.Reverse(tmpStr);
        string curStr = new string(tmpStr);
        if (!isTween)
        {
            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < curStr.Count())
                {
                    mCenterText[i].text = curStr[i] + string.Empty;
                }
                else
                {
                    mCenterText[i].text = 0.ToString();
                }
            }
        }
        else
        {
            // Completing the earlier tweens first snaps every digit to rest before new positions
            // are set.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }

            float textHight = mCenterText[0].rectTransform.sizeDelta.y;
            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < curStr.Count())
                {
                    mOtherText[i].text = curStr[i] + string.Empty;
                }
                else
                {
                    mOtherText[i].text = 0.ToString();
                }
                mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
                mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed> 0 ? 1 :-1)  * textHight);
                if (mCenterText[i].text != mOtherText[i].text)
                {
                    DoJumpTween(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * textHight, mJumpDelay * i);
                    DoJumpTween(mOtherText[i], 0, mJumpDelay * i);
                    Text tmpT = mCenterText[i];
                    mCenterText[i] = mOtherText[i];
                    mOtherText[i] = tmpT;
                }
            }
        }
    }
    /// <summary>
    /// Tweens only the anchored Y toward endValue over mJumpTime and records the tween so
    /// SetCenterNumber can complete it on the next step.
    /// </summary>
    private Tween DoJumpTween(Text target, float endValue, float delay)
    {
        Tweener tweenTmp = DOTween.To(delegate ()
        {
            return target.rectTransform.anchoredPosition;
        }, delegate (Vector2 x)
        {
            target.rectTransform.anchoredPosition = x;
        }, new Vector2(target.rectTransform.anchoredPosition.x, endValue), mJumpTime);
        mJumpTweenerLst.Add(tweenTmp);
        return tweenTmp;
    }
    /// <summary>
    /// 服务器返回的重连数据
    /// </summary>
    /// <param name="iEventId"></param>
    /// <param name="args"></param>
    private void HandleRoomRevertEvent(int iEventId, System.Object args)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (tRoomEnterBody == null)
        {
            return;
        }
        if (tRoomEnterBody.isReconnect)
        {
            ClientProto.FixRoomInfo tRoomInfo = tRoomEnterBody.roomInfo;
            DominoProto.FixRoomTexasInfo tFixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(tRoomInfo.fixRoomPrivate);
            if (tFixRoomTexasInfo.gameStatus.logicSeq != 0 && tFixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
            {
                return;
            }
        }

        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
        {
            mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
            mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].SetActive(false);
        }
        UpdateRoomInfo();
    }

    /// <summary>
    /// Only the betting-round countdown is handled. Each section's time is divided by 100 and
    /// passed as both the remaining and the total time for that chair's timer.
    /// </summary>
    private void HandleRoomCountdownEvent(int iEventID, System.Object args)
    {
        EventArgs_RoomCountDown tEventArgs = (EventArgs_RoomCountDown)args;
        switch (tEventArgs.countdownInfo.countDownType)
        {
            case (int)DominoProto.enTPGameState.enTPGameState_BetingRound:
                for (int i = 0; i < tEventArgs.countdownInfo.countDownSectionList.Count; i++)
                {
                    DominoProto.CountDownSection tCountdown = tEventArgs.countdownInfo.countDownSectionList[i];
                    mGamePlayerList[tCountdown.chairId].PlayTimeCutDown(tCountdown.countDownTime / 100, tCountdown.countDownTime / 100);
                }

                break;
        }
    }
    #endregion

    #region ButtonEvent
    /// <summary>
    /// Plays the click sound and the button animation, then opens every back page found under the
    /// pushed page.
    /// </summary>
    private void HandleBackEvent()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject tBackPage = UGUITools.Push(UGUITools.S_GAME5_BACKPAGE, false);
        if (tBackPage != null)
        {
            UIGame5BackPage[] tChatPages = tBackPage.GetComponentsInChildren<UIGame5BackPage>();
            if (tChatPages != null)
            {
                foreach (UIGame5BackPage page in tChatPages)
                {
                    page.OpenGame4BackPage();
                }
            }
        }
    }

    /// <summary>
    /// Opens every chat page under the pushed page with the shared moveHistory list and the current
    /// chat or history tab choice.
    /// </summary>
    private void HandleChatEvent()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject tChatPage = UGUITools.Push(UGUITools.S_GAME5_CHATPAGE, false);
        if (tChatPage != null)
        {
            UIGame5ChatPage[] tChatPages = tChatPage.GetComponentsInChildren<UIGame5ChatPage>();
            if (tChatPages != null)
            {
                foreach (UIGame5ChatPage page in tChatPages)
                {
                    page.OpenChatPage(moveHistory, mChatPageIsChat);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing until UpdateRoomInfo has cached the room settings; the jackpot page is opened
    /// with them.
    /// </summary>
    private void HandleJackpotEvent()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
        if (mFixRoomTexasInfoCache == null)
        {
            return;
        }
        GameObject tTakeInCoinPage = UGUITools.Push(UGUITools.S_GAME5_JACKPOTPAGE, false);
        if (tTakeInCoinPage != null)
        {
            UIGame5JackpotPage tTakeInCoinPageSC = tTakeInCoinPage.GetComponent<UIGame5JackpotPage>();
            if (tTakeInCoinPageSC != null)
            {
                tTakeInCoinPageSC.OpenJackpotPage(mFixRoomTexasInfoCache);
            }
        }
    }

    /// <summary>
    /// Opens the take-coin page with the wallet coin, the room's min and max gold, the game and
    /// room ids and the seat's current stack. A watcher without a chair gets nothing.
    /// </summary>
    private void HandleAddChipsEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
        long tRoomCardCount = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
        ClientProto.SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        DominoProto.FixRoomTexasInfo tFixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(tRoomEnterBody.roomInfo.fixRoomPrivate);
        int tMasterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        if (tMasterChairID < 0)
        {
            return;
        }
        long tPlayerJeton = mGamePlayerList[tMasterChairID].GetPlayerJetton();
        GameObject tTakeCoinPage = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
        if (tTakeCoinPage != null)
        {
            UITakeCoinPage tTakeCoinPageSC = tTakeCoinPage.GetComponent<UITakeCoinPage>();
            if (tTakeCoinPageSC != null)
            {
                tTakeCoinPageSC.OpenTakeCoinPage(tRoomCardCount, tFixRoomTexasInfo.minGold, tFixRoomTexasInfo.maxGold, tRoomEnterBody.gameid, mRoomID, 2, -1, false, tPlayerJeton);
            }
        }
    }

    /// <summary>
    /// The first open refreshes the heartbeat time. A wait page is pushed along with the history
    /// page.
    /// </summary>
    private void HandleHistoryEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0f);
        }

        print("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        if (mOpenHistoryPageTimes == 0)
        {
            NetworkManager.SetGetHeartBeatTimeNow();
        }
        mOpenHistoryPageTimes++;
        GameObject tHistoryPage = UGUITools.Push(UGUITools.S_GAME5_HISTORYPAGE, false);
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        if (tHistoryPage != null)
        {
            UIGame5HistoryPage tHistorypageSC = tHistoryPage.GetComponent<UIGame5HistoryPage>();
            if (tHistorypageSC != null)
            {
                tHistorypageSC.OpenHistoryPage();
            }
        }
    }
    #endregion

    public delegate void UpdateTextDelegate();
    //把指定text数字改变成指定的chips数字，如果需要滚动时间则需要incrementTime参数不为0
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText = null, float changeTime = 0.5f)
    {
        long lastTextValue = 0;
        if (targetText.text != LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_USER_GOLD_ALLIN))
        {
            lastTextValue = long.Parse(targetText.text.Replace(",", string.Empty));
        }

        mTablePotChange = DOTween.To(delegate (float value)
        {
            long tempValue = (long)(Mathf.Floor(value));

            long temp = tempValue;
            if (temp > 999999999)
            {
                temp = 999999999;
            }
            string strValue = temp.ToString();
            if (isAddLeftZero)
            {
                strValue = strValue.PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                strValue = MoneyConvert.GetThousandsSeparator(temp);
            }

            targetText.text = strValue;
            if (updateText != null)
            {
                updateText();
            }
        }, lastTextValue, targetCount, changeTime).OnComplete(() =>
        {
            mTablePotChange = null;

            if (isAddLeftZero)
            {
                targetText.text = targetCount.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                targetText.text = MoneyConvert.GetThousandsSeparator(targetCount);
            }
            else
            {
                targetText.text = targetCount.ToString();
            }
        });
    }

    /// <summary>
    /// Assumes active stacks run contiguously from index 0. With isNew false it returns the text of
    /// the last active stack (index 0 when none is active); with isNew true it activates the first
    /// inactive stack with its chips hidden and Y scale 0, and returns that text. Example: stacks 0
    /// and 1 active, false returns text 1 and true activates stack 2. When all are active it
    /// returns null.
    /// </summary>
    public Text GetLastAllinTableChips(bool isNew = false)
    {
        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
        {
            if (mGame5AllinChipsRoot[i].activeSelf == false)
            {
                if (isNew == false)
                {
                    if (i == 0)
                    {
                        i++;
                    }
                    return mGame5AllinChipsText[i - 1];
                }
                else
                {
                    mCurChipsCount++;
                    mGame5AllinChipsRoot[i].SetActive(true);
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);

                    return mGame5AllinChipsText[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Adds the amount to the pot total, re-enables the stack's animator and scales it open over
    /// 0.4 s, grows its chip images from zero, and animates both its label and the pot label.
    /// </summary>
    public void UpdateAllinChipsText(long targetChips, Text targetChipsText)
    {
        mAllGameChip += targetChips;
        targetChipsText.transform.parent.GetComponent<Animator>().enabled = true;
        targetChipsText.transform.parent.GetComponent<RectTransform>().DOScaleY(1, 0.4f);
        UpdateGameChipImage(targetChips, targetChipsText.transform.parent.gameObject, true);
        ChangeTextCount(targetChips, targetChipsText, false, true, () =>
        {
            UpdateGameChipWidth(targetChipsText);

        });
        ChangeTextCount(mAllGameChip, mTableJackPotText, true, false);
    }

    /// <summary>
    /// Starting does nothing while the countdown root is already active. Stopping stops the pending
    /// coroutine and hides the root.
    /// </summary>
    private void StartXipaiAnimation(bool isStart)
    {
        if (isStart)
        {
            if (mGame4CutdownRoot != null && mGame4CutdownRoot.activeSelf == false)
            {
                xipaiCoroutine = StartCoroutine(StartXiPai());
            }
        }
        else
        {
            if(mGame4CutdownRoot != null)
            {
                if(xipaiCoroutine != null)
                {
                    StopCoroutine(xipaiCoroutine);
                }
                mGame4CutdownRoot.SetActive(false);
            }
        }
    }

    private Coroutine xipaiCoroutine;
    /// <summary>
    /// After 4 s it shows the root, plays the "xipai" Spine animation once and the shuffle sound
    /// four times, at 0, 0.6, 1.2 and 1.6 s after the start.
    /// </summary>
    private IEnumerator StartXiPai()
    {
        yield return new WaitForSeconds(4);
        mGame4CutdownRoot.SetActive(true);
        Spine.AnimationState spineAnimationState = mGame4CutdownRoot.GetComponent<SkeletonAnimation>().AnimationState;
        spineAnimationState.SetAnimation(0, "xipai", false);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.6f);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.6f);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.4f);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        xipaiCoroutine = null;
    }

    /// <summary>
    /// Shows the pushed last card on the seat of the given chair.
    /// </summary>
    private void ProcessCardFly(DominoProto.SC_SUBS_SHOW_LAST_CARD cardFlyLst)
    {
        print("card fly" + cardFlyLst.iCharId + " cardPoint " + cardFlyLst.card);
        mGamePlayerList[cardFlyLst.iCharId].ShowLastCard(cardFlyLst.card);
    }

    #region 设置各个key的触发状态（配置表开关）

    /// <summary>
    /// Row = room capacity (0..7), column = visual seat slot, 1 = slot in use. Example: row 2
    /// {1,0,1,...} uses slots 0 and 2, and row 3 {0,1,1,1,...} uses slots 1..3. Chair numbers count
    /// the open columns in order, and a capacity above 7 has no row.
    /// </summary>
    public static int[,] mSetOpenSet = new int[,]{
        {0,0,0,0,0,0,0},
        {0,0,1,0,0,0,0},
        {1,0,1,0,0,0,0},
        {0,1,1,1,0,0,0},
        {1,1,1,1,0,0,0},
        {1,1,1,1,1,0,0},
        {1,1,1,1,1,1,0},
        {1,1,1,1,1,1,1} };
    #endregion

    /// <summary>
    /// Card_Point_One through Card_Point_Six take values 2 through 7, one above their point count.
    /// </summary>
    public enum enDominoCard
    {
        Card_Back = 0,
        Card_Front = 1,
        Card_Point_One = 2,
        Card_Point_Two = 3,
        Card_Point_Three = 4,
        Card_Point_Four = 5,
        Card_Point_Five = 6,
        Card_Point_Six = 7,
    }
}
