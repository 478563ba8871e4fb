/*
 * Drives a screen of slot-style reels whose widgets exist twice: a plain set and an S-suffixed set
 * that the code mostly updates in step. MyStart subscribes to room and game events and calls
 * UpdateRoom. UpdateRoom parses the room's JSON table data into bet options, pay-line layouts and
 * the logic sequence number, and decides whether this client is the seated player or only watches.
 * Server messages first pass ProcessNeedRevertGame. A start message then deducts the bet, loads
 * the reel results and maps winning pay lines to grid cells. When JudgeWinRecord receives "SVEnd",
 * the JudgeWinLine coroutine presents each line and credits the win, then either sends the next
 * spin in auto play or shows the spin button again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using ClientProto;
using NostrumProto;
using com.CalriTia.StateMachine;
using System.Collections;
using System.Globalization;

/// <summary>
/// The S arrays and S child lists are indexed with the plain set's loop bounds, so each must be at
/// least as long as its plain twin.
/// </summary>
public class UIGame25Root : MonoBehaviour
{
    /// <summary>
    /// Win banner titles picked by multiplier in JudgeWinLine: entry 0 for 1, 2 or 3, entry 1 for
    /// 5, and entry 2 for 10 or 15.
    /// </summary>
    [SerializeField]
    private Sprite[] winImg;

    [SerializeField]
    public Sprite[] m_BothScrollIcon = null;
    /// <summary>
    /// Indexed by multipleN[1], a multiplier slot from 0 to 5, to dress grid child 9 when a round
    /// wins. m_Multiple below is indexed the same way, so both need six entries.
    /// </summary>
    [SerializeField]
    public Sprite[] m_Gem = null;
    [SerializeField]
    public Sprite[] m_Multiple = null;
    /// <summary>
    /// Eight animation frames per symbol: symbol s uses entries s*8 to s*8+7, so symbols 0 to 6
    /// need at least 56 sprites. For example, symbol 2 plays entries 16 to 23.
    /// </summary>
    [SerializeField]
    public Sprite[] mAllSmallImage = null;
    /// <summary>
    /// Frames used in place of mAllSmallImage for symbol 7 and above in JudgeWinRecord.
    /// </summary>
    [SerializeField]
    public Sprite[] laoTouImage = null;

    /// <summary>
    /// Icon for the stop button's ImagSpin/Image child: entry 1 while autoPlay is on and entry 0
    /// otherwise, as set by SetGameAuto.
    /// </summary>
    [SerializeField]
    public Sprite[] autoSpin = null;

    [SerializeField]
    private Text myName = null;
    [SerializeField]
    private Text myMoney = null;
    [SerializeField]
    private Text peride = null;
    [SerializeField]
    private Text roomId = null;
    [SerializeField]
    private Text totalBet = null;
    [SerializeField]
    private Text totalWin = null;
    [SerializeField]
    private Image head = null;
    [SerializeField]
    private Button btnReturn = null;
    [SerializeField]
    private Button btnPlusg = null;
    [SerializeField]
    private Button btnMinus = null;
    [SerializeField]
    private Button arrow = null;
    [SerializeField]
    private Button btnRule = null;
    [SerializeField]
    private Button[] coinBtnList = null;
    [SerializeField]
    private GameObject coinList = null;
    /// <summary>
    /// For the seated player, JudgePlayerState shows exactly one of the spin and stop buttons: true
    /// shows spin and hides stop, false does the reverse.
    /// </summary>
    [SerializeField]
    private UIGame25AutoSpin btnSpin = null;
    [SerializeField]
    private UIGame25AutoSpin btnStop = null;
    /// <summary>
    /// Grid of win cells. Children 0 to 8 are the symbol cells, addressed as key*3+index from
    /// winRecord or as Column+reel*3 from a pay line, and child 9 holds the multiplier icon. The
    /// hiding loops stop at childCount-1, so the last child is left alone.
    /// </summary>
    [SerializeField]
    private Transform winRewardTrs = null;
    [SerializeField]
    private Transform winText = null;
    [SerializeField]
    private GameObject textOver = null;
    [SerializeField]
    private GameObject textGoodLuck = null;
    [SerializeField]
    private Text coinReward = null;
    [SerializeField]
    private GameObject imgView = null;
    /// <summary>
    /// Reel widgets. Awake gives reel i a start delay of i*0.2 seconds, so three reels start at 0,
    /// 0.2 and 0.4 while the multiplier reel follows at 0.8. SetWinRecord addresses indexes 0 to 2,
    /// so at least three are needed.
    /// </summary>
    [SerializeField]
    private UIGame25ScrollItem[] imgAni = null;
    [SerializeField]
    private UIGame25MultyItem imgMulty = null;
    [SerializeField]
    private GameObject maskObj = null;
    /// <summary>
    /// Filled with the first frame of each cell on the line being shown. A line has three cells, so
    /// three entries are needed.
    /// </summary>
    [SerializeField]
    private Image[] winSmallImg = null;
    [SerializeField]
    private UISpriteAnimation[] multipleEffc = null;
    /// <summary>
    /// Both full-screen buttons call OnClickScreenBtn, which skips while a round plays and spins
    /// otherwise. JudgeWinRecord hides them for the length of a win presentation.
    /// </summary>
    [SerializeField]
    private Button fullScrBtn = null;
    [SerializeField]
    private Button fullScrBtnS = null;
    [SerializeField]
    private Text myNameS = null;
    [SerializeField]
    private Text myMoneyS = null;
    [SerializeField]
    private Text perideS = null;
    [SerializeField]
    private Text roomIdS = null;
    [SerializeField]
    private Text totalBetS = null;
    [SerializeField]
    private Text totalWinS = null;
    [SerializeField]
    private Image headS = null;
    [SerializeField]
    private Button btnReturnS = null;
    [SerializeField]
    private Button btnPlusgS = null;
    [SerializeField]
    private Button btnMinusS = null;
    [SerializeField]
    private Button arrowS = null;
    [SerializeField]
    private Button btnRuleS = null;
    [SerializeField]
    private Button[] coinBtnListS = null;
    [SerializeField]
    private GameObject coinListS = null;
    [SerializeField]
    private UIGame25AutoSpin btnSpinS = null;
    [SerializeField]
    private UIGame25AutoSpin btnStopS = null;
    [SerializeField]
    private Transform winRewardTrsS = null;
    [SerializeField]
    private Transform winTextS = null;
    [SerializeField]
    private GameObject textOverS = null;
    [SerializeField]
    private GameObject textGoodLuckS = null;
    [SerializeField]
    private Text coinRewardS = null;
    [SerializeField]
    private GameObject imgViewS = null;
    [SerializeField]
    private UIGame25ScrollItem[] imgAniS = null;
    [SerializeField]
    private UIGame25MultyItem imgMultyS = null;
    [SerializeField]
    private GameObject maskObjS = null;
    [SerializeField]
    private Image[] winSmallImgS = null;
    [SerializeField]
    private UISpriteAnimation[] multipleEffcS = null;

    /// <summary>
    /// When true, the end of a round sends the next start request instead of restoring the spin
    /// button. It is read in JudgeWinRecord's no-win path and in the final callback of
    /// JudgeWinLine.
    /// </summary>
    private bool autoPlay = false;
    public bool getAutoPlay
    {
        get { return autoPlay; }
        set { autoPlay = value; }
    }

    /// <summary>
    /// Limits a round to one hold-reel request from the screen button. It is cleared when a start
    /// message arrives and when the room is reloaded.
    /// </summary>
    private bool _isSendSkip = false;

    /// <summary>
    /// Divisor the Transform helpers apply to every amount shown. It starts at 1 and UpdateRoom
    /// maps a table roomType of 0 to 1, so it is never zero.
    /// </summary>
    internal int RoomType
    {
        get
        {
            return _roomType;
        }
    }

    /// <summary>
    /// gaming lasts from a start message until JudgeWinRecord sees "SVEnd" or a hold-reel reply
    /// arrives. OnClickScreenBtn reads it to choose between skip and spin.
    /// </summary>
    private enum gameState
    {
        gaming = 0,
        gameover =1,
    }

    private gameState gameSte = gameState.gameover;

    /// <summary>
    /// palyer applies when the first room member is the logged-in account. audience hides the spin,
    /// stop and balance widgets, and JudgePlayerState does nothing for it.
    /// </summary>
    private enum curPeoState
    {
        palyer = 0,
        audience =1,
    }

    /// <summary>
    /// SetRandomNum and SetRandMulty each replace this with a new instance seeded from the first
    /// four bytes of a new GUID.
    /// </summary>
    private static System.Random random;
    public enum stopState
    {
        click = 0, 
        noClick = 1,
    }

    private int _roomType = 1;


    /// <summary>
    /// Defaults to "25" and is replaced by the room's gameid in UpdateRoom. Start and back-lobby
    /// requests carry it, while SendBtnStop sends the literal "25".
    /// </summary>
    private string mGameId = "25";
    /// <summary>
    /// Selected bet in raw units. Labels show it divided by 10, so a raw 1000 displays as 100. It
    /// is sent as iBet and divides each line pay in the payout text.
    /// </summary>
    private long totelBetN = 0;
    /// <summary>
    /// Total win reported by the last start message. It only feeds the win banner and UpdateRoom's
    /// label; the balance is credited from the per-line sum instead.
    /// </summary>
    private long totelWinN = 0;
    /// <summary>
    /// Local balance before the RoomType division. ProcessGameStart subtracts iBet/10 and
    /// JudgeWinLine adds the summed line pays.
    /// </summary>
    private long mCurrCoin = 0;

    /// <summary>
    /// Mirrors the server's logic sequence. It is loaded from the table, bumped by 1 for each
    /// request sent, replaced by each accepted message's number, and set to -1 when a revert is
    /// requested.
    /// </summary>
    private int mLogicSeq = 0;
    /// <summary>
    /// Y positions the bet lists slide to when opened, at 70 units per bet value. Five values give
    /// 5*70-335 = 15 for the plain list and 5*70-350 = 0 for the S list.
    /// </summary>
    private float betArryintH = 0.0f;
    private float betArryintS = 0.0f;
    /// <summary>
    /// Number of bet buttons that hold a value: the smaller of the value count and the button
    /// count. OnClickPlusg and OnClickMinus cycle within it.
    /// </summary>
    private int betCount = 0;
    private SuperDragonProto.GameOddsUnit[] oddUnit = null;
    /// <summary>
    /// Pay-line layouts from the table. ProcessGameStart finds a line by lineNum and turns each
    /// lineDetail into the cell Column + reel*3.
    /// </summary>
    private LineBase[] winLine = null;
    /// <summary>
    /// Key k holds the k-th symbol, minus one, of each block in the last start message, giving cell
    /// k*3 + block index in the win grid. After SetWinRecord, keys 0 to 2 are present with three
    /// entries each.
    /// </summary>
    private Dictionary<int, int[]> winRecord = new Dictionary<int, int[]>();
    /// <summary>
    /// Cells of each winning line, keyed 0, 1, 2 and so on in the order found. oddsLines and
    /// lineNum hold the same line's pay and number at the same position.
    /// </summary>
    private Dictionary<int, int[]> winLins = new Dictionary<int, int[]>();

    private List<long> oddsLines = new List<long>();
    private List<int> lineNum = new List<int>();

    /// <summary>
    /// Slot 0 to 5 of the current multiplier. An unlisted enum value leaves the previous slot in
    /// place.
    /// </summary>
    private int mulNnm = 0;
    /// <summary>
    /// Previous, current and next multiplier slots for the multiplier reel, with wrap-around: slot
    /// 0 gives {5,0,1} and slot 5 gives {4,5,0}.
    /// </summary>
    private int[] multipleN = new int[3];



    /// <summary>
    /// Multiplier taken straight from the start message's multipleType as an int. It multiplies
    /// each line pay and picks the banner in JudgeWinLine, whose switch expects 1, 2, 3, 5, 10 or
    /// 15.
    /// </summary>
    private int multipleNum = 1;

    /// <summary>
    /// Row and column for cells 0 to 8 in row-major order: cell n is {n/3, n%3}, so cell 5 is
    /// {1,2}.
    /// </summary>
    private int[,] winPos = new int[9, 2]
    { {0,0},{0,1},{0,2},{1,0},{1,1},{1,2},{2,0},{2,1},{2,2}};
    /// <summary>
    /// Frame list per grid cell 0 to 8, replaced on every winning round. JudgeWinLine and
    /// ShowWinLine read frame 0 through the cell's animation component.
    /// </summary>
    Dictionary<int, List<Sprite>> allImg = new Dictionary<int, List<Sprite>>();

    /// <summary>
    /// Raised when a win presentation may loop. Update then starts ShowWinLine, which lowers it at
    /// once so only one loop runs, and raises it again after the last line.
    /// </summary>
    private bool cycleAni = false;
    /// <summary>
    /// Count tweens started by OnlyWinTextJump. ProcessGameStart and ResetInit kill them without
    /// completing, so any pending end callback does not run.
    /// </summary>
    private List<Tween> mCountJumpTweenLst = null;
    /// <summary>
    /// Pay lines from the last start message. An empty array makes JudgeWinRecord treat the round
    /// as a loss.
    /// </summary>
    private PayLineData[] winPayLineInfo = null;
    /// <summary>
    /// Reset to click at the start of every round.
    /// </summary>
    [HideInInspector]
    public UIGame25Root.stopState stop = UIGame25Root.stopState.click;

    /// <summary>
    /// Offset of the Img child for each symbol index 0 to 7 in the plain grid. specialEffectSize
    /// holds the matching sizeDelta.
    /// </summary>
    private Vector2[] specialEffectPos =
    {
        new Vector2(-2.42f, -1.57f),
        new Vector2(-1.5f, 5.21f),
        new Vector2(-1.5f, 2.75f),
        new Vector2(7.15f, 7.44f),
        new Vector2(-4f, -0.4f),
        new Vector2(-4.8f, 18.5f),
        new Vector2(-1.6f, 0.19f),
        new Vector2(-1.79f, 0.09f)};

    private Vector2[] specialEffectSize =
    {
        new Vector2(262.8f,182.18f),
        new Vector2(267.75f,190.18f),
        new Vector2(263.16f,178.28f),
        new Vector2(434.48f,270.2f),
        new Vector2(169.7f,175.08f),
        new Vector2(246.27f,255.7f),
        new Vector2(178.62f,178.99f),
        new Vector2(173.04f,129.92f)
    };
    /// <summary>
    /// Per-symbol offsets for the S grid. specialEffectSizeS holds its sizes.
    /// </summary>
    private Vector2[] specialEffectPosS =
    {
         new Vector2(-2.1f, -1.1f),
        new Vector2(-1.1f, 4.09f)  ,
        new Vector2(-1.26f, 2.45f),
        new Vector2(-5.09f, 5.81f),
        new Vector2(-3.1f, -0.2f),
        new Vector2(-3.6f, 13.56f),
        new Vector2(-1.38f, 0.24f),
        new Vector2(-1.32f, 0.08f)
    };
    private Vector2[] specialEffectSizeS =
    {
        new Vector2(130.64f,129.92f),
       new Vector2(143.11f,137.02f),
       new Vector2(129.47f,131.45f),
       new Vector2(227.88f,189.4f),
       new Vector2(134.95f,121.9f),
       new Vector2(192.49f,177.7f),
       new Vector2(135.55f,128.15f),
       new Vector2(137.56f,93f)
    };



    private curPeoState playerSta = curPeoState.audience;

    /// <summary>
    /// Set in Awake, so GetInstance returns the most recently awakened instance.
    /// </summary>
    public static UIGame25Root _instance = null;
    public static UIGame25Root GetInstance()
    {
        return _instance;
    }


    /// <summary>
    /// Runs before MyStart. Gives each reel pair its stagger and a random strip, then fills the
    /// multiplier reel pair the same way.
    /// </summary>
    void Awake()
    {
        _instance = this;

        for (int i = 0; i < imgAni.Length; i++)
        {
            imgAni[i].SetDelayTime(i * 0.2f);
            imgAniS[i].SetDelayTime(i * 0.2f);
            SetRandomNum(i);
        }

        SetRandMulty();
        imgMulty.SetDelayTime(0.8f);
        imgMultyS.SetDelayTime(0.8f);
    }

    void Start()
    {

    }

    /// <summary>
    /// Called from outside instead of Start. Its three subscriptions are the same three that
    /// OnDestroy removes, and UpdateRoom then builds the screen from the room data LobbyManager
    /// already holds.
    /// </summary>
    public void MyStart()
    {
        LMMonoSingleton<SoundManager>.GetInstance().LoadNostrumGemsSoundFromAssetBundle();
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_BG), true);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        UpdateRoom();
    }

    /// <summary>
    /// ShowWinLine clears cycleAni on its first step, so this check starts one coroutine per loop
    /// rather than one per frame.
    /// </summary>
    void Update()
    {
        if (cycleAni)
        {
            StartCoroutine(ShowWinLine());
        }
    }

    /// <summary>
    /// These listeners pair with OnDisable's removals, so re-enabling does not stack them. The
    /// bet-value buttons are wired separately in SetBetNum.
    /// </summary>
    void OnEnable()
    {
        arrow.onClick.AddListener(ShowCoinList);
        btnPlusg.onClick.AddListener(OnClickPlusg);
        btnMinus.onClick.AddListener(OnClickMinus);
        btnReturn.onClick.AddListener(ShowTuiChuBox);
        btnRule.onClick.AddListener(OpenRulePage);
        fullScrBtn.onClick.AddListener(OnClickScreenBtn);
        fullScrBtnS.onClick.AddListener(OnClickScreenBtn);

        arrowS.onClick.AddListener(ShowCoinList);
        btnPlusgS.onClick.AddListener(OnClickPlusg);
        btnMinusS.onClick.AddListener(OnClickMinus);
        btnReturnS.onClick.AddListener(ShowTuiChuBox);
        btnRuleS.onClick.AddListener(OpenRulePage);
    }

    void OnDisable()
    {
        arrow.onClick.RemoveListener(ShowCoinList);
        btnPlusg.onClick.RemoveListener(OnClickPlusg);
        btnMinus.onClick.RemoveListener(OnClickMinus);
        btnReturn.onClick.RemoveListener(ShowTuiChuBox);
        btnRule.onClick.RemoveListener(OpenRulePage);
        fullScrBtn.onClick.RemoveListener(OnClickScreenBtn);
        fullScrBtnS.onClick.RemoveListener(OnClickScreenBtn);

        arrowS.onClick.RemoveListener(ShowCoinList);
        btnPlusgS.onClick.RemoveListener(OnClickPlusg);
        btnMinusS.onClick.RemoveListener(OnClickMinus);
        btnReturnS.onClick.RemoveListener(ShowTuiChuBox);
        btnRuleS.onClick.RemoveListener(OpenRulePage);
    }

    void OnDestroy()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
    }

    void HandleUpdateRoomDataEvent(int iEventID, object args)
    {
        UpdateRoom();
    }

    /// <summary>
    /// Works in two passes. First, start, balance and hold-reel messages check their logic
    /// sequence, and a revert aborts handling; leave messages skip the check. Then start and
    /// hold-reel messages are processed, while a balance refresh only updates the sequence.
    /// </summary>
    void HandleGameMessageEvent(int iEventID, object args)
    {
        Game25_EventArgs_GameMsg mArgs = (Game25_EventArgs_GameMsg)args;
        bool needRevert = false;
        switch (mArgs.iCmd)
        {
            case (int)NostrumProto.command.SUBS_GAME_START:
                needRevert = ProcessNeedRevertGame(mArgs.mStart.logicSeq);
                break;
            case (int)NostrumProto.command.SUBS_REFRESH_BALANCE:
                needRevert = ProcessNeedRevertGame(mArgs.mRefreshBalance.logicSeq);
                break;
            case (int)NostrumProto.command.SUBS_LEAVE:
                break;
            case (int)NostrumProto.command.SUBS_HOLD_REEL:
                needRevert = ProcessNeedRevertGame(mArgs.mHoldReel.logicSeq);
                break;
             
        }
        if (needRevert)
        {
            return;
        }
        switch (mArgs.iCmd)
        {
            case (int)NostrumProto.command.SUBS_GAME_START:
                ProcessGameStart(mArgs.mStart);
                break;
            case (int)NostrumProto.command.SUBS_LEAVE:
                ProcessBackLobby(mArgs.mLeave);
                break;
            case (int)NostrumProto.command.SUBS_HOLD_REEL:
                ProcessSkipCardAni();
                break;
        }
    }
    /// <summary>
    /// Handles the hold-reel reply. It ends the gaming state so the next screen click spins, raises
    /// the masks, and makes every reel and the multiplier reel skip ahead. The count passed is one
    /// more than the first reel's GetJiluNum, and the same count goes to all of them.
    /// </summary>
    public void ProcessSkipCardAni()
    {
        int count = imgAni[0].GetJiluNum()+1;

        gameSte = gameState.gameover;

        maskObj.SetActive(true);
        maskObjS.SetActive(true);

        bool isFalse = false;
        for (int i = 0; i < imgAni.Length; i++)
        {
            imgAni[i].SkipAnimation(isFalse, count);
            imgAniS[i].SkipAnimation(isFalse, count);
        }

        imgMulty.SkipAnimation(isFalse, count);
        imgMultyS.SkipAnimation(isFalse, count);
    }

    /// <summary>
    /// Builds a 40-symbol strip of values 0 to 7 in which no symbol equals the one before. A
    /// repeated draw is bumped by one with 7 wrapping to 0, so a 3 after a 3 becomes 4 and a 7
    /// after a 7 becomes 0. Both reels at this index get the same strip.
    /// </summary>
    private void SetRandomNum(int index)
    {
        int[] imgNum = new int[40];
        byte[] guidArray = System.Guid.NewGuid().ToByteArray();
        int i = System.BitConverter.ToInt32(guidArray, 0);
        random = new System.Random(i);
        for (int j = 0; j < imgNum.Length; j++)
        {
            int temp = random.Next(0, 8);
            if (j >= 1 && temp == imgNum[j - 1])
            {
                imgNum[j] = (temp + 1) > 7 ? 0 : (temp + 1);
            }
            else
            {
                imgNum[j] = temp;
            }
        }
        imgAni[index].RandomImg(imgNum);
        imgAniS[index].RandomImg(imgNum);
    }

    /// <summary>
    /// Builds a 40-entry strip of multiplier slots 0 to 5 for both multiplier reels. Unlike the
    /// reel strips, adjacent repeats are allowed.
    /// </summary>
    private void SetRandMulty()
    {
        int[] imgNum = new int[40];
        byte[] guidArray = System.Guid.NewGuid().ToByteArray();
        int i = System.BitConverter.ToInt32(guidArray, 0);
        random = new System.Random(i);
        for (int j = 0; j < imgNum.Length; j++)
        {
            int temp = random.Next(0, 6);
            imgNum[j] = temp;

        }
        imgMulty.RandomImg(imgNum);
        imgMultyS.RandomImg(imgNum);
    }

    /// <summary>
    /// Starts a round from the server's result. It clears the request guards, resets the previous
    /// presentation, rerolls strips for reels 0 to 2, locks the return button, deducts the bet,
    /// loads and starts the reels, and maps each winning pay line to grid cells for JudgeWinLine.
    /// </summary>
    private void ProcessGameStart(SC_SUBS_GAME_START mStart)
    {
        _isHavenSendGameStart = false;
        _isSendSkip = false;
        ResetInit();
        textOver.SetActive(false);
        textGoodLuck.SetActive(true);

        textOverS.SetActive(false);
        textGoodLuckS.SetActive(true);

        if(mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(x => x.Kill(false));
            mCountJumpTweenLst.Clear();
        }

        for (int i = 0; i < 3; i++)
        {
            SetRandomNum(i);
        }
        SetRandMulty();
        // ResetInit just re-enabled the return buttons, so they are locked again here for the
        // length of the round.
        btnReturn.GetComponent<Button>().enabled = false;
        btnReturnS.GetComponent<Button>().enabled = false;
        stop = stopState.click;
        gameSte = gameState.gaming;
        // The server bet is in raw units, ten times the shown value, so a bet of 1000 removes 100
        // from the local balance.
        mCurrCoin -= mStart.iBet / 10;

        peride.text = "P :" + mStart.periode;
        myMoney.text = TransformValueForDisplay(mCurrCoin);

        perideS.text = "P :" + mStart.periode;
        myMoneyS.text = TransformValueForDisplay(mCurrCoin);
        multipleNum = (int)mStart.multipleType;

        SetWinRecord(mStart.iLineBolck, mStart.multipleType);

        for (int i = 0; i < imgAni.Length; i++)
        {
            imgAni[i].EndOrStartAni(true);
            imgAniS[i].EndOrStartAni(true);
        }
        imgMulty.EndOrStartAni(true);
        imgMultyS.EndOrStartAni(true);

        winPayLineInfo = mStart.winPayLineInfo;
        totelWinN = mStart.iTotalWinScore;

        // false shows the stop button for the seated player while the reels spin.
        JudgePlayerState(false);

        int idx = 0;
        lineNum.Clear();
        winLins.Clear();
        oddsLines.Clear();
        // Each pay line is matched to the first layout with the same number. A pay line with no
        // layout adds nothing, so the keys in winLins stay consecutive and line up with oddsLines
        // and lineNum.
        if (winPayLineInfo.Length > 0)
        {
            for (int i = 0; i < winPayLineInfo.Length; i++)
            {
                for (int j = 0; j < winLine.Length; j++)
                {
                    int[] temp = new int[3];
                    if (winPayLineInfo[i].iLineNum == winLine[j].lineNum)
                    {
                        oddsLines.Add(winPayLineInfo[i].winScore);
                        lineNum.Add(winPayLineInfo[i].iLineNum);
                        for (int m = 0; m < winLine[j].lineDetail.Length; m++)
                        {


                            // The cell index is Column + reel*3, so reel 2, Column 1 gives cell 7.
                            // temp has room for three details.
                            temp[m] = winLine[j].lineDetail[m].Column + winLine[j].lineDetail[m].reel * 3;
                        }
                        winLins.Add(idx, temp);
                        idx++;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called with an animation name; only "SVEnd" ends the round here. On a win, the full-screen
    /// buttons stay hidden and every grid cell gets its symbol's frames, size and offset before
    /// JudgeWinLine walks the lines. On a loss, the screen resets and either spins again in auto
    /// play or brings back the spin button.
    /// </summary>
    public void JudgeWinRecord(string name)
    {
        if (name != "SVEnd")
        {
            return;
        }
        fullScrBtn.gameObject.SetActive(false);
        fullScrBtnS.gameObject.SetActive(false);
        gameSte = gameState.gameover;
        if (winPayLineInfo.Length > 0)
        {
            textGoodLuck.SetActive(false);
            textGoodLuckS.SetActive(false);
            // Child 9 shows the winning multiplier slot at 1.3 scale. ResetInit sets the child
            // scales back to 1.
            winRewardTrsS.GetChild(9).GetComponent<Image>().sprite = m_Gem[multipleN[1]];
            winRewardTrsS.GetChild(9).Find("Image").GetComponent<Image>().sprite = m_Multiple[multipleN[1]];
            winRewardTrsS.GetChild(9).localScale = new Vector3(1.3f, 1.3f, 0);
            winRewardTrs.GetChild(9).GetComponent<Image>().sprite = m_Gem[multipleN[1]];
            winRewardTrs.GetChild(9).Find("Image").GetComponent<Image>().sprite = m_Multiple[multipleN[1]];
            winRewardTrs.GetChild(9).localScale = new Vector3(1.3f, 1.3f, 0);

            winRewardTrs.gameObject.SetActive(true);
            winRewardTrsS.gameObject.SetActive(true);
            // After SetWinRecord, winRecord holds keys 0 to 2 with three entries each, so the
            // loops cover cells 0 to 8.
            for (int i = 0; i < winRecord.Count; i++)
            {
                for (int j = 0; j < winRecord[i].Length; j++)
                {
                    List<Sprite> tempImg = new List<Sprite>();
                    int symbolIndex = winRecord[i][j];
                    UISpriteAnimation mapImgAni = winRewardTrs.GetChild(i * 3 + j).Find("Img").GetComponent<UISpriteAnimation>();
                    UISpriteAnimation mapImgAniS = winRewardTrsS.GetChild(i * 3 + j).Find("Img").GetComponent<UISpriteAnimation>();
                    UISpriteAnimation mapBagImgAni = winRewardTrs.GetChild(i * 3 + j).Find("ImgBox").GetComponent<UISpriteAnimation>();
                    UISpriteAnimation mapBagImgAniS = winRewardTrsS.GetChild(i * 3 + j).Find("ImgBox").GetComponent<UISpriteAnimation>();
                    // The ImgBox frame around each cell loops at 8 FPS whatever the symbol.
                    mapBagImgAni.FPS = 8;
                    mapBagImgAniS.FPS = 8;
                    mapBagImgAni.Loop = true;
                    mapBagImgAni.PlayFromStart();
                    mapBagImgAniS.Loop = true;
                    mapBagImgAniS.PlayFromStart();
                    // The position and size tables have 8 entries, so symbolIndex must be between 0 and 7.
                    winRewardTrs.GetChild(i * 3 + j).Find("Img").localPosition = specialEffectPos[symbolIndex];
                    winRewardTrs.GetChild(i * 3 + j).Find("Img").GetComponent<RectTransform>().sizeDelta = specialEffectSize[symbolIndex];
                    winRewardTrs.GetChild(i * 3 + j).Find("Img").GetComponent<Image>().preserveAspect = true;

                    winRewardTrsS.GetChild(i * 3 + j).Find("Img").localPosition = specialEffectPosS[symbolIndex];
                    winRewardTrsS.GetChild(i * 3 + j).Find("Img").GetComponent<RectTransform>().sizeDelta = specialEffectSizeS[symbolIndex];
                    winRewardTrsS.GetChild(i * 3 + j).Find("Img").GetComponent<Image>().preserveAspect = true;
                    // symbolIndex*8 >= 56 means symbol 7 and above. These use the laoTouImage frames at 13
                    // FPS, played forward and back and scaled up. Lower symbols take their 8
                    // frames from mAllSmallImage starting at symbolIndex*8.
                    if ((symbolIndex * 8) >= 56)
                    {
                        tempImg = new List<Sprite>(laoTouImage);
                        winRewardTrs.GetChild(i * 3 + j).Find("Img").localScale = new Vector3(1.3f, 1.3f, 0);
                        winRewardTrsS.GetChild(i * 3 + j).Find("Img").localScale = new Vector3(1.3f, 1.3f, 0);

                    }
                    else
                    {
                        for (int k = 0; k < 8; k++)
                        {
                            tempImg.Add(mAllSmallImage[symbolIndex * 8 + k]);
                        }
                        winRewardTrs.GetChild(i * 3 + j).Find("Img").localScale = new Vector3(1, 1, 0);
                        winRewardTrsS.GetChild(i * 3 + j).Find("Img").localScale = new Vector3(1, 1, 0);

                    }
                    // Overwriting an existing key keeps exactly one frame list per cell across
                    // rounds.
                    if (allImg.ContainsKey(i * 3 + j))
                    {
                        allImg[i * 3 + j] = tempImg;
                    }
                    else
                    {
                        allImg.Add(i * 3 + j, tempImg);
                    }
                    // If a cell's Img child has no UISpriteAnimation, its frames are still stored
                    // in allImg but nothing plays. JudgeWinLine later reads SpriteFrames from that
                    // same component.
                    if (mapImgAni != null && mapImgAniS != null)
                    {
                        if ((symbolIndex * 8) >= 56)
                        {
                            mapImgAni.FPS = 13;
                            mapImgAniS.FPS = 13;
                        }
                        else
                        {
                            mapImgAni.FPS = 8;
                            mapImgAniS.FPS = 8;
                        }

                        mapImgAni.SpriteFrames = allImg[i * 3 + j];
                        mapImgAni.Loop = true;
                        mapImgAniS.SpriteFrames = allImg[i * 3 + j];
                        mapImgAniS.Loop = true;
                        if ((symbolIndex * 8) >= 56)
                        {
                            mapImgAni.PlayFromStartBackToStart();
                            mapImgAniS.PlayFromStartBackToStart();

                        }
                        else
                        {
                            mapImgAni.PlayFromStart();
                            mapImgAniS.PlayFromStart();
                        }

                    }
                }
            }
            // The multiplier effects loop at 8 FPS in both sets. multipleEffcS must be at least as
            // long as multipleEffc.
            for (int i = 0; i < multipleEffc.Length; i++)
            {
                UISpriteAnimation mapImgAni = multipleEffc[i];
                UISpriteAnimation mapImgAniS = multipleEffcS[i];
                mapImgAni.FPS = 8;
                mapImgAni.Loop = true;
                mapImgAni.PlayFromStart();
                mapImgAniS.FPS = 8;
                mapImgAniS.Loop = true;
                mapImgAniS.PlayFromStart();
            }
            // The banner is hidden here and shown by JudgeWinLine once the line walk ends.
            StartCoroutine(JudgeWinLine());

            
            winText.gameObject.SetActive(false);
            winTextS.gameObject.SetActive(false);

        }
        else
        {
            // A loss restores the idle screen at once, including the full-screen buttons, since no
            // presentation follows.
            ResetInit();
            if (autoPlay)
            {
                SendGameStart();
            }
            else
            {
                JudgePlayerState(true);
            }
        }
    }
    /// <summary>
    /// Shows each winning line for two seconds while totalWin counts up to the running sum. It then
    /// shows the banner for 3.5 seconds, credits the sum to mCurrCoin and counts the balance up.
    /// Raising cycleAni near the end starts the looping replay in Update.
    /// </summary>
    private IEnumerator JudgeWinLine()
    {
        long allTotalWin = 0;
        for (int id = 0; id < winLins.Count; id++)
        {
            for (int i = 0; i < winLins[id].Length; i++)
            {
                // Both small-image sets take their sprite from the plain grid's cell animation, so
                // the same frames appear in each.
                winSmallImg[i].sprite = winRewardTrs.GetChild(winLins[id][i]).Find("Img").GetComponent<UISpriteAnimation>().SpriteFrames[0];
                winSmallImgS[i].sprite = winRewardTrs.GetChild(winLins[id][i]).Find("Img").GetComponent<UISpriteAnimation>().SpriteFrames[0];
                winRewardTrs.GetChild(winLins[id][i]).gameObject.SetActive(true);
                winRewardTrsS.GetChild(winLins[id][i]).gameObject.SetActive(true);
            }
            long num1Coin = oddsLines[id];
            // The line's pay per shown bet unit: a winScore of 500 with totelBetN 1000 gives
            // 500/100 = 5, shown as "5" when RoomType is 1.
            string curCoinStr = TransformValueToFloatForDisplay(num1Coin / (totelBetN / 10f));

            // The running sum stays raw; only the label value is divided by RoomType. With
            // multiplier 2 the line above adds 1000, and the text reads "LINE n PAYS $100*5*2
            // =$1000".
            long num3all = num1Coin * multipleNum;
            allTotalWin += num3all;

            num3all = TransformValueByRoomType(num3all);

            // totalWin counts from its shown value to the sum so far, over 1.7 seconds per line.
            OnlyWinTextJump(allTotalWin, totalWin, true, false, 1.7f, null);
            OnlyWinTextJump(allTotalWin, totalWinS, true, false, 1.7f, null);

            coinReward.gameObject.SetActive(true);
            coinReward.text = "LINE " + lineNum[id] + " " + "PAYS $" + totelBetN / 10 + "*" + curCoinStr + "*" + multipleNum + " =$" + num3all;

            coinRewardS.gameObject.SetActive(true);
            coinRewardS.text = "LINE " + lineNum[id] + " " + "PAYS $" + totelBetN / 10 + "*" + curCoinStr + "*" + multipleNum + " =$" + num3all;

            yield return new WaitForSeconds(2f);
            // Hides cells 0 to childCount-2 before the next line, leaving the multiplier child
            // shown.
            for (int i = 0; i < winRewardTrs.childCount - 1; i++)
            {
                winRewardTrs.GetChild(i).gameObject.SetActive(false);
                winRewardTrsS.GetChild(i).gameObject.SetActive(false);
            }
        }
        winText.gameObject.SetActive(true);
        winTextS.gameObject.SetActive(true);
        // Multipliers 1 to 3 play the total-win sound but hide the banner right away. Multipliers
        // 5, 10 and 15 keep it up with their own title and sound. Any other value leaves the last
        // title in place with the banner shown.
        switch (multipleNum)
        {
            case 1:
            case 2:
            case 3:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_CARD_TOTALWIN));
                winText.Find("ImageTitle").GetComponent<Image>().sprite = winImg[0];
                winTextS.Find("ImageTitle").GetComponent<Image>().sprite = winImg[0];
                winText.gameObject.SetActive(false);  winTextS.gameObject.SetActive(false);
                break;
            case 5:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_CARD_MEGAWIN));
                winText.Find("ImageTitle").GetComponent<Image>().sprite = winImg[1];
                winTextS.Find("ImageTitle").GetComponent<Image>().sprite = winImg[1];
                break;
            case 10:
            case 15:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_CARD_NICEWIN));
                winText.Find("ImageTitle").GetComponent<Image>().sprite = winImg[2];
                winTextS.Find("ImageTitle").GetComponent<Image>().sprite = winImg[2];
                break;
        }

        // The banner shows the server's total, formatted without the RoomType division.
        winText.Find("TextCoin").GetComponent<Text>().text = (MoneyConvert.GetThousandsSeparator(totelWinN));
        winTextS.Find("TextCoin").GetComponent<Text>().text = (MoneyConvert.GetThousandsSeparator(totelWinN));

        // Starts the looping line replay through Update while the banner is up. ResetInit stops it
        // when the next round begins.
        cycleAni = true;
        yield return new WaitForSeconds(3.5f);
        
        winText.gameObject.SetActive(false);
        winTextS.gameObject.SetActive(false);

        // Credits the summed line pays rather than totelWinN. A delay of 0 makes each tween last
        // as long as its computed jump time.
        mCurrCoin += allTotalWin;
        OnlyWinTextJump(0, totalWin, true, false, 0, null);
        OnlyWinTextJump(mCurrCoin, myMoney, true, false, 0, null);

        OnlyWinTextJump(0, totalWinS, true, false, 0, null);
        // Only this last tween carries the callback. The buttons return and the next spin is sent
        // once the S balance has finished counting, or at once if that text does not parse as a
        // number.
        OnlyWinTextJump(mCurrCoin, myMoneyS, true, false, 0, () => {
            fullScrBtn.gameObject.SetActive(true);
            fullScrBtnS.gameObject.SetActive(true);
            btnReturn.GetComponent<Button>().enabled = true;
            btnReturnS.GetComponent<Button>().enabled = true;
            if (autoPlay)
            {
                SendGameStart();
            }
            else
            {
                JudgePlayerState(true);
            }
        });
    }
    /// <summary>
    /// Replay loop started by Update. It shows each winning line for three seconds with the same
    /// payout text as JudgeWinLine but leaves totalWin alone, then raises cycleAni so Update starts
    /// the next pass.
    /// </summary>
    private IEnumerator ShowWinLine()
    {
        cycleAni = false;
        long allTotalWin = 0;
        for (int id = 0; id < winLins.Count; id++)
        {
            for (int i = 0; i < winLins[id].Length; i++)
            {
                winSmallImg[i].sprite = winRewardTrs.GetChild(winLins[id][i]).Find("Img").GetComponent<UISpriteAnimation>().SpriteFrames[0];
                winSmallImgS[i].sprite = winRewardTrs.GetChild(winLins[id][i]).Find("Img").GetComponent<UISpriteAnimation>().SpriteFrames[0];
                winRewardTrs.GetChild(winLins[id][i]).gameObject.SetActive(true);
                winRewardTrsS.GetChild(winLins[id][i]).gameObject.SetActive(true);
            }
            long num1Coin = oddsLines[id];

            string curCoinStr = TransformValueToFloatForDisplay(num1Coin / (totelBetN / 10f));

            long num3all = num1Coin * multipleNum;
            allTotalWin += num3all;

            num3all = TransformValueByRoomType(num3all);

            coinReward.gameObject.SetActive(true);
            coinRewardS.gameObject.SetActive(true);
            coinReward.text = "LINE " + lineNum[id] + " " + "PAYS $" + totelBetN / 10 + "*" + curCoinStr + "*" + multipleNum + " =$" + num3all;
            coinRewardS.text = "LINE " + lineNum[id] + " " + "PAYS $" + totelBetN / 10 + "*" + curCoinStr + "*" + multipleNum + " =$" + num3all;
            yield return new WaitForSeconds(3f);
            for (int i = 0; i < winRewardTrs.childCount - 1; i++)
            {
                winRewardTrs.GetChild(i).gameObject.SetActive(false);
                winRewardTrsS.GetChild(i).gameObject.SetActive(false);
            }

        }
        cycleAni = true;
    }

    /// <summary>
    /// true means idle (spin shown, stop hidden) and false means spinning. For an audience member
    /// nothing changes, including the masks.
    /// </summary>
    private void JudgePlayerState(bool spinTrue)
    {
        if (playerSta == curPeoState.palyer)
        {
            btnStop.gameObject.SetActive(!spinTrue);
            btnSpin.gameObject.SetActive(spinTrue);

            btnStopS.gameObject.SetActive(!spinTrue);
            btnSpinS.gameObject.SetActive(spinTrue);
            maskObj.SetActive(false);
            maskObjS.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the screen to idle. It kills the count tweens, stops every coroutine on this
    /// component including both line walkers, restores child scales, hides the win grid, banner and
    /// payout text, shows the over text, and clears the reel data.
    /// </summary>
    private void ResetInit()
    {
        maskObj.SetActive(false);
        maskObjS.SetActive(false);
        totalWin.text = "0";
        totalWinS.text = "0";
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(x => x.Kill(false));
            mCountJumpTweenLst.Clear();
        }
        fullScrBtn.gameObject.SetActive(true);
        fullScrBtnS.gameObject.SetActive(true);
        btnReturn.GetComponent<Button>().enabled = true;
        btnReturnS.GetComponent<Button>().enabled = true;
        imgMulty.ReserData();
        imgMultyS.ReserData();
        cycleAni = false;
        StopAllCoroutines();
        for (int i = 0; i < winRewardTrs.childCount; i++)
        {
            winRewardTrs.GetChild(i).localScale = new Vector3(1, 1, 1);
            winRewardTrsS.GetChild(i).localScale = new Vector3(1, 1, 1);
        }
        winRewardTrs.gameObject.SetActive(false);
        winRewardTrsS.gameObject.SetActive(false);
        winText.gameObject.SetActive(false);
        winTextS.gameObject.SetActive(false);
        coinReward.gameObject.SetActive(false);
        coinRewardS.gameObject.SetActive(false);
        textOver.SetActive(true);
        textGoodLuck.SetActive(false);

        textOverS.SetActive(true);
        textGoodLuckS.SetActive(false);

        for (int i = 0; i < imgAni.Length; i++)
        {
            imgAni[i].ReserData();
            imgAniS[i].ReserData();
        }
        for (int i = 0; i < winRewardTrs.childCount - 1; i++)
        {
            winRewardTrs.GetChild(i).gameObject.SetActive(false);
            winRewardTrsS.GetChild(i).gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Server symbols are one higher than the sprite indexes used here, so each is reduced by one.
    /// win may hold at most three blocks, since each array has three slots; only the first three
    /// symbols of each block are read, and slots not sent stay 0. Key k goes to reel k.
    /// </summary>
    public void SetWinRecord(SuperDragonProto.SymbolList[] win, enMultipleType mulN)
    {
        winRecord.Clear();
        int[] firstSymbols = new int[3];
        int[] secondSymbols = new int[3];
        int[] thirdSymbols = new int[3];
        for (int i = 0; i < win.Length; i++)
        {
            for (int j = 0; j < win[i].Symbol.Length; j++)
            {
                switch (j)
                {
                    case 0:
                        firstSymbols[i] = win[i].Symbol[j] - 1;
                        break;
                    case 1:
                        secondSymbols[i] = win[i].Symbol[j] - 1;
                        break;
                    case 2:
                        thirdSymbols[i] = win[i].Symbol[j] - 1;
                        break;
                    default:
                        break;
                }
            }
        }

        winRecord.Add(0, firstSymbols);
        winRecord.Add(1, secondSymbols);
        winRecord.Add(2, thirdSymbols);
        for (int i = 0; i < 3; i++)
        {
            imgAni[i].SetWinRecord(winRecord[i]);
            imgAniS[i].SetWinRecord(winRecord[i]);
        }
        // Maps the six multiplier types to slots 0 to 5, the indexes used into m_Gem and
        // m_Multiple. Any other value keeps the previous slot.
        switch (mulN)
        {
            case enMultipleType.enMultiple_1:
                mulNnm = 0;
                break;
            case enMultipleType.enMultiple_2:
                mulNnm = 1;
                break;
            case enMultipleType.enMultiple_3:
                mulNnm = 2;
                break;
            case enMultipleType.enMultiple_5:
                mulNnm = 3;
                break;
            case enMultipleType.enMultiple_10:
                mulNnm = 4;
                break;
            case enMultipleType.enMultiple_15:
                mulNnm = 5;
                break;
            default:
                break;
        }
        // For example, slot 3 gives {2,3,4} and slot 0 wraps to {5,0,1}.
        multipleN[0] = ((mulNnm - 1) < 0) ? 5 : (mulNnm - 1);
        multipleN[1] = mulNnm;
        multipleN[2] = ((mulNnm + 1) > 5) ? 0 : (mulNnm + 1);
        imgMulty.SetWinRecord(multipleN);
        imgMultyS.SetWinRecord(multipleN);
    }

    /// <summary>
    /// Handles the leave reply. A failure closes the network page and shows the reason. On success
    /// only the departing account acts: it stores the returned coin and, when still in the game
    /// state, returns to the home state and sets the lobby's message.
    /// </summary>
    private void ProcessBackLobby(SuperDragonProto.SC_SUBS_LEAVE backLobby)
    {
        if (!backLobby.result)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            GameManager.ShowReasonType(backLobby.reason, GameManager.enMessageType.enType_Tip);

        }
        else
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(backLobby.levelPlayerId) == 0)
            {
                // A jetton at or below -999999999 leaves the stored coin unchanged.
                if (backLobby.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(backLobby.jetton);
                }
                // The switch to home happens only from the game state.
                if (CStateMachine.GetCurrentState() == "CStateGame")
                {
                    CStateMachine.ChangeState("CStateHome");
                    LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
                    if (!string.IsNullOrEmpty(backLobby.reason) && backLobby.reason != "0")
                    {
                        int reasonID = 0;
                        if (int.TryParse(backLobby.reason, out reasonID))
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)reasonID);
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = backLobby.reason;
                        }
                    }


                    LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(backLobby.reason);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
            }
        }
    }

    /// <summary>
    /// On a reconnect whose table logicSeq is non-zero and equal to mLogicSeq, nothing was missed,
    /// so the screen is kept. Every other room entry rebuilds it through UpdateRoom.
    /// </summary>
    private void HandleRoomRevertEvent(int iEventId, object args)
    {
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null)
        {
            return;
        }
        if (roomEnterBody.isReconnect)
        {
            FixRoomInfo roomInfo = roomEnterBody.roomInfo;
            TableInfo roomLogicInfo = JsonUtility.FromJson<TableInfo>(roomInfo.fixRoomPrivate);
            if (roomLogicInfo.logicSeq != 0 && roomLogicInfo.logicSeq == mLogicSeq)
            {
                return;
            }
        }
        UpdateRoom();
    }

    /// <summary>
    /// Rebuilds the screen from the room-enter data. It parses fixRoomPrivate as a TableInfo, takes
    /// the lines, odds, sequence, room type and bet list from it, and resets the request guards.
    /// The first member decides whether this client plays or watches, and an empty member list
    /// means watching.
    /// </summary>
    private void UpdateRoom()
    {
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null)
        {
            return;
        }
        _isHavenSendGameStart = false;
        _isSendSkip = false;
        FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        if (roomInfo == null)
        {
            Debug.LogError("RoomInfo is null !!");
        }
        string roomData = roomInfo.fixRoomPrivate;
        if (roomData == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }
        TableInfo mTableInfo = JsonUtility.FromJson<TableInfo>(roomData);
        SC_SUBS_GAME_START mStart = new SC_SUBS_GAME_START();

        winLine = mTableInfo.lineInfo;
        mLogicSeq = mTableInfo.logicSeq;
        oddUnit = mTableInfo.gameOddsList;
        mGameId = roomEnterBody.gameid;
        peride.text = "P :" + mTableInfo.gameUniqueId;
        roomId.text = "ROOM :" + roomEnterBody.roomid;
        perideS.text = "P :" + mTableInfo.gameUniqueId;
        roomIdS.text = "ROOM :" + roomEnterBody.roomid;

        // With roomType 10, a raw 12345 is shown as 1,234.
        _roomType = mTableInfo.roomType == 0 ? 1 : mTableInfo.roomType;

        // Bet labels show betCnt/10, while totelBetN keeps the raw betCnt, matching SetBetNum's
        // button labels.
        totalBetS.text = MoneyConvert.GetThousandsSeparator(mTableInfo.betCnt / 10);
        totalBet.text = MoneyConvert.GetThousandsSeparator(mTableInfo.betCnt / 10);

        totalWin.text = TransformValueForDisplay(totelWinN);
        totalWinS.text = TransformValueForDisplay(totelWinN);
        
        totelBetN = mTableInfo.betCnt;
        SetBetNum(mTableInfo.betArry);

        if (roomEnterBody.memberlist.Length > 0)
        {
            myName.text = roomEnterBody.memberlist[0].name;
            myNameS.text = roomEnterBody.memberlist[0].name;
            head.sprite = UGUITools.GetHeadSprite(int.Parse(roomEnterBody.memberlist[0].icon));
            headS.sprite = UGUITools.GetHeadSprite(int.Parse(roomEnterBody.memberlist[0].icon));
            // When the first member is another account, this client only watches: the play
            // controls and balance are hidden and imgView is shown.
            if (roomEnterBody.memberlist[0].id != LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
            {
                playerSta = curPeoState.audience;
                btnSpin.gameObject.SetActive(false);
                btnStop.gameObject.SetActive(false);
                myMoney.gameObject.SetActive(false);
                btnSpinS.gameObject.SetActive(false);
                btnStopS.gameObject.SetActive(false);
                myMoneyS.gameObject.SetActive(false);
                imgView.SetActive(true);
                imgViewS.SetActive(true);
            }
            else
            {
                playerSta = curPeoState.palyer;
                imgView.SetActive(false);
                imgViewS.SetActive(false);
                // The seated player's balance comes from the member's jetton, and the display
                // divides it by RoomType.
                mCurrCoin = roomEnterBody.memberlist[0].jetton;
                if (roomEnterBody.memberlist.Length > 0)
                {
                    myMoney.text = TransformValueForDisplay(roomEnterBody.memberlist[0].jetton);
                    myMoneyS.text = TransformValueForDisplay(roomEnterBody.memberlist[0].jetton);
                }
            }
        }
        else//nobody
        {
            playerSta = curPeoState.audience;
            btnSpin.gameObject.SetActive(false);
            btnStop.gameObject.SetActive(false);
            myMoney.gameObject.SetActive(false);

            btnSpinS.gameObject.SetActive(false);
            btnStopS.gameObject.SetActive(false);
            myMoneyS.gameObject.SetActive(false);
            imgView.SetActive(true);
            imgViewS.SetActive(true);
        }
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }
    /// <summary>
    /// While a round plays, the first click sends the one hold-reel request allowed per round.
    /// Otherwise the click asks to start a round, which SendGameStart ignores if a start is already
    /// pending.
    /// </summary>
    private void OnClickScreenBtn()
    {
        if (gameSte == gameState.gaming)
        {
            if (!_isSendSkip)
            {
                _isSendSkip = true;
                SendBtnStop();
            }

        }
        else
        {
            SendGameStart();
        }
    }

    private void OpenRulePage()
    {
        // Hands the rule page the odds table loaded by UpdateRoom, but only if the page object was
        // returned.
        GameObject rulePageObj = UGUITools.Push(UGUITools.S_GAME25_RulePage, GameConfig.GAME_NAME_NOSTRUMGEMS);
        if (rulePageObj != null)
        {
            rulePageObj.GetComponent<UIGame25Rule>().WriteData(oddUnit);
        }
    }

    /// <summary>
    /// Each button's name stores the raw bet value and its label shows value/10, so 500 is labelled
    /// 50. Buttons past the value count are hidden. Listeners are cleared before adding so repeated
    /// room updates do not stack them, and idNum gives each closure its own index.
    /// </summary>
    private void SetBetNum(int[] betValues)
    {
        for (int i = 0; i < coinBtnList.Length; i++)
        {
            if (i >= betValues.Length)
            {
                coinBtnList[i].gameObject.SetActive(false);
                coinBtnListS[i].gameObject.SetActive(false);
            }
            else
            {
                coinBtnList[i].transform.Find("Text").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(betValues[i] / 10);
                coinBtnListS[i].transform.Find("Text").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(betValues[i] / 10);
                coinBtnList[i].name = betValues[i].ToString();
                coinBtnListS[i].name = betValues[i].ToString();
            }
        }
        betArryintH = betValues.Length * 70 + (-335);
        betCount = Mathf.Min(betValues.Length, coinBtnList.Length);
        betArryintS = betValues.Length * 70 + (-350);
        for (int i = 0; i < coinBtnList.Length; i++)
        {
            int idNum = i;
            coinBtnList[i].onClick.RemoveAllListeners();
            coinBtnListS[i].onClick.RemoveAllListeners();
            coinBtnList[i].onClick.AddListener(() =>
            {
                OnClickCoin(coinBtnList[idNum].gameObject);
            });
            coinBtnListS[i].onClick.AddListener(() =>
            {
                OnClickCoin(coinBtnListS[idNum].gameObject);
            });
        }
    }

    /// <summary>
    /// Reads the raw bet back from the clicked button's name, then closes the lists by toggling
    /// them.
    /// </summary>
    private void OnClickCoin(GameObject coinBtnObj)
    {
        totalBet.text = MoneyConvert.GetThousandsSeparator(int.Parse(coinBtnObj.name) / 10);
        totalBetS.text = MoneyConvert.GetThousandsSeparator(int.Parse(coinBtnObj.name) / 10);

        totelBetN = int.Parse(coinBtnObj.name);
        ShowCoinList();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BET));
    }

    /// <summary>
    /// Moves to the next bet value, wrapping from the last to the first: with values 100, 500 and
    /// 1000, a bet of 1000 becomes 100. A bet not among the button names stays unchanged.
    /// </summary>
    private void OnClickPlusg()
    {
        for (int i = 0; i < betCount; i++)
        {
            if (totelBetN == int.Parse(coinBtnList[i].name))
            {
                if (i == (betCount - 1))
                {
                    totelBetN = int.Parse(coinBtnList[0].name);
                }
                else
                {
                    totelBetN = int.Parse(coinBtnList[i + 1].name);
                }
                break;
            }
        }

        totalBet.text = MoneyConvert.GetThousandsSeparator(totelBetN / 10);
        totalBetS.text = MoneyConvert.GetThousandsSeparator(totelBetN / 10);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
    }

    /// <summary>
    /// Mirror of OnClickPlusg: moves to the previous value, wrapping from the first to the last.
    /// </summary>
    private void OnClickMinus()
    {
        for (int i = 0; i < betCount; i++)
        {
            if (totelBetN == int.Parse(coinBtnList[i].name))
            {
                if (i == 0)
                {
                    totelBetN = int.Parse(coinBtnList[betCount - 1].name);
                }
                else
                {
                    totelBetN = int.Parse(coinBtnList[i - 1].name);
                }
                break;
            }
        }

        totalBet.text = MoneyConvert.GetThousandsSeparator(totelBetN / 10);
        totalBetS.text = MoneyConvert.GetThousandsSeparator(totelBetN / 10);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
    }

    /// <summary>
    /// Toggles each list on its own activeSelf. An open list slides to y -353 (the S list to -392)
    /// and is deactivated when the tween ends. A closed list is activated and slides to its
    /// betArryint position. The arrow is turned 180 degrees while the list is open.
    /// </summary>
    private void ShowCoinList()
    {
        if (coinList.activeSelf)
        {
            coinList.GetComponent<RectTransform>().DOLocalMoveY(-353, 0.5f).OnComplete(() => {
                coinList.SetActive(false);
            });
            arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            coinList.SetActive(true);
            coinList.transform.DOLocalMoveY(betArryintH, 0.5f);
            arrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }


        if (coinListS.activeSelf)
        {
            coinListS.GetComponent<RectTransform>().DOLocalMoveY(-392, 0.5f).OnComplete(() => {
                coinListS.SetActive(false);
            });
            arrowS.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            coinListS.SetActive(true);
            coinListS.transform.DOLocalMoveY(betArryintS, 0.5f);
            arrowS.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));

    }

    /// <summary>
    /// Asks for confirmation first; SendBackMsg receives the chosen button.
    /// </summary>
    private void ShowTuiChuBox()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
        GameObject msgBoxObj = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UIMessageBoxPage messageBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
        if (messageBox != null)
        {
            messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), SendBackMsg);
        }
    }

    /// <summary>
    /// Closes the box. On OK it shows the network page, records the function and game id on
    /// GameManager, and sends the back-lobby command.
    /// </summary>
    private void SendBackMsg(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (eType == enBoxType.OK)
        {
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_NostrumGems;

            LMMonoSingleton<GameManager>.GetInstance().gameID = mGameId;

            CS_CMD_ROOM_BACKLOBBY mBackLobby = new CS_CMD_ROOM_BACKLOBBY();

            mBackLobby.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string JsonString = JsonUtility.ToJson(mBackLobby);

            NetworkManager.Send(JsonString, false);
        }
    }

    /// <summary>
    /// Call after changing autoPlay so the stop button's icon matches it.
    /// </summary>
    public void SetGameAuto()
    {
        if (autoPlay)
        {
            btnStop.transform.Find("ImagSpin/Image").GetComponent<Image>().sprite = autoSpin[1];
            btnStopS.transform.Find("ImagSpin/Image").GetComponent<Image>().sprite = autoSpin[1];
        }
        else
        {
            btnStop.transform.Find("ImagSpin/Image").GetComponent<Image>().sprite = autoSpin[0];
            btnStopS.transform.Find("ImagSpin/Image").GetComponent<Image>().sprite = autoSpin[0];
        }
    }
    /// <summary>
    /// Set when a start request goes out and cleared only by ProcessGameStart and UpdateRoom, so at
    /// most one start request is pending until one of those runs.
    /// </summary>
    private bool _isHavenSendGameStart = false;
    /// <summary>
    /// Sends the selected raw bet and advances mLogicSeq for the request. ProcessNeedRevertGame
    /// allows for this by accepting server numbers up to two ahead.
    /// </summary>
    public void SendGameStart()
    {
        if (_isHavenSendGameStart)
            return;

        _isHavenSendGameStart = true;
        SuperDragonProto.CS_SUBS_GAME_START tempStart = new SuperDragonProto.CS_SUBS_GAME_START();
        tempStart.iBet = (int)totelBetN;
        string msg = JsonUtility.ToJson(tempStart);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, mGameId, (int)NostrumProto.command.SUBS_GAME_START, msg);
        mLogicSeq++;
    }

    /// <summary>
    /// Asks the server to hold, always for reel 0, and advances mLogicSeq the same way a start
    /// request does.
    /// </summary>
    public void SendBtnStop()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_BTN));
        SuperDragonProto.CS_SUBS_HOLD_REEL tempHold = new SuperDragonProto.CS_SUBS_HOLD_REEL();
        tempHold.reel = 0;
        string msg = JsonUtility.ToJson(tempHold);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "25", (int)NostrumProto.command.SUBS_HOLD_REEL, msg);
        mLogicSeq++;
    }

    //判断游戏处理包是否丢失 需要的话 发送跳转中间逻辑包的消息
    private bool ProcessNeedRevertGame(int iLogicSeq)
    {
        // The server number may equal mLogicSeq or be one or two ahead: with mLogicSeq 5, messages
        // numbered 5, 6 or 7 pass, while 4 or 8 trigger a revert. A revert sets mLogicSeq to -1,
        // moves the heartbeat time to two seconds from now and calls SendRevertGame.
        if (mLogicSeq != iLogicSeq && mLogicSeq != (iLogicSeq - 1) && mLogicSeq != (iLogicSeq - 2))
        {//当前处理的消息ID不等于 服务器给的当前逻辑包ID,发送跳转消息 中断本次处理消息
            mLogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2);
            NetworkManager.SendRevertGame();
            return true;
        }
        // An accepted number replaces mLogicSeq, so a reply one or two ahead resynchronises the
        // counter.
        mLogicSeq = iLogicSeq;
        return false;
    }

    /// <summary>
    /// Animates a Text from the number it currently shows to targetCount, scaled down by the room
    /// type. It only acts when the part after the last ':' parses as a long once commas are
    /// removed; otherwise the text is kept, endVoid still runs and 0 is returned. The tween runs from 0 to jumpT over
    /// delayTime seconds, or over jumpT seconds when delayTime is 0.
    /// </summary>
    private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, float delayTime, System.Action endVoid = null, float jumpTime = -1)
    {
        // The target is divided by RoomType first to match the text, which already shows divided
        // values.
        targetCount = TransformValueByRoomType(targetCount);

        float jumpT = 0;
        long curCount = -1;
        string[] leftStrs = targetText.text.Split(':');
        if (long.TryParse(leftStrs[leftStrs.Length - 1].Replace(",", string.Empty), out curCount)) 
        {
            // Absolute difference between the shown value and the target.
            long differVal = curCount - targetCount > 0 ? curCount - targetCount : targetCount - curCount;
            List<float> tempList = new List<float>();
            // A small gap counts one unit per 0.01 of tween value, so a gap of 50 gives a jump
            // time of 0.5.
            if (differVal < 100)
            {
                jumpT = differVal / 100f;
                tempList.Add(jumpT);
            }
            else
            {
                // A larger gap is split into one tween step per pass, with the remainder shrinking
                // tenfold each pass. A low group under 100 is lifted to 1000 plus itself while
                // 1000 or more remains. A gap of 1234 gives steps 2.34 and 1.0 (jumpT 3.34), and
                // 5000 gives steps 10 and 4.
                for (; differVal > 0; differVal /= 10) 
                {
                    long tempValue = differVal % 1000;
                    if (tempValue < 100)
                    {
                        tempValue = differVal >= 1000 ? (1000 + tempValue) : 0;
                    }
                    jumpT += (tempValue / 100f);
                    tempList.Add(tempValue / 100f);
                    differVal -= tempValue;
                }
            }

            // A difference of zero yields no steps, so the final value is written at once and no
            // tween runs; the callback is called directly.
            if (tempList.Count <= 0)
            {
                SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, null);
                if (endVoid != null)
                {
                    endVoid();
                }
                return 0;
            }

            if (mCountJumpTweenLst == null)
            {
                mCountJumpTweenLst = new List<Tween>();
            }

            long nowCurCount = 0;
            // Maps the tween value back to a count: step 0 counts 100 per unit and step i counts
            // 100*10^i per unit, so 1234 is rebuilt as 234 from step 0 plus 1000 from step 1.
            var tween = DOTween.To((value) =>
            {
                float temp = value;
                if (temp <= tempList[0])
                {
                    nowCurCount = (long)(temp * 100f);
                }
                else
                {
                    temp -= tempList[0];
                    nowCurCount = (long)((tempList[0]) * 100f);
                    for (int i = 1; (temp > 0) && (i < tempList.Count); temp -= tempList[i], i++) 
                    {
                        float tempSub = tempList[i] - temp;
                        if (tempSub > 0)
                        {
                            nowCurCount += (long)(temp * Mathf.Pow(10, i)* 100f);
                        }
                        else
                        {
                            nowCurCount += (long)(tempList[i] * Mathf.Pow(10, i) * 100f);
                        }
                    }
                }

                // The count is applied from the current value toward the target and clamped so it
                // never passes the target.
                if (curCount > targetCount) 
                {
                    nowCurCount = curCount - nowCurCount;
                    if (nowCurCount < targetCount)
                    {
                        nowCurCount = targetCount;
                    }
                }
                else if (curCount < targetCount)
                {
                    nowCurCount = curCount + nowCurCount;
                    if (nowCurCount > targetCount)
                    {
                        nowCurCount = targetCount;
                    }
                }
                SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, null);
            }, 0, jumpT, delayTime == 0f ? jumpT : delayTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, null);
                LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();
                if (endVoid != null)
                {
                    endVoid();
                }
            });
            // Tracked so that a new round or ResetInit can kill it before it completes.
            mCountJumpTweenLst.Add(tween);
        }
        else if (endVoid != null)
        {
            endVoid();
        }
        return jumpT;
    }

    /// <summary>
    /// Left-zero padding takes priority over commas, so 42 becomes 000000042. With leftStr the
    /// prefix is rebuilt; otherwise the whole text becomes just the number.
    /// </summary>
    private void SetTextFormat(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, string[] leftStr) 
    {
        string sCoin = string.Empty;
        if (isAddLeftZero)
        {
            sCoin = targetCount.ToString().PadLeft(9, '0');
        }
        else if (isAddComma)
        {
            sCoin = MoneyConvert.GetThousandsSeparator(targetCount);
        }
        else
        {
            sCoin = targetCount.ToString();
        }

        if (leftStr != null && leftStr.Length > 0)
        {
            SetTargetTextLetfValue(leftStr, targetText, sCoin);
        }
        else
        {
            targetText.text = sCoin;
        }
    }

    /// <summary>
    /// Joins every part but the last without separators, then appends ": " and the value, so {"P ",
    /// "12"} with 99 gives "P : 99".
    /// </summary>
    private void SetTargetTextLetfValue(string[] strs, Text targetText, string sCoin) 
    {
        if (strs.Length > 1)
        {
            targetText.text = string.Empty;
            for (int i = 0; i < (strs.Length - 1); i++)
            {
                targetText.text += strs[i];
            }
            targetText.text += ": " + sCoin;
        }
        else
        {
            targetText.text = sCoin;
        }
    }

    /// <summary>
    /// Integer division truncates: 1999 in a room of type 10 gives 199.
    /// </summary>
    internal long TransformValueByRoomType(long val) 
    {
        return val / RoomType;
    }

    internal string TransformValueForDisplay(long val) 
    {
        val = TransformValueByRoomType(val);
        return MoneyConvert.GetThousandsSeparator(val);
    }

    /// <summary>
    /// Splits the divided value into whole and fractional parts and adds one decimal only for a
    /// positive fraction: 12.34 gives "12.3" and 5.0 gives "5". A negative value keeps only its
    /// whole part.
    /// </summary>
    internal string TransformValueToFloatForDisplay(float val)
    {
        float tempVal = val / RoomType;
        long curNum = (long)tempVal;
        tempVal -= curNum;

        string result = MoneyConvert.GetThousandsSeparator(curNum);
        string post = string.Empty;

        if (tempVal > 0)
        {
            // The invariant culture keeps '.' as the decimal separator, so the split finds the
            // decimal part in any locale.
            post = "." + tempVal.ToString("f1", CultureInfo.InvariantCulture).Split('.')[1];
        }
        return result + post;
    }
}
