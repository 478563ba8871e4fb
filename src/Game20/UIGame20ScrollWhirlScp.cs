/*
 * Drives a three-reel whirl display and its win presentation. MyStart must run first: it seeds the
 * random generator, allocates the per-reel tween lists and subscribes to the reel component's
 * status callback. StartWhirl marks every reel Scrolling and hands the spin to m_NewAniForScroll2.
 * Stopped reels are counted in _curStopScrollCount, both by the reel callback and by the tween
 * chain that ends in ScrollEndMethod, and the third stop triggers settlement. Settlement runs the
 * win coroutine (sounds, counting text, flicker tweens) when pay-line data exists, then returns
 * every reel to None and raises the win event with the stored total.
 */
using DG.Tweening;
using Game18;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// Middle of whril
    /// </summary>
    internal sealed class UIGame20ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// Per-reel state whose numeric order matters, because CurWhirlStatus reports the largest
        /// value across the three reels.
        /// </summary>
        internal enum EnWhirlStatus
        {
            /// <summary>
            /// Waiting is an alias for None and shares its value 0, so it can never be told apart
            /// from None at runtime.
            /// </summary>
            None, Scrolling, ScrollEnd, Settlement, Waiting = None
        }
        /// <summary>
        /// Hook for a per-reel frame animation; the bool result is left to the handler's own
        /// meaning.
        /// </summary>
        internal delegate bool OnPlayScrollAni(int index, UIGame20FrameAnimation.enFrameAni frameAni);
        /// <summary>
        /// Signature shared by both the play and the stop sound hooks; needLoop is only meaningful
        /// when playing.
        /// </summary>
        internal delegate void OnPlaySound(enSound_SDDeluxe soundName, bool needLoop = false);
        internal delegate void OnScrollStatusChange(EnWhirlStatus enWhirlStatus);
        /// <summary>
        /// Carries the total win and the win being shown; this class passes the same stored total
        /// for both.
        /// </summary>
        internal delegate void OnScrollWin(long totalWin, long curWin);
        internal OnScrollStatusChange onScrollStatusChangeEvent;
        internal OnScrollWin onScrollWinEvent;
        internal OnPlayScrollAni onPlayScrollAniEvent;
        internal OnPlaySound onPlaySound;
        /// <summary>
        /// Invoked without a null check when a spin ends, so it must be assigned before any spin
        /// settles.
        /// </summary>
        internal OnPlaySound onStopSound;
        internal Action onStopFrameAniEvent;
        internal Action onBigWinAniPlay;
        internal Action onBigWinAniStop;
        #region Editor window
        #region Resource
        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_BothScrollIcon;
        #endregion
        #region Scroll
        [Header("Scroll")]
        [SerializeField]
        private ScrollRect[] m_Scroll;
        [SerializeField]
        private ScrollRect[] m_ScrollV;
        #endregion
        #region New scroll listener
        [Header("New Scroll Listener")]
        [SerializeField]
        private UIGame20SpecialAniForScroll m_NewAniForScroll;
        [SerializeField]
        private UIGame20ScrollReal m_NewAniForScroll2;
        #endregion
        #region Config t
        [Header("Config")]
        [SerializeField]
        private float m_ItemScale = 1f;
        /// <summary>
        /// Scale restored on the second group of middle symbols after a skip or reset.
        /// </summary>
        [SerializeField]
        private float m_ItemScaleV = 1;
        /// <summary>
        /// Fully opaque white; dragons flick back to it and win-type images flick to it.
        /// </summary>
        [SerializeField]
        private Color m_ItemFLickShowCol = Color.white;
        /// <summary>
        /// Transparent white; dragons flick to it and win-type images rest at it.
        /// </summary>
        [SerializeField]
        private Color m_ItemFlickHideCol = new Color(1, 1, 1, 0);
        #endregion 
        #region Win ani
        [Header("Win Ani")]
        /// <summary>
        /// Win root
        /// </summary>
        [SerializeField]
        private GameObject m_WinRoot;
        [SerializeField]
        private UIGame18ImageNumberText m_WinText;
        [SerializeField]
        private Button m_WinSkipButton;
        /// <summary>
        /// Win root
        /// </summary>
        [SerializeField]
        private GameObject m_WinRootV;
        [SerializeField]
        private UIGame18ImageNumberText m_WinTextV;
        [SerializeField]
        private Button m_WinSkipButtonV;
        /// <summary>
        /// Index must be same with enWinSuperDragonDeluxeType
        /// </summary>
        [Tooltip("Index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private Image[] m_WinTypeFlickImg;
        [SerializeField]
        private Image[] m_WinTypeFlickImgV;
        #endregion 
        #endregion

        /// <summary>
        /// Created empty in MyStart and only cleared by replacement.
        /// </summary>
        private Dictionary<int, string[]> _scrollSymbolDic;
        /// <summary>
        /// Per-instance generator used for the starting faces and for the filler reel symbols.
        /// </summary>
        private System.Random _rdmNum;
        /// <summary>
        /// Win symbols for the current spin; settlement is skipped entirely while this is null.
        /// </summary>
        private int[][] _curWinSymbol;
        /// <summary>
        /// Pay-line data; null or empty means the spin settles without the win presentation.
        /// </summary>
        private int[] _curWinPayLineInfo;
        private long _lCurTotalWin;
        /// <summary>
        /// Win category; 5 selects the big-win path, and the value is also used as an index into
        /// the win-type flicker images.
        /// </summary>
        private int _iCurWinType;
        /// <summary>
        /// One status per reel, in the same order as m_Scroll.
        /// </summary>
        EnWhirlStatus[] _enCurWhirlStatus = new EnWhirlStatus[3];

        internal EnWhirlStatus CurWhirlStatus
        {
            get
            {
                // Takes the highest status across the reels. For example, {Scrolling, ScrollEnd,
                // None} reports ScrollEnd, and all three must be None for the whole whirl to
                // report None.
                return (EnWhirlStatus)Mathf.Max((int)_enCurWhirlStatus[0], (int)_enCurWhirlStatus[1], (int)_enCurWhirlStatus[2]);
            }
        }

        /// <summary>
        /// v1, v2 and v3 mirror each primary reel's vertical position every frame, for inspection
        /// only.
        /// </summary>
        public float v1;
        public float v2;
        public float v3;

        public float raise0 = 0.000f;
        public float raise1 = 0f;
        public float roll0;
        /// <summary>
        /// Upper target of the roll tweens; slightly above 1, it carries the content just past the
        /// top.
        /// </summary>
        public float roll1 = 1.005f;
        /// <summary>
        /// down0 is written first when a reel finishes rolling; down1 is where the rebound tween
        /// starts.
        /// </summary>
        public float down0 = 0.005f;
        public float down1 = 0.005f;

        /// <summary>
        /// downAxisY feeds a target Y in ScrollEndMethod that no tween consumes.
        /// </summary>
        public float downAxisY = -120;
        public float timeRaise;
        public float timeDown;

        /// <summary>
        /// Per-reel roll duration; DoScrollMove and DoEndScrollAni index it by reel, so it needs
        /// three entries.
        /// </summary>
        public float[] timeRoll = new float[] { 9, 9, 9 };
        public float timeRebound = 1.3f;
        public float timeClip = 0.5f;
        /// <summary>
        /// Number of roll loops; each roll duration is divided by it to get the length of one turn.
        /// </summary>
        public int quanshu = 1;
        /// <summary>
        /// End values are the positions the reels settle at; start values are where the next spin
        /// begins, and the end values are copied into them after each stop.
        /// </summary>
        public float[] _scrollEndValue;
        public float[] _scrollStartValue;

        /// <summary>
        /// Win presentation tweens (text count-up and flickers), killed and cleared together by
        /// StopBothAni.
        /// </summary>
        private List<Tweener> _curTweenerList;

        /// <summary>
        /// Live reel tweens, one list per reel; each tween removes itself on completion so
        /// StopBothAni and skips only kill running ones.
        /// </summary>
        private List<Tweener>[] _tweenerForScrollLst;

        /// <summary>
        /// Handle to the running win coroutine, so a new settlement or a stop can cancel it.
        /// </summary>
        private Coroutine _doThingsForWinCor;

        internal void MyStart()
        {
            // Reset before anything else so CurWhirlStatus reads None until a spin starts.
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = EnWhirlStatus.None;
            }
            _tweenerForScrollLst = new List<Tweener>[] { new List<Tweener>(), new List<Tweener>(), new List<Tweener>() };
            //Random.
            int seed = BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(seed);
            _scrollStartValue = new float[3];
            _scrollEndValue = new float[] { 1, 1, 1 };
            _scrollSymbolDic = new Dictionary<int, string[]>();
            _curTweenerList = new List<Tweener>();
            //Initial data
            int[][] startShow = new int[][] { new int[3], new int[3], new int[3] };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    startShow[i][j] = _rdmNum.Next(1, 5);
                }
            }
            // The reel component is optional here; when it is present it is initialised and its
            // status callback is wired to the stop counter.
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.MyStart();
                m_NewAniForScroll2.onStatusChange += HandleScrollOverInScrollReal;
            }
            //Calc end scroll value.
            CalcEndScrollValue(startShow);
            //Set scroll value.
            _scrollStartValue = _scrollEndValue.Clone() as float[];
            //Set  current three 3 sprite.
            SetCurThreeCubeSprite(0);
            SetCurThreeCubeSprite(1);
            SetCurThreeCubeSprite(2);
            //Hide win root node.
            if (m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(false);
            }
            if (m_WinSkipButton != null)
            {
                // Both skip buttons route to the same handler, which stops everything and forces
                // the end of the spin.
                m_WinSkipButton.onClick.AddListener(HandleSkipAniButtonClick);
            }
            if (m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.AddListener(HandleSkipAniButtonClick);
            }
        }
        private void OnEnable()
        {
        }
        void Update()
        {
            // Reads m_Scroll entries 0 to 2 every frame; any shorter array throws here.
            v1 = m_Scroll[0].verticalNormalizedPosition;
            v2 = m_Scroll[1].verticalNormalizedPosition;
            v3 = m_Scroll[2].verticalNormalizedPosition;
        }
        void OnDestroy()
        {
            // Unsubscribing mirrors the subscription in MyStart, so the reel component stops
            // calling into this destroyed object.
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.onStatusChange -= HandleScrollOverInScrollReal;
            }
            if (m_WinSkipButton != null)
            {
                m_WinSkipButton.onClick.RemoveAllListeners();
            }
            if (m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.RemoveAllListeners();
            }
            // Only the status and win hooks are cleared; the sound and animation hooks keep their
            // handlers.
            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }
        #region 對內
        /// <summary>
        /// Set scroll to special value.
        /// </summary>
        internal void SetScrollValue(int index, float val)
        {
            // Setting the full normalizedPosition also pins the horizontal position to 0.
            m_Scroll[index].normalizedPosition = new Vector2(0, val);
        }
        /// <summary>
        /// _eachWhirlTime is the full spin budget used by DoScrollMove's elapsed-time maths;
        /// _eachDelayTime is the gap between reels.
        /// </summary>
        public float _eachWhirlTime = 12f;
        public float _eachDelayTime = 0.4f;
        internal void StartWhirl(long timeStamp)
        {
            // The difference between the last server timestamp and the spin's timestamp is the
            // time already elapsed, in the timestamp's units. For example, 1000 minus 998 gives 2,
            // and the reel component uses that value to catch up.
            long serverTime = UIGame20Root.Instance.LastServerTimestamp;
            float scrollDelayTime = serverTime - timeStamp;
            //Start whril sound.
            if (onPlaySound != null)
            {
                onPlaySound(enSound_SDDeluxe.SDDELUXE_WHIRL_START, true);
            }
            //Play text.
            SetWhrilingText();
            // The reel component is called without a null check, so it must be assigned for a spin
            // to start.
            _iWindCount = 0;
            m_NewAniForScroll2.StartWhrill(scrollDelayTime);
            //Change status.
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = EnWhirlStatus.Scrolling;
            }
            //Clear date.
            _curStopScrollCount = 0;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(CurWhirlStatus);
            }
        }
        /// <summary>
        /// Must be called before the third reel stops, because settlement only happens while
        /// _curWinSymbol is non-null.
        /// </summary>
        internal void SetWinSpriteBySymbolDefault(int[][] winSymbol)
        {
            _curWinSymbol = winSymbol;
            if(m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.SetWinDragonData(_curWinSymbol);
            }
        }
        /// <summary>
        /// Stores the data the win coroutine reads after the reels stop; it has no effect until
        /// then.
        /// </summary>
        internal void SetPayLineData(int[] winInfo, long totalWin, int winType)
        {
            _curWinPayLineInfo = winInfo;
            _lCurTotalWin = totalWin;
            _iCurWinType = winType;
        }

        /// <summary>
        /// Stops every sound, tween and coroutine this class started, but leaves reel positions and
        /// statuses unchanged.
        /// </summary>
        internal void StopBothAni()
        {
            if (onStopSound != null)
            {
                onStopSound(enSound_SDDeluxe.SDDELUXE_WHIRL_START, false);
                onStopSound(enSound_SDDeluxe.SDDELUXE_WHIRL_END, false);
                onStopSound(enSound_SDDeluxe.SDDELUXE_WIN_WILD, false);
                onStopSound(enSound_SDDeluxe.SDDELUXE_WIN_LINE, false);
                onStopSound(enSound_SDDeluxe.SDDELUXE_WIN_COIN_FLY, false);
            }
            if (_tweenerForScrollLst != null)
            {
                for (int i = 0; i < _tweenerForScrollLst.Length; i++)
                {
                    // Kills the reel tweens without clearing the lists; a killed tween never runs
                    // its OnComplete, so the reel will not count itself as stopped.
                    _tweenerForScrollLst[i].ForEach(x =>
                    {
                        x.Kill();
                    });
                }
            }
            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }
            if (_doThingsForWinCor != null)
            {
                StopCoroutine(_doThingsForWinCor);
            }
            _curTweenerList.ForEach(x =>
            {
                x.Kill();
            });
            _curTweenerList.Clear();
            if (onBigWinAniStop != null)
            {
                onBigWinAniStop();
            }
            // Also kills any DOTween tween whose id equals this object's name.
            DOTween.Kill(gameObject.name);
        }

        /// <summary>
        /// Stopping comes first so that no tween overwrites the positions restored by
        /// RestSceneStatus.
        /// </summary>
        internal void StopBothAniAndRestSceneStatus()
        {
            //Stop ani.
            StopBothAni();
            //Set sprite default.
            RestSceneStatus();
        }

        /// <summary>
        /// Number of reels counted as stopped in the current spin; settlement fires when it reaches
        /// 3.
        /// </summary>
        public int _curStopScrollCount;

        /// <summary>
        /// Jump to special scroll status.
        /// </summary>
        internal void SkipScrollingToEnd(params int[] scrollIndex)
        {
            // Indices must be 0..2, because they index the status and tween arrays directly.
            if (scrollIndex == null)
            {
                return;
            }
            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }
            // The counter restarts here and is rebuilt from the reels passed in; reels left out
            // of scrollIndex that have already stopped are counted after the loop.
            _curStopScrollCount = 0;
            int curScrollIndex = -1;
            for (int i = 0; i < scrollIndex.Length; i++)
            {
                curScrollIndex = scrollIndex[i];
                // A reel still scrolling is only asked to stop; it is counted later, when the reel
                // component reports ScrollEnd.
                if (_enCurWhirlStatus[curScrollIndex] == EnWhirlStatus.Scrolling)
                {
                    _tweenerForScrollLst[curScrollIndex].ForEach(x =>
                    {
                        x.Kill();
                    });
                    m_NewAniForScroll2.StopWhirl(curScrollIndex);
                }
                else
                {
                    // Passing an already stopped reel counts it here, so passing it twice counts
                    // it twice.
                    _curStopScrollCount++;
                }
            }
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                // For example, with reel 0 stopped and reels 1 and 2 spinning, passing {1} stops
                // reel 1 and counts only reel 0, which leaves the counter at 1.
                if (_enCurWhirlStatus[i] != EnWhirlStatus.Scrolling && Array.IndexOf(scrollIndex, i) < 0)
                {
                    _curStopScrollCount++;
                }
            }
            //純保險
            _autoStopCor = StartCoroutine(IEWaitForStopAntherScroll());
        }
        private Coroutine _autoStopCor;
        /// <summary>
        /// After _eachScrollStopClipTime (3 s), asks the server to release the lowest-index reel
        /// still scrolling, one reel per run, then clears its own handle.
        /// </summary>
        private IEnumerator IEWaitForStopAntherScroll()
        {
            yield return new WaitForSeconds(_eachScrollStopClipTime);
            for (int i = 0; i < 3; i++)
            {
                if(_enCurWhirlStatus[i] == EnWhirlStatus.Scrolling)
                {
                    UIGame20Root.Instance.SendScrollHold(i, false);
                    break;
                }
            }
            _autoStopCor = null;
        }

        internal void SkipScrollStatus()
        {
        }

        /// <summary>
        /// Uses the same handler as the skip buttons, so changing the button wiring must keep them
        /// in step.
        /// </summary>
        internal void SkipSettlement()
        {
            //跳過中獎演出, 須隨時確認btn對 method的引用.
            HandleSkipAniButtonClick();
        }
        #endregion
        /// <summary>
        /// Reset by StartWhirl and not read elsewhere in this class.
        /// </summary>
        private int _iWindCount = 0;
        #region 卷軸結束時呼叫
        /// <summary>
        /// Callback from the reel component for each reel's phase; only the slowdown and end phases
        /// matter here.
        /// </summary>
        private void HandleScrollOverInScrollReal(int scrollIndex, UIGame20ScrollReal.ReelStatus reelStatus)
        {
            switch (reelStatus)
            {
                case UIGame20ScrollReal.ReelStatus.Default:
                    break;
                case UIGame20ScrollReal.ReelStatus.StartAccelerate:
                    break;
                case UIGame20ScrollReal.ReelStatus.FullSpeed:
                    break;
                case UIGame20ScrollReal.ReelStatus.StartSlowdown:
                    //Scroll end sound.
                    if (onPlaySound != null)
                    {
                        onPlaySound(enSound_SDDeluxe.SDDELUXE_WHIRL_END);
                    }
                    // Two reels already stopped means this is the last reel slowing down, so the
                    // looping start sound is ended.
                    if (_curStopScrollCount >= 2)
                    {
                        if (onStopSound != null)
                        {
                            onStopSound(enSound_SDDeluxe.SDDELUXE_WHIRL_START, false);
                        }
                    }
                    break;
                case UIGame20ScrollReal.ReelStatus.ScrollEnd:
                    // This path shares _curStopScrollCount with ScrollEndMethod, and whichever
                    // reaches 3 first triggers settlement.
                    _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.ScrollEnd;
                    _curStopScrollCount++;
                    //All finished.
                    if (_curStopScrollCount >= 3)
                    {
                        //Set win sprite, and start ani if win.
                        SetStartSpriteAfterEndWhril();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region 當前.開始走位轉動
        /// <summary>
        /// Easing for the main roll tween in DoScrollMove.
        /// </summary>
        public DG.Tweening.Ease _reallEase = DG.Tweening.Ease.InCubic;
        #endregion
        /// <summary>
        /// Flicker timing: 0.02 s to each colour, a 0.16 s hold before returning, and 0.5 s between
        /// the five flicker rounds.
        /// </summary>
        private float _cubeFlickerTime = 0.02f;
        private float _cubeFlickerTimeDelay = 0.16f;
        private float _cubeFlickerWaiteTime = 0.5f;
        private int _cubeFlickerTimes = 5;
        private int[][] _reelSymbolData = new int[][] { new int[] { 7, 13, 23, 3 }, new int[] { 6, 14, 22, 4 }, new int[] { 8, 15, 20, 2 } };
        public int _reelMaxFakeCount = 15; //每次滾輪最後一個動畫最大個數，0開始，實際結果會+1.
        /// <summary>
        /// Delay before the backup reel stop in IEWaitForStopAntherScroll.
        /// </summary>
        private float _eachScrollStopClipTime = 3f;
        #region 卷軸走位方法
        /// <summary>
        /// Calc end scroll value.
        /// </summary>
        private void CalcEndScrollValue(int[][] startShow)
        {
            for (int i = 0; i < _scrollEndValue.Length; i++)
            {
                if (startShow[i][1] == 0)
                {
                    startShow[i][1] = startShow[i][0];
                    _scrollEndValue[i] = 1f / (_reelMaxFakeCount + 6) * 0.15f;
                }
                else
                {
                    _scrollEndValue[i] = 0f;
                }
            }
        }

        /// <summary>
        /// Do scroll move.
        /// </summary>
        private void DoScrollMove(int scrollIndex, ScrollRect scroll, float stampTime, float theoreticalDelayTime, TweenCallback callBack = null)
        {
            //Move control.
            _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.Scrolling;
            // If stampTime exceeds the theoretical delay, the reel is late, remainTime is 0 and
            // usedTime becomes the whole _eachWhirlTime. Otherwise remainTime is _eachWhirlTime
            // minus the non-positive lateness.
            float usedScrollDelayTime = stampTime - theoreticalDelayTime;
            float curScrollTime;
            float tempTheoreticalDelayTime = theoreticalDelayTime;
            float remainTime = 0f;
            if (usedScrollDelayTime > 0f)
            {
                remainTime = 0f;
            }
            else
            {
                remainTime = _eachWhirlTime - usedScrollDelayTime;
            }
            float usedTime = _eachWhirlTime - remainTime;
            if (usedTime > timeRaise)
            {
                curScrollTime = 0;
            }
            else
            {
                curScrollTime = timeRaise - usedTime;
            }
            usedTime -= timeRaise;
            // For example, with stampTime 0, a delay of 0.4, timeRaise 0 and timeRoll 9,
            // realRollTime is 9.4 and usedTime is -0.4. curScrollTime is then 9.8, count is
            // ceil(9.8 / 9.4) = 2, and it is clamped to quanshu 1: one 9.4 s loop.
            float realRollTime = timeRoll[scrollIndex] + tempTheoreticalDelayTime;
            float oneTurnTime = realRollTime / quanshu;
            if (usedTime > realRollTime)
            {
                curScrollTime = 0;
            }
            else
            {
                curScrollTime = realRollTime - usedTime;
            }
            // When the reel is too late, curScrollTime is 0, so count becomes 0 and the turn
            // duration is zeroed.
            int count = Mathf.CeilToInt(curScrollTime / oneTurnTime);
            count = count > quanshu ? quanshu : count;
            oneTurnTime = count <= 0 ? 0 : oneTurnTime;
            //Eg. 0-0.15
            scroll.verticalNormalizedPosition = raise1;
            //Eg. 0.15->1
            float startValue = _scrollStartValue[scrollIndex];
            Tweener temp = null;
            temp = DOTween.To(x =>
            {
                scroll.verticalNormalizedPosition = x;
            }
                , startValue
                , roll1
                , oneTurnTime)
                .SetEase(_reallEase)
                .SetLoops(count)
                .OnComplete(() =>
                {
                    //Kill tween. Remove tween.
                    _tweenerForScrollLst[scrollIndex].Remove(temp);
                    //Eg. 1-0.88. time = time - 9, count move down by rate.
                    usedTime -= realRollTime;
                    if (usedTime > timeDown)
                    {
                        curScrollTime = 0;
                    }
                    else
                    {
                        curScrollTime = timeDown - remainTime;
                    }
                    usedTime = usedTime <= 0 ? 0 : usedTime;
                    scroll.verticalNormalizedPosition = down0;

                    ResetScrollForWin(scrollIndex);
                    // remainTime is passed on because ScrollEndMethod uses it to shorten the
                    // rebound.
                    ScrollEndMethod(scrollIndex, scroll, curScrollTime, remainTime, callBack);
                });
            _tweenerForScrollLst[scrollIndex].Add(temp);
        }

        /// <summary>
        /// Do end scroll ani.
        /// </summary>
        private void DoEndScrollAni(int scrollIndex, ScrollRect scroll, float delayTime, TweenCallback callBack = null)
        {
            float oneTurnTime = (timeRoll[scrollIndex] + delayTime) / quanshu;
            float curPos = scroll.verticalNormalizedPosition;
            // The factor 0 makes toTopTime always 0, so the first tween jumps straight to roll1.
            float toTopTime = (1 - curPos) * oneTurnTime * (float)0;
            Tweener t1 = null;
            t1 = DOTween.To(x =>
            {
                scroll.verticalNormalizedPosition = x;
            }
           , curPos
           , roll1
           , toTopTime)
               .SetEase(Ease.Linear)
               .OnComplete(() =>
               {
                   // The reel is marked ScrollEnd before its last roll and rebound have played.
                   _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.ScrollEnd;
                   _tweenerForScrollLst[scrollIndex].Remove(t1);
                   t1 = null;
                   float curScrollTime = delayTime - toTopTime;
                   curScrollTime = curScrollTime <= 0f ? 0f : curScrollTime;
                   int count = 1;
                   // The final roll lasts the smaller of one turn and the remaining delay; a
                   // negative remainder is clamped to 0.
                   if (curScrollTime < oneTurnTime)
                   {
                       oneTurnTime = curScrollTime;
                   }
                   Tweener temp = null;
                   temp = DOTween.To(x =>
                   {
                       scroll.verticalNormalizedPosition = x;

                   }
                       , roll0
                       , roll1
                       , oneTurnTime)
                       .SetEase(Ease.Linear)
                       .SetLoops(count)
                       .OnComplete(() =>
                       {
                           _tweenerForScrollLst[scrollIndex].Remove(temp);
                           temp = null;
                           scroll.verticalNormalizedPosition = down0;
                           ResetScrollForWin(scrollIndex);
                           curScrollTime = timeDown;
                           // Passing timeDown + timeRebound as remainTime makes the rebound last 0
                           // whenever timeDown is not negative, so the reel snaps to its end
                           // value.
                           ScrollEndMethod(scrollIndex, scroll, curScrollTime, timeDown + timeRebound, callBack);
                       });
                   _tweenerForScrollLst[scrollIndex].Add(temp);
               });
            _tweenerForScrollLst[scrollIndex].Add(t1);
        }
        /// <summary>
        /// Plays the end sound, runs the rebound tween to the reel's end value, stores that value
        /// as the next spin's start, counts the reel as stopped, and settles on the third stop.
        /// </summary>
        private void ScrollEndMethod(int scrollIndex, ScrollRect scroll, float curScrollTime, float remainTime, TweenCallback callBack = null)
        {
            //play audio.
            if (onPlaySound != null)
            {
                onPlaySound(enSound_SDDeluxe.SDDELUXE_WHIRL_END);
            }
            if (_curStopScrollCount >= 2)
            {
                // Two reels already stopped means this is the third, so the looping start sound is
                // stopped.
                if (curScrollTime >= 0f)
                {
                    if (onStopSound != null)
                    {
                        onStopSound(enSound_SDDeluxe.SDDELUXE_WHIRL_START, false);
                    }
                }
            }

            _enCurWhirlStatus[scrollIndex] = EnWhirlStatus.ScrollEnd;
            scroll.verticalNormalizedPosition = down0;

            float curActivityTime = remainTime;
            float curY = scroll.content.anchoredPosition.y;
            float toY = curY + downAxisY;
            // For example, a remainTime of 0.3 with timeRebound 1.3 gives a 1.0 s rebound, while a
            // remainTime of 12.4 gives 0. A remainTime of 0 or less also gives 0, because of the
            // next line.
            curScrollTime = curActivityTime < timeRebound ? timeRebound - curActivityTime : 0;
            curScrollTime = curActivityTime <= 0f ? 0f : curScrollTime;

            // down1 overwrites down0 here, so the rebound always starts from down1.
            scroll.verticalNormalizedPosition = down1;
            //Eg. 0.88 -> 1 -> endValue
            Tweener temp = null;
            temp = DOTween.To(x =>
            {
                scroll.verticalNormalizedPosition = x;

            }
                , down1
                , _scrollEndValue[scrollIndex]
                , curScrollTime)
                .SetLoops(1)
                .SetEase(Ease.OutCubic)
                .OnComplete(() =>
                {
                    // Snaps to the exact end value in case the tween stopped short, then copies it
                    // into the start value so the next spin begins from here.
                    scroll.verticalNormalizedPosition = _scrollEndValue[scrollIndex];
                    _scrollStartValue[scrollIndex] = _scrollEndValue[scrollIndex];
                    ResetScrollForWin(scrollIndex);
                    _tweenerForScrollLst[scrollIndex].Remove(temp);
                    _curStopScrollCount++;
                    //All finished.
                    if (_curStopScrollCount >= 3)
                    {
                        //Set win sprite, and start ani if win.
                        SetStartSpriteAfterEndWhril();
                    }
                    //Do callback.
                    if (callBack != null)
                    {
                        // The callback runs after the stop has been counted, so it sees the
                        // updated counter.
                        callBack();
                    }
                });
            _tweenerForScrollLst[scrollIndex].Add(temp);
        }
        #endregion
        /// <summary>
        /// Set current three cubes sprite.
        /// </summary>
        private void SetCurThreeCubeSprite(int scrollIndex)
        {
            // Only repositions the reel to its start value; no sprites are assigned here.
            m_Scroll[scrollIndex].verticalNormalizedPosition = _scrollStartValue[scrollIndex];
        }
        private void SetWillWinCubeSprite(int index, ScrollRect targetScroll, Sprite topSpt = null, Sprite midSpt = null, Sprite bottomSpt = null, bool needChangeBg = false)
        {
            int count = 0;
            try
            {
                // Assumes at least three reel items. Fewer throws, and the exception is logged in
                // red along with the scroll's name; count is always logged as 0.
                UIGame20ScrollWhirlItem[] images = targetScroll.content.GetComponentsInChildren<UIGame20ScrollWhirlItem>();
                targetScroll.verticalNormalizedPosition = _scrollStartValue[index];
                images[0].sprite = topSpt;
                images[1].sprite = midSpt;
                images[2].sprite = bottomSpt;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log(GameConfig.GetColorContent(LMColor.RED_COLOR, string.Format("{0} {1} {2}", ex.Message, count, targetScroll.name)));
            }
        }

        /// <summary>
        /// Set win status after all scrolls end, and start win ani if win.
        /// </summary>
        private void SetStartSpriteAfterEndWhril()
        {
            // Without win symbols the reels stay at ScrollEnd and nothing further happens.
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
                // No pay lines means there is nothing to present, so the spin ends immediately.
                if (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    DoSomethingsEndOfWin();
                }
                else
                {
                    // Any earlier win coroutine is stopped first, so only one presentation runs at
                    // a time.
                    if (_doThingsForWinCor != null)
                    {
                        StopCoroutine(_doThingsForWinCor);
                    }
                    _doThingsForWinCor = StartCoroutine(DoSomethingForWin2());
                }
            }
        }

        private void ResetScrollForWin(int index)
        {
        }

        /// <summary>
        /// Set child scale.
        /// </summary>
        /// <param name="targetSR"></param>
        /// <param name="childIndexInPayLine"></param>
        /// <param name="scale"></param>
        private void SetChildScaleStastus(ScrollRect targetSR, int childIndexInPayLine, Vector2 scale)
        {
            if (targetSR == null || childIndexInPayLine >= targetSR.content.childCount)
            {
                return;
            }
            // Counts from the last child. For example, with 18 children, childIndexInPayLine 2
            // selects child 15, and the scale goes to that child's first child.
            int index = targetSR.content.childCount - childIndexInPayLine - 1;
            targetSR.content.GetChild(index).GetChild(0).localScale = scale;
        }
        private DG.Tweening.Tweener ScrollFlickerTween(GameObject targetGo, Color flickColor, Color defaultColor)
        {
            Image targetImg = targetGo.GetComponent<Image>();
            return ScrollFlickerTween(targetImg, flickColor, defaultColor);
        }
        /// <summary>
        /// Fades to flickColor, holds for _cubeFlickerTimeDelay, fades back, then snaps to
        /// defaultColor. Only the first tween is returned, and null is returned when there is no
        /// Image.
        /// </summary>
        private DG.Tweening.Tweener ScrollFlickerTween(Image targetImg, Color flickColor, Color defaultColor)
        {
            Tweener temp = null;
            if (targetImg != null)
            {
                // The return fade is created inside OnComplete, so killing the returned tween
                // before it finishes prevents the return fade from ever starting.
                temp = targetImg.DOColor(flickColor, _cubeFlickerTime).OnComplete(() =>
                {
                    targetImg.DOColor(defaultColor, _cubeFlickerTime).OnComplete(() =>
                    {
                        targetImg.color = defaultColor;
                    })
                    .SetDelay(_cubeFlickerTimeDelay);
                });
            }
            return temp;
        }
        private void RestSceneStatus()
        {
            // Both reel sets take the same start values by index.
            for (int i = 0; i < m_Scroll.Length; i++)
            {
                if (m_Scroll[i] != null)
                {
                    m_Scroll[i].verticalNormalizedPosition = _scrollStartValue[i];
                }
            }
            for (int i = 0; i < m_ScrollV.Length; i++)
            {
                if (m_ScrollV[i] != null)
                {
                    m_ScrollV[i].verticalNormalizedPosition = _scrollStartValue[i];
                }
            }
            //Set back default.
            SetWhrilPromptText();
            if (m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(false);
            }
            var midThreeGo = m_NewAniForScroll2.GetMidThreeDragon();
            if (midThreeGo != null)
            {
                if(midThreeGo[0] != null)
                {
                    for (int l = 0; l < midThreeGo[0].Length; l++)
                    {
                        midThreeGo[0][l].transform.localScale = Vector3.one * m_ItemScale;
                    }
                }
                if (midThreeGo[1] != null)
                {
                    for (int l = 0; l < midThreeGo[1].Length; l++)
                    {
                        midThreeGo[1][l].transform.localScale = Vector3.one * m_ItemScaleV;
                    }
                }
            }
            if (m_WinTypeFlickImg != null)
            {
                // Starts from index 1, so the image at index 0 keeps whatever colour it has.
                for (int i = 1; i < m_WinTypeFlickImg.Length; i++)
                {
                    m_WinTypeFlickImg[i].color = m_ItemFlickHideCol;
                }
            }
            if (m_WinTypeFlickImgV != null)
            {
                for (int i = 1; i < m_WinTypeFlickImgV.Length; i++)
                {
                    m_WinTypeFlickImgV[i].color = m_ItemFlickHideCol;
                }
            }
        }
        /// <summary>
        /// Win presentation: two 0.5 s beats for the sound (big win when the type is 5), then the
        /// text count-up and five flicker rounds, then the end of the spin, and finally hiding the
        /// panels after one more count-up period.
        /// </summary>
        private IEnumerator DoSomethingForWin2()
        {
            float tempTotalWaitTime = 0f;
            yield return new WaitForSeconds(0.5f);
            if (_iCurWinType == 5)
            {
                if (onBigWinAniPlay != null)
                {
                    onBigWinAniPlay();
                }
                if (onPlaySound != null)
                {
                    onPlaySound(enSound_SDDeluxe.SDDELUXE_WIN_WILD);
                }
            }
            else
            {
                //audio win line.
                if (onPlaySound != null)
                {
                    onPlaySound(enSound_SDDeluxe.SDDELUXE_WIN_LINE);
                }
            }
            yield return new WaitForSeconds(0.5f);
            //Show win root node.
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(true);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.SetActive(true);
            }
            //Set win sprite.
            if (m_WinText != null)
            {
                m_WinText.text = "0";
            }
            if (m_WinTextV != null)
            {
                m_WinTextV.text = "0";
            }
            //get total win.
            if (m_WinText != null)
            {
                // The shown amount is the total divided by the room type and converted to long;
                // the count-up for the second text only starts when the first text exists.
                long _curValue = UIGame20Config.FloatToLong(_lCurTotalWin / UIGame20Root.Instance.RoomType);
                _curTweenerList.Add(UIGame20Config.DoTextJump(m_WinText, 0, _curValue, UIGame20Config._TEXT_JUMP_TIME_WIN_));
                if (m_WinTextV != null)
                {
                    _curTweenerList.Add(UIGame20Config.DoTextJump(m_WinTextV, 0, _curValue, UIGame20Config._TEXT_JUMP_TIME_WIN_));
                }
                // The count-up time becomes the minimum wait for this stage; each flicker round
                // subtracts its 0.5 s from it.
                tempTotalWaitTime += UIGame20Config._TEXT_JUMP_TIME_WIN_;
            }
            //Flick start cube, eg.7, 9, 7.
            var midThreeGo = m_NewAniForScroll2.GetMidThreeDragon();
            for (int i = 0; i < _cubeFlickerTimes; i++)
            {
                if(midThreeGo != null)
                {
                    if(midThreeGo[0] != null)
                    {
                        for (int l = 0; l < midThreeGo[0].Length; l++)
                        {
                            // Dragons flick to the hidden colour and back to shown, while the
                            // win-type images do the reverse, flicking to shown and back to
                            // hidden.
                            _curTweenerList.Add(ScrollFlickerTween(midThreeGo[0][l], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                    if (midThreeGo[1] != null)
                    {
                        for (int l = 0; l < midThreeGo[1].Length; l++)
                        {
                            _curTweenerList.Add(ScrollFlickerTween(midThreeGo[1][l], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                    if (m_WinTypeFlickImg != null && m_WinTypeFlickImg.Length > _iCurWinType)
                    {
                        _curTweenerList.Add(ScrollFlickerTween(m_WinTypeFlickImg[_iCurWinType], m_ItemFLickShowCol, m_ItemFlickHideCol));
                    }
                    if (m_WinTypeFlickImgV != null && m_WinTypeFlickImgV.Length > _iCurWinType)
                    {
                        _curTweenerList.Add(ScrollFlickerTween(m_WinTypeFlickImgV[_iCurWinType], m_ItemFLickShowCol, m_ItemFlickHideCol));
                    }
                }
                tempTotalWaitTime -= _cubeFlickerWaiteTime;
                yield return new WaitForSeconds(_cubeFlickerWaiteTime);
            }
            // For example, a count-up time of 3 minus 5 × 0.5 leaves 0.5 s more to wait, so the
            // text finishes before the spin ends.
            if (tempTotalWaitTime > 0f)
            {
                yield return new WaitForSeconds(tempTotalWaitTime);
            }
            // The spin is reported finished before the panels hide, so listeners see the win while
            // it is still on screen.
            DoSomethingsEndOfWin();

            yield return new WaitForSeconds(UIGame20Config._TEXT_JUMP_TIME_WIN_);
            if(m_WinText != null)
            {
                m_WinText.text = "0";
            }
            if (m_WinTextV != null)
            {
                m_WinTextV.text = "0";
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.SetActive(false);
            }
        }

        #region Sub.
        /// <summary>
        /// Ends a spin: stops the whirl sounds, sets every reel to None, then reports the status
        /// and the stored total, which is passed as both the total and the current win.
        /// </summary>
        private void DoSomethingsEndOfWin()
        {
            //Stop audio.
            onStopSound(enSound_SDDeluxe.SDDELUXE_WHIRL_START);
            onStopSound(enSound_SDDeluxe.SDDELUXE_WHIRL_END);
            //Play text.
            SetWhrilPromptText();
            //Change status.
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
                onScrollWinEvent(_lCurTotalWin, _lCurTotalWin);
            }
        }
        private void AfterScrollAndPlayAni(int i, int j)
        {
        }

        private void MaskLocalSpecialIcon(int x, int y)
        {
            try
            {
                ScrollRect targetSR = m_Scroll[x];
                UIGame20ScrollWhirlItem[] reelItemTran = targetSR.content.GetComponentsInChildren<UIGame20ScrollWhirlItem>();
                // Uses the last three items in the reel; y 0..2 picks one of them. For example,
                // with 18 items, y = 1 hides item 16. Errors are logged and the second set is
                // skipped.
                reelItemTran[reelItemTran.Length - 3 + y].HideImageSprite();
                targetSR = m_ScrollV[x];
                reelItemTran = targetSR.content.GetComponentsInChildren<UIGame20ScrollWhirlItem>();
                reelItemTran[reelItemTran.Length - 3 + y].HideImageSprite();
            }
            catch (Exception ex)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + ex.Message);
            }
        }
        private void HandleSkipAniButtonClick()
        {
            // Everything is stopped and reset first, then the spin is forced to finish only if it
            // is not already None; that raises the win event even when the skip comes mid-scroll.
            StopBothAniAndRestSceneStatus();
            if (CurWhirlStatus != EnWhirlStatus.None)
            {
                DoSomethingsEndOfWin();
            }
        }
        #endregion

        #region Reel Control.
        private void CreateFakeReel()
        {
        }
        private void CreateFakeReel(int scrollIndex)
        {
        }

        internal string GetSymbolNameBySymbol(string symbol)
        {
            string temp = string.Empty;
            return temp;
        }

        private int GetWillChildCount()
        {
            // The filler count is simply _reelMaxFakeCount.
            int totalCount = _reelMaxFakeCount;
            return totalCount;
        }

        /// <summary>
        /// Grows a reel's item array to willChildCount by cloning its first item under the same
        /// parent; a non-empty array is required when it has to grow.
        /// </summary>
        private UIGame20ScrollWhirlItem[] CreateChild(UIGame20ScrollWhirlItem[] childImg, int willChildCount)
        {
            if (willChildCount > childImg.Length)
            {
                UIGame20ScrollWhirlItem[] temp = new UIGame20ScrollWhirlItem[willChildCount];
                childImg.CopyTo(temp, 0);
                for (int i = childImg.Length; i < willChildCount; i++)
                {
                    GameObject go = temp[0].gameObject;
                    GameObject curItemGo = GameObject.Instantiate(go, go.transform.parent);
                    curItemGo.transform.localScale = Vector3.one;
                    curItemGo.transform.rotation = Quaternion.Euler(Vector3.zero);
                    // Each clone is moved to sibling position 4, so later clones sit ahead of
                    // earlier ones in the hierarchy.
                    curItemGo.transform.SetSiblingIndex(4);
                    temp[i] = curItemGo.GetComponent<UIGame20ScrollWhirlItem>();
                }
                childImg = temp.Clone() as UIGame20ScrollWhirlItem[];
            }
            return childImg;
        }

        /// <summary>
        /// replace the symbol with real data.
        /// </summary>
        private int[] FillInTheSprite(UIGame20ScrollWhirlItem[] childImg, UIGame20ScrollWhirlItem[] childImgV, int willChildCount, int[] reelData)
        {
            int[] newReelData = reelData.Clone() as int[];
            int[] tempCurReel = new int[willChildCount + 3];
            int tempPervSym = _rdmNum.Next(1, 5);
            for (int i = 3; i < willChildCount; i++)
            {
                childImg[i].gameObject.SetActive(true);
                childImgV[i].gameObject.SetActive(true);
                int temp;
                int curNum;
                do
                {
                    temp = _rdmNum.Next(0, 100);
                    // An 80 % chance picks a symbol different from the previous one; otherwise the
                    // previous symbol repeats.
                    if (temp < 80)
                    {
                        do
                        {
                            tempCurReel[i] = _rdmNum.Next(1, 5);
                        }
                        while (tempCurReel[i] == tempPervSym);
                    }
                    else
                    {
                        tempCurReel[i] = tempPervSym;
                    }
                    // A pick is accepted only if its budget stays above 0 after the decrement, so
                    // a budget of 3 allows two uses. A rejected pick still keeps its decrement.
                    curNum = --newReelData[tempCurReel[i] - 1];
                }
                while (curNum <= 0);
                tempPervSym = tempCurReel[i];
                childImg[i].sprite = null;
                childImgV[i].sprite = null;
            }
            return tempCurReel;
        }
        #endregion

        #region 輸贏時顯示文字方法
        /// <summary>
        /// Format templates for the prompt lines; the {n} slots are filled by string.Format.
        /// </summary>
        private string _whrilingStatusText = "Playing 243 ways with a bet multiplier of {0}...";
        private string _whrilingOverText = "Game Over";
        private string _whrilingLuckText = "Good Luck";
        private string _whrilingSymbolThreeText = "Symbol_Win Pays {0} x {1} x {2}";
        private string _whrilingSymbolTwoText = "Symbol_Win Pays {0} x {1}";
        private string _whrilingSpinText = "Free Spin Pays {0}";
        private string _whrilingStartText = "PRESS BUTTON TO START THE BONUS!";
        internal void SetWhrilingText()
        {
        }

        internal void SetWhrilPromptText()
        {
        }
        /// <summary>
        /// Builds a pay line from a line score and multipliers, clamping the multiplier to 0..10.
        /// For example, 50, 2 and 3 give "Symbol_Win Pays 50 x 2 x 3" and 300; a perScrollMultiple
        /// of 0 or less drops that factor.
        /// </summary>
        internal void SetWhrilWinText(long lineScore, int perScrollMultiple, int multiplier)
        {
            multiplier = Mathf.Clamp(multiplier, 0, 10);
            string forWhrilPormptText = string.Empty;
            long winMoney = 0;
            if (perScrollMultiple <= 0)
            {
                forWhrilPormptText = string.Format(_whrilingSymbolTwoText, lineScore.ToString(), multiplier.ToString());
                winMoney = lineScore * multiplier;
            }
            else
            {
                forWhrilPormptText = string.Format(_whrilingSymbolThreeText, lineScore.ToString(), perScrollMultiple.ToString(), multiplier.ToString());
                winMoney = lineScore * multiplier * perScrollMultiple;
            }
        }
        #endregion
    }
}
