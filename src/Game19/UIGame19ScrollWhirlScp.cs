/*
 * Runs the three reels of a slot-style bonus scene and the win display that follows them. MyStart
 * must run first: it resets every reel to None, builds one tween list per reel, seeds the random
 * generator and subscribes to the UIGame19ScrollReal component, whose status callbacks count the
 * reels that have stopped. StartWhirl marks all reels Scrolling, the caller supplies results
 * through SetWinSpriteBySymbolDefault and SetPayLineData, and once three reels have stopped
 * SetStartSpriteAfterEndWhril enters Settlement. Settlement either ends at once or runs the
 * DoSomethingForWin2 coroutine (prize count-up, flicker, fire effect), then DoSomethingsEndOfWin
 * returns to None and raises the win delegate.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game18;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Game19
{
    /// <summary>
    /// UIGame19ScrollWhirlScp  .  
    /// It controll the whirling and settlement of 3 scrolls .
    /// </summary>
    internal sealed class UIGame19ScrollWhirlScp : MonoBehaviour {

        #region private static UIGame19ScrollWhirlScp.  it mean can not change in game  .

        /// <summary>
        /// RestSceneStatus applies m_ItemScale to the first group of middle dragons returned by
        /// GetMidThreeDragon and m_ItemScaleV to the second group.
        /// </summary>
        [Header("Config")]      // Item props config    
        [SerializeField]float m_ItemScale = 1f;             //  The middle dragon scale 
        [SerializeField]float m_ItemScaleV = 1f;
        /// <summary>
        /// ScrollFlickerTween fades each dragon image to the hide colour (alpha 0 by default) and
        /// then back to the show colour.
        /// </summary>
        [SerializeField]Color m_ItemFLickShowCol = Color.white;         //  The default color for dragon .
        [SerializeField]Color m_ItemFlickHideCol =new Color(1, 1, 1, 0); //  The flicker color for dragon dim .

        #endregion


        #region private DataProperty.  it mean  parameter for game config 

        /// <summary>
        /// Holds one status per reel, indexed by EnScroll. CurWhirlStatus reduces the three to the
        /// least advanced one.
        /// </summary>
        private EnWhirlStatus[] _enCurWhirlStatus = new EnWhirlStatus[(int)EnScroll.Max];         //  The status of three scroll .

        /// <summary>
        /// These are normalized vertical positions used by the tween path. A reel rolls from its
        /// start value to roll1, jumps to down0 and then down1, and eases from there to its
        /// _scrollEndValue entry.
        /// </summary>
        public float roll1 = 1.005f;
        public float  down0= 0.005f;
        public float  down1 = 0.005f;
        /// <summary>
        /// ScrollEndMethod adds this to the content's anchored y when it builds endValue.
        /// </summary>
        public float downAxisY = -120;
        /// <summary>
        /// Holds one roll duration per reel. quanshu is how many loops the roll tween is split
        /// into, so one loop lasts timeRoll / quanshu.
        /// </summary>
        public float[] timeRoll = new float[] { 9, 9, 9 };
        public float timeRebound = 1.3f;
        public float timeClip = 0.5f;
        public int quanshu = 1;
        /// <summary>
        /// DoScrollMove treats this as the full time budget of a spin. Elapsed time beyond it is
        /// cut down to it.
        /// </summary>
        public float _eachWhirlTime = 12;//设置每次转动scroll所需的时间
        public float _eachDelayTime = 0.4f;//设置每列scoll最少停顿时间

        #region gameConfig 

        /// <summary>
        /// StopCubeFire puts every win-type root back to this scale. PlayCubeFire enlarges the
        /// active one to _cubeFickPlaySize.
        /// </summary>
        private Vector3 _cubeFilkDefeatSize = Vector3.one;   //  When the sprite out of the flicker range must be reset it scale .
        private Vector3 _cubeFickPlaySize = new Vector3(1.1f, 1.1f, 1.1f);    //  The play size when match condition. 
        /// <summary>
        /// Each flicker fades out over 0.02 s, waits 0.16 s, then fades back over 0.02 s.
        /// </summary>
        private float _cubeFlickerTime = 0.02f;            //  last time for each flicker .
        private float _cubeFlickerTimeDelay = 0.16f;       //  wait time for each flicker . 
        /// <summary>
        /// DoSomethingForWin2 starts one flicker round every 0.5 s for _cubeFlickerTimes rounds, so
        /// the default flicker phase lasts 5 × 0.5 = 2.5 s.
        /// </summary>
        private float _cubeFlickerWaiteTime = 0.5f;        //  The method will play at flickering and wait this time ;
        private int _cubeFlickerTimes = 5;                 //  The win ani play count in the end ;

        #endregion

        #region scroll 

        private int[][] _reelSymbolData = new int[][] {         //  The initial three dragon data (need manual input)
            new int[]{     7,  13,23, 3},
            new int[]{     6,  14,22, 4},
            new int[]{     8,  15,20, 2}
        };

        /// <summary>
        /// CalcEndScrollValue uses this in 1/(15+6)*0.15 ≈ 0.00714, and GetWillChildCount returns
        /// it as the child count target.
        /// </summary>
        private int _reelMaxFakeCount = 15;     //  For each reel, there are 12+4 data needed to play the scroll animation clip 
        public Ease _reallEase = Ease.InCubic;          //  The scroll show ease .
        /// <summary>
        /// IEWaitForStopAntherScroll waits this many seconds after a skip before it asks for the
        /// next spinning reel to stop.
        /// </summary>
        private float _eachScrollStopClipTime = 3;  // After Scroll3 start, wait for this time and make Scroll 2 stop .

        #endregion

        #region  scene dials

        //  Text show .
        private string _whrilingStatusText = "Playing 243 ways with a bet multiplier of {0}...";
        private string _whrilingOverText = "Game Over";
        private string _whrilingLuckText = "Good Luck";
        /// <summary>
        /// SetWhrilWinText fills the three-slot form when a per-reel multiple is present and the
        /// two-slot form otherwise.
        /// </summary>
        private string _whrilingSymbolThreeText = "Symbol_Win Pays {0} x {1} x {2}";
        private string _whrilingSymbolTwoText = "Symbol_Win Pays {0} x {1}";
        private string _whrilingSpinText = "Free Spin Pays {0}";
        private string _whrilingStartText = "PRESS BUTTON TO START THE BONUS!";

        #endregion
        #endregion

        /// <summary>
        /// The owning scene assigns these delegates. OnDestroy clears the status and win delegates.
        /// </summary>
        internal OnScrollStatusChange onScrollStatusChangeEvent;    //  For UI and BaseGame script link 
        internal OnScrollWin onScrollWinEvent;                      //  //  For UI and BaseGame script link 
        internal OnPlayScrollAni onPlayScrollAniEvent;              //  For UI and manager script link 
        internal OnPlaySound onPlaySound;                       //  Play sound event for scene call manager 
        internal OnPlaySound onStopSound;                       //  Play sound event for scene call manager 
        internal System.Action onStopFrameAniEvent;                 //  Stop Play Ani   for scene call manager 
        internal System.Action onBigWinAniPlay;
        internal System.Action onBigWinAniStop;

        /// <summary>
        /// CurWhirlStatus takes a minimum, so the declaration order matters: None(0) &lt;
        /// Scrolling(1) &lt; ScrollEnd(2) &lt; Settlement(3). Idle shares the value 0 with None, so
        /// the two can't be told apart.
        /// </summary>
        internal enum EnWhirlStatus              //  All comps status in this scene , use to invoke by listener .
        {
            None, Scrolling, ScrollEnd, Settlement, Idle = None
        }
        /// <summary>
        /// Max is 3 and sizes every per-reel array.
        /// </summary>
        internal enum EnScroll { Left, Middle, Right, Max }
        internal EnWhirlStatus CurWhirlStatus
        {
            get
            {
                // The overall status is the least advanced reel. For example, Left ScrollEnd(2),
                // Middle Scrolling(1) and Right ScrollEnd(2) give Scrolling. A single reel at None
                // makes the whole scene None.
                return (EnWhirlStatus)Mathf.Min((int)_enCurWhirlStatus[(int)EnScroll.Left],
                        (int)_enCurWhirlStatus[(int)EnScroll.Middle],
                        (int)_enCurWhirlStatus[(int)EnScroll.Right]);
            }
        }
        #region 通知与委托 .

        internal delegate void OnScrollStatusChange(EnWhirlStatus enWhirlStatus);
        internal delegate void OnScrollWin(long totalWin, long curWin);
        /// <summary>
        /// The bool that the handler returns is not read by PlayCubeFire.
        /// </summary>
        internal delegate bool OnPlayScrollAni(int index, UIGame19FrameAnimation.enFrameAni frameAni);
        internal delegate void OnPlaySound(enSound_SuperDragon soundName, bool needLoop = false);
        #endregion

        #region SceneMaterial 

        [Header("Resource")]
        [SerializeField] Sprite[] m_BothScrollIcon;
        #endregion

        #region  Scroll UI 

        /// <summary>
        /// Update reads m_Scroll[0] to m_Scroll[2] every frame, so the array needs at least three
        /// entries.
        /// </summary>
        [Header("Scroll")]
        [SerializeField] ScrollRect[] m_Scroll;
        [SerializeField] ScrollRect[] m_ScrollV;

        #endregion

        #region  Scroll UI NEW ANI 
        [Header("New Scroll Listener")]
        [SerializeField] UIGame19SpecialAniForScroll m_NewAniForScroll; //  Prepare to abandon .
        /// <summary>
        /// This performs the spinning and reports reel status back. MyStart and OnDestroy check it
        /// for null, but StartWhirl, SkipScrollingToEnd, DoSomethingForWin2 and RestSceneStatus
        /// call it directly, so it must be assigned before they run.
        /// </summary>
        [SerializeField] UIGame19ScrollReal m_NewAniForScroll2;
        #endregion

        #region  Win Settle UI 

        [Header("Win Ani")]
        [SerializeField] GameObject m_WinRoot;      //  For show after settlement (Dealy 0.5s);
        [SerializeField] UIGame18ImageNumberText m_WinText;
        [SerializeField] Button m_WinSkipButton;
        [SerializeField]GameObject m_WinRootV;
        [SerializeField] UIGame18ImageNumberText m_WinTextV;
        [SerializeField] Button m_WinSkipButtonV;
        /// <summary>
        /// PlayCubeFire indexes both arrays by the current win type, and out-of-range or null
        /// entries are skipped.
        /// </summary>
        [Tooltip("Index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]GameObject[] m_WinTypeRoot; //  LeftUp to RightButtom，SameDragonRow，SameDragonColumn，ShakeDragon
        [SerializeField]GameObject[] m_WinTypeRootV;

        #endregion


        #region 运行时的参数 . 
        Dictionary<int, string[]> _scrollSymbolDic;     //  The node data for all scroll , must to be : Index mapping jingNum[] mapping sprite[] .
        /// <summary>
        /// MyStart seeds this from the first four bytes of a new Guid.
        /// </summary>
        System.Random _rdmNum;          //  RDM number 0~3;
        /// <summary>
        /// SetWinSpriteBySymbolDefault sets this. If it is still null when the third reel stops,
        /// Settlement is not entered.
        /// </summary>
        int[][] _curWinSymbol;        //  The scroll's data . when all scrolling end .
        /// <summary>
        /// A null or empty value means there was no win, so settlement ends at once without the win
        /// animation.
        /// </summary>
        int[] _curWinPayLineInfo;
        long _lCurTotalWin;             //  The caculated win of all . 
        /// <summary>
        /// A value of 1 plays the big-win animation and sound. The value also indexes the win-type
        /// roots.
        /// </summary>
        int _iCurWinType;
    
        #endregion

        #region  RunParams
        
        /// <summary>
        /// These mirror the first three reels' vertical positions every frame in Update.
        /// </summary>
        public float v1;
        public float v2;
        public float v3;
        public float raise0 = 0;
        public float raise1;
        public float roll0;
        public float timeRaise;
        public float timeDown;
        /// <summary>
        /// _scrollEndValue is the position each reel settles at. ScrollEndMethod copies it into
        /// _scrollStartValue, which is where the next roll starts.
        /// </summary>
        public float[] _scrollEndValue;     //  The cur scrollView position;
        public float[] _scrollStartValue;   //  每次停止的位置
        /// <summary>
        /// These are the settlement tweens (count-up and flicker). StopBothAni kills and clears
        /// them.
        /// </summary>
        List<Tweener> _curTweenerList;      //  Current animation group;

        /// <summary>
        /// Holds one list per reel of the running reel tweens. Each tween removes itself on
        /// completion, and a skip or stop kills the rest.
        /// </summary>
        List<Tweener>[] _tweenerForScrollLst;       //  Three tweener group for controll DoTween .
        Coroutine _doThingsForWinCor;               //  For show after win scene : wait 0.5s for settlement .
        /// <summary>
        /// Counts the reels that have stopped. At 2 the next reel to slow down is the last one and
        /// stops the reel-start loop sound. At 3 settlement begins.
        /// </summary>
        public int _curStopScrollCount = 0;

        #endregion

        /// <summary>
        /// Use to init when manager start.
        /// </summary>
        internal void MyStart()
        {
           
            // Every reel starts at None, so CurWhirlStatus reports None until StartWhirl.
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = EnWhirlStatus.None;
            }

            // One tween list per reel must exist before any tween path or StopBothAni touches
            // them.
            _tweenerForScrollLst = new List<Tweener>[(int)EnScroll.Max]
            {
                new List<Tweener>(),new List<Tweener>(),new List<Tweener>()
            };

            Guid tempGuid = Guid.NewGuid();
            int guidInt = BitConverter.ToInt32(tempGuid.ToByteArray(), 0);
            _rdmNum = new System.Random(guidInt);
            _scrollStartValue = new float[(int)EnScroll.Max];
            _scrollEndValue = new float[(int)EnScroll.Max] { 1, 1, 1 };
            _scrollSymbolDic = new Dictionary<int, string[]>();

            _curTweenerList = new List<Tweener>();
            // Builds a 3×3 table of random values from 1 to 3 for the opening layout. None is 0,
            // so CalcEndScrollValue always takes its else branch here and every end value becomes
            // 0.
            int[][] tempListForRdmStartShow = new int[][] { new int[3], new int[3], new int[3] };
            for (int i = 0; i < tempListForRdmStartShow.Length; i++)
            {
                for (int j = 0; j < tempListForRdmStartShow[i].Length; j++)
                {
                    tempListForRdmStartShow[i][j] = _rdmNum.Next(1, 4);
                }
            }

            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.MyStart();
                // Reel status changes from the real scroller arrive in
                // HandleScrollOverInScrollReal, and OnDestroy removes this handler.
                m_NewAniForScroll2.onStatusChange += HandleScrollOverInScrollReal;
            }

            this.CalcEndScrollValue(tempListForRdmStartShow);
            {
                // The clone keeps start and end as separate arrays, so later writes to end values
                // don't move the start positions. The three reels are then placed at those start
                // positions.
                _scrollStartValue = _scrollEndValue.Clone() as float[]; ;
                this.SetCurThreeCubeSprite((int)EnScroll.Left);
                this.SetCurThreeCubeSprite((int)EnScroll.Middle);
                this.SetCurThreeCubeSprite((int)EnScroll.Right);
            }


            // Both win panels start hidden, and DoSomethingForWin2 shows them only during a win.
            if (m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(false);
            }

            // Both skip buttons share HandleSkipAniButtonClick, and OnDestroy removes all of their
            // listeners.
            if (m_WinSkipButton != null)
                m_WinSkipButton.onClick.AddListener(HandleSkipAniButtonClick);
            if (m_WinSkipButtonV != null)
                m_WinSkipButtonV.onClick.AddListener(HandleSkipAniButtonClick);

        }

        void OnEnable()
        {
            
        }

        void Update()
        {
            v1 =  m_Scroll[0].verticalNormalizedPosition;
            v2 =  m_Scroll[1].verticalNormalizedPosition;
            v3 =  m_Scroll[2].verticalNormalizedPosition;
        }

        void OnDestroy()
        {
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.onStatusChange -= HandleScrollOverInScrollReal;
            }

            if (m_WinSkipButton != null)
                m_WinSkipButton.onClick.RemoveAllListeners();
            if(m_WinSkipButtonV !=null)
                m_WinSkipButtonV.onClick.RemoveAllListeners();
            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }
        
        internal void SetScrollValue(int index, float val)
        {
            // Sets the normalized position to x 0 and y val. The index must be 0 to 2.
            m_Scroll[index].normalizedPosition = new Vector2(0, val);
        }

        /// <summary>
        /// Start to play the RealSpeed Whril animation .
        /// </summary>
        internal void StartWhirl(long timeStamp)
        {
            //  Play the real spped whirl anim.
            //  第一次播集体的滚动声音 
            long currentTimestamp = UIGame19Root.Instance.LastServerTimestamp;
            // The gap between the root's last server timestamp and the given stamp is handed to
            // StartWhrill, so the reels can start as if that much time had already passed.
            float timeOffset = currentTimestamp - timeStamp;
            if (onPlaySound != null)
                onPlaySound(enSound_SuperDragon.SUPERDRAGON_REELSTART, true);

            SetWhrilingText();
            // The skip and stop bookkeeping is reset here before the reels are marked as
            // Scrolling.
            _iWindCount = 0;
            m_NewAniForScroll2.StartWhrill(timeOffset);
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = EnWhirlStatus.Scrolling;
            }
            _curStopScrollCount = 0;
            if (onScrollStatusChangeEvent != null)
            {
                // All reels are Scrolling at this point, so listeners receive Scrolling.
                onScrollStatusChangeEvent(CurWhirlStatus);
            }
        }

        /// <summary>
        /// When recieve response , set result data .
        /// The final result of  three srollView After  All scroll is stopped and the Scene changed to ReelsSettlement.
        /// </summary>
        /// <param name="winSymbol">Values . 0:left   1:middle   2:right</param>
        internal void SetWinSpriteBySymbolDefault(int[][] winSymbol)
        {
            // The result is kept for the settlement check and forwarded to the real scroller so
            // the reels land on it. It must arrive before the third reel stops.
            _curWinSymbol = winSymbol;
 
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.SetWinDragonData(_curWinSymbol);
            }
        }

        /// <summary>
        /// The final result of The payLineInfo .
        /// </summary>
        internal void SetPayLineData(int[] winInfo, long totalWin, int winType)
        {
            // These are read only during settlement. The total win is also passed to
            // onScrollWinEvent.
            _curWinPayLineInfo = winInfo;
            _lCurTotalWin = totalWin;
            _iCurWinType = winType;
        }

        /// <summary>
        /// Stop the start whirl and real whirl ani .
        /// </summary>
        internal void StopBothAni()
        {
            // Silences every reel and win sound that this class can start.
            if (onStopSound != null)
            {
                onStopSound(enSound_SuperDragon.SUPERDRAGON_REELSTART, false);
                onStopSound(enSound_SuperDragon.SUPERDRAGON_REELSTOP, false);
                onStopSound(enSound_SuperDragon.SUPERDRAGON_WIN, false);
                onStopSound(enSound_SuperDragon.SUPERDRAGON_WINBIG, false);
                onStopSound(enSound_SuperDragon.SUPERDRAGON_COINFLY, false);
            }

            // Kills the per-reel tweens but leaves them in their lists.
            if (_tweenerForScrollLst != null)
            {
                for (int i = 0; i < _tweenerForScrollLst.Length; i++)
                {
                    _tweenerForScrollLst[i].ForEach(x =>
                    {
                        x.Kill();
                    });
                }
            }

            // Cancels the pending auto-stop and the win coroutine so neither fires after the stop.
            if (_autoStopCor != null)
                StopCoroutine(_autoStopCor);
            if (_doThingsForWinCor != null)
                StopCoroutine(_doThingsForWinCor);

            _curTweenerList.ForEach(x =>
            {
                x.Kill();
            });
            _curTweenerList.Clear();

            if (onBigWinAniStop != null)
                onBigWinAniStop();

            // Kills any DOTween tweens whose id equals this GameObject's name.
            DOTween.Kill(name);
            StopCubeFire();
        }

        /// <summary>
        /// Stop the animation And Reset Scene UI .
        /// </summary>
        internal void StopBothAniAndRestSceneStatus()
        {
            // The animations stop before the scene resets, so no tween or coroutine moves a reel
            // after it has been put back at its start position.
            StopBothAni();
            RestSceneStatus();
        }


        private Coroutine _autoStopCor;

        /// <summary>
        /// Stop one or two or three dragon which is on whrilling .
        /// </summary>
        /// <param name="scrollIndex"></param>
        internal void SkipScrollingToEnd(params int[] scrollIndex)
        {
            // A null array returns at once, while an empty array still rebuilds the count and
            // restarts the auto-stop timer.
            if (scrollIndex == null)
            {
                return;
            }

            if (_autoStopCor != null)
                StopCoroutine(_autoStopCor);

            // Rebuilds the stop count. Reels that are not Scrolling and were not requested count
            // as already stopped, and requested reels are counted in the next loop, so no reel is
            // counted twice.
            _curStopScrollCount = 0;
            for (int j = 0; j < _enCurWhirlStatus.Length; j++)
            {
                if (_enCurWhirlStatus[j] != EnWhirlStatus.Scrolling && Array.IndexOf(scrollIndex, j) < 0)
                    _curStopScrollCount += 1;
            }
            int tempIndex = -1;
            // Indices must be 0 to 2. A requested reel that is still Scrolling has its tweens
            // killed and is told to stop, and it is counted later when its ScrollEnd arrives. Any
            // other requested reel is counted now. For example, with Left already ScrollEnd and a
            // request for {1}, the count is 1, Middle's ScrollEnd makes it 2, and Right's makes it
            // 3.
            for (int i = 0; i < scrollIndex.Length; i++)
            {
                tempIndex = scrollIndex[i];
                if (_enCurWhirlStatus[tempIndex] == EnWhirlStatus.Scrolling)
                {
                    _tweenerForScrollLst[tempIndex].ForEach(x =>
                    {
                        x.Kill();
                    });

                    m_NewAniForScroll2.StopWhirl(tempIndex);
                }
                else
                {
                    _curStopScrollCount += 1;
                }
            }

            // After _eachScrollStopClipTime the next reel that is still spinning is asked to stop.
            _autoStopCor = StartCoroutine(IEWaitForStopAntherScroll());
        }

        internal void SkipScrollStatus()
        {
        }

        internal void SkipSettlement()
        {
            HandleSkipAniButtonClick();
        }

        /// <summary>
        /// When Scroll end , notice UpdateBaseScene;
        /// </summary>
        /// <param name="scrollIndex"></param>
        /// <param name="reelStatus"></param>
        private void HandleScrollOverInScrollReal(int scrollIndex, UIGame19ScrollReal.ReelStatus reelStatus)
        {
            switch (reelStatus)
            {
                case UIGame19ScrollReal.ReelStatus.Default:
                    break;
                case UIGame19ScrollReal.ReelStatus.StartAccelerate:
                    break;
                case UIGame19ScrollReal.ReelStatus.FullSpeed:
                    break;
                case UIGame19ScrollReal.ReelStatus.StartSlowdown:
                    // The slow-down sound plays per reel. If two reels have already stopped, this
                    // is the last one, so the reel-start loop is silenced.
                    if (onPlaySound != null)
                        onPlaySound(enSound_SuperDragon.SUPERDRAGON_REELSTOP, false);
                    if (_curStopScrollCount >= 2)
                    {
                        if (onStopSound != null)
                            onStopSound(enSound_SuperDragon.SUPERDRAGON_REELSTART, false);
                    }
                   
                    break;
                case UIGame19ScrollReal.ReelStatus.ScrollEnd:
                    // The third ScrollEnd starts settlement.
                    _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.ScrollEnd;
                    _curStopScrollCount += 1;
                    if (_curStopScrollCount >= 3)
                    {
                        SetStartSpriteAfterEndWhril();
                    }
                    break;
                default:
                    break;
            }
        }


        private IEnumerator IEWaitForStopAntherScroll()
        {
            yield return new WaitForSeconds(_eachScrollStopClipTime);

            // Only the first reel still Scrolling, in Left, Middle, Right order, gets the stop
            // request. Later reels wait for another skip.
            for (int i = 0; i < (int)EnScroll.Max; i++)
            {
                if (_enCurWhirlStatus[i] == EnWhirlStatus.Scrolling)
                {
                    UIGame19Root.Instance.SendScrollHold(i, false);
                    break;
                }
            }

            // Clearing the handle keeps StopCoroutine from being called on a finished routine.
            _autoStopCor = null;
        }


        #region  滚动前的动画组

        /// <summary>
        /// //  滚动 。
        /// <para>_startshow120[]     Start Show Start 0.0.0 .Only Value To Front : 0,1 = 1 ;2 = 2</para>
        /// <para>_startshow120[]     Start Show Start 0.0.0 .Only Value To End: 0,0 = 0 .</para>
        /// </summary>
        private void CalcEndScrollValue(int[][] _startShow120)         
        {
            // Changes the passed table in place. When a reel's second entry is 0, it is filled
            // from the first entry and the end value becomes 1/(15+6)*0.15 ≈ 0.00714. Otherwise
            // the end value is 0.
            for (int i = 0; i < _scrollEndValue.Length; i++)
            {
                if(_startShow120[i][1] == 0)
                {
                    _startShow120[i][1] = _startShow120[i][0];
                    _scrollEndValue[i] = 1.0f / (_reelMaxFakeCount + 6) * 0.15f;
                }
                else
                {
                  _scrollEndValue[i]  = 0;
                }
            }
        }
        /// <summary>
        /// //  每条轨道都加上一些额外的子数据。 （用来临时重复显示）
        /// <para>  /// _startshow120[0 to 2]Start Show Start 0.0.0 .Only Value 0 to 2 : Front To End TEM .</para>
        /// 
        /// </summary>
        private void DoScrollMove(int scrollIndex, ScrollRect scroll, float stampTime, float theoreticalDelayTime, TweenCallback callBack = null)
        {

            // The reel is marked Scrolling before any tween is built, so CurWhirlStatus reports it
            // right away.
            _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.Scrolling;
            // usedTime is the time already spent on this reel, and the next steps clamp it to the
            // spin budget. With _eachWhirlTime 12, a usedTime of 15 gives remainTime 0 and
            // usedTime 12, while 5 gives remainTime 7 and keeps 5.
            float usedTime = stampTime - theoreticalDelayTime;
            float curScrollTime = theoreticalDelayTime;
            float remainTime = 0;

            if (usedTime >= _eachWhirlTime)
            {
                remainTime = 0;
            }
            else
            {
                remainTime = _eachWhirlTime - usedTime;
            }
            //  需要减去真正开始之前的时间 
            usedTime = _eachWhirlTime - remainTime;
            curScrollTime = (usedTime > timeRaise) ? 0 : (timeRaise - usedTime);
            // The raise phase is taken off the elapsed time before the roll phase is measured.
            usedTime -= timeRaise;


            // Example with timeRoll 9, no delay and quanshu 1: the roll lasts 9 s. A usedTime of 4
            // leaves 5 s, and ceil(5/9) gives 1 loop. A usedTime of 9 or more leaves 0 loops and a
            // one-turn time of 0.
            float realRollTime = timeRoll[scrollIndex] +  theoreticalDelayTime;
            float oneTurnTime = realRollTime / quanshu;
            curScrollTime = (usedTime > realRollTime) ? 0 : (realRollTime - usedTime);
            int quanshuTemp = Mathf.CeilToInt(curScrollTime / oneTurnTime); 
            quanshuTemp = quanshuTemp > quanshu ? quanshu : quanshuTemp;
            oneTurnTime = quanshuTemp <= 0 ?0: oneTurnTime;

            scroll.verticalNormalizedPosition = raise1;
            float curvalue = _scrollStartValue[scrollIndex];
            Tweener firstTwe = null;
            // Rolls from the reel's last resting position to roll1.
            firstTwe = DOTween.To(x =>
            {
                scroll.verticalNormalizedPosition = x;
            }, curvalue, roll1, oneTurnTime).SetEase(_reallEase).SetLoops(quanshuTemp).OnComplete(()=> {

                // On completion the roll tween removes itself and takes the roll time off the
                // elapsed time. The reel then jumps to down0 and hands the remaining time to
                // ScrollEndMethod for the settle.
                if (_tweenerForScrollLst[scrollIndex].Contains(firstTwe))
                {
                    _tweenerForScrollLst[scrollIndex].Remove(firstTwe);
                }
                usedTime -= realRollTime;
                curScrollTime = usedTime > timeDown ? 0 : (timeDown - remainTime);
                usedTime = usedTime <= 0 ? 0 : usedTime;
                scroll.verticalNormalizedPosition = down0;
                ResetScrollForWin(scrollIndex);
                ScrollEndMethod(scrollIndex, scroll, curScrollTime, usedTime, callBack);

            });
            // Registering the tween lets StopBothAni and SkipScrollingToEnd kill it.
            _tweenerForScrollLst[scrollIndex].Add(firstTwe);
        }

        private void DoEndScrollAni(int scrollIndex, ScrollRect scroll, float delayTime, TweenCallback callBack = null)
        {


            float oneTurnTime = (timeRoll[scrollIndex] + delayTime) / quanshu;
            float normalTime = 0.2f;
            // The trailing factor of 0 makes toTopTime 0, so the first tween completes immediately
            // and the chain moves straight to the roll0-to-roll1 pass.
            float toTopTime = (1.0f - normalTime) * oneTurnTime*0;

            //roll1
            Tweener firstEndTwe = null;
            firstEndTwe = DOTween.To(x =>
            {
                scroll.verticalNormalizedPosition = x;
            }, normalTime, roll1, toTopTime).SetEase(Ease.Linear).OnComplete(() => {
                // The reel is marked ScrollEnd here, before its final roll and settle have run.
                _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.ScrollEnd;

                if (_tweenerForScrollLst[scrollIndex].Contains(firstEndTwe))
                {
                    _tweenerForScrollLst[scrollIndex].Remove(firstEndTwe);
                }

                //roll1--roll0
                firstEndTwe = null;
                // The final roll lasts one turn, shortened to delayTime when that is less. With
                // timeRoll 9, a delay of 2 and quanshu 1, one turn is 11 s, so the pass lasts 2 s.
                float curScrollTime = delayTime - toTopTime;
                curScrollTime = curScrollTime <= 0 ? 0 : curScrollTime;
                int loopcout = 1;
                if (curScrollTime < oneTurnTime)
                {
                    oneTurnTime = curScrollTime;
                }

                Tweener secTwe = null;
                secTwe = DOTween.To(x =>
                {
                    scroll.verticalNormalizedPosition = x;
                }, roll0, roll1, oneTurnTime).SetEase(Ease.Linear).SetLoops(loopcout).OnComplete(() => {

                    if (_tweenerForScrollLst[scrollIndex].Contains(secTwe))
                    {
                        _tweenerForScrollLst[scrollIndex].Remove(secTwe);
                    }
                    secTwe = null;
                    scroll.verticalNormalizedPosition = down0;
                    ResetScrollForWin(scrollIndex);
                    curScrollTime = timeDown;
                    // With timeDown ≥ 0 the remainTime passed here is at least timeRebound, so
                    // ScrollEndMethod's settle tween gets a duration of 0.
                    ScrollEndMethod(scrollIndex, scroll, curScrollTime, timeDown + timeRebound, callBack);
                });
                _tweenerForScrollLst[scrollIndex].Add(secTwe);
            });

            _tweenerForScrollLst[scrollIndex].Add(firstEndTwe);
        }

        /// <summary>
        /// 通知繁体  由于滚动时间最小为1 秒 ，所以需要调整最短动画 . 
        /// <para>timeDown + timeRebound remaintime 告知当前或许的剩余时间 .由第一次curScrollTime 传进来 .</para>
        /// </summary>
        /// <param name="scrollIndex"></param>
        /// <param name="scroll"></param>
        /// <param name="curScrollTime"></param>
        /// <param name="remainTime"></param>
        /// <param name="callBack"></param>
        private void ScrollEndMethod(int scrollIndex, ScrollRect scroll, float curScrollTime, float remainTime, TweenCallback callBack = null)
        {
            if (onPlaySound != null)
                onPlaySound(enSound_SuperDragon.SUPERDRAGON_REELSTOP, false);

            // If two reels have already stopped, this is the last reel, so the reel-start loop
            // sound stops.
            if (_curStopScrollCount >= 2 && curScrollTime >= 0)
            {
                if (onStopSound != null)
                    onStopSound(enSound_SuperDragon.SUPERDRAGON_REELSTART, false);
            }
            _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.ScrollEnd;
            scroll.verticalNormalizedPosition = down0;
            float curvalue = scroll.content.anchoredPosition.y;
            float endValue = curvalue + downAxisY;
            ///  与预估结束时间 remainTime .

            curScrollTime = remainTime < timeRebound ? (timeRebound - remainTime) : 0;
            curScrollTime = remainTime <= 0  ? ( 0) :curScrollTime;

            scroll.verticalNormalizedPosition = down1;
            Tweener tweer = null;
            tweer = DOTween.To(x =>
            {
                scroll.verticalNormalizedPosition = x;
            }, down1, _scrollEndValue[scrollIndex], curScrollTime).SetLoops(1).SetEase(Ease.OutCubic).OnComplete(() =>{ 
                
                // The reel is set to its exact end value, which also becomes the start of the next
                // roll.
                scroll.verticalNormalizedPosition = _scrollEndValue[scrollIndex];
                _scrollStartValue[scrollIndex] = _scrollEndValue[scrollIndex];
                ResetScrollForWin(scrollIndex);
             
                if (_tweenerForScrollLst[scrollIndex].Contains(tweer))
                {
                    _tweenerForScrollLst[scrollIndex].Remove(tweer);
                }
                // The third reel to finish starts settlement, and the caller's callback runs after
                // that.
                _curStopScrollCount += 1;

                if (_curStopScrollCount >= 3)
                {
                    SetStartSpriteAfterEndWhril();
                }

                if (callBack != null)
                    callBack();
            });

            _tweenerForScrollLst[scrollIndex].Add(tweer);
        }
        


        #endregion
        #region 完成动画后的显示 

        /// <summary>
        /// Set the show Children to the start point( bottom will the three new sprite) imediately .
        /// If in scrolling not set it to start point .
        /// </summary>
        /// <param name="scrollIndex"></param>
        private void SetCurThreeCubeSprite(int scrollIndex)
        {
            // Only moves the reel to its stored start position and changes no sprites.
            m_Scroll[scrollIndex].verticalNormalizedPosition = _scrollStartValue[scrollIndex];
        }

        /// <summary>
        ///将数据传递到三条轨道显示的数据中 。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="targetScroll"></param>
        /// <param name="topSpt"></param>
        /// <param name="midSpt"></param>
        /// <param name="bottomSpt"></param>
        private void SetWillWinCubeSprite(int index, ScrollRect targetScroll,
            Sprite topSpt = null, Sprite midSpt = null, Sprite bottomSpt = null, bool needChangeBg = false)
        {

            int k = 0;
            try
            {
                // Expects at least three UIGame19ScrollWhirlItem children under the content. Any
                // exception, such as a missing child, is logged with the scroll's name and not
                // rethrown.
                UIGame19ScrollWhirlItem[] tempChildImgs = targetScroll.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                targetScroll.verticalNormalizedPosition = _scrollStartValue[index];
                {
                    tempChildImgs[0].sprite = topSpt;
                    tempChildImgs[1].sprite = midSpt;
                    tempChildImgs[2].sprite = bottomSpt;
                }
            }
            catch (Exception e)
            {
                Debug.Log(GameConfig.GetColorContent(4, e.Message + " " + k + " " + targetScroll.name));
            }
        }

        private void SetStartSpriteAfterEndWhril()
        {
            // Does nothing until the result has been received through SetWinSpriteBySymbolDefault.
            if (_curWinSymbol != null)
            {
                for (int i = 0; i < _enCurWhirlStatus.Length; i++)
                {
                    _enCurWhirlStatus[i] = EnWhirlStatus.Settlement;
                }
                if (onScrollStatusChangeEvent != null)
                {
                    onScrollStatusChangeEvent(CurWhirlStatus);
                }
                // With no pay line the win ends at once. Otherwise any running win coroutine is
                // stopped first, so only one runs at a time.
                if (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    DoSomethingsEndOfWin();
                }
                else
                {
                    if (_doThingsForWinCor != null)
                        StopCoroutine(_doThingsForWinCor);

                    _doThingsForWinCor = StartCoroutine(DoSomethingForWin2());

                }
            }
        }

        private void ResetScrollForWin(int index)
        {
        }
        /// <summary>
        /// For NewVersion  DoWin .
        /// 新版闪烁动画     此处有空值检测  必须调用后 ,方可执行方法调用 。
        /// </summary>
        private IEnumerator DoSomethingForWin2()
        {
            // This is the 0.5 s pause between the reels stopping and the win display.
            yield return new WaitForSeconds(0.5f);
            if (_iCurWinType == 1)
            {
                if (onBigWinAniPlay != null)
                    onBigWinAniPlay();
                if(onPlaySound !=  null)
                    onPlaySound(enSound_SuperDragon.SUPERDRAGON_WINBIG, false);
            }
            else
            {
                if (onPlaySound != null)
                    onPlaySound(enSound_SuperDragon.SUPERDRAGON_WIN, false);
            }

            if (m_WinRoot != null)
                m_WinRoot.SetActive(true);
            if (m_WinRootV != null)
                m_WinRootV.SetActive(true);
            // Both texts start at "0" and count up to the prize.
            if (m_WinText != null) m_WinText.text = "0";
            if (m_WinTextV != null) m_WinTextV.text = "0";

            float tempTotalWaitTime = 0;
            if (m_WinText != null)
            {
                // The total win is divided by the room type and converted to a long, and both
                // texts count up to that value over _TEXT_JUMP_TIME_WIN_.
                long tempReceivePrize = UIGame19Config.FloatToLong(_lCurTotalWin / UIGame19Root.Instance.RoomType);
                _curTweenerList.Add(UIGame19Config.DoTextJump(m_WinText, 0, tempReceivePrize, UIGame19Config._TEXT_JUMP_TIME_WIN_));
                if (m_WinTextV != null)
                {
                    _curTweenerList.Add(UIGame19Config.DoTextJump(m_WinTextV, 0, tempReceivePrize, UIGame19Config._TEXT_JUMP_TIME_WIN_));
                }
                // The wait budget starts at the count-up duration only when the main text exists,
                // so the count-up can finish before the win ends.
                tempTotalWaitTime += UIGame19Config._TEXT_JUMP_TIME_WIN_;
            }

            //  启动龙闪烁 
            GameObject[][] mid = m_NewAniForScroll2.GetMidThreeDragon();

            // Starts the fire effect for the current win type.
            PlayCubeFire(_iCurWinType);
            // Each round starts a flicker on every dragon in both middle groups and then waits
            // _cubeFlickerWaiteTime.
            for (int i = 0; i < _cubeFlickerTimes; i++)
            {
                if (mid != null)
                {
                    if (mid[0] != null)
                        for (int j = 0; j < mid[0].Length; j++)
                        {
                            _curTweenerList.Add(ScrollFlickerTween(mid[0][j], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    if (mid[1] != null)
                        for (int j = 0; j < mid[1].Length; j++)
                        {
                            _curTweenerList.Add(ScrollFlickerTween(mid[1][j], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                }
                // If the count-up takes J seconds, J − 2.5 is left after the five rounds, and the
                // coroutine waits that long only if it is positive.
                tempTotalWaitTime -= _cubeFlickerWaiteTime;
                yield return new WaitForSeconds(_cubeFlickerWaiteTime);
            }

            if (tempTotalWaitTime > 0)
            {
                yield return new WaitForSeconds(tempTotalWaitTime);
            }

            // The win is reported before the panels hide, and they stay visible for another
            // count-up duration.
            DoSomethingsEndOfWin();

            yield return new WaitForSeconds(UIGame19Config._TEXT_JUMP_TIME_WIN_);
            if (m_WinText != null) m_WinText.text = "0";
            if (m_WinRoot != null) m_WinRoot.SetActive(false);
            if (m_WinTextV != null) m_WinTextV.text = "0";
            if (m_WinRootV != null) m_WinRootV.SetActive(false);

            StopCubeFire();
        }




        private void PlayCubeFire(int winType)
        {
            int siblingIndex = 0;
            // A win type outside the array, or a null root, is skipped.
            if (m_WinTypeRoot != null && m_WinTypeRoot.Length > winType && m_WinTypeRoot[winType] != null)
            {
                
                m_WinTypeRoot[winType].transform.localScale = _cubeFickPlaySize;

                // Setting the sibling index to the parent's child count moves the root to the last
                // position, so it draws above its siblings.
                siblingIndex = m_WinTypeRoot[winType].transform.parent.childCount;
                m_WinTypeRoot[winType].transform.SetSiblingIndex(siblingIndex);
            }

            if (m_WinTypeRootV != null && m_WinTypeRootV.Length > winType && m_WinTypeRootV[winType] != null)
            {
                m_WinTypeRootV[winType].transform.localScale = _cubeFickPlaySize;
                siblingIndex = m_WinTypeRootV[winType].transform.parent.childCount;

                m_WinTypeRootV[winType].transform.SetSiblingIndex(siblingIndex);
            }

            // Asks the owner to play the Fire frame animation for this win type.
            if (onPlayScrollAniEvent != null)
                onPlayScrollAniEvent(winType, UIGame19FrameAnimation.enFrameAni.Fire);
        }

        /// <summary>
        /// The win cube effect root ,if hide it . 
        /// </summary>
        private void StopCubeFire()
        {
            // Every win-type root goes back to its default scale, not just the one that was
            // enlarged.
            if (m_WinTypeRoot != null)
                for (int i = 0; i < m_WinTypeRoot.Length; i++)
                {
                    if (m_WinTypeRoot[i] != null)
                    {
                        m_WinTypeRoot[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            if (m_WinTypeRootV != null)
                for (int i = 0; i < m_WinTypeRootV.Length; i++)
                {
                    if (m_WinTypeRootV[i] != null)
                    {
                        m_WinTypeRootV[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            if (onStopFrameAniEvent != null)
                onStopFrameAniEvent();
        }

        /// <summary>
        /// Set the target scroll cube scale by it's index in payLine ;
        /// </summary>
        /// <param name="targetSR"> Target Scroll. </param>
        /// <param name="childIndexInPayLine">the index in payLine.  around：-2~2 </param>
        /// <param name="scale">The target scale</param>
        private void SetChildScaleStastus(ScrollRect targetSR, int childIndexInPayLine, Vector2 scale)
        {
            // Only an index past the last child is rejected here.
            if (targetSR == null ||
                childIndexInPayLine >= targetSR.content.childCount)
            {
                return;
            }


            // The payline index counts from the bottom child. With 10 children, index 0 is child 9
            // and index 2 is child 7. The scale is applied to that child's first child.
            int tempRealIndexInScroll = targetSR.content.childCount - childIndexInPayLine - 1;
            targetSR.content.GetChild(tempRealIndexInScroll).GetChild(0).localScale = scale;
        }

        /// <summary>
        /// 闪烁动画 。
        /// </summary>
        /// <param name="flickColor"></param>
        /// <param name="defaultColor"></param>
        private Tweener ScrollFlickerTween(GameObject targetGo, Color flickColor, Color defaultColor)
        {
            // If the object has no Image, the other overload returns null and that null is added
            // to the list.
            Image tempImg = targetGo.GetComponent<Image>();
            return ScrollFlickerTween(tempImg, flickColor, defaultColor);
        }

        private Tweener ScrollFlickerTween(Image targetImg, Color flickColor, Color defaultColor)
        {
            Tweener tempTweener = null;
            if (targetImg != null)
            {
                // Only the fade-out tween is returned. The fade-back tween is created in its
                // completion callback, waits _cubeFlickerTimeDelay, and then sets the colour
                // exactly.
                tempTweener = targetImg.DOColor(flickColor, _cubeFlickerTime).OnComplete(() =>
                {
                    targetImg.DOColor(defaultColor, _cubeFlickerTime)
                    .OnComplete(() => {
                        targetImg.color = defaultColor;
                    })
                    .SetDelay(_cubeFlickerTimeDelay);

                });
            }
            return tempTweener;
        }

        #endregion
        #region 场景到自由游戏的设置 

        private void RestSceneStatus()
        {
            // Each reel returns to its stored start position.
            for (int i = 0; i < m_Scroll.Length; i++)
            {
                if (m_Scroll[i] != null)
                {
                    m_Scroll[i].verticalNormalizedPosition = _scrollStartValue[i];
                }
            }

            SetWhrilPromptText(); 
            if (m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(false);
            }

            // The middle dragons go back to their configured scales after any effects.
            GameObject[][] mid = m_NewAniForScroll2.GetMidThreeDragon();
            if (mid!=null)
            {
                if (mid[0] != null)
                    for (int j = 0; j < mid[0].Length; j++)
                    {
                        mid[0][j].transform.localScale = Vector3.one * m_ItemScale;
                    }
                if (mid[1] != null)
                    for (int j = 0; j < mid[1].Length; j++)
                    {
                        mid[1][j].transform.localScale = Vector3.one * m_ItemScaleV;
                    }
            }
        }

        /// <summary>
        /// Do something after win a mony . currentlly most is stop Clips
        /// </summary>
        private void DoSomethingsEndOfWin()
        {
            // onStopSound is called without a null check here, so it must be assigned before any
            // win ends.
            onStopSound(enSound_SuperDragon.SUPERDRAGON_REELSTART, false);
            onStopSound(enSound_SuperDragon.SUPERDRAGON_REELSTOP, false);
            SetWhrilPromptText();

            // All reels return to None, so listeners receive None and a skip after this point does
            // not report the win again.
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = EnWhirlStatus.None;
            }
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(CurWhirlStatus);
            }
            if (onScrollWinEvent != null)
            {
                // The total win is passed as both the total and the current win.
                onScrollWinEvent(_lCurTotalWin, _lCurTotalWin);
            }
        }

        #endregion

        #region 辅助方法

        private void MaskLocalSpecialIcon(int x, int y)
        {
            try
            {
                ScrollRect tempTargetSR = m_Scroll[x];
                UIGame19ScrollWhirlItem[] tempTargetChilds = tempTargetSR.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                // y selects among the last three items. With y = 0 the third item from the end is
                // hidden. Errors are logged and swallowed.
                tempTargetChilds[tempTargetChilds.Length - 3 + y].HideImageSprite();
            }
            catch (Exception e)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + e.Message);
            }
        }

        private int _iWindCount;

        /// <summary>
        /// Both skip buttons and SkipSettlement call this.
        /// </summary>
        private void HandleSkipAniButtonClick()
        {
            // The animations stop and the scene resets first. Ending the win afterwards leaves the
            // state at None and reports the win, unless it was already reported.
            bool tempWinReported = CurWhirlStatus == EnWhirlStatus.None;
            StopBothAniAndRestSceneStatus();
            if (!tempWinReported)
                DoSomethingsEndOfWin();
        }
        #endregion

        #region JUNK CODE 

        private void CreateFakeReel()
        {
        }

        /// <summary>
        /// 各自产生滚动的数据 , 合理添加中奖元素 。 
        /// </summary>
        /// <param name="scrollIndex"></param>
        private void CreateFakeReel(int scrollIndex)
        {
        }

        internal string GetSymbolNameBySymbol(string symbol)                                      //  The cached symbol stanse for the value .
        {
            var temp = string.Empty;
            return temp;
        }

        private int GetWillChildCount()
        {
            // Returns _reelMaxFakeCount, which is 15 by default.
            int tempWillChildCount = _reelMaxFakeCount;
            return tempWillChildCount;
        }

        //  逻辑生成数据 。
        private UIGame19ScrollWhirlItem[] CreateChild(UIGame19ScrollWhirlItem[] childImg, int willChildCount)
        {
            // When more children are wanted, the first child is cloned under the same parent until
            // the count is reached. For example, 3 children with a target of 15 gives 12 clones,
            // each placed at sibling index 4 with unit scale and no rotation. The array needs at
            // least one element.
            if (willChildCount > childImg.Length)
            {
                UIGame19ScrollWhirlItem[] tempScrollChilds = new UIGame19ScrollWhirlItem[willChildCount];
                childImg.CopyTo(tempScrollChilds, 0);
                for (int i = childImg.Length; i < willChildCount; i++)
                {
                    GameObject tempInstanceChild = tempScrollChilds[0].gameObject;
                    GameObject tempChildGo = Instantiate(tempInstanceChild, tempInstanceChild.transform.parent);
                    tempChildGo.transform.localScale = Vector3.one;
                    tempChildGo.transform.rotation = Quaternion.Euler(Vector3.zero);
                    tempChildGo.transform.SetSiblingIndex(4);
                    tempScrollChilds[i] = tempChildGo.GetComponent<UIGame19ScrollWhirlItem>();
                }
                childImg = tempScrollChilds.Clone() as UIGame19ScrollWhirlItem[];
            }
            return childImg;
        }

        private int[] FillInTheSprite(UIGame19ScrollWhirlItem[] childImg, UIGame19ScrollWhirlItem[] childImgV, int willChildCount, int[] reelData)
        {
            // The copy of reelData works as a remaining count per symbol 1 to 3, so it needs at
            // least three entries, and the caller's array is left unchanged.
            int[] tempReelData = reelData.Clone() as int[];
            // The result has willChildCount + 3 slots. Slots 0 to 2 stay 0 because filling starts
            // at index 3.
            int[] tempScrollReleNumArray = new int[willChildCount + 3];
            int tempPreSymbol = _rdmNum.Next(1, 4);
            for (int i = 3; i < willChildCount; i++)
            {
                childImg[i].gameObject.SetActive(true);
                int tempRdmNum, tempSymbol; //  RDM 0~100 and then RDM
                do
                {
                    tempRdmNum = _rdmNum.Next(0, 100);
                    // There is an 80% chance of picking a symbol from 1 to 3 that differs from the
                    // previous one, and a 20% chance of repeating the previous one.
                    if (tempRdmNum < 80)     //  If rdm lass than (-2-2) use jishu array num
                    {
                        do
                        {
                            tempScrollReleNumArray[i] = _rdmNum.Next(1, 4);
                        } while (tempScrollReleNumArray[i] == tempPreSymbol);
                    }
                    else
                    {
                        tempScrollReleNumArray[i] = tempPreSymbol;
                    }

                } while ((tempSymbol = --tempReelData[tempScrollReleNumArray[i] - 1]) <= 0);
                tempPreSymbol = tempScrollReleNumArray[i];
                childImg[i].sprite = null;
               
            }
            return tempScrollReleNumArray;
        }

        internal void SetWhrilingText()
        {
        }

        internal void SetWhrilPromptText()
        {
        }


        internal void SetWhrilWinText(long lineScore, int perScrollMultiple, int multiplier)
        {
            // The multiplier is clamped to 0 to 10.
            multiplier = Mathf.Clamp(multiplier, 0, 10);
            string tempStr = string.Empty;
            long tempLineScore = 0;
            // With no per-reel multiple the two-value form is used: lineScore 50 and multiplier 3
            // give "Symbol_Win Pays 50 x 3" and a line score of 150. Otherwise 50, 2 and 3 give a
            // line score of 300.
            if (perScrollMultiple <= 0)
            {
                tempStr = string.Format(_whrilingSymbolTwoText,
                    lineScore.ToString(),
                    multiplier.ToString());
                tempLineScore = lineScore * multiplier;
            }
            else
            {
                tempStr = string.Format(_whrilingSymbolThreeText,
                    lineScore.ToString(),
                    perScrollMultiple.ToString(),
                    multiplier.ToString());
                tempLineScore = (lineScore * multiplier) * perScrollMultiple;
            }
        }

        #endregion
    }
}
