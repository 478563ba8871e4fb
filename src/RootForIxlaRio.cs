/*
 * Drives the table screen of a multi-seat card game. It rebuilds the table from the room-enter
 * body held by LobbyManager, then applies each server game message to the per-seat UI widgets and
 * to the 3D table controller. Start subscribes to global events and runs UpdateRoomInfo, which
 * lays out the seats, fixes the local chair and restores any hand in progress through
 * ProcessGameStatus. Later messages pass through HandleGameMessageEvent, where
 * ProcessNeedRevertGame checks the sequence number before the matching Process method runs. Shared
 * state includes mGamePlayerList (indexed by server chair id once SetChair has run), the dealer
 * chair, the running pot total in mAllGameChip and the move history shown by the chat page. Pot
 * stacks grow through coroutines and DOTween counters, a PK banner comes before the result
 * sequence run by mGameResultControl, and pushed jackpot values roll digit by digit.
 */
using ClientProto;
using TexaspokerProto;
using DominoProto;
using LocalMessagePB;
using IxlaRio;
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handlers index mGamePlayerList directly by the chair id in each message, so they rely on
/// SetChair having filled it for the current room size. GetInstance hands out the instance stored
/// in Awake.
/// </summary>
public class RootForIxlaRio : MonoBehaviour
{
    /// <summary>
    /// Mirrors almost every table change in 3D: dealing, folding, bets, chips, the dealer marker
    /// and turn timers. Only InitTable and StartXipaiAnimation test it for null, so the rest of the
    /// class expects it to be assigned in the scene.
    /// </summary>
    [SerializeField]
    private Point3DController m_3DController;

    public float mAllJumpTime = 1.3f;
    /// <summary>
    /// Duration of each digit slide in the jackpot roll, and also the wait between roll steps in
    /// IEDoTextJump.
    /// </summary>
    public float mJumpTime = 0.1f;
    /// <summary>
    /// Multiplied by the digit index and passed as the delay argument of DoJumpTween; for example,
    /// 0.02 gives digit 3 the value 0.06.
    /// </summary>
    public float mJumpDelay = 0.02f;

    /// <summary>
    /// Visible jackpot digits. Because SetCenterNumber reverses the value, element 0 holds the ones
    /// digit. SetCenterNumber swaps entries with mOtherText after each slide, so the order of this
    /// list changes at run time.
    /// </summary>
    [SerializeField]
    private List<Text> mCenterText;
    /// <summary>
    /// Second row of digit texts that slides in over mCenterText. It needs at least as many entries
    /// as mCenterText, since both are indexed by the same loop.
    /// </summary>
    [SerializeField]
    private List<Text> mOtherText;

    /// <summary>
    /// Value the jackpot roll starts from. IEDoTextJump sets it to mToJumpValue once every digit
    /// has settled.
    /// </summary>
    public long mCurJumpValue;
    public long mToJumpValue;

    /// <summary>
    /// Chooses the roll mode. True settles digits strictly from the most significant one down;
    /// false lets each digit settle on its own.
    /// </summary>
    public bool mJumpTemp = true;
    public int mStopChar = 5;

    /// <summary>
    /// +1 when the new jackpot is larger and -1 otherwise, so an equal value also gives -1.
    /// SetCenterNumber uses the sign to decide whether digits slide up or down.
    /// </summary>
    private int mJumpSpeed;

    /// <summary>
    /// Slides started by the last roll step. SetCenterNumber completes and removes them all before
    /// starting new ones, so the two digit rows never overlap mid-slide.
    /// </summary>
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();

    /// <summary>
    /// Only one roll runs at a time: TextJump stops this coroutine before starting the next.
    /// </summary>
    private Coroutine mJumpCor;
    /// <summary>
    /// Placeholders substituted into localized move-history templates by the Add...History methods.
    /// </summary>
    public const string MOVEHIS_KEY_MONEY = "{MONEY}";
    public const string MOVEHIS_KEY_NAME = "{NAME}";
    public const string MOVEHIS_KEY_CARDTYPE = "{CARDTYPE}";
    public const string MOVEHIS_KEY_CARD = "{CARD}";
    public const string MOVEHIS_KEY_GAMENUM = "{GAMENUM}";
    public const string MOVEHIS_KEY_FEE = "{FEE}";
    /// <summary>
    /// Placeholder in the check-card countdown template, replaced in Update by the whole seconds
    /// remaining.
    /// </summary>
    public const string CHECK_CARD_KEY_TIME = "{TIME}";
    /// <summary>
    /// Ring capacity of moveHistory. Slot 0 is a change marker and slots 1 to 190 hold lines, so
    /// the list stops growing at 191 items and AddMoveHistoryStr then overwrites in place.
    /// </summary>
    public const int MAX_HISTOYR_STR_COUNT = 190;
    /// <summary>
    /// Seat index from which UpdateRoomInfo restarts the seat widgets after a sit-down. A value of
    /// -1 makes both of its widget loops skip every seat.
    /// </summary>
    public int mCurSitNum = -1;
    /// <summary>
    /// Set through IsSitDown and consumed once by UpdateRoomInfo, which then moves seats along a
    /// path instead of rebuilding the table.
    /// </summary>
    private bool mIsSitDown = false;
    public bool IsSitDown
    {
        set { mIsSitDown = value; }
    }
    /// <summary>
    /// Values run from 0 to 7. Pip faces start at 2, so Card_Point_N has the value N + 1.
    /// </summary>
    public enum enDominoCard
    {
        Card_Back,//牌背面
        Card_Front,//牌正面
        Card_Point_One=2,//1点
        Card_Point_Two,//2点
        Card_Point_Three,//3点
        Card_Point_Four,//4点
        Card_Point_Five,//5点
        Card_Point_Six,//6点
    }
    private bool mIsFindD = true;
    /// <summary>
    /// Seconds added to the check-card deadline in SendCardAnimation, and also used as the
    /// countdown window mCountAllTime.
    /// </summary>
    private float mCountTableTime = 8f;

    private Text[,] mJackPotTexts;
    private List<Tween> mTextJumpTweenLst;

    /// <summary>
    /// Seat anchors for the five-seat layout, read by GetFivePosition; mPlayerSevenPtn does the
    /// same for seven seats.
    /// </summary>
    [SerializeField]
    private GameObject[] mPlayerFivePtn;
    [SerializeField]
    private GameObject[] mPlayerSevenPtn;
    [SerializeField]
    private GameObject mAllJackpotRoot;
    /// <summary>
    /// Shows the jackpot the local player bought last turn. It is hidden whenever that amount is
    /// zero.
    /// </summary>
    [SerializeField]
    private Text mLastTurnBuyJackPotValue;
    [SerializeField]
    private Text mJackPotAllValue;
    [SerializeField]
    private Text mTypeText;
    [SerializeField]
    private Text mChipsText;
    /// <summary>
    /// Shows the hand number. It is hidden while the server sends a number of zero or below.
    /// </summary>
    [SerializeField]
    private Text mRoomUniqueId;
    /// <summary>
    /// Written by Update on every frame while mCheckCardEndTime is positive.
    /// </summary>
    [SerializeField]
    private TextMesh mCheckCardTimeText;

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
    /// <summary>
    /// Seat widgets in layout order. The mSetOpenSet row for the room size decides which of them
    /// take part.
    /// </summary>
    [SerializeField]
    private UIPointPlayer[] mGame4PlayerArray;
    [SerializeField]
    private GameObject mGame4CutdownRoot;
    [SerializeField]
    private GameObject mGame4ChipsRoot;
    [SerializeField]
    private Text mGame4ChipsText;
    /// <summary>
    /// Pot stacks used from index 0 upward. A stack counts as in use while its GameObject is
    /// active, and GetLastAllinTableChips relies on that. Each stack needs children named Chips and
    /// Chips (1) to Chips (7), because the resets look them up by name.
    /// </summary>
    [SerializeField]
    private GameObject[] mGame5AllinChipsRoot;
    /// <summary>
    /// Amount label for the pot stack at the same index in mGame5AllinChipsRoot.
    /// </summary>
    [SerializeField]
    private Text[] mGame5AllinChipsText;

    [SerializeField]
    private UIPointTurnBar mTurnBar;
    [SerializeField]
    private UIPointUserBar mUserBar;
    [SerializeField]
    private Button mHistoryButton;
    [SerializeField]
    private UIBroadcastForVertical mBroadcast;
    [SerializeField]
    private UIGamePointBuyJackpot mGame4BuyJackpot;
    [SerializeField]
    private UIPointResultControl mGameResultControl;
    [SerializeField]
    private RectTransform mChipAniFather;
    [SerializeField]
    private Sprite[] mEmojAllSpriteLists;
    [SerializeField]
    private TextMesh[] mTableNum;
    [SerializeField]
    private Sprite[] cardFornt;
    [SerializeField]
    private Texture[] cardForntTexture;
    /// <summary>
    /// Chip sprites by level. GetChipsImage maps level 1 to element 0 and caps at element 4.
    /// </summary>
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
    /// Last counter tween started by ChangeTextCount. Callers kill it with completion before
    /// forcing the pot text back to nine zeros.
    /// </summary>
    private Tweener mTablePotChange;
    private Coroutine chipsCoroutine;
    [SerializeField]
    private Animator mChipsAnimator;
    /// <summary>
    /// Highest chip level reached by ChangeChipsImage calls that do not start from zero. It is
    /// reset to 0 at game start and whenever the table is initialised.
    /// </summary>
    private int curChipsLevel = 0;
    private Coroutine mChipTextChangeCor;
    private int mCurChipsCount = 0;
    /// <summary>
    /// Room maximum buy-in, taken from the private room JSON. GetTargetChipsLevel and
    /// ChangeChipsImage split it into quarters to choose chip levels.
    /// </summary>
    private long mMaxGold;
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
    private Coroutine pkCoroutine;

    /// <summary>
    /// Seconds the PK banner takes to scale up. WaitTimeShowPK then waits mPkWaitTime more before
    /// hiding it.
    /// </summary>
    private float mPkTweenTime = 2.0f;
    private float mPkWaitTime = 1.0f;
    [SerializeField]
    private UIPointJackpotWin m5JackpotWin;
    private Coroutine xipaiCoroutine;

    private int textNum = 0;

    /// <summary>
    /// Realtime at which the check-card countdown reaches zero. Zero or below stops Update from
    /// touching the text, while a past positive time makes Update blank it.
    /// </summary>
    private float mCheckCardEndTime = 0;
    /// <summary>
    /// Countdown window in seconds. Update shows the text only once the remaining time minus
    /// mCountSubTime has dropped to this value; with zero the text stays blank.
    /// </summary>
    private float mCountAllTime = 0f;
    private float mCountSubTime;

    /// <summary>
    /// Parsed private room data kept for the jackpot page. HandleJackpotEvent does nothing while it
    /// is null.
    /// </summary>
    private FixRoomTexasInfo mFixRoomTexasInfoCache;
    /// <summary>
    /// Time.time of the next jackpot poll. Start sets it to -1 so that the first Update polls at
    /// once.
    /// </summary>
    private float mNextQueryJeackPotTime;
    /// <summary>
    /// Counts how often the history page has been opened; only the first opening refreshes the
    /// heartbeat time.
    /// </summary>
    private int mOpenHistoryPageTimes;
    private int mSmallBlind;
    /// <summary>
    /// Last hand-card message, or one rebuilt from the local chair's hole cards when a status
    /// snapshot is replayed. It is cleared at the start of ProcessGameStatus.
    /// </summary>
    private SC_SUBS_SEND_HAND_CARD mSendHandCard;

    [HeaderAttribute("Player head texture")]
    [SerializeField]
    private Texture[] m_HeadTextureAry;
    /// <summary>
    /// Parses headId as an array index: "3" returns element 3, while an empty or non-numeric id
    /// falls back to element 0. A missing array, or an index at or past its length, returns null.
    /// </summary>
    internal Texture GetPlayerHeadTexture(string headId)
    {

        int index = 0;
        if (!string.IsNullOrEmpty(headId))
        {
            int.TryParse(headId, out index);
        }

        if (m_HeadTextureAry == null)
        {
            return null;
        }

        if (m_HeadTextureAry.Length <= index)
        {
            return null;
        }
        
        return m_HeadTextureAry[index];
    }

    private static RootForIxlaRio _instance;
    private Coroutine mCheckCardCor;
    /// <summary>
    /// Returns the instance stored in Awake, or null before that Awake has run.
    /// </summary>
    public static RootForIxlaRio GetInstance()
    {
        return _instance;
    }
    //通过牌序获得牌图片
    public Sprite GetCarFornt(int index)
    {
        // The ?? fallback only replaces an empty sprite slot with element 0; the index must still
        // fall inside cardFornt. GetCarForntTexture works the same way on cardForntTexture.
        return this.cardFornt[index] ?? this.cardFornt[0];
    }
    public Sprite GetChipsImage(int index)
    {
        // Levels above 5 are clamped to 5 and the index is then shifted down by one, so level 1
        // reads element 0 and level 9 reads element 4. Callers must pass at least 1.
        index = index > 5 ? 5 : index;
        return this.mChipsImage[index-1] ?? this.mChipsImage[0];
    }
    public Texture GetCarForntTexture(int index)
    {
        return this.cardForntTexture[index] ?? this.cardForntTexture[0];
    }
    public GameObject GetFivePosition(int index)
    {
        // Indexes outside 0 to 4 fall back to anchor 0; for example, 5 and -1 both return the
        // first anchor. GetSevenPosition does the same for 0 to 6.
        index = (index >= 0 && index <= 4) ? index : 0;

        return mPlayerFivePtn[index];
    }
    public GameObject GetSevenPosition(int index)
    {
        index = (index >= 0 && index <= 6) ? index : 0;

        return mPlayerSevenPtn[index];
    }
    /// <summary>
    /// Returns true only when some seat widget has this ChairId and a non-empty player id. Negative
    /// chairs and an unbuilt list give false.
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
        for (int i = 0; i < mGamePlayerList.Count; ++i)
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
        // Stored first so other components can reach the table through GetInstance. The
        // orientation lock below holds until Start switches to auto-rotation limited to the two
        // landscape sides.
        _instance = this;
        // 修改屏幕自动旋转方向,实现游戏内只能横方向竖屏的效果;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }
    [HideInInspector]
    public string mGameID;
    private string mRoomID;
    internal string RoomId { get { return mRoomID; } }
    /// <summary>
    /// Room size from roomInfo.maxmember, used as the row of mSetOpenSet when mapping chairs to
    /// seat widgets.
    /// </summary>
    private int mMaxPlayer;
    public int GetMaxTableCapatily { get { return mMaxTableCapatily; } }
    private bool mIsStartPlayResult = false;

    [SerializeField]
    private long mAllGameChip = 0;

    /// <summary>
    /// Row n describes an n-player room and column k the k-th seat widget; a 1 marks a widget in
    /// use. Row n has exactly n ones, and the j-th one in a row is chair j. So a three-player room
    /// uses widgets 0, 3 and 4 for chairs 0, 1 and 2.
    /// </summary>
    public static int[,] mSetOpenSet = new int[,]
    {
        {0,0,0,0,0,0,0},
        {1,0,0,0,0,0,0},//需要从庄家位置切开，所以2人时，位置为1,4
        {1,0,0,1,0,0,0},
        {1,0,0,1,1,0,0},
        {1,0,0,1,1,1,0},
        {1,1,0,1,1,0,1},
        {1,1,1,1,1,1,0},
        {1,1,1,1,1,1,1},
    };
    /// <summary>
    /// True while a hand is running for at least one chair. Players who sit down during such a hand
    /// get their head masked.
    /// </summary>
    private bool mIsGameStart = false;

    // Pre-select
    private int mPreSelectIndex = -1;

    // 聊天界面是否是聊天
    private bool mChatPageIsChat = true;
    // 走势
    private List<string> moveHistory = new List<string>() { "0" };
    /// <summary>
    /// Sequence number of the last accepted game message. ProcessNeedRevertGame compares every
    /// incoming number against it.
    /// </summary>
    private int mLogicSeq = 0;
    private GameObject mEscapeMessageBox;
    /// <summary>
    /// Seat widgets reordered by SetChair so that the list index equals the server chair id.
    /// </summary>
    private List<IxlaRio.UIPointPlayer> mGamePlayerList = new List<IxlaRio.UIPointPlayer>();
    private List<int> mPublicPokerList = new List<int>();
    /// <summary>
    /// Chair of the dealer button, -1 until a game start or status message arrives. The dealing
    /// order begins at the seat after it.
    /// </summary>
    private int mZhuangJiaChair = -1;
    /// <summary>
    /// Next moveHistory slot to overwrite once the ring is full; it wraps from 191 back to 1.
    /// </summary>
    private int curHistoryStrHeadIndex = 1;//历史记录队列头   
    /// <summary>
    /// Room size and seat layout chosen by InitTable. The capacity is 5 for rooms of up to five
    /// players and 7 above that.
    /// </summary>
    private int mMaxTableNum = 7;
    private int mMaxTableCapatily = 7;

    /// <summary>
    /// Event subscriptions and result-control callbacks are wired before UpdateRoomInfo, so the
    /// rebuilt table receives updates at once. LobbyManager's chair is reset to -1 first because
    /// InitMyChair only computes a chair when it is negative. The message queue is cleared last.
    /// </summary>
    void Start()
    {
        // 修改屏幕自动旋转方向,实现游戏内只能横方向竖屏的效果;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;


        SoundManager.GetInstance().PlayBG(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_BACKGROUND), true);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_GAME_IN));
        mSendHandCard = null;
        mGamePlayerList.Clear();
        mPublicPokerList.Clear();


        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_COUNTDOWN, HandleRoomCountdownEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_BUY_JACKPOT_FALSE, HandleJackpotPushEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);

        mGameResultControl.OnShowPlayerCard += ShowPlayerCard;
        mGameResultControl.OnShowPot += ShowPot;
        mGameResultControl.OnEnd += EndShow;
        mGameResultControl.OnShowJackPotWin += ShowJackPotWin;
        mGameResultControl.OnSetFinalJetton += SetResultFinalJetton;

        mNextQueryJeackPotTime = -1;

        LobbyManager.GetInstance().mChairId = -1;
        this.UpdateRoomInfo();

        LobbyManager.GetInstance().msgQueue.Clear();
    }
    
    /// <summary>
    /// Walks the mSetOpenSet row for the room size, counting used widgets. At the first used widget
    /// in column 4 or later, the chair becomes the room size minus that count. For five players the
    /// row 1,1,0,1,1,0,1 has three used widgets before column 4, giving chair 5 - 3 = 2. Rows with
    /// no used widget from column 4 on, such as one or two players, leave chair 0.
    /// </summary>
    private void InitMyChair()
    {
        if (LobbyManager.GetInstance().mChairId < 0)
        {
            int maxmember = LobbyManager.GetInstance().roomEnterBody.roomInfo.maxmember;
            int index = 0;
            LobbyManager.GetInstance().mChairId = index;
            for (int i = 0; i < mSetOpenSet.GetLength(1); ++i)
            {
                if (mSetOpenSet[maxmember, i] > 0)
                {
                    if (i >= 4)
                    {
                        LobbyManager.GetInstance().mChairId = maxmember - index;
                        break;
                    }
                    ++index;
                }
            }
        }
    }

    /// <summary>
    /// Rooms of 1 to 5 players get the five-seat layout and rooms of 6 or 7 the seven-seat one; any
    /// other count only logs and keeps the previous capacity. The pot label and chip level are
    /// reset, then the 3D table is built for the chosen capacity.
    /// </summary>
    private void InitTable(int roomCount)
    {
        mMaxTableNum = roomCount;
        switch (roomCount)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                mMaxTableCapatily = 5;
                break;
            case 6:
            case 7:
                mMaxTableCapatily = 7;
                break;
            default:
                Debug.LogError("error player count form server : " + roomCount);
                break;
        }

        mGame4ChipsText.text = "0";
        curChipsLevel = 0;

        if (m_3DController != null)
        {
            m_3DController.Init(mMaxTableCapatily);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox == null)
            {
                ShowTuiChuBox();
            }
        }

        // Polls the jackpot every 10 seconds, except when this object's name ends in "v" or "V";
        // in that case polling is skipped entirely.
        if (Time.time > mNextQueryJeackPotTime)
        {
            if (!this.name.ToLower().EndsWith("v"))
            {
                mNextQueryJeackPotTime = Time.time + 10.0f;
                LobbyManager.GetInstance().SendQueryJackPot();
            }
        }

        if (mCheckCardEndTime > 0)
        {
            // The text shows only while the deadline lies ahead and the remaining time, less
            // mCountSubTime, is within mCountAllTime. With a window of 8, 10.3 seconds left hides
            // it, and 7.6 seconds left shows it rounded up to 8.
            if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
            {
                string checkTimeTemplate = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_CHECK_CARD_TIME);
                mCheckCardTimeText.text = checkTimeTemplate.Replace(CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup).ToString());
            }
            else
            {
                mCheckCardTimeText.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Uses GetInstanceWithoutCreate so tearing down the scene never creates a new notifier just to
    /// unsubscribe. The result-control callbacks are removed too, and screen rotation is reopened
    /// to all four orientations.
    /// </summary>
    void OnDestroy()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_COUNTDOWN, HandleRoomCountdownEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_BUY_JACKPOT_FALSE, HandleJackpotPushEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_JACKPOT_PUSH, HandleJackpotPushEvent);

        }
        if (mGameResultControl != null)
        {
            mGameResultControl.OnShowPlayerCard -= ShowPlayerCard;
            mGameResultControl.OnShowPot -= ShowPot;
            mGameResultControl.OnEnd -= EndShow;
            mGameResultControl.OnShowJackPotWin -= ShowJackPotWin;
            mGameResultControl.OnSetFinalJetton -= SetResultFinalJetton;
        }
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
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = true;
    }
    /// <summary>
    /// Button listeners are added here and removed in OnDisable, so they follow the object's active
    /// state. The pot label and chip level are reset at the same time.
    /// </summary>
    void OnEnable()
    {
        mBackButton.onClick.AddListener(HandleBackEvent);
        mChatButton.onClick.AddListener(HandleChatEvent);
        mJackpotButton.onClick.AddListener(HandleJackpotEvent);
        mHistoryButton.onClick.AddListener(HandleHistoryEvent);
        mAddChipsButton.onClick.AddListener(HandleAddChipsEvent);
        mGame4ChipsText.text = "0";
        curChipsLevel = 0;
    }
    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleBackEvent);
        mChatButton.onClick.RemoveListener(HandleChatEvent);
        mJackpotButton.onClick.RemoveListener(HandleJackpotEvent);
        mHistoryButton.onClick.RemoveListener(HandleHistoryEvent);
        mAddChipsButton.onClick.RemoveListener(HandleAddChipsEvent);
    }
    /// <summary>
    /// Stores the message box in mEscapeMessageBox; Update only opens a new one while that field is
    /// null.
    /// </summary>
    private void ShowTuiChuBox()
    {
        mEscapeMessageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UIMessageBoxPage script = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (script != null)
        {
            script.OpenMessageBox(
                enMessageBoxType.enMessageBoxType_OK_CACNEL,
                LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                LocManager.GetInstance().GetText(enLanguage.KEY_ESCAPE_TABLE),
                SendBackMsg);
        }
    }
    /// <summary>
    /// Pops the box whatever was chosen. Only OK sets the lobby destination and game id on
    /// GameManager, shows the network page and sends the back-to-lobby command as JSON.
    /// </summary>
    private void SendBackMsg(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            GameManager.GetInstance().func = enFunc.enFunc_DominoPage;
            GameManager.GetInstance().gameID = mGameID;
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            string json = JsonUtility.ToJson(new CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY });
            NetworkManager.Send(json, false);
        }
    }
    /// <summary>
    /// Maps the room type to its localized tab name; an unlisted type returns an empty string.
    /// </summary>
    private string GetRoomType(enRoomType roomType)
    {
        string typeStr = string.Empty;
        switch (roomType)
        {
            case enRoomType.enRoomType_Smallest:
                typeStr = LocManager.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case enRoomType.enRoomType_Small:
                typeStr = LocManager.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case enRoomType.enRoomType_Medium:
                typeStr = LocManager.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case enRoomType.enRoomType_Large:
                typeStr = LocManager.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;
            case enRoomType.enRoomType_VIP:
                typeStr = LocManager.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return typeStr;
    }
    /// <summary>
    /// Walks chairs in the order of the used widgets and returns the first chair number that no
    /// member occupies. With members on chairs 0 and 1 in a three-player room it returns 2. With no
    /// room-enter body, or no free chair, it returns 0.
    /// </summary>
    private int GetEmptyChairID()
    {
        int emptyChair = 0;
        SC_CMD_ROOM_ENTER_body enterBody = LobbyManager.GetInstance().roomEnterBody;
        if (enterBody != null)
        {
            int memberCount = enterBody.memberlist.Length;
            int chairIndex = 0;
            for (int i = 0; i < mSetOpenSet.GetLength(1); ++i)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    bool isUsed = false;
                    for (int j = 0; j < memberCount; ++j)
                    {
                        RoomMember member = enterBody.memberlist[j];
                        if (chairIndex == member.chair)
                        {
                            isUsed = true;
                            break;
                        }
                    }
                    if (!isUsed)
                    {
                        emptyChair = chairIndex;
                        break;
                    }
                    ++chairIndex;
                }
            }
        }
        return emptyChair;
    }
    /// <summary>
    /// These three helpers reset every seat widget in the array, whether it is in use or not.
    /// </summary>
    private void ClearTurnChip()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; ++i)
        {
            mGame4PlayerArray[i].ClearTurnChip();
        }
    }
    private void ClearBetState()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; ++i)
        {
            mGame4PlayerArray[i].ClearBetState();
        }
    }
    private void ClearIsPlaying()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; ++i)
        {
            mGame4PlayerArray[i].SetIsPlaying(false);
        }
    }
    /// <summary>
    /// Closes the take-coin page only when the local player holds a chair.
    /// </summary>
    private void CloseTakeInCoinPage()
    {
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        if (iMasterChair >= 0)
        {
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
        }
    }
    /// <summary>
    /// Rebuilds the whole table from LobbyManager's room-enter body. It runs at start, on room data
    /// updates and on room re-entry, and does nothing when there is no body.
    /// </summary>
    private void UpdateRoomInfo()
    {

        SC_CMD_ROOM_ENTER_body enterBody = LobbyManager.GetInstance().roomEnterBody;
        if (enterBody != null)
        {

            // A pending history line is flushed into moveHistory before anything else, and is then
            // cleared.
            if (!string.IsNullOrEmpty(PlayerWinHisStr))
            {
                AddMoveHistoryStr(PlayerWinHisStr);
                PlayerWinHisStr = null;
            }

            // After a local sit-down, the widgets are repositioned and moved along a path rather
            // than rebuilt. Otherwise running moves stop, and the table and local chair are
            // initialised again.
            if (mIsSitDown)
            {
                mIsSitDown = false;
                int index = mCurSitNum;
                for (int i = 0; i < mGame4PlayerArray.Length; ++i)
                {
                    if (mCurSitNum == -1)
                    {
                        continue;
                    }
                    // 将位置放置到之前的参考点
                    mGame4PlayerArray[i].InitLocalPosition(index, -1);
                    // Seat indices wrap at the capacity: with capacity 5 and mCurSitNum 3, the
                    // widgets get positions 3, 4, 0, 1, 2.
                    if (++index > (mMaxTableCapatily - 1))
                    {
                        index = 0;
                    }
                }

                for (int i = 0; i < mMaxTableCapatily; ++i)
                {
                    if (mCurSitNum == -1)
                    {
                        continue;
                    }
                    // 进入方案
                    mGame4PlayerArray[i].DoPositionPathMove();
                }
            }
            else
            {
                for (int i = 0; i < mMaxTableCapatily; ++i)
                {
                    if (mCurSitNum == -1)
                    {
                        continue;
                    }
                    mGame4PlayerArray[i].StopMoveTween();
                }
                InitTable(enterBody.roomInfo.maxmember);
                InitMyChair();
            }
            // Everything left over from a previous hand is stopped before the new state is
            // applied: bars, PK animations, and the check-card and chip coroutines.
            if (mTurnBar != null)
            {
                mTurnBar.CloseImmediately();
            }
            if (mUserBar != null)
            {
                mUserBar.CloseImmediately();
            }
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
            if(mChipTextChangeCor != null)
            {
                StopCoroutine(mChipTextChangeCor);
                mChipTextChangeCor = null;
                ResetPkPosition(0);
            }


            // Active pot stacks go back to the base chip sprite with every extra chip hidden, and
            // every amount label returns to "0".
            if (mGame5AllinChipsRoot != null)
            {
                for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
                {
                    if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf == true)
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

            // Waiting, tip and confirm pages are closed so that none stays open over the rebuilt
            // table.
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_TOPTIPSPAGE);
            UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CONFIRMPAGE);
            if (enterBody.isReconnect == true)
            {
                ShowTips(LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_REVERT_OVER));
            }


            FixRoomInfo roomInfo = enterBody.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }

            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null !!");
            }

            // The private room JSON supplies the blind, the buy-in limits and the game status. The
            // parsed copy is cached for the jackpot page, and its maxGold sets the chip level
            // thresholds.
            FixRoomTexasInfo mFixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(fixRoomPrivate);
            mFixRoomTexasInfoCache = mFixRoomTexasInfo;
            mMaxGold = mFixRoomTexasInfo.maxGold;
            if (mFixRoomTexasInfo == null)
            {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }

            // Pads the room number to three digits: 7 becomes "007", 42 becomes "042" and 123
            // stays "123". The id must parse as an integer.
            int topRoomId = Int32.Parse(roomInfo.roomId);
            string topRoomIdStr = string.Empty;
            if (topRoomId < 10)
            {
                topRoomIdStr = "00" + topRoomId.ToString();
            }
            else if (topRoomId >= 10 && topRoomId < 100)
            {
                topRoomIdStr = "0" + topRoomId.ToString();
            }
            else
            {
                topRoomIdStr = topRoomId.ToString();
            }

            mTypeText.text = GetRoomType((enRoomType)roomInfo.roomtype) + " " + topRoomIdStr;
            mChipsText.text = MoneyConvert.GetKg(mFixRoomTexasInfo.smallStake);
            mSmallBlind = mFixRoomTexasInfo.smallStake;
            // mMaxPlayer must be set before the loops below, because they read the mSetOpenSet row
            // for it.
            mMaxPlayer = roomInfo.maxmember;

            bool isContDownStart = enterBody.isCountDownStart;
            int countDownTime = enterBody.countDownTime;

            mGameID = enterBody.gameid;
            mRoomID = enterBody.roomid;


            if (mGame4BuyJackpot != null)
            {
                mGame4BuyJackpot.SetMoney(mFixRoomTexasInfo.buyjackpot1, mFixRoomTexasInfo.buyjackpot2, mFixRoomTexasInfo.buyjackpot3);
            }

            // A running countdown starts the shuffle on the 3D table; otherwise the shuffle stops.
            if (enterBody.isCountDownStart)
            {
                StartXipaiAnimation(true);
            }
            else
            {
                StartXipaiAnimation(false);
            }

            //初始化玩家列表
            for (int i = 0; i < mGame4PlayerArray.Length; ++i)
            {
                // Used widgets start in default mode; ProcessPlayerLayout then switches them to
                // watch or game mode.
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].InitMode(enPlayerMode.enPlayerMode_Default, false);
                }
            }
            m_3DController.InitMode(enPlayerMode.enPlayerMode_Default);


            

            // Seeding the sequence number from the snapshot lets the next live message pass
            // ProcessNeedRevertGame.
            mLogicSeq = mFixRoomTexasInfo.gameStatus.logicSeq;

            ProcessPlayerLayout(enterBody);

            Debug.LogError("isContDownStart:" + enterBody.isCountDownStart);
            // The snapshot is replayed after the layout, so chair ids already map to the right
            // widgets.
            ProcessGameStatus(mFixRoomTexasInfo.gameStatus, enterBody.isCountDownStart);
            UpdateChatButton();
        }
    }
    /// <summary>
    /// Returns false only when the local account id appears in the member list. A missing account
    /// or room body counts as watching.
    /// </summary>
    bool IsWatch()
    {
        bool result = true;
        AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        SC_CMD_ROOM_ENTER_body mEnterBody = LobbyManager.GetInstance().roomEnterBody;
        if (baseInfo != null && mEnterBody != null)
        {
            string strId = baseInfo.id;
            for (int i = 0; i < mEnterBody.memberlist.Length; i++)
            {
                RoomMember mem = mEnterBody.memberlist[i];
                if (mem.id == strId)
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Every used widget and the 3D table get the same mode: watch when the local player is not
    /// seated, game otherwise. SetChair then fills in the seats.
    /// </summary>
    void ProcessPlayerLayout(SC_CMD_ROOM_ENTER_body roomEnterBody)
    {
        Debug.LogError("===============ProcessPlayerLayout=============");

        if (IsWatch())
        {
            for (int i = 0; i < mGame4PlayerArray.Length; ++i)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].InitMode(enPlayerMode.enPlayerMode_Watch, true);

                }
            }
            m_3DController.InitMode(enPlayerMode.enPlayerMode_Watch);
            SetChair();
        }
        else
        {
            for (int i = 0; i < mGame4PlayerArray.Length; ++i)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].InitMode(enPlayerMode.enPlayerMode_Game, true);

                }
            }
            m_3DController.InitMode(enPlayerMode.enPlayerMode_Game);
            SetChair();
        }
    }
    /// <summary>
    /// Returns the chair whose widget comes first in mGamePlayerList. Chair 0 stays 0; otherwise it
    /// is the room size minus the chair, so chair 2 in a five-player room gives 3.
    /// </summary>
    int GetFirstChair(int iMasterChair)
    {
        if (iMasterChair == 0) return iMasterChair;
        return mMaxPlayer - iMasterChair;
    }

    /// <summary>
    /// True only for the chair recorded as dealer; negative chairs are never the dealer.
    /// </summary>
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
    void ProcessSet(int iMasterChair, int iFirstChair)
    {
    }
    /// <summary>
    /// Shows exactly the widgets marked 1 in the mSetOpenSet row for the room size and hides the
    /// rest.
    /// </summary>
    void SetOpenChairActive()//设置玩家是否在场上显示
    {
        for (int i = 0; i < mGame4PlayerArray.Length; ++i)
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
    /// Returns the iChair-th widget marked as in use, counting from 0; in a three-player room,
    /// chair 1 is widget 3. A chair past the last used widget logs and returns null.
    /// </summary>
    public UIPointPlayer GetUIGamePlayerByChair(int iChair)
    {
        int iCount = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; ++i)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (iChair == iCount)
                {
                    return mGame4PlayerArray[i];
                }
                ++iCount;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChair + " MaxPlayer:" + mMaxPlayer + "当前玩家数量: " + mGame4PlayerArray.Length + " " + iCount);
        return null;
    }
    /// <summary>
    /// Shows the bubble on every active widget whose player id matches. The content type decides
    /// between an emoji and plain text.
    /// </summary>
    public void ShowChatMsg(SC_CMD_CHAT chat)
    {
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            if (mGamePlayerList[i].gameObject.activeSelf == true && mGamePlayerList[i].GetPlayerId() == chat.body.playerId)
            {
                mGamePlayerList[i].SetChatShow(((int)chatType.CHAT_TYPE_EMOTION == chat.body.content.type) ? true : false, chat.body.content.tent, mEmojAllSpriteLists);
            }
        }
    }
    public void ChatPageIsChat(bool isChat)
    {
        mChatPageIsChat = isChat;
    }
    /// <summary>
    /// Rotates the seat widgets so the local player's chair lands on the first used widget. With
    /// five players and master chair 2, firstChair is 3 and the list holds used widgets 3, 4, 0, 1,
    /// 2, so index 2 maps to widget 0.
    /// </summary>
    private void SetChair()//桌位为2时，只有第一个和第4个位置有玩家
    {
        int master = LobbyManager.GetInstance().GetMasterChair();
        int firstChair = GetFirstChair(master); //得到创房人的位置
        m_3DController.SetByChair(firstChair);

        SetOpenChairActive();
        mGamePlayerList.Clear();
        //process real number of players
        for (int i = firstChair; i < mMaxPlayer; i++)
        {
            mGamePlayerList.Add(GetUIGamePlayerByChair(i));
        }
        for (int i = 0; i < firstChair; i++)
        {
            mGamePlayerList.Add(GetUIGamePlayerByChair(i));
        }

        // All seats are cleared first so that chairs without a member end up empty. Each member
        // then fills the entry at its chair.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            m_3DController.ClearPlayerInfo(i);
            mGamePlayerList[i].SetDisplay(null, i, mRoomID);
        }

        SC_CMD_ROOM_ENTER_body enterBody = LobbyManager.GetInstance().roomEnterBody;
        RoomMember[] realMembers = enterBody.memberlist;

        for (int i = 0; i < realMembers.Length; i++)
        {
            mGamePlayerList[realMembers[i].chair].SetDisplay(realMembers[i], realMembers[i].chair, mRoomID);
            m_3DController.SetChairInfo(realMembers[i]);
        }
    }
    /// <summary>
    /// Lays down face-down cards for every other chair that is playing and has not folded. Stages 2
    /// and 3 show three cards, stages 4 and 9 show four, and any other stage shows none.
    /// </summary>
    private void ShowOtherPlayerCardImmediately(SC_SUBS_GAME_STATUS gameStatus)
    {
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        for (int i = 0; i < gameStatus.chairStatusList.Length; ++i)
        {
            if (gameStatus.chairStatusList[i].charId != iMasterChair && gameStatus.chairStatusList[i].isPlaying && gameStatus.chairStatusList[i].betType != (int)DominoProto.enTPBetState.enTPBetState_FOLD)
            {
                if (gameStatus.gamePlayingStatus == 2)
                {
                    m_3DController.SendCardWithoutAni(gameStatus.chairStatusList[i].charId, null, 3);
                }
                else if (gameStatus.gamePlayingStatus == 3)
                {
                    m_3DController.SendCardWithoutAni(gameStatus.chairStatusList[i].charId, null, 3);

                }
                else if (gameStatus.gamePlayingStatus == 4)
                {
                    m_3DController.SendCardWithoutAni(gameStatus.chairStatusList[i].charId, null, 4);
                }
                else if(gameStatus.gamePlayingStatus == 9)
                {
                    m_3DController.SendCardWithoutAni(gameStatus.chairStatusList[i].charId, null, 4);

                }
            }
        }
    }
    //手牌发牌动画：起始发牌时的发牌时间与剩余发牌时间不一致，需要进行处理
    private void SendCardAnimation(int[] cardList, int leftSendCardTime, bool isFirstTurn)
    {

        // The remaining deal time is divided by 250 to get the deal steps still to play; for
        // example, 1000 gives 4. Seats are ordered starting after the dealer and wrap round to end
        // on the dealer, skipping those not in the hand or folded.
        int iNeedShowTime = leftSendCardTime / 250;
        List<int> sortPlayerLst = new List<int>();

        for (int i = mZhuangJiaChair + 1; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsInGamePlayer() && !mGamePlayerList[i].IsPlayerFold)
            {
                sortPlayerLst.Add(mGamePlayerList[i].ChairId);
            }
        }
        for (int i = 0; i < mZhuangJiaChair + 1; i++)
        {
            if (mGamePlayerList[i].IsInGamePlayer() && !mGamePlayerList[i].IsPlayerFold)
            {
                sortPlayerLst.Add(mGamePlayerList[i].ChairId);
            }
        }

        int needShowCardCount = 0;
        int startPlayIndex = 0;
        int cardPerHandCount = 3;
        // A later turn deals one card per player from slot 3 and opens an 8-second countdown
        // window. The first turn deals three cards from slot 0 and has no countdown.
        if (!isFirstTurn)
        {
            needShowCardCount = sortPlayerLst.Count;
            startPlayIndex = 3;
            cardPerHandCount = 1;
            mCountAllTime = mCountTableTime;
            mCountSubTime = 0;
        }
        else
        {
            needShowCardCount = sortPlayerLst.Count * 3;
            startPlayIndex = 0;
            cardPerHandCount = 3;
            mCountAllTime = 0;
            mCountSubTime = 0;
        }
        // Deadline = remaining steps / 4 + 0.5 + 8 seconds from now, so 4 steps gives 9.5 seconds.
        // The first turn overrides it with -1, which makes Update leave the text alone.
        mCheckCardEndTime = iNeedShowTime / 4f + 0.5f + mCountTableTime + Time.realtimeSinceStartup;
        if (isFirstTurn)
        {
            mCheckCardEndTime = -1;
        }


        // Count of cards already dealt: four players in the first turn need 12 cards, and with 4
        // steps left, 8 cards are placed without animation.
        int curNeedShowCardCount = needShowCardCount - iNeedShowTime;
        m_3DController.SendCardWithAni( sortPlayerLst.ToArray(), cardList, startPlayIndex, cardPerHandCount, curNeedShowCardCount, isFirstTurn);
    }

    /// <summary>
    /// Accepts a message whose number equals the stored one or is up to two higher. With 10 stored,
    /// 10, 11 and 12 pass and become the stored value, while 9 or 13 request a full game revert. On
    /// a revert the stored value becomes -1 and the next heartbeat is pushed back two seconds; the
    /// caller drops the message when this returns true.
    /// </summary>
    private bool ProcessNeedRevertGame(int iLogicSeq)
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
    /// Chair ids index mGamePlayerList directly. When the local player's new stack reaches the room
    /// maximum, the add-chips button is disabled and the take-coin page closed. The wallet coin is
    /// always updated for the local player.
    /// </summary>
    private void ProcessAddChips(TexaspokerProto.SC_SUBS_ADD_CHIPS addChips)
    {
        int iCharID = addChips.iCharId;
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();

        AddAddChipsHistory(mGamePlayerList[iCharID].GetPlayerName(), addChips.addToJetton);
        StartXipaiAnimation(false);
        m_3DController.CloseTimeCutDownAnimation(iCharID);

        if (iMasterChair == iCharID)
        {
            FixRoomTexasInfo fixInfo = JsonUtility.FromJson<FixRoomTexasInfo>(LobbyManager.GetInstance().roomEnterBody.roomInfo.fixRoomPrivate);
            if (fixInfo.maxGold <= addChips.addToJetton)
            {
                SetButtonStatusCannotClick(mAddChipsButton, false);
                UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            }
            LoginManager.GetInstance().SetMyCoin(addChips.allPacketJetton);
        }
        mGamePlayerList[iCharID].SetGoldDisplay(addChips.addToJetton, false);
        m_3DController.SetPlayerChips(iCharID, addChips.allPacketJetton);

    }
    /// <summary>
    /// Starts a new hand. Previous result displays, cards and pot stacks are cleared before
    /// anything is shown, and the pot total and chip level return to zero.
    /// </summary>
    private void ProcessGameStart(SC_SUBS_GAME_START gameStart)
    {
        if (mUserBar != null)
        {
            mUserBar.Close();
        }
        if (mTurnBar != null)
        {
            mTurnBar.Close();
        }
        CloseTakeInCoinPage();
        AddMoveHistoryStr(string.Empty);

        mIsStartPlayResult = false;

        // The dealer chair is stored first because the dealing order and the D marker below depend
        // on it.
        mZhuangJiaChair = gameStart.button;
        Debug.Log("========================ProcessGameStart============================");

        SetButtonStatusCannotClick(mAddChipsButton, false);

        mGameResultControl.Stop();
        ClearAll();

        // Both card sets are collected and the 3D status is reset before the new hand; the
        // pre-selection is set back to 0.
        m_3DController.CollectBothCard(true);
        m_3DController.ResetStatus(false);
        SetPreSelectIndex(0);
        StopPkCor();

        mIsGameStart = true;

        mRoomUniqueId.text = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_ROOMID_PRE) + gameStart.gameUniqueId;
        // Hand numbers of zero or below hide the label.
        if (gameStart.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }

        // The shuffle starts only when the countdown root is assigned.
        if (mGame4CutdownRoot != null)
        {
            StartXipaiAnimation(true);
        }
        if (mGame4ChipsText != null)
        {
            mGame4ChipsText.text = "0";
        }

        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
        }
        if (mTableJackPotText != null)
        {
            mTableJackPotText.text = "000000000";
        }
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf == true)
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
        mAllGameChip = 0;
        curChipsLevel = 0;
        UpdateGameChipWidth(mGame4ChipsText);
        m_3DController.ClearChips();
        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        AddGameStart(gameStart.gameUniqueId);

        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        bool isContain = false;
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }
        // Each listed chair is marked as playing. For the local chair, the wallet coin and both
        // jackpot purchase displays are updated as well.
        for (int i = 0; i < gameStart.playerIdList.Length; ++i)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].SetIsPlaying(true);
            if (iMasterChair == gameStart.playerIdList[i].charId)
            {
                isContain = true;
                LoginManager.GetInstance().SetMyCoin(gameStart.playerIdList[i].allPacketJetton);

                Debug.LogError("myJackPot:" + gameStart.playerIdList[i].lastTurnBuyJackpot + ":" + gameStart.playerIdList[i].thisTurnBuyJackpot);

                if (gameStart.playerIdList[i].lastTurnBuyJackpot > 0)
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                    mLastTurnBuyJackPotValue.text = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BOUGHT_JACKPOT) + gameStart.playerIdList[i].lastTurnBuyJackpot;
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

        // Blind bets already in the start message are replayed through ProcessSendBet without
        // history. A single history line, with an empty name, is added for the first blind found.
        SC_SUBS_SEND_BET sendBet = new SC_SUBS_SEND_BET();
        int hasShowNewLineText = 0;
        for (int i = 0; i < gameStart.playerIdList.Length; ++i)
        {
            m_3DController.SetPlayerChips(gameStart.playerIdList[i].charId, gameStart.playerIdList[i].totalJetton);
            if (gameStart.playerIdList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_BET)
            {
                sendBet.betType = (int)DominoProto.enTPBetState.enTPBetState_BET;
                sendBet.betCount = gameStart.playerIdList[i].iTurnJetton;
                sendBet.totalJetton = gameStart.playerIdList[i].totalJetton;
                sendBet.iCharId = gameStart.playerIdList[i].charId;
                sendBet.allPacketJetton = gameStart.playerIdList[i].allPacketJetton;
                ProcessSendBet(sendBet, false);
                if (hasShowNewLineText == 0)
                {
                    AddBetHistory(string.Empty, sendBet.betType, sendBet.betCount);
                    hasShowNewLineText = 1;
                }
            }
        }
        // Stack totals are applied again after the replay, so each seat ends on the value from the
        // start message.
        for (int i = 0; i < gameStart.playerIdList.Length; ++i)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].SetGoldDisplay(gameStart.playerIdList[i].totalJetton, false);
            m_3DController.SetPlayerChips(gameStart.playerIdList[i].charId, gameStart.playerIdList[i].totalJetton);
        }

        //手牌状态先放在开始，因为ProcessSendBet有使用
        for (int i = 0; i < gameStart.playerIdList.Length; ++i)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].GetComponent<UIPointPlayer>().IsPlayerFold = false;
        }

        //玩家D位置切换
        Debug.Log("-----------D切换位置开始-----------");
        // The D marker still active from the last hand is located so the new one can animate from
        // its position. Without one, the marker simply appears.
        int findChair = -1;
        Transform formerDTransform = null;
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            formerDTransform = mGamePlayerList[i].FindActiveDTransform();
            if (formerDTransform != null)
            {
                findChair = i;
                break;
            }
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetDPlayer(false);
        }
        if (findChair >= 0)
        {
            mGamePlayerList[gameStart.button].SetDPlayer(true, formerDTransform, false).OnComplete(() =>
            {
                Debug.Log("-----------D切换位置动画播放完毕-----------");
            });
        }
        else
        {
            // just show dealer position.
            mGamePlayerList[gameStart.button].SetDPlayer(true).OnComplete(() =>
            {
            });
        }
        m_3DController.SetDShow(gameStart.button, true);

        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_GAME_START));
    }
    //发牌    
    private void ProcessSendHandCard(SC_SUBS_SEND_HAND_CARD sendHandCard)
    {
        // Stops PK animations and records the message; the first turn also stops the shuffle.
        StopPkCor();
        if (sendHandCard.isFirstTurn)
        {
            StartXipaiAnimation(false);
        }
        mSendHandCard = sendHandCard;

        List<int> sortPlayerLst = new List<int>();
        // Uses the same dealing order as SendCardAnimation: seats after the dealer first, wrapping
        // round to the dealer, skipping those not in the hand or folded.
        for (int i = mZhuangJiaChair + 1; i < mGamePlayerList.Count; i++)
        {

            if (mGamePlayerList[i].IsInGamePlayer() && !mGamePlayerList[i].IsPlayerFold)
            {

                sortPlayerLst.Add(mGamePlayerList[i].ChairId);
            }
        }
        for (int i = 0; i < mZhuangJiaChair + 1; i++)
        {

            if (mGamePlayerList[i].IsInGamePlayer() && !mGamePlayerList[i].IsPlayerFold)
            {

                sortPlayerLst.Add(mGamePlayerList[i].ChairId);
            }
        }

        int startShowCard = 0;
        int nCurPlayerCardNum = 4;
        // The first turn deals three cards per player from slot 0; later turns deal one card into
        // slot 3.
        if (sendHandCard.isFirstTurn)
        {
            startShowCard = 0;
            nCurPlayerCardNum = 3;

        }
        else
        {
            startShowCard = 3;
            nCurPlayerCardNum = 1;
        }

        m_3DController.SendCardWithAni(sortPlayerLst.ToArray(), sendHandCard.cardList, startShowCard, nCurPlayerCardNum, 0, sendHandCard.isFirstTurn);
    }
    //一轮轮到谁说话_sc
    private void ProcessNoticeBet(SC_SUBS_NOTICE_BET noticeBet)
    {
        // Dealing is cut short so every card is in place before the turn starts.
        StopPkCor();
        m_3DController.StopSendCard();
        mGame4PlayerArray[0].RefreshCardPoint();
        int iCharID = noticeBet.iCharId;
        int remaindSec = noticeBet.remaindSec;

        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        Debug.LogError("MyChairId:" + iMasterChair + ":" + noticeBet.iCharId);
        // Moving the check-card deadline one second into the past makes Update blank the
        // countdown.
        mCheckCardEndTime = Time.realtimeSinceStartup - 1;

        if (iMasterChair == iCharID)
        {
            ShowTips(GetTipsContent(noticeBet));
        }

        // Starts the turn timer only for a positive remaining time, passing that time as both the
        // remaining and the total seconds.
        if (remaindSec > 0)
        {
            m_3DController.PlayTimeCutDown(iCharID, remaindSec, remaindSec);
        }

        // Only the local player's turn opens the turn bar, with the chair's current turn bet as
        // the minimum and its stack as the chips. Any other player's turn closes the bar.
        if (iMasterChair == iCharID)
        {
            if (mUserBar != null)
            {
                mUserBar.Close();
            }

            if (mTurnBar != null)
            {
                long minNextBet = mGamePlayerList[iCharID].GetTurnBet();
                long chips = mGamePlayerList[iCharID].GetPlayerJetton();
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_TRUN_ON));
                mTurnBar.Open(noticeBet, minNextBet, chips);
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
    /// Later checks override earlier ones, so all-in beats call and call beats check. With check
    /// shown, a call of 50 and an all-in of 0, the call text with 50 is returned. With no option
    /// set, an empty string is returned.
    /// </summary>
    string GetTipsContent(SC_SUBS_NOTICE_BET noticeBet)
    {
        //消息分为check、call、backIn、max
        bool isCheck = noticeBet.bShowCheck;
        bool isCall = noticeBet.bShowBet;
        long callValue = noticeBet.callValue;
        long allInValue = noticeBet.iAllInVal;
        string tips = string.Empty;
        if (isCheck)
            tips = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_TIPS_NOTE_2);
        if (callValue > 0)
            tips = string.Format(LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_TIPS_NOTE_1), callValue);
        if (allInValue > 0)
            tips = string.Format(LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_TIPS_NOTE_0), allInValue);
        return tips;
    }
    //有人下注_sc
    private void ProcessSendBet(SC_SUBS_SEND_BET sendBet, bool isAddHistory = true)
    {
        // isAddHistory is false when ProcessGameStart replays blinds, because those get their own
        // history line.
        StopPkCor();
        UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CONFIRMPAGE);
        long betCount = sendBet.betCount;
        int betType = sendBet.betType;
        int iCharID = sendBet.iCharId;
        long totalJetton = sendBet.totalJetton;
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();

        // Passes enTPBetState_MAXIMUM as the bet type when the player has no chips left.
        if (isAddHistory == true)
        {
            AddBetHistory(mGamePlayerList[iCharID].GetPlayerName(), (sendBet.totalJetton <= 0) ? (int)DominoProto.enTPBetState.enTPBetState_MAXIMUM : sendBet.betType, sendBet.betCount);
        }
        m_3DController.CloseTimeCutDownAnimation(iCharID);

        // For the local player, the turn bar closes and the wallet coin updates. Folding with a
        // stack below the room maximum re-enables the add-chips button.
        if (iMasterChair == iCharID)
        {
            if (mTurnBar != null)
            {
                mTurnBar.Close();
            }

            LoginManager.GetInstance().SetMyCoin(sendBet.allPacketJetton);
            if (betType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
            {
                FixRoomTexasInfo fixInfo = JsonUtility.FromJson<FixRoomTexasInfo>(LobbyManager.GetInstance().roomEnterBody.roomInfo.fixRoomPrivate);
                if (fixInfo.maxGold > sendBet.totalJetton)
                {
                    SetButtonStatusCannotClick(mAddChipsButton, true);
                }
            }
        }

        switch ((DominoProto.enTPBetState)betType)
        {
            case DominoProto.enTPBetState.enTPBetState_FOLD:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_FOLD));
                m_3DController.FoldCard(iCharID, true);
                mGamePlayerList[iCharID].FoldHandCard();
                break;
            case DominoProto.enTPBetState.enTPBetState_CHECK:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CHECK));
                break;
            case DominoProto.enTPBetState.enTPBetState_BACKIN_CHIP:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
                break;
            case DominoProto.enTPBetState.enTPBetState_MONEY_BACK_INTERIOR:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
                break;
            case DominoProto.enTPBetState.enTPBetState_PLAY:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
                break;
            case DominoProto.enTPBetState.enTPBetState_BET:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
                break;
            case DominoProto.enTPBetState.enTPBetState_BACK_CARD:
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
                break;
            default:
                break;
        }
        // A stack of exactly zero after the bet also plays the all-in sound.
        if (totalJetton == 0)
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ALL_IN));
        }
        mGamePlayerList[iCharID].SetGoldDisplay(totalJetton, true);
        mGamePlayerList[iCharID].UserHeadShow((DominoProto.enTPBetState)betType, betCount, false);
        m_3DController.PlayerBet((DominoProto.enTPBetState)betType, iCharID, totalJetton, betCount, true);


        // After any non-blind action, the local player's bar is recalculated, as long as that
        // player is seated, playing and not folded.
        if(sendBet.betType != (int)DominoProto.enTPBetState.enTPBetState_BET && iMasterChair >= 0 && mGamePlayerList[iMasterChair].GetIsPlaying() == true && mGamePlayerList[iMasterChair].GetBetState() != (int)DominoProto.enTPBetState.enTPBetState_FOLD)
        {
            ProcessOpenUserBar();
        }

        if ((betType == (int)DominoProto.enTPBetState.enTPBetState_MONEY_BACK_INTERIOR) && mGamePlayerList[iCharID].GetIsPlaying() == true)
        {
            mUserBar.UnSelectCallBtn();
        }
    }
    /// <summary>
    /// Compares the local stack with the highest turn bet among the other playing chairs. With a
    /// stack of 100 and a turn bet of 20: a top bet of 150 opens all-in (100 + 20 &lt;= 150), 50
    /// opens call, and 20 opens bet. A stack of zero closes the bar.
    /// </summary>
    private void ProcessOpenUserBar()
    {
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();

        if(iMasterChair < 0)
        {
            return;
        }
        long allJetton = 0;
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            if (mGamePlayerList[i].GetIsPlaying() == true && i != iMasterChair)
            {
                if (mGamePlayerList[i].GetTurnBet() > allJetton)
                {
                    allJetton = mGamePlayerList[i].GetTurnBet();
                }
            }
        }
        if (mGamePlayerList[iMasterChair].GetPlayerJetton() > 0)
        {
            if (mUserBar != null)
            {
                if ((mGamePlayerList[iMasterChair].GetPlayerJetton() + mGamePlayerList[iMasterChair].GetTurnBet()) <= allJetton)
                {
                    mUserBar.Open(UIPointUserBar.TYPE_OPEN_ALLIN);
                }
                else
                {
                    if (mGamePlayerList[iMasterChair].GetTurnBet() < allJetton)
                    {
                        mUserBar.Open(UIPointUserBar.TYPE_OPEN_CALL);
                    }
                    else
                    {
                        mUserBar.Open(UIPointUserBar.TYPE_OPEN_BET);
                    }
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
    //结算
    private void ProcessCompCardsRes(SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        // Marks the result as started, closes the bars and updates the local wallet from the
        // player results. The PK banner and the results then run in WaitTimeShowPK.
        Debug.LogError("====ProcessCompCardsRes==" + compCardsRes.GameResult.Length);
        mIsStartPlayResult = true;
        if (compCardsRes == null)
        {
            Debug.LogError("1.后台数据错误！！！");
        }
        mIsGameStart = false;
        ClearTurnChip();
        ClearBetState();

        if (mUserBar != null)
        {
            mUserBar.Close();
        }
        if (mTurnBar != null)
        {
            mTurnBar.Close();
        }

        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();

        PotCmpRes[] potCmpResList = compCardsRes.GameResult;
        if (potCmpResList == null)
        {
            Debug.LogError("2.后台数据错误！！！");
        }

        if (compCardsRes.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < compCardsRes.AllPlayerCmpRes.Length; ++i)
            {
                if (compCardsRes.AllPlayerCmpRes[i].CharId == iMasterChair)
                {
                    LoginManager.GetInstance().SetMyCoin(compCardsRes.AllPlayerCmpRes[i].allPacketJetton);
                }
            }
        }

        // Any earlier PK run is stopped first, so only one banner coroutine exists at a time.
        if (mTablePKGo != null)
        {
            StopPkCor();
            pkCoroutine = StartCoroutine(WaitTimeShowPK(compCardsRes));
        }

    }
    /// <summary>
    /// Waits half a second with the banner shown. When the first pot was not won at showdown, the
    /// banner scales up over mPkTweenTime and stays for mPkWaitTime before being reset. Table chips
    /// are then cleared, mGameResultControl takes the result, and one history line is added per
    /// player.
    /// </summary>
    private IEnumerator WaitTimeShowPK(SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        mTablePKGo.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        if (compCardsRes.GameResult.Length > 0 && compCardsRes.GameResult[0].winNoticeType != (int)enWinType.SHOWDOWN)
        {
            mPkGoTweener = mTablePKGo.transform.DOScale(mPkGoTf[1].localScale, mPkTweenTime).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                mPkGoTweener = null;
            });

            yield return new WaitForSeconds(mPkTweenTime + mPkWaitTime);
            ResetPkPosition(0);
        }

        m_3DController.ClearChips();
        pkCoroutine = null;
        mGameResultControl.SetResultData(compCardsRes, this);

        for (int i = 0; i < compCardsRes.AllPlayerCmpRes.Length; ++i)
        {
            AddPlayCardHistory(compCardsRes.AllPlayerCmpRes[i].nickName, compCardsRes.AllPlayerCmpRes[i].cardList, compCardsRes.AllPlayerCmpRes[i].cardType);
        }
    }
    /// <summary>
    /// Puts the banner and its text back on the anchor at index and hides both.
    /// </summary>
    private void ResetPkPosition(int index)
    {
        mTablePKGo.transform.position = mPkGoTf[index].position;
        mTablePKGo.transform.localScale = mPkGoTf[index].localScale;
        if (mTablePkTxt != null)
        {
            mTablePkTxt.transform.position = mPkTxtTf[index].position;
        }
        mTablePKGo.SetActive(false);
        mTablePkTxt.SetActive(false);
    }
    /// <summary>
    /// Called at the start of most message handlers so a stale PK banner or result sequence never
    /// overlaps the next hand. Tweens are killed with completion so their end state is applied, and
    /// mGameResultControl is always stopped.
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
        if(pkCoroutine != null)
        {
            StopCoroutine(pkCoroutine);
            pkCoroutine = null;
            ResetPkPosition(0);

        }
        mGameResultControl.Stop();
    }

    /// <summary>
    /// Plays one pot. Every chair's timer and win state is reset, then each winner found by player
    /// id gets the win animation and chips. mAllGameChip drops by each win, never below zero, and
    /// the table total counts down to it.
    /// </summary>
    private void PlayResultAnimation(TexaspokerProto.PotCmpRes potCmpRes, float fAnimationTime, bool isLastOne)
    {
        if (potCmpRes == null)
        {
            Debug.LogError("3.后台数据错误！！！");
        }

        CmpPlayer[] cmpPlayerList = potCmpRes.CmpPlayerList;
        if (cmpPlayerList == null)
        {
            Debug.LogError("4.后台数据错误！！！");
        }

        Debug.LogError("cmpPlayerList:" + cmpPlayerList.Length + ":" + potCmpRes.winNoticeType + ":" + potCmpRes.WinnerList.Length);
        for (int i = 0; i < cmpPlayerList.Length; ++i)
        {
            Debug.LogError("cmp:" + i + ":" + cmpPlayerList[i].CharId + ":" + cmpPlayerList[i].winJetton + ":" + cmpPlayerList[i].cardList.Length + ":" + potCmpRes.ShowKeyCard.Length);
            for (int j = 0; j < cmpPlayerList[i].cardList.Length; ++j)
            {
                Debug.LogError("cmpIn:" + i + ":" + j + ":" + cmpPlayerList[i].cardList[j] + ":" + cmpPlayerList[i].cardType);
            }
        }
        for (int i = 0; i < potCmpRes.ShowKeyCard.Length; ++i)
        {
            Debug.LogError("keyCard:" + i + ":" + potCmpRes.ShowKeyCard[i]);
        }
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            m_3DController.CloseTimeCutDownAnimation(i);
            mGamePlayerList[i].InitPlayerWin();
        }
        IxlaRio.UIPointPlayer s_UIGamePlayer = null;
        for (int i = 0; i < cmpPlayerList.Length; ++i)
        {
            s_UIGamePlayer = GetRightGamePlayer(cmpPlayerList[i].playerid);
            if (s_UIGamePlayer != null)
            {
                s_UIGamePlayer.ResultShowWinAnimation(potCmpRes);
                long winChips = cmpPlayerList[i].winJetton;
                long nowChips = cmpPlayerList[i].totalJetton;
                mAllGameChip -= winChips;
                if (mAllGameChip < 0)
                {
                    mAllGameChip = 0;
                }
                ChangeTextCount(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);

                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_GET_CHIPS));
                m_3DController.PlayerWinChips(s_UIGamePlayer.ChairId, winChips, nowChips, cmpPlayerList[i].feeJetton, true);
            }
        }
        // Only the last pot hides the pot stacks and resets their labels.
        if (isLastOne == true && mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf == true)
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

        // A single player who won without a showdown skips the card reveal, so no cards are
        // greyed.
        if (cmpPlayerList.Length == 1 && cmpPlayerList[0].directOver == true)
        {
            return;
        }

        // All cards are greyed first; each compared player then highlights its cards against the
        // pot's key cards.
        int[] showPokerList = potCmpRes.ShowKeyCard;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].PokerAllGray();
        }
        for (int i = 0; i < cmpPlayerList.Length; ++i)
        {
            s_UIGamePlayer = GetRightGamePlayer(cmpPlayerList[i].playerid);
            if (s_UIGamePlayer != null)
            {
                s_UIGamePlayer.ProcessResultPokerInfo(cmpPlayerList[i], showPokerList);
            }
        }
    }
    /// <summary>
    /// Returns the first active widget with this player id, or null if there is none.
    /// </summary>
    private UIPointPlayer GetRightGamePlayer(string playerId)
    {
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            if (mGamePlayerList[i].gameObject.activeSelf == true && mGamePlayerList[i].GetPlayerId() == playerId)
            {
                return mGamePlayerList[i];
            }
        }
        return null;
    }
    #region subscribe game status
    //断线重连，观战进此
    private void ProcessGameStatus(SC_SUBS_GAME_STATUS gameStatus, bool isStartCheckCountDown)
    {
        // Restores the table from a status snapshot on entry, on reconnect or while watching. Hand
        // state, timers, bars and pot stacks are reset before the snapshot's values are applied.
        mSendHandCard = null;
        mZhuangJiaChair = gameStatus.button;
        ClearTurnChip();
        mCheckCardTimeText.text = string.Empty;
        mCheckCardEndTime = 0;
        mGameResultControl.Stop();
        ClearBetState();
        SetButtonStatusCannotClick(mAddChipsButton, false);
        ClearIsPlaying();
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsInGamePlayer())
            {
                mGamePlayerList[i].InitStatus();
            }
        }
        m_3DController.ResetStatus(true);

        mRoomUniqueId.text = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_ROOMID_PRE) + gameStatus.gameUniqueId;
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
            for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf == true)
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
        // show tableChips anim
        long curTableBetOther = 0;
        // Each non-zero pot opens a new stack at full scale with its amount and chips, while every
        // pot, zero or not, adds to the total.
        if (gameStatus.potShow != null)
        {
            for (int i = 0; i < gameStatus.potShow.Length; i++)
            {
                curTableBetOther += gameStatus.potShow[i];
                if (gameStatus.potShow[i] != 0)
                {
                    GameObject chipRoot = GetLastAllinTableChips(true).transform.parent.gameObject;
                    chipRoot.transform.localScale = new Vector3(1f, 1f, 1f);
                    GetLastAllinTableChips().text = MoneyConvert.GetThousandsSeparator(gameStatus.potShow[i]);
                    UpdateGameChipWidth(GetLastAllinTableChips());
                    UpdateGameChipImage(gameStatus.potShow[i], chipRoot, true, 0f, false);
                    m_3DController.SetTableBet(i, gameStatus.potShow[i]);
                }
            }
        }

        // The table total is shown padded to nine digits, so 1500 becomes "000001500". It also
        // seeds mAllGameChip for later pot updates.
        mTableJackPotText.text = curTableBetOther.ToString().PadLeft(9, '0');
        m_3DController.SetTableBetCount(curTableBetOther);
        
        mAllGameChip = curTableBetOther;
        Debug.LogError("allGameChip:" + mAllGameChip);

        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        //setDButton, ProcessGameStatus
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetDPlayer(false);
        }
        Debug.LogError("Dutton:" + gameStatus.button + ":" + iMasterChair);
        // The D marker is placed directly, without animation.
        mGamePlayerList[gameStatus.button].SetDPlayer(true, null, true).OnComplete(() =>
        {
        });
        m_3DController.SetDShow(gameStatus.button, false);
        mIsGameStart = false;

        // Per-chair state is restored only while a hand is being played.
        if (gameStatus.gameStatus == (int)DominoProto.enGameState.enGameState_playing)
        {
            for (int i = 0; i < gameStatus.chairStatusList.Length; ++i)
            {
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(gameStatus.chairStatusList[i].iTurnJetton);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetBetState(gameStatus.chairStatusList[i].betType);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetIsPlaying(gameStatus.chairStatusList[i].isPlaying);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetGoldDisplay(gameStatus.chairStatusList[i].totalJetton, false);

                // A positive bet state shows the turn bet beside the head, except for an all-in
                // with no chips this turn, which shows nothing. A fold also masks the head and
                // folds the cards. A zero or negative state with a positive turn bet is shown
                // using the fold display.
                if (gameStatus.chairStatusList[i].betType > 0)
                {
                    if (gameStatus.chairStatusList[i].iTurnJetton == 0 && gameStatus.chairStatusList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_MAXIMUM)
                    {
                    }
                    else if (gameStatus.chairStatusList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetShowHeadMaskShow();
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].FoldHandCard();
                        m_3DController.FoldCard(gameStatus.chairStatusList[i].charId, false);

                        if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                        {
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].UserHeadShow(DominoProto.enTPBetState.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton, true);
                        }
                    }
                    else
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].UserHeadShow((DominoProto.enTPBetState)gameStatus.chairStatusList[i].betType, gameStatus.chairStatusList[i].iTurnJetton, true);
                    }
                    m_3DController.SetPlayerBet((DominoProto.enTPBetState)gameStatus.chairStatusList[i].betType, gameStatus.chairStatusList[i].charId, gameStatus.chairStatusList[i].iTurnJetton);
                }
                else if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].UserHeadShow(DominoProto.enTPBetState.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton, true);
                    m_3DController.SetPlayerBet((DominoProto.enTPBetState)gameStatus.chairStatusList[i].betType, gameStatus.chairStatusList[i].charId, gameStatus.chairStatusList[i].iTurnJetton);
                }

                if (gameStatus.chairStatusList[i].isPlaying == false)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].SetShowHeadMaskShow();
                }
                if (gameStatus.chairStatusList[i].isPlaying == true)
                {
                    mIsGameStart = true;
                }
                m_3DController.SetChairStatus(gameStatus.chairStatusList[i].charId, gameStatus.chairStatusList[i]);
            }

            // During a hand, a local player who is seated but not playing is marked as waiting for
            // the next hand when IsZeroPlayer is true.
            if (mIsGameStart == true)
            {
                AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
                for (int i = 0; i < mGamePlayerList.Count; ++i)
                {
                    if (mGamePlayerList[i].IsZeroPlayer() && mGamePlayerList[i].GetIsPlaying() == false && mGamePlayerList[i].GetPlayerId() == baseInfo.id)
                    {
                        mGamePlayerList[i].SetWaitGameNext(true);
                    }
                }
            }
            // True once dealing has finished, meaning no deal time remains.
            bool isShowCard = gameStatus.leftSendCardTime <= 0;//handCardSendTime
            bool isCardPosition = true;//自己是否已经显示
            if (gameStatus.gamePlayingStatus >= 2)
            {
                ShowOtherPlayerCardImmediately(gameStatus);
            }
            if (gameStatus.gamePlayingStatus >= 3 && gameStatus.leftCheckCardTime4 > 0)
            {
                // From stage 3 on, a positive check-card time is divided by 1000 and added to the
                // current realtime to give the deadline, with the 8-second window.
                mCheckCardEndTime = (gameStatus.leftCheckCardTime4 / 1000) + Time.realtimeSinceStartup;
                mCountAllTime = mCountTableTime;
                mCountSubTime = 0;
            }
            else
            {
                mCountAllTime = 0;
                mCountSubTime = 0;
            }
            if (gameStatus.gamePlayingStatus == 1)
            {
                StartXipaiAnimation(true);
            }
            for (int i = 0; i < gameStatus.chairStatusList.Length; ++i)
            {
                if (gameStatus.chairStatusList[i].isPlaying == true)
                {
                    if (gameStatus.chairStatusList[i].charId == iMasterChair)
                    {
                        if(gameStatus.chairStatusList[i].betType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
                        {
                            FixRoomTexasInfo fixInfo = JsonUtility.FromJson<FixRoomTexasInfo>(LobbyManager.GetInstance().roomEnterBody.roomInfo.fixRoomPrivate);
                            if (fixInfo.maxGold > gameStatus.chairStatusList[i].totalJetton)
                            {
                                SetButtonStatusCannotClick(mAddChipsButton, true);
                            }
                        }
                        else
                        {
                            CloseTakeInCoinPage();
                        }
                        if (gameStatus.chairStatusList[i].lastTurnBuyJackpot > 0)
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                            mLastTurnBuyJackPotValue.text = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BOUGHT_JACKPOT) + gameStatus.chairStatusList[i].lastTurnBuyJackpot;
                        }
                        else
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                        }

                        mSendHandCard = new SC_SUBS_SEND_HAND_CARD();
                        mSendHandCard.cardList = gameStatus.chairStatusList[i].holeCards;

                        Debug.LogError("isShowCard:" + gameStatus.leftSendCardTime + "isShowCard :" + isShowCard + " gameStatus.gamePlayingStatus: " + gameStatus.gamePlayingStatus);
                        // While dealing is still running, the local cards are laid down without
                        // animation: three before stage 4, four from stage 4 on. isCardPosition
                        // then keeps the dealing animation below from running.
                        if (!isShowCard && gameStatus.gamePlayingStatus >= 2)
                        {

                            int showCardIndex = gameStatus.gamePlayingStatus < 4 ? 3 : 4;
                            m_3DController.SendCardWithoutAni(gameStatus.chairStatusList[i].charId, gameStatus.chairStatusList[i].holeCards, showCardIndex);
                            isCardPosition = false;
                        }
                        else if (gameStatus.gamePlayingStatus != 1)
                        {
                            // Once dealing is over, three cards are shown, or four when
                            // throughCardShow is not -1, in which case that card is opened first.
                            int showCardNum = 3;
                            if (gameStatus.chairStatusList[i].throughCardShow != -1)
                            {
                                showCardNum = 4;

                                m_3DController.OpenLastCard(gameStatus.chairStatusList[i].charId, gameStatus.chairStatusList[i].throughCardShow, false, false, false);
                            }
                            m_3DController.SendCardWithoutAni(gameStatus.chairStatusList[i].charId, mSendHandCard.cardList, showCardNum);
                        }
                        // With all four cards known, the hand type label appears at once.
                        if (mSendHandCard.cardList.Length == 4)
                        {
                            string showCardTypeStr = IxlaRio.UIPointCardTypeJudgeLogic.GetCardTypeStr(mSendHandCard.cardList);
                            mGamePlayerList[iMasterChair].SetCardTypeShow(showCardTypeStr, 0f);
                        }
                        break;
                    }
                    else
                    {
                        if (gameStatus.chairStatusList[i].throughCardShow != -1)
                        {
                            m_3DController.OpenLastCard(gameStatus.chairStatusList[i].charId, gameStatus.chairStatusList[i].throughCardShow, false, false, false);
                        }
                    }
                }
            }
            // If dealing is still running and the local cards were not laid down, the rest of the
            // deal is animated, treated as the first turn before stage 4.
            if (isShowCard == false && isCardPosition == true)
            {
                if (gameStatus.gamePlayingStatus >= 2)
                {
                    SendCardAnimation(null, gameStatus.leftSendCardTime, (gameStatus.gamePlayingStatus < 4) ? true : false);
                }
            }
            int iMasterCharId = LobbyManager.GetInstance().GetMasterChairIDReal();
            // The turn notice is replayed only when it is the local player's turn. Otherwise the
            // local bar is recalculated for a seated, playing, unfolded player.
            if (gameStatus.noticeBet != null && iMasterCharId == gameStatus.curOpChair)
            {
                ProcessNoticeBet(gameStatus.noticeBet);
            }

            if (iMasterCharId != gameStatus.curOpChair)
            {

                if (iMasterChair >= 0)
                {
                    Debug.LogError("mastPlaying:" + mGamePlayerList[iMasterChair].GetIsPlaying());
                    if (mGamePlayerList[iMasterChair].GetIsPlaying() == true && mGamePlayerList[iMasterChair].GetBetState() != (int)DominoProto.enTPBetState.enTPBetState_FOLD)
                    {
                        ProcessOpenUserBar();
                    }
                }
            }
            // The current turn timer resumes with its remaining and total seconds.
            if (gameStatus.curOpRemainSec > 0 && gameStatus.curOpChair >= 0)
            {
                m_3DController.PlayTimeCutDown(gameStatus.curOpChair, gameStatus.curOpRemainSec, gameStatus.curOpAllSce);
            }
        }

        //显示个人买Jackpot的状态
        int curYouHaveChose = 0;
        // The local jackpot choice defaults to 0 when the local chair is not in the snapshot.
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == iMasterChair)
            {
                curYouHaveChose = gameStatus.chairStatusList[i].thisTurnBuyJackpot;
            }
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.SetBuyChoose(curYouHaveChose);
        }

        // The wallet coin comes from the local chair's entry. Without one, myAllPackageMoney is
        // used when it is zero or more.
        bool setCoinTemp = false;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == iMasterChair)
            {
                setCoinTemp = true;
                Debug.Log("---set coin " + i + "  total is " + gameStatus.chairStatusList[i].allPacketJetton);
                LoginManager.GetInstance().SetMyCoin(gameStatus.chairStatusList[i].allPacketJetton);
                break;
            }
        }
        if (setCoinTemp == false && gameStatus.myAllPackageMoney >= 0)
        {
            Debug.Log("---set coin " + iMasterChair + "  total is " + gameStatus.myAllPackageMoney);
            LoginManager.GetInstance().SetMyCoin(gameStatus.myAllPackageMoney);
        }
        mPublicPokerList.Clear();
    }
    private void ProcessPreSelection(SC_SUBS_PRE_SELECTION preSelection)
    {
        Debug.Log("==== ProcessPreSelection ====");
        if (mUserBar != null)
        {
            mUserBar.ProcessSelect(preSelection);
        }
    }
    /// <summary>
    /// The last pot in potShow is the one being collected now; earlier entries update existing
    /// stacks. An empty list logs and changes nothing.
    /// </summary>
    private void ProcessUpdatePotList(SC_SUBS_UPDATE_POTLIST updatePotlist)
    {
        if (updatePotlist.potShow.Length <= 0)
        {
            Debug.LogError("error pot list from server !");
            return;
        }
        StopPkCor();
        int chipsChildCount = updatePotlist.potShow.Length - 1;
        for (int i = 0; i < chipsChildCount; ++i)
        {
            int index = i;
            int curChildChipsValue = 0;
            // A stack is animated only when its label, read without commas, parses and differs
            // from the server's value.
            if (int.TryParse(mGame5AllinChipsText[i].text.Replace(",", string.Empty), out curChildChipsValue) && curChildChipsValue != updatePotlist.potShow[i])
            {
                UpdateGameChipImage(updatePotlist.potShow[i], mGame5AllinChipsRoot[i], false, 0f, false);
                ChangeTextCount(updatePotlist.potShow[i], mGame5AllinChipsText[i], false, true, ()=>
                {
                    UpdateGameChipWidth(mGame5AllinChipsText[index]);
                }, 0.5f);
            }


            m_3DController.SetTableBet(i, updatePotlist.potShow[i]);
        }
        {
            long allChipsValue = 0;
            for (int i = 0; i < updatePotlist.potList.Length; ++i)
            {
                allChipsValue += updatePotlist.potList[i];
            }
            // The collected amount is the new potList total minus the running total; for example,
            // 900 after 600 gives 300. Zero reuses the last stack, while any other amount opens a
            // new one and plays the chip sound.
            long newChipCount = allChipsValue - mAllGameChip;
            mAllGameChip = allChipsValue;
            Text targetText = null;
            if (newChipCount == 0)
            {
                targetText = GetLastAllinTableChips();
            }
            else
            {
                targetText = GetLastAllinTableChips(true);
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_ADD_CHIPS));
            }

            for (int i = 0; i < mGamePlayerList.Count; ++i)
            {
                // The callback is given to every seat widget's head animation, so the chip and
                // counter updates start from those animations rather than here.
                mGamePlayerList[i].PlayUserHeadAnimation(() =>
                {
                    UpdateGameChipImage(newChipCount, null);
                    ChangeTextCount(newChipCount, targetText, false, true, () =>
                    {
                        UpdateGameChipWidth(GetLastAllinTableChips());
                    }, 0.5f);

                    ChangeTextCount(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
                }, false);

            }

        }

        // The 3D table collects bets into the last pot and then shows the running total.
        m_3DController.CollectBet(chipsChildCount, updatePotlist.potShow[chipsChildCount], true, () =>
        {
            m_3DController.SetTableBetCount(mAllGameChip);
        });

        ClearTurnChip();
    }
    /// <summary>
    /// Widens the label's parent by 8 for each character beyond six, from a base of 105:
    /// "1,234,567" has 9 characters and gives 129. The height is kept.
    /// </summary>
    public void UpdateGameChipWidth(Text chipsText)
    {
        if(chipsText.text.Length > 6){
            chipsText.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2( 105 + (chipsText.text.Length - 6) * 8, chipsText.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            chipsText.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(105f, chipsText.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// A null root means the last active pot stack. A stack collapsed to zero height by
    /// GetLastAllinTableChips is opened again before its chips start.
    /// </summary>
    private void UpdateGameChipImage(long curChips, GameObject chipRootGo = null, bool isFromZero = false, float isWaite = 0.1f, bool isDelete = false)
    {
        if(chipRootGo == null)
        {
            chipRootGo = GetLastAllinTableChips().transform.parent.gameObject;
        }
        if(chipRootGo.GetComponent<RectTransform>().localScale == new Vector3(1, 0, 1))
        {
            chipRootGo.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

        int targetLevel = GetTargetChipsLevel(curChips);
        chipsCoroutine = StartCoroutine(ChangeChipsImage(targetLevel, true, chipRootGo, curChips, isWaite, isDelete));
    }
    /// <summary>
    /// Gives level 1 below a quarter of maxGold, 2 above a quarter up to a half, and 3 otherwise.
    /// With maxGold 4000: 600 gives 1, 1500 gives 2, and 2500 and 9000 give 3. Exactly 1000 matches
    /// neither lower branch and also gives 3.
    /// </summary>
    public int GetTargetChipsLevel(long targetChips)
    {
        int targetLevel = 1;
        if (targetChips < mMaxGold / 4)
        {
            targetLevel = 1;
        }
        else if (mMaxGold / 4 < targetChips && targetChips <= mMaxGold / 2)
        {
            targetLevel = 2;
        }
        else if (mMaxGold / 2 < targetChips && targetChips <= mMaxGold / 4 * 3)
        {
            targetLevel = 3;
        }
        else
        {
            targetLevel = 3;
        }
        return targetLevel;
    }
    /// <summary>
    /// Steps the chip pile through levels. Children 1 to 8 of the root are the chips, so the root
    /// needs at least nine children. The thresholds are a quarter, a half, three quarters and all
    /// of maxGold.
    /// </summary>
    private IEnumerator ChangeChipsImage(int targetLevel, bool isFromZero, GameObject chipRootGo, long curChips, float isWait = 0.1f, bool isDelete = false)
    {
        chipRootGo.transform.localScale = new Vector3(1, 1, 1);

        float[] levelInt = new float[4] { mMaxGold / 4, mMaxGold / 2, mMaxGold / 4 * 3, mMaxGold };
        if (isDelete == false)
        {
            // Growth starts from level 0 when isFromZero is set, otherwise from curChipsLevel, and
            // runs only while below the target.
            int chipsLevel = isFromZero == true ? 0 : curChipsLevel;

            while (chipsLevel < targetLevel)
            {
                //主筹码关闭
                for (int i = 1; i <= 8; ++i)
                {
                    chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                }

                // Intermediate levels show all eight chips with the next level's sprite. The final
                // level shows two chips, then one more pair each time the amount passes a quarter,
                // a half and three quarters of that level's threshold. With maxGold 4000 and 1500
                // chips at level 2, the threshold is 2000, so all four pairs show.
                if (targetLevel - chipsLevel > 1)
                {
                    for (int i = 1; i <= 8; ++i)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                        yield return new WaitForSeconds(isWait);
                    }
                }
                else
                {
                    for (int i = 1; i <= 2; ++i)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                        yield return new WaitForSeconds(isWait);
                    }

                    if (curChips >= levelInt[chipsLevel] / 4)
                    {
                        for (int i = 3; i <= 4; ++i)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    if (curChips >= levelInt[chipsLevel] / 2)
                    {
                        for (int i = 5; i <= 6; ++i)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    if (curChips >= levelInt[chipsLevel] / 4 * 3)
                    {
                        for (int i = 7; i <= 8; ++i)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel + 1);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                }
                chipsLevel++;
            }
            // Only growth that did not start from zero records the level reached.
            if (isFromZero == false)
            {
                curChipsLevel = chipsLevel;
            }
        }
        else
        {
            //需要更新目标等级，（从title更新是，获取的可能改变了）（首次下降处理时会将下降第一个等级面额中下降到最底端）
            int chipsLevel = GetTargetChipsLevel(Int32.Parse(chipRootGo.transform.Find("ChipsCount").GetComponent<Text>().text.Replace(",", string.Empty)));
            while (chipsLevel >= targetLevel)
            {

                if (targetLevel - chipsLevel > 1)
                {
                    for (int i = 8; i >= 1; --i)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                        yield return new WaitForSeconds(isWait);
                    }
                }
                else
                {
                    // Each pass redraws all eight chips in the current level's sprite, then hides
                    // pairs from the top as the amount falls to three quarters, a half and a
                    // quarter of that level's threshold.
                    for (int i = 1; i <= 8; ++i)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(true);
                    }

                    for (int i = 8; i >= 7; --i)
                    {
                        chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                        chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                        yield return new WaitForSeconds(isWait);
                    }
                    if (curChips <= levelInt[chipsLevel] * 3 / 4)
                    {
                        for (int i = 6; i >= 5; --i)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    if (curChips <= levelInt[chipsLevel] / 2)
                    {
                        for (int i = 4; i >= 3; --i)
                        {
                            chipRootGo.transform.GetChild(i).GetComponent<Image>().sprite = GetChipsImage(chipsLevel);
                            chipRootGo.transform.GetChild(i).gameObject.SetActive(false);
                            yield return new WaitForSeconds(isWait);
                        }
                    }
                    if (curChips <= levelInt[chipsLevel] / 4)
                    {
                        for (int i = 2; i > 1; --i)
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
        // Cleared when the coroutine finishes.
        chipsCoroutine = null;
    }

    //侦听玩家牌
    public void ShowPlayerCard(SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        // Every player's all-in effect is switched off, and every chair except the local one turns
        // its cards face up.
        TexaspokerProto.CmpPlayer[] playerRes = compCardsRes.AllPlayerCmpRes;
        int iMaster = LobbyManager.GetInstance().GetMasterChairIDReal();
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            mGamePlayerList[i].SetNotShowAllInEffect();
        }
        for (int i = 0; i < playerRes.Length; i++)
        {
            if (iMaster != playerRes[i].CharId)
            {
                m_3DController.OpenCard(playerRes[i].CharId, playerRes[i].holeCards, true);
            }
        }
    }
    /// <summary>
    /// The history line treats the first compared player as the pot's winner, and uses the last-pot
    /// template for the final pot.
    /// </summary>
    public void ShowPot(TexaspokerProto.PotCmpRes potCmpRes, bool isLastOne)
    {
        PlayResultAnimation(potCmpRes, 4, isLastOne);
        int winType = isLastOne == true ? (int)enLanguage_Domino.KEY_GAME5_MOVEHISTORY_WIN_LASTPOT : (int)enLanguage_Domino.KEY_GAME5_MOVEHISTORY_WIN_POT;
        AddWinHistory(potCmpRes.CmpPlayerList[0].nickName, winType, potCmpRes.CmpPlayerList[0].winJetton, potCmpRes.CmpPlayerList[0].feeJetton, potCmpRes.CmpPlayerList[0].cardType, potCmpRes.CmpPlayerList[0].cardList);
    }
    public void EndShow()
    {
        // Acts only once a result has started, so a late end callback does not clear a new hand.
        if (mIsStartPlayResult == true)
        {
            mGameResultControl.Stop();
            ClearAll();
            m_3DController.ResetStatus(false);
            m_3DController.CollectBothCard(true);
        }
    }
    /// <summary>
    /// Opens the jackpot win page and plays the sound, passing 3 to the page along with the
    /// winnings.
    /// </summary>
    public void ShowJackPotWin(TexaspokerProto.JackpotRes jackpotRes)
    {
        Debug.LogError("showJackPotWin");
        GameObject pageObj = UGUITools.Push(UGUITools.S_GAME5_JACKPOTPAGE, false);
        if (pageObj != null)
        {
            UIPointWinJackpotPage script = pageObj.GetComponent<UIPointWinJackpotPage>();
            if (script != null)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_JACKPOT));
                script.OpenWinJackpotPage(jackpotRes.winJetton, 3);
            }
        }
    }
    /// <summary>
    /// Sets each player's final stack on both the seat widget and the 3D table, matched by player
    /// id.
    /// </summary>
    public void SetResultFinalJetton(TexaspokerProto.CmpPlayer[] AllPlayerCmpRes)
    {
        if (AllPlayerCmpRes != null)
        {
            UIPointPlayer s_UIGamePlayer = null;
            for (int i = 0; i < AllPlayerCmpRes.Length; ++i)
            {
                s_UIGamePlayer = GetRightGamePlayer(AllPlayerCmpRes[i].playerid);
                if (s_UIGamePlayer != null)
                {
                    s_UIGamePlayer.SetChips(AllPlayerCmpRes[i].totalJetton);
                    m_3DController.SetPlayerChips(s_UIGamePlayer.ChairId, AllPlayerCmpRes[i].totalJetton);
                }
            }
        }

    }
    #endregion
    #region set event
    private void HandleUpdateRoomDataEvent(int iEventID, System.Object args)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        this.UpdateRoomInfo();
    }
    private void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        // The first switch checks the sequence number of each command that carries one; mute,
        // status and last-card messages skip the check. Public-card messages pass the check but do
        // nothing afterwards, and any message that triggers a revert is dropped.
        Game5_EventArgs_GameMsg gameMsgArgs = (Game5_EventArgs_GameMsg)args;
        DominoProto.command enCmd = (DominoProto.command)gameMsgArgs.iCmd;
        bool isUpdateRoom = false;
        switch (enCmd)
        {
            case DominoProto.command.SUBS_ADD_CHIPS:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mAddChips.logicSeq);
                break;
            case DominoProto.command.SUBS_GAME_START:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mGameStart.logicSeq);
                break;
            case DominoProto.command.SUBS_SEND_HAND_CARD:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mSendHandCard.logicSeq);
                break;
            case DominoProto.command.SUBS_SEND_PUBLIC_CARDS:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mSendPublicCard.logicSeq);
                break;
            case DominoProto.command.SUBS_NOTICE_BET:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mNoticeBet.logicSeq);
                break;
            case DominoProto.command.SUBS_SEND_BET:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mSendBet.logicSeq);
                break;
            case DominoProto.command.SUBS_COMP_CARDS_RES:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mCompCardsRes.logicSeq);
                break;
            case DominoProto.command.SUBS_UPDATE_POTLIST:
                isUpdateRoom = ProcessNeedRevertGame(gameMsgArgs.mUpdatePotlist.logicSeq);
                break;
        }
        if (isUpdateRoom == true)
        {
            return;
        }

        switch (enCmd)
        {
            case DominoProto.command.SUBS_ADD_CHIPS:
                ProcessAddChips(gameMsgArgs.mAddChips);
                break;
            case DominoProto.command.SUBS_GAME_START://开始游戏
                ProcessGameStart(gameMsgArgs.mGameStart);
                break;
            case DominoProto.command.SUBS_SEND_HAND_CARD:
                ProcessSendHandCard(gameMsgArgs.mSendHandCard);
                break;
            case DominoProto.command.SUBS_SEND_PUBLIC_CARDS:
                break;
            case DominoProto.command.SUBS_NOTICE_BET:
                ProcessNoticeBet(gameMsgArgs.mNoticeBet);
                break;
            case DominoProto.command.SUBS_SEND_BET:
                ProcessSendBet(gameMsgArgs.mSendBet);
                break;
            case DominoProto.command.SUBS_COMP_CARDS_RES:
                ProcessCompCardsRes(gameMsgArgs.mCompCardsRes);
                break;
            case DominoProto.command.SUBS_GAME_MUTE:
                break;
            case DominoProto.command.SUBS_GAME_STATUS:
                break;
            case DominoProto.command.SUBS_UPDATE_POTLIST:
                ProcessUpdatePotList(gameMsgArgs.mUpdatePotlist);
                break;
            case DominoProto.command.SUBS_SHOW_LAST_CARD://个人消息
                ProcessCardFly(gameMsgArgs.mShowLastCard);
                break;
        }
    }

    /// <summary>
    /// The turn bet is read before InitStandUp clears the seat, so those chips can be passed to it.
    /// A local stand-up switches the screen to watch mode and disables add-chips.
    /// </summary>
    private void HandleUpdateStandUpEvent(int iEventID, System.Object args)
    {
        Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();

        EventArgs_StandUp argsStandUp = (EventArgs_StandUp)args;

        if (ProcessNeedRevertGame(argsStandUp.standUpInfo.logicSeq))
        {
            return;
        }

        int iStandUpChairId = argsStandUp.iChairID;

        AddStandUpHistory(mGamePlayerList[iStandUpChairId].GetPlayerName());
        long playerJetton = mGamePlayerList[iStandUpChairId].GetTurnBet();
        if (mGamePlayerList[iStandUpChairId].IsZeroPlayer() == true)
        {

            mGamePlayerList[iStandUpChairId].InitMode(enPlayerMode.enPlayerMode_Watch, true);

            m_3DController.InitMode(enPlayerMode.enPlayerMode_Watch);
            CloseTakeInCoinPage();
            SetButtonStatusCannotClick(mAddChipsButton, false);
        }

        SC_CMD_ROOM_ENTER_body mEnterBody = LobbyManager.GetInstance().roomEnterBody;
        RoomMember[] roomMemberListOrg = mEnterBody.memberlist;
        // The member is removed by copying every other member into an array one shorter. A chair
        // with no member leaves the list unchanged.
        for (int i = 0; i < roomMemberListOrg.Length; ++i)
        {
            if (roomMemberListOrg[i].chair == iStandUpChairId)
            {
                // 离开玩家改变
                mEnterBody.memberlist = new RoomMember[roomMemberListOrg.Length - 1];
                int iTmpCount = 0;
                for (int j = 0; j < roomMemberListOrg.Length; ++j)
                {
                    if (roomMemberListOrg[j].chair != iStandUpChairId)
                    {
                        mEnterBody.memberlist[iTmpCount] = roomMemberListOrg[j];
                        ++iTmpCount;
                    }
                }
                break;
            }
        }

        if (mUserBar != null)
        {
            mUserBar.Close();
        }

        mGamePlayerList[iStandUpChairId].InitStandUp(playerJetton);
        m_3DController.InitStandUp(iStandUpChairId, playerJetton);

        UpdateChatButton();
        
        //host rebuy not enough to stand up.
        if (argsStandUp.standUpInfo.reason != null
            && argsStandUp.standUpInfo.reason.Length > 0
            && argsStandUp.standUpInfo.chair == iMasterChair)
        {
            // A numeric reason above zero for the local chair is shown as a tip; the reason must
            // parse as an integer.
            if (int.Parse(argsStandUp.standUpInfo.reason) > 0)
            {
                GameManager.ShowReasonType(argsStandUp.standUpInfo.reason, GameManager.enMessageType.enType_Tip, string.Empty);
            }
        }
    }
    /// <summary>
    /// Fills a localized template with the name and amount. AddSitdownHistory, AddStandUpHistory
    /// and AddGameStart fill their templates the same way.
    /// </summary>
    private void AddAddChipsHistory(string playerName, long addToChips)
    {
        string tempStr = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_ADDCHIPS);
        tempStr = tempStr.Replace(MOVEHIS_KEY_NAME, playerName);
        tempStr = tempStr.Replace(MOVEHIS_KEY_MONEY, addToChips.ToString());
        AddMoveHistoryStr(tempStr);
    }
    /// <summary>
    /// Maps each bet state to its history template; an unknown state logs and adds nothing.
    /// </summary>
    private void AddBetHistory(string playerName, int betType, long betCount)
    {
        enLanguage_Domino curType;
        if (betType == (int)DominoProto.enTPBetState.enTPBetState_FOLD)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_FORD;

        }
        else if (betType == (int)DominoProto.enTPBetState.enTPBetState_CHECK)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_CHECK;
        }
        else if (betType == (int)DominoProto.enTPBetState.enTPBetState_MAXIMUM)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_ALLIN;
        }
        else if (betType == (int)DominoProto.enTPBetState.enTPBetState_BACKIN_CHIP)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_CALL;
        }
        else if (betType == (int)DominoProto.enTPBetState.enTPBetState_MONEY_BACK_INTERIOR)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_RAISE;
        }
        else if (betType == (int)DominoProto.enTPBetState.enTPBetState_PLAY)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_BET;
        }
        else if (betType == (int)DominoProto.enTPBetState.enTPBetState_BET)
        {
            curType = enLanguage_Domino.KEY_GAME5_MOVEHISTORY_BLIND;
        }
        else
        {
            Debug.LogError("Wrong!!! no BetType:" + betType);
            return;
        }

        string tempStr = LocManager.GetInstance().GetText(curType);
        tempStr = tempStr.Replace(MOVEHIS_KEY_NAME, playerName);
        tempStr = tempStr.Replace(MOVEHIS_KEY_MONEY, betCount.ToString());
        AddMoveHistoryStr(tempStr);
    }
    private void AddSitdownHistory(string playerName)
    {

        string tempStr = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_SITDOWN);
        tempStr = tempStr.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistoryStr(tempStr);
    }
    private void AddStandUpHistory(string playerName)
    {

        string tempStr = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_STANDUP);
        tempStr = tempStr.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistoryStr(tempStr);
    }
    private void AddGameStart(int gameNum)
    {
        string tempStr = LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_MOVEHISTORY_GAME_START);
        tempStr = tempStr.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        // The newline separates each hand's lines in the history.
        tempStr += "\n";
        AddMoveHistoryStr(tempStr);
    }
    /// <summary>
    /// The card text sums the two digits of each card, counting a 0 digit as 10, once over the
    /// first two cards and once over the rest, and keeps each sum mod 10. Cards 12, 30 and 45 give
    /// 1+2+3+10 = 16 and 4+5 = 9, so "6/9". With null cards the placeholder is left empty.
    /// </summary>
    private void AddWinHistory(string playerName, int moveType, long winMoney, long feeJetton, int cardType, int[] bestCard)
    {
        enLanguage_Domino curType = (enLanguage_Domino)moveType;
        string tempStr = LocManager.GetInstance().GetText(curType);
        tempStr = tempStr.Replace(MOVEHIS_KEY_NAME, playerName);
        tempStr = tempStr.Replace(MOVEHIS_KEY_MONEY, MoneyConvert.GetThousandsSeparator(winMoney));
        string cardSegIndex = string.Empty;
        if (bestCard != null)
        {
            int c0 = 0;
            int c1 = 0;
            if (bestCard.Length >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    int bit1 = bestCard[i] % 10;
                    int bit2 = (bestCard[i] / 10) % 10;
                    c0 += bit2 == 0 ? 10 : bit2;
                    c0 += bit1 == 0 ? 10 : bit1;
                }
            }
            if (bestCard.Length >= 3)
            {
                for (int i = 2; i < bestCard.Length; i++)
                {
                    int bit1 = bestCard[i] % 10;
                    int bit2 = (bestCard[i] / 10) % 10;
                    c1 += bit2 == 0 ? 10 : bit2;
                    c1 += bit1 == 0 ? 10 : bit1;
                }
            }
            c0 = c0 % 10;
            c1 = c1 % 10;
            cardSegIndex = c0 + "/" + c1;
        }
        tempStr = tempStr.Replace(MOVEHIS_KEY_CARD, cardSegIndex);
        tempStr = tempStr.Replace(MOVEHIS_KEY_CARDTYPE, IxlaRio.UIPointCardTypeJudgeLogic.GetCardTypeStr(bestCard));
        tempStr = tempStr.Replace(MOVEHIS_KEY_FEE, MoneyConvert.GetThousandsSeparator(feeJetton));
        AddMoveHistoryStr(tempStr);
    }

    private void AddPlayCardHistory(string playerName, int[] cardList, int cardType)
    {
        string tempStr = string.Empty;

        if (cardList == null)
        {
            return;
        }
        // Single hands are shown as two scores: the digit sum of the first two cards mod 10 and
        // the digit sum of the rest mod 10, so cards 12, 30 and 45 give "6/9".
        if (cardType == (int)DominoProto.enTPCardType.CT_SINGLE)
        {
            int curChairScore1 = 0;
            int curChairScore2 = 0;
            if (cardList.Length >= 2)
            {
                curChairScore1 = ((cardList[0] % 10) + (cardList[0] / 10) % 10 + (cardList[1] % 10) + (cardList[1] / 10) % 10) % 10;
                for (int j = 2; j < cardList.Length; j++)
                {
                    int curBit1 = cardList[j] % 10;
                    int curBit2 = (cardList[j] / 10) % 10;
                    curChairScore2 += (curBit1 + curBit2);
                }
                curChairScore2 = curChairScore2 % 10;

            }
            tempStr = "<color=#ffffff>  " + playerName + " : </color>" + curChairScore1 + "/" + curChairScore2;
            AddMoveHistoryStr(tempStr);
            return;
        }
        // Other hand types append their localized name. An invalid type adds no line, while types
        // outside this switch add the name alone.
        tempStr = "<color=#ffffff>  " + playerName + " : </color>";

        switch (cardType)
        {
            case (int)DominoProto.enTPCardType.CT_BIG_CARDS:
                tempStr += LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                break;
            case (int)DominoProto.enTPCardType.CT_SIX_DEVIL:
                tempStr += LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD);
                break;
            case (int)DominoProto.enTPCardType.CT_SMALL_CARDS:
                tempStr += LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                break;
            case (int)DominoProto.enTPCardType.CT_TWIN_CARDS:
                tempStr += LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                break;
        }
        if (cardType != (int)DominoProto.enTPCardType.CT_INVALID)
        {
            AddMoveHistoryStr(tempStr);
        }
    }

    /// <summary>
    /// Pending line that the next UpdateRoomInfo flushes into moveHistory.
    /// </summary>
    string PlayerWinHisStr = string.Empty;
    private void AddMoveHistoryStr(string str)
    {
        // Lines are appended until the list holds 191 items. After that, each new line overwrites
        // slot curHistoryStrHeadIndex, the head moves on and wraps to 1, and slot
        // MAX_HISTOYR_STR_COUNT is set to the head index as text. Slot 0 is marked UnDone on every
        // call.
        if (moveHistory.Count >= MAX_HISTOYR_STR_COUNT+1)
        {
            moveHistory[curHistoryStrHeadIndex] = str;
            if (++curHistoryStrHeadIndex > MAX_HISTOYR_STR_COUNT)
            {
                curHistoryStrHeadIndex = 1;
            }
            if (moveHistory.Count == MAX_HISTOYR_STR_COUNT)
            {
                moveHistory.Add(curHistoryStrHeadIndex.ToString());//add tail index
            }
            else
            {
                moveHistory[MAX_HISTOYR_STR_COUNT] = curHistoryStrHeadIndex.ToString();
            }

            moveHistory[0] = UIPointChatPage.enMoveListChange.UnDone.ToString();
        }
        else
        {
            moveHistory.Add(str);
            moveHistory[0] = UIPointChatPage.enMoveListChange.UnDone.ToString();
        }
    }

    /// <summary>
    /// The jackpot purchase and chat buttons show only while the local player holds a chair.
    /// </summary>
    void UpdateChatButton()
    {
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        if (iMasterChair < 0)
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
    /// Sit-down icons show on every seat only while the local player is not in the member list.
    /// </summary>
    private void UpdateSitdownIcon()
    {
        SC_CMD_ROOM_ENTER_body mEnterBody = LobbyManager.GetInstance().roomEnterBody;
        RoomMember[] mems = mEnterBody.memberlist;
        bool isSitDown = false;
        string id = LoginManager.GetInstance().GetAccountBaseInfo().id;
        for (int i = 0; i < mems.Length; i++)
        {
            if (mems[i].id == id)
            {
                isSitDown = true;
                break;
            }
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].UpdateSitdownShow(!isSitDown);
        }
    }
    private void HandleSitdownMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    /// <summary>
    /// The local player's own sit-down only adds history, and returns before any sequence check. A
    /// negative chair means the sit-down failed, and a message box is shown.
    /// </summary>
    private void HandleUpdateSitdownEvent(int iEventID, System.Object args)
    {
        EventArgs_SitDown argsSitDown = (EventArgs_SitDown)args;
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        if (iMasterChair == argsSitDown.iChairID)
        {
            AddSitdownHistory(argsSitDown.sitdownInfo.member.name);
            return;
        }

        if (ProcessNeedRevertGame(argsSitDown.sitdownInfo.logicSeq))
        {
            return;
        }

        Debug.Log(" ========================== HandleUpdateSitdownEvent ==========================" + argsSitDown.sitdownInfo.chair + " " + argsSitDown.sitdownInfo.member.jetton);
        AddSitdownHistory(argsSitDown.sitdownInfo.member.name);
        int iSitDownChairId = argsSitDown.iChairID;
        if (iSitDownChairId < 0)
        {
            GameObject pageObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (pageObj != null)
            {
                UIMessageBoxPage script = pageObj.GetComponent<UIMessageBoxPage>();
                if (script != null)
                {
                    script.OpenMessageBox(
                        enMessageBoxType.enMessageBoxType_OK,
                        LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        HandleSitdownMessageBoxEvent);
                }
            }
            return;
        }
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_PLAYER_SIT));

        RoomMember mResMember = argsSitDown.sitdownInfo.member;

        //处理下坐逻辑
        SC_CMD_ROOM_ENTER_body mEnterBody = LobbyManager.GetInstance().roomEnterBody;
        // An existing member with the same id is updated in place. Otherwise the array is copied
        // into one a slot longer, with the new member at the end.
        RoomMember[] mems = mEnterBody.memberlist;
        bool isModify = false;
        for (int i = 0; i < mems.Length; i++)
        {
            if (mems[i].id == mResMember.id)
            {
                isModify = true;
                mems[i].ip = mResMember.ip;
                mems[i].chair = mResMember.chair;
                mems[i].bReady = mResMember.bReady;
                mems[i].jetton = mResMember.jetton;
            }
        }
        if (isModify == false)
        {
            mEnterBody.memberlist = new RoomMember[mems.Length + 1];
            for (int i = 0; i < mems.Length; i++)
            {
                mEnterBody.memberlist[i] = mems[i];
            }
            mEnterBody.memberlist[mems.Length] = mResMember;
        }
        // With no seats built yet, or when the local player sat down, the whole layout is rebuilt;
        // another player only fills their own seat. Players who sit during a hand get their head
        // masked.
        if (mGamePlayerList.Count < 1)
        {
            ProcessPlayerLayout(LobbyManager.GetInstance().roomEnterBody);
            if(mIsGameStart == true)
            {
                mGamePlayerList[iSitDownChairId].SetShowHeadMaskShow();
            }

        }
        else
        {
            AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
            if (baseInfo.id == mResMember.id)
            {
                ProcessPlayerLayout(LobbyManager.GetInstance().roomEnterBody);
                if(mIsGameStart == true)
                {
                    mGamePlayerList[iSitDownChairId].SetShowHeadMaskShow();
                }

            }
            else
            {
                mGamePlayerList[iSitDownChairId].SetDisplay(mResMember, iSitDownChairId, mRoomID);
                m_3DController.SetChairInfo(mResMember);
                if(mIsGameStart == true)
                {
                    mGamePlayerList[iSitDownChairId].SetShowHeadMaskShow();
                }
            }
        }

        if (iSitDownChairId == iMasterChair)
        {
            Debug.Log("Waiting for a new game!!");
        }
        UpdateChatButton();
    }
    /// <summary>
    /// Clears hand state between hands. Every pot stack goes back to its base chip and is hidden,
    /// the pot text returns to zeros if its counter is running, each seat's status resets and the
    /// shuffle stops. Every mGame5AllinChipsRoot entry must be assigned.
    /// </summary>
    void ClearAll()
    {
        mPublicPokerList.Clear();

        for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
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

        for (int i = 0; i < mGamePlayerList.Count; ++i)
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
        ShowTips(LocManager.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    public void ShowTips(string strMsg)
    {
        GameManager.ShowReasonType(strMsg, GameManager.enMessageType.enType_Tip, string.Empty);
    }
    private void HandleJackpotPushEvent(int iEventID, System.Object args)
    {
        EventArgs_JackpotPush argsJackpot = (EventArgs_JackpotPush)args;
        SC_CMD_JACKPOT_PUSH mJackpotPushRes = argsJackpot.mJackpotPushRes;

        long jackpotValue = mJackpotPushRes.body.coin;
        // TextJump is called before mCurJumpValue changes. StartCoroutine runs IEDoTextJump up to
        // its first yield, so the roll has already read the old value as its starting point.
        TextJump(mJackpotPushRes.body.coin);

        mCurJumpValue = mJackpotPushRes.body.coin;

    }
    /// <summary>
    /// Sets the target and direction and restarts the roll; a roll already running is stopped where
    /// it is.
    /// </summary>
    public void TextJump(long value)
    {
        mToJumpValue = value;

        long iDelta = mToJumpValue - mCurJumpValue;

        mJumpSpeed = iDelta > 0 ? 1 : -1;

        if (mJumpCor != null)
        {
            StopCoroutine(mJumpCor);
        }

        mJumpCor = StartCoroutine(IEDoTextJump());
    }

    /// <summary>
    /// Both values are padded to nine digits. Leading digits that already match are settled at
    /// once, unless the start value is zero. Each step then adds one to every unsettled digit,
    /// wrapping 9 to 0.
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
            // A digit must pass its starting value once (state 1) before it can stop on its target
            // (state 2). For the leading unsettled digit, 3 to 5 therefore takes 12 steps and 3 to
            // 3 takes 10. In this mode only the digit at curEndCount can settle, so digits stop
            // from left to right.
            if (mJumpTemp == true)
            {
                for (int i = 0; i < cValue.Length; i++)
                {
                    if (curEndTurn[i] != 2)
                    {
                        cValue[i]++;
                        cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? cValue[i] = '0' : cValue[i];
                    }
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
                // Here every digit tracks its own state, so digits settle independently of each
                // other.
                for (int i = 0; i < cValue.Length; ++i)
                {
                    int curAddIndex = i;

                    if (curEndTurn[curAddIndex] != 2)
                    {
                        cValue[i]++;
                        cValue[i] = cValue[i] > '9' || cValue[i] < '0' ? cValue[i] = '0' : cValue[i];
                    }
                    if (cValue[curAddIndex] == cCurVal[curAddIndex] && curEndTurn[curAddIndex] == 0)
                    {
                        curEndTurn[curAddIndex] = 1;
                    }
                    if (cValue[curAddIndex] == cEndVal[curAddIndex] && curEndTurn[curAddIndex] == 1)
                    {
                        curEndTurn[curAddIndex] = 2;
                        curEndCount++;
                    }

                }
            }
            SetCenterNumber(cValue, true);

            // Nine digits always fit in an int; the next step starts from this value.
            curValue = int.Parse(new string(cValue));

            yield return new WaitForSeconds(mJumpTime);
        }

        mCurJumpValue = mToJumpValue;
        mJumpCor = null;
    }

    /// <summary>
    /// Reversing puts the ones digit at index 0 to match the text lists; positions past the value's
    /// length show "0".
    /// </summary>
    private void SetCenterNumber(char[] value, bool isTween)
    {
        char[] cRevVert = new char[value.Length];
        value.CopyTo(cRevVert, 0);
        System.Array.Reverse(cRevVert);

        string strVert = new string(cRevVert);

        if (!isTween)
        {
            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < strVert.Count())
                {
                    mCenterText[i].text = strVert[i] + string.Empty;
                }
                else
                {
                    mCenterText[i].text = "0";
                }
            }
        }
        else
        {
            // Unfinished slides are completed first, so every text sits at its end position before
            // new offsets are set.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            float fOffLeft = mCenterText[0].rectTransform.sizeDelta.y;

            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < strVert.Count())
                {
                    mOtherText[i].text = strVert[i] + string.Empty;
                }
                else
                {
                    mOtherText[i].text = "0";
                }

                //归位
                mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, 0);
                // The incoming row starts one text height above or below, depending on the
                // direction, and only digits that change slide. The two texts then swap lists, so
                // mCenterText always holds the visible row.
                mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1)* fOffLeft);

                if (mCenterText[i].text != mOtherText[i].text)
                {
                    DoJumpTween(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * fOffLeft, mJumpDelay * i);
                    DoJumpTween(mOtherText[i], 0, mJumpDelay * i);
                    Text swapText = mCenterText[i];
                    mCenterText[i] = mOtherText[i];
                    mOtherText[i] = swapText;
                }
            }
        }
    }
    /// <summary>
    /// Slides the text's anchored y to endValue over mJumpTime, keeping x, and records the tween so
    /// SetCenterNumber can complete it.
    /// </summary>
    private Tween DoJumpTween(Text target, float endValue, float delay)
    {
        Tweener result = DOTween.To(() => target.rectTransform.anchoredPosition, x => target.rectTransform.anchoredPosition = x
            , new Vector2(target.rectTransform.anchoredPosition.x, endValue), mJumpTime);

        mJumpTweenerLst.Add(result);
        return result;
    }
    /// <summary>
    /// A reconnect whose snapshot has the same non-zero sequence number as the table is ignored.
    /// Otherwise the pot stacks are reset and the table is rebuilt.
    /// </summary>
    private void HandleRoomRevertEvent(int iEventId, System.Object args)
    {
        SC_CMD_ROOM_ENTER_body enterBody = LobbyManager.GetInstance().roomEnterBody;
        if (enterBody == null)
        {
            return;
        }
        if (enterBody.isReconnect == true)
        {
            FixRoomInfo roomInfo = enterBody.roomInfo;
            FixRoomTexasInfo mFixRoomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
            if (mFixRoomTexasInfo.gameStatus.logicSeq != 0 && mFixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
            {
                return;
            }
        }
        for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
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

    private void HandleRoomCountdownEvent(int iEventID, System.Object args)
    {
    }


    /// <summary>
    /// Plays the click sound and the button animation, then opens the back page.
    /// </summary>
    private void HandleBackEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject pageObj = UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_BACKPAGE);
        if (pageObj != null)
        {
            UIPointBackPage script = pageObj.GetComponent<UIPointBackPage>();
            if (script != null)
            {
                script.OpenGame4BackPage();
            }
        }
    }
    private void HandleChatEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject pageObj = UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CHATPAGE);
        if (pageObj != null)
        {
            UIPointChatPage script = pageObj.GetComponent<UIPointChatPage>();
            if (script != null)
            {
                script.OpenChatPage(moveHistory, mChatPageIsChat);
            }
        }
    }

    private void HandleJackpotEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

        // Does nothing until room data has been parsed once.
        if (mFixRoomTexasInfoCache == null)
        {
            return;
        }

        GameObject pageObj = UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_JACKPOTPAGE);
        if (pageObj != null)
        {
            UIPointJackpotPage script = pageObj.GetComponent<UIPointJackpotPage>();
            if (script != null)
            {
                script.OpenJackpotPage(mFixRoomTexasInfoCache);
            }
        }
    }
    /// <summary>
    /// Opens the take-coin page with the wallet coin, the room limits and the current stack. A
    /// player without a chair gets nothing.
    /// </summary>
    private void HandleAddChipsEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

        long myAllCoin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        SC_CMD_ROOM_ENTER_body enterBody = LobbyManager.GetInstance().roomEnterBody;
        FixRoomTexasInfo roomInfo = JsonUtility.FromJson<FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);
        int iMasterChair = LobbyManager.GetInstance().GetMasterChairIDReal();
        if (iMasterChair < 0)
        {
            return;
        }
        long myChips = mGamePlayerList[iMasterChair].GetPlayerJetton();
        GameObject pageObj = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
        if (pageObj != null)
        {
            UITakeCoinPage script = pageObj.GetComponent<UITakeCoinPage>();
            if (script != null)
            {
                script.OpenTakeCoinPage(myAllCoin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 2, -1, false, myChips);
            }
        }
    }
    private void HandleHistoryEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0f);
        }
        print("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        // Only the first opening refreshes the heartbeat time. A waiting page is pushed along with
        // the history page.
        if (mOpenHistoryPageTimes == 0)
        {
            NetworkManager.SetGetHeartBeatTimeNow();
        }
        mOpenHistoryPageTimes++;
        GameObject pageObj = UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_HISTORYPAGE);
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        if (pageObj != null)
        {
            UIPointHistoryPage script = pageObj.GetComponent<UIPointHistoryPage>();
            if (script != null)
            {
                script.OpenHistoryPage();
            }
        }
    }
    public delegate void UpdateTextDelegate();
    /// <summary>
    /// Counts the label up or down from its current value, read without commas, or from 0 when it
    /// shows the all-in text; any other text must parse as a number. Padding to nine digits takes
    /// precedence over commas. During the tween the shown value is capped at 999999999, but the
    /// final value set on completion is not capped.
    /// </summary>
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText = null, float changeTime = 0.5f)
    {
        long oldCount = 0;
        if (targetText.text != LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_USER_GOLD_ALLIN))
        {
            oldCount = long.Parse(targetText.text.Replace(",", string.Empty));
        }
        // Stored so callers can complete or kill the counter; the field is cleared when the tween
        // completes.
        mTablePotChange = DOTween.To((float value) =>
        {
            long valueLong = (long)Mathf.Floor(value);

            long valueLongMax = valueLong;
            if(valueLongMax > 999999999)
            {
                valueLongMax = 999999999;
            }

            string result = valueLongMax.ToString();
            if (isAddLeftZero)
            {
                result = result.PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                result = MoneyConvert.GetThousandsSeparator(valueLongMax);
            }
            targetText.text = result;
            if (updateText != null)
            {
                updateText.Invoke();
            }
        }, oldCount, targetCount, changeTime).OnComplete(() =>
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
    /// Finds the first inactive stack. Without isNew, it returns the label of the stack before it,
    /// which is the last one in use, or stack 0 when none is in use. With isNew, it activates that
    /// stack, resets its chips and collapses it to zero height for UpdateGameChipImage to open.
    /// When every stack is in use, it returns null.
    /// </summary>
    public Text GetLastAllinTableChips(bool isNew = false)
    {

        for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
        {
            if (mGame5AllinChipsRoot[i].activeSelf == false)
            {
                if (isNew == false)
                {
                    if (i == 0)
                    {
                        ++i;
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
                    var animulRect = mGame5AllinChipsRoot[i].GetComponent<RectTransform>();
                    animulRect.localScale = new Vector3(1, 0, 1);
                    return mGame5AllinChipsText[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Adds the amount to the running total, opens the stack over 0.4 seconds, builds its chips
    /// from zero, and counts both the stack label and the table total up to their new values.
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
        ChangeTextCount(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
    }

    //发牌倒计时
    private void StartXipaiAnimation(bool isStart)
    {
        // Only forwards to the 3D table's shuffle start or stop.
        if (isStart)
        {
            if (m_3DController != null)
            {
                m_3DController.StartXiPai();
            }
        }
        else
        {
            if (m_3DController != null)
            {
                m_3DController.StopXiPai();
            }
        }
    }
    /// <summary>
    /// Waits four seconds, plays the xipai Spine animation and four shuffle sounds spaced 0.6, 0.6
    /// and 0.4 seconds apart, then clears xipaiCoroutine after another 0.4 seconds.
    /// </summary>
    private IEnumerator StartXiPai()
    {
        yield return new WaitForSeconds(4f);
        mGame4CutdownRoot.SetActive(true);
        Spine.AnimationState shuffleAnimationState = mGame4CutdownRoot.GetComponent<SkeletonAnimation>().AnimationState;
        shuffleAnimationState.SetAnimation(0, "xipai", false);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.6f);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.6f);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.4f);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_SHUFFLE_CARD));
        yield return new WaitForSeconds(0.4f);

        xipaiCoroutine = null;
    }
    //接收到个人玩家手牌
    private void ProcessCardFly(DominoProto.SC_SUBS_SHOW_LAST_CARD cardFlyLst)
    {
        // Opens the given chair's last card with animation, flagged as the local player's own card
        // when the chair matches.
        int masterId = LobbyManager.GetInstance().GetMasterChairIDReal();
        bool isMy = (masterId == cardFlyLst.iCharId) ? true : false;
        m_3DController.OpenLastCard(cardFlyLst.iCharId, cardFlyLst.card, true, true, isMy);
    }

    /// <summary>
    /// canClick is written straight to interactable, so true enables the button and false disables
    /// it, despite the method name.
    /// </summary>
    private void SetButtonStatusCannotClick(Button targetBtn, bool canClick)
    {
        targetBtn.interactable = canClick;
    }
    #endregion
}
