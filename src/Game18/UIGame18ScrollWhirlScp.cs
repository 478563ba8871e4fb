/*
 * Runs a five-reel, three-row slot board that is drawn twice, once on the m_Scroll reels and once
 * on the m_ScrollV reels, and keeps both sets in step. StartWhirl rebuilds each reel strip from
 * the configured symbol pools. It then chains DOTween raise, roll and dip/rebound tweens on every
 * reel, staggered by timeClip and shortened by how far the server clock says the spin has already
 * run; SkipScrollingToEnd swaps that chain for a short stop sequence. The result grid from
 * SetWinSpriteBySymbolDefault and the pay lines from SetPayLineData must be in place before the
 * reels land, because reel 0 copies the result into every reel and the last landscape reel's
 * callback starts settlement. Settlement is a coroutine that flickers each winning cell
 * combination, plays frame animations and may show a massive-win panel, then resets the reels and
 * reports the win through the callbacks; all reel tweens sit in _curTweenerList and panel tweens
 * in _massiveWinTwLst so StopBothAni can kill them.
 */
using CashCoveProto;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using FenbeNex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
    /// <summary>
    /// Ui game18 scroll whirl scp.
    /// </summary>
    sealed internal class UIGame18ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// Whirl status.
        /// </summary>
        internal enum EnWhirlStatus
        {
            /// <summary>
            /// None is the idle state, set at start-up and again when a win has been fully
            /// reported; Scrolling is set and broadcast by StartWhirl; ScrollEnd is stored without
            /// a broadcast as each reel begins its landing; Settlement is broadcast once the last
            /// landscape reel lands and a result grid exists. Defalut is an alias of None.
            /// </summary>
            None,
            Scrolling,
            ScrollEnd,
            Settlement,
            Defalut = None
        }
        /// <summary>
        /// Win type.
        /// </summary>
        enum EnWinType
        {
            None,
            Flicker,
            Frame,
            Coin,
            Dragon
        }

        /// <summary>
        /// Structures the symbol to icon data.
        /// </summary>
        struct SymbolToIconData
        {
            /// <summary>
            /// The default icon.
            /// </summary>
            public string defaultIcon;
            /// <summary>
            /// The jackpot icon.
            /// </summary>
            public string jackpotIcon;
            /// <summary>
            /// The white D gicon.
            /// </summary>
            public string whiteDGIcon;
            /// <summary>
            /// The red drag icon.
            /// </summary>
            public string redDragIcon;
            /// <summary>
            /// The black D gicon.
            /// </summary>
            public string blackDGIcon;
            /// <summary>
            /// The blue dra icon.
            /// </summary>
            public string blueDraIcon;
            /// <summary>
            /// The yellow d icon.
            /// </summary>
            public string yellowDIcon;
            /// <summary>
            /// The name of the symbol.
            /// </summary>
            public string symbolName;
        }
        /// <summary>
        /// Structures the symbol pool data.
        /// </summary>
        struct SymbolPoolData
        {
            /// <summary>
            /// The main reel pool.
            /// </summary>
            public int[] mainReelPool;
            /// <summary>
            /// The free reel pool.
            /// </summary>
            public int[] freeReelPool;
        }

        /// <summary>
        /// Raised with the new status when a spin starts, when settlement begins and when the round
        /// returns to None; OnDestroy clears it.
        /// </summary>
        internal delegate void OnScrollStatusChange(EnWhirlStatus enWhirlStatus);
        internal OnScrollStatusChange onScrollStatusChangeEvent;
        /// <summary>
        /// Invoked from DoSomethingsEndOfWin with the stored total win passed as both arguments.
        /// </summary>
        internal delegate void OnScrollWin(long totalWin,long curWin);
        internal OnScrollWin onScrollWinEvent;
        /// <summary>
        /// Asked to play a frame animation on one cell, numbered reel * 3 + row, so reel 2 row 1 is
        /// cell 7. A true return makes MaskLocalSpecialIcon hide that cell's static icon on both
        /// reel sets. AfterScrollAndPlayAni calls it without a null check, so a handler must be
        /// attached before a win with special symbols is settled.
        /// </summary>
        internal delegate bool OnPlayScrollAni(int index, UIGame18FrameAnimation.enFrameAni frameAni);
        internal OnPlayScrollAni onPlayScrollAniEvent;
        /// <summary>
        /// Shared signature for starting and stopping a sound; needLoop is passed as true only for
        /// the whirl-start sound, which then plays until reel 0 finishes rolling.
        /// </summary>
        internal delegate void OnPlaySound(enSound_CashCove soundName, bool needLoop=false);
        internal OnPlaySound onPlaySound;
        /// <summary>
        /// DoSomethingsEndOfWin calls this without a null check, so it must be assigned before any
        /// round ends.
        /// </summary>
        internal OnPlaySound onStopSound;
        /// <summary>
        /// Called at the end of the settlement coroutine, after any massive-win wait and before the
        /// reels are reset.
        /// </summary>
        internal Action onStopFrameAniEvent;

        internal Action onScatterWinEvent;

        /// <summary>
        /// Every sprite a reel cell can show; MyStart indexes them by asset name, so the names must
        /// be unique or the dictionary Add throws.
        /// </summary>
        [Header("Resource")]
        [SerializeField] Sprite[] m_BothScrollIcon; 

        /// <summary>
        /// Two parallel sets of five reels indexed by reel number, each content holding
        /// UIGame18ScrollWhirlItem cells. The code treats the first three cells as the top window
        /// and the last three as the resting window shown at normalized position 0, and writes the
        /// same symbols into both sets.
        /// </summary>
        [Header("Scroll")]
        [SerializeField] ScrollRect[] m_Scroll;
        [SerializeField] ScrollRect[] m_ScrollV;

        /// <summary>
        /// Each text has a V twin that receives the same string; any of them may be left
        /// unassigned, since every write to them is null-checked.
        /// </summary>
        [Header("Special Text for show win info")]
        [SerializeField] Text m_SymbolWinText;
        [SerializeField] Text m_FreeSpinText;
        [SerializeField] Text m_GameStatusText;
        [SerializeField] Text m_DefeatText;
        [SerializeField] Text m_SymbolWinTextV;
        [SerializeField] Text m_FreeSpinTextV;
        [SerializeField] Text m_GameStatusTextV;
        [SerializeField] Text m_DefeatTextV;

        /// <summary>
        /// Panel for a massive or big win: PlayMassiveWin and PlayBigWin swap which title transform
        /// is visible, while the value text and the rotating background are shared.
        /// </summary>
        [Header("Massive win")]
        [SerializeField] GameObject m_MassiveWinRoot;
        [SerializeField]Transform m_MassiveWinTopTextTF;
        [SerializeField] Transform m_MassiveWinValueBgTF;
        [SerializeField] Transform m_BigWinTopTextTF;
        [SerializeField] UIGame18ImageNumberText m_MassiveWinValueText;
        /// <summary>
        /// Pressing either button runs StopMassiveWinOrBigWin, which jumps the panel to its final
        /// state without hiding it.
        /// </summary>
        [SerializeField] Button m_MassiveOverButton;

        [SerializeField] GameObject m_MassiveWinRootV;
        [SerializeField] Transform m_MassiveWinTopTextTFV;
        [SerializeField] Transform m_MassiveWinValueBgTFV;
        [SerializeField] Transform m_BigWinTopTextTFV;
        [SerializeField] UIGame18ImageNumberText m_MassiveWinValueTextV;
        [SerializeField] Button m_MassiveOverButtonV;

        /// <summary>
        /// Resting scale of a reel cell, one value per reel set; flicker tweens and RestSceneStatus
        /// return cells to it.
        /// </summary>
        [Header("Config")]
        [SerializeField] float m_ItemScale = 1f;
        [SerializeField] float m_ItemScaleV = 0.7f;
        /// <summary>
        /// Reel motion settings, public so other code can tune them. raise0, raise1, roll0 and
        /// timeRaise keep the float default of 0, so with these defaults the raise tween takes no
        /// time and each roll turn runs from normalized position 0 to roll1.
        /// </summary>
        [NonSerialized]public float raise0, raise1, roll0, timeRaise;
        [NonSerialized] public float roll1 = 1;
        [NonSerialized] public float down0 = 1;
        [NonSerialized] public float down1 = 1.1f;
        /// <summary>
        /// Offset for the landing dip: ScrollEndMethod moves the content this far from its current
        /// y and then back.
        /// </summary>
        [NonSerialized] public float downAxisY = -120;
        /// <summary>
        /// Base roll length; each reel adds its stagger, so reel 4 rolls timeRoll + 4 * timeClip =
        /// 2.5 + 2.0 = 4.5 with the defaults.
        /// </summary>
        [NonSerialized] public float timeRoll = 2.5f;
        /// <summary>
        /// Lengths of the dip and of the rebound that end every reel's motion.
        /// </summary>
        [NonSerialized] public float timeDown = 0.18f;
        [NonSerialized] public float timeRebound = 0.32f;
        /// <summary>
        /// Stagger between neighbouring reels, added as reel index * timeClip to that reel's roll
        /// length.
        /// </summary>
        [NonSerialized] public float timeClip = 0.5f;
        /// <summary>
        /// Number of turns a roll is split into; one turn lasts (timeRoll + stagger) / quanshu.
        /// </summary>
        [NonSerialized] public int quanshu = 3;
        /// <summary>
        /// Multiplier set by SetPayLineData and passed to SetWhrilWinText, kept within 1 to 10.
        /// </summary>
        private int _iTimes = 1;
        internal EnWhirlStatus CurWhirlStatus { get { return _enCurWhirlStatus; } }
        /// <summary>
        /// Exposed read-only through CurWhirlStatus; only this class changes it.
        /// </summary>
        private EnWhirlStatus _enCurWhirlStatus = EnWhirlStatus.None;
        /// <summary>
        /// Symbol key to icon data, filled once in MyStart with only defaultIcon and symbolName.
        /// </summary>
        private Dictionary<string, SymbolToIconData> _symbolToIconDataDic;
        /// <summary>
        /// Sprite asset name to sprite, built from m_BothScrollIcon.
        /// </summary>
        private Dictionary<string, Sprite> _scrollIconDic;
        /// <summary>
        /// Per-symbol stock per reel, rebuilt at the start of each spin because FillInTheSprite
        /// spends it.
        /// </summary>
        private Dictionary<string, SymbolPoolData> _symbolPoolDataDic;
        /// <summary>
        /// Symbol keys in the order used for random picks; any index drawn against it must stay
        /// below its length.
        /// </summary>
        private string[] _symbolSortName;
        private System.Random _rdmNum;
        /// <summary>
        /// Result grid indexed [reel, row], set by SetWinSpriteBySymbolDefault; while it is null
        /// the reels land without settlement.
        /// </summary>
        private string[,] _curWinSymbol;

        /// <summary>
        /// Must run before any spin: it builds the lookup tables, tween lists and random source
        /// every other method reads, shows a random board, caches the special symbol keys and loads
        /// the localized texts.
        /// </summary>
        internal void MyStart()
        {
            _enCurWhirlStatus = EnWhirlStatus.None;
            // Seeds the random source from the first four bytes of a new GUID, so separate
            // instances draw different boards.
            int seedStamp = BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(seedStamp);

            _symbolSortName = LocManager.GetInstance().GetCashCoveBothIcon();
            _symbolToIconDataDic = new Dictionary<string, SymbolToIconData>();
            _symbolPoolDataDic = new Dictionary<string, SymbolPoolData>();
            _scrollIconDic = new Dictionary<string, Sprite>();
            _curTweenerList = new List<Tweener>();
            _massiveWinTwLst = new List<Tweener>();
            // Symbol rows are read by adding i to the first enum value, which relies on the symbol
            // enum entries being consecutive from KEY_GOLDENFISH. Each row gives key, icon name
            // and display name at indexes 0, 1 and 2; a row that fails is logged and skipped,
            // leaving that symbol without an icon.
            enCashcove_Symbol enStart = enCashcove_Symbol.KEY_GOLDENFISH;
            int iMax = LocManager.GetInstance().GetCashCoveSymbolCount();
            for (int i = 0; i < iMax; i++)
            {
                try
                {
                    SymbolToIconData stid = new SymbolToIconData();
                    var temp = LocManager.GetInstance().GetCashCoveSymbol(enStart + i);
                    stid.defaultIcon = temp[1];
                    stid.symbolName = temp[2];
                    _symbolToIconDataDic.Add(temp[0], stid);
                }
                catch (Exception e)
                {
                    Debug.LogError("Load data error. " + i + " " + e.Message);
                }
            }
            for (int i = 0; i < m_BothScrollIcon.Length; i++)
            {
                _scrollIconDic.Add(m_BothScrollIcon[i].name, m_BothScrollIcon[i]);
            }

            // Fifteen random picks, three per reel in order: picks 0 to 2 go to reel 0 top to
            // bottom, 3 to 5 to reel 1, and so on; the V reels get the same picks so both layouts
            // start identical.
            int[] iAry = new int[3 * 5];
            for (int i = 0; i < 3 * 5; i++)
            {
                iAry[i] = _rdmNum.Next(0, _symbolSortName.Length);
            }
            SetCurThreeCubeSprite(m_Scroll[0], GetCurSpriteBySymbol(_symbolSortName[iAry[0]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2]]));
            SetCurThreeCubeSprite(m_Scroll[1], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 3]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 3]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 3]]));
            SetCurThreeCubeSprite(m_Scroll[2], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 6]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 6]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 6]]));
            SetCurThreeCubeSprite(m_Scroll[3], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 9]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 9]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 9]]));
            SetCurThreeCubeSprite(m_Scroll[4], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 12]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 12]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 12]]));

            SetCurThreeCubeSprite(m_ScrollV[0], GetCurSpriteBySymbol(_symbolSortName[iAry[0]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2]]));
            SetCurThreeCubeSprite(m_ScrollV[1], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 3]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 3]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 3]]));
            SetCurThreeCubeSprite(m_ScrollV[2], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 6]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 6]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 6]]));
            SetCurThreeCubeSprite(m_ScrollV[3], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 9]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 9]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 9]]));
            SetCurThreeCubeSprite(m_ScrollV[4], GetCurSpriteBySymbol(_symbolSortName[iAry[0 + 12]]), GetCurSpriteBySymbol(_symbolSortName[iAry[1 + 12]]), GetCurSpriteBySymbol(_symbolSortName[iAry[2 + 12]]));

            // Keys of the six special symbols that the settlement coroutine compares pay-line
            // symbols against.
            _sGoldenFish = LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_GOLDENFISH)[0];
            _sGreenFish = LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_GREENFISH)[0];
            _sBlueFish = LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_BLUEFISH)[0];
            _sPurpleFish = LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_PURPLEFISH)[0];
            _sScatter = LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_SCATTER)[0];
            _sWind = LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_WIND)[0];

            // Either panel's button stops the massive-win animation; OnDestroy removes the same
            // listeners.
            if (m_MassiveOverButton != null)
            {
                m_MassiveOverButton.onClick.AddListener(StopMassiveWinOrBigWin);
            }
            if (m_MassiveOverButtonV != null)
            {
                m_MassiveOverButtonV.onClick.AddListener(StopMassiveWinOrBigWin);
            }

            #region Load text config
            // Localized strings replace the default texts declared above the text setters; their
            // placeholders must match the argument counts those setters pass.
            _whrilingStatusText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_STATUS);
            _whrilingOverText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_OVER);
            _whrilingLuckText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_LUCK);
            _whrilingSymbolThreeText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_SYMBOL_THREE);
            _whrilingSymbolTwoText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_SYMBOL_TWO);
            _whrilingSpinText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_SPINE);
            _whrilingStartText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_START);
            _whrilingStartFreeText = LocManager.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_TEXT_WHIRL_START_FREE);
            #endregion
        }

        /// <summary>
        /// Restores cell scales, item states, positions, texts and panel visibility every time the
        /// object is enabled.
        /// </summary>
        private void OnEnable()
        {
            RestSceneStatus();
        }

        private void OnDestroy()
        {
            if (m_MassiveOverButton != null)
            {
                m_MassiveOverButton.onClick.RemoveListener(StopMassiveWinOrBigWin);
            }
            if (m_MassiveOverButtonV != null)
            {
                m_MassiveOverButtonV.onClick.RemoveListener(StopMassiveWinOrBigWin);
            }

            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }

        #region NEW
        /// <summary>
        /// Starts a spin whose server start time is timeStamp, so a client that arrives late can
        /// catch up with the reels. The gap from that stamp to the last server time is clamped to
        /// the full spin budget, _eachWhirlTime + 5 * _eachDelayTime, which is 6 + 5 * 0.4 = 8 with
        /// the defaults.
        /// </summary>
        internal void StartWhirl(long timeStamp)
        {
            _enCurWhirlStatus = EnWhirlStatus.Scrolling;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(_enCurWhirlStatus);
            }

            // Rebuilds every reel strip before any tween reads it; it also resets reel positions,
            // so it has to come before the tweens start.
            CreateFakeReel();

            long gameTimeStamp = UIGame18Root.Instance.LastServerTimestamp;
            float curTime = (float)(gameTimeStamp - timeStamp);
            float maxTime = _eachWhirlTime + 5f * _eachDelayTime;
            curTime = Mathf.Clamp(curTime, 0, maxTime);
            if (onPlaySound!=null)
            {
                onPlaySound(enSound_CashCove.CASHCOVE_WHIRL_START, true);
            }
            SetWhrilingText();

            _iWindCount = 0;
            // Reel k gets k * timeClip as its stagger, which lengthens its roll rather than
            // delaying its start, so the reels stop left to right. Only the last landscape reel
            // carries SetStartSpriteAfterEndWhril, so settlement starts once, after every reel has
            // landed.
            DoScrollMove(m_Scroll[0], curTime, 0 * timeClip);
            DoScrollMove(m_Scroll[1], curTime, 1 * timeClip);
            DoScrollMove(m_Scroll[2], curTime, 2 * timeClip);
            DoScrollMove(m_Scroll[3], curTime, 3 * timeClip);
            DoScrollMove(m_Scroll[4], curTime, 4 * timeClip,SetStartSpriteAfterEndWhril);
            
            // The V reels use the same stagger but no callback, so settlement is driven by the
            // landscape set alone.
            DoScrollMove(m_ScrollV[0], curTime, 0 * timeClip);
            DoScrollMove(m_ScrollV[1], curTime, 1 * timeClip);
            DoScrollMove(m_ScrollV[2], curTime, 2 * timeClip);
            DoScrollMove(m_ScrollV[3], curTime, 3 * timeClip);
            DoScrollMove(m_ScrollV[4], curTime, 4 * timeClip);
        }

        /// <summary>
        /// Stores the result grid and writes it into the top window of every reel on both sets;
        /// winSymbol needs at least five reels of three rows. ResetScrollForWin later writes the
        /// same grid into the resting window, so the top of the strip, reached at the end of a
        /// turn, and the rest position the reel snaps back to show the same symbols.
        /// </summary>
        internal void SetWinSpriteBySymbolDefault(string[,] winSymbol)
        {
            int xIndex = 0, yIndex = 0;
            _curWinSymbol = winSymbol;
            for (int i = 0; i < m_Scroll.Length; i++)
            {
                SetWillWinCubeSprite(m_Scroll[i], GetCurSpriteBySymbol(winSymbol[xIndex, yIndex]), GetCurSpriteBySymbol(winSymbol[xIndex, yIndex + 1]), GetCurSpriteBySymbol(winSymbol[xIndex, yIndex + 2]));
                SetWillWinCubeSprite(m_ScrollV[i], GetCurSpriteBySymbol(winSymbol[xIndex, yIndex]), GetCurSpriteBySymbol(winSymbol[xIndex, yIndex + 1]), GetCurSpriteBySymbol(winSymbol[xIndex, yIndex + 2]));
                ++xIndex;
            }
        }

        /// <summary>
        /// Caches the inputs the settlement coroutine reads; times outside 1 to 10 is clamped, so 0
        /// becomes 1 and 15 becomes 10.
        /// </summary>
        internal void SetPayLineData(winPayLine[] payInfo, long totalWin, long curRoundWin, int times)
        {
            _curWinPayLineInfo = payInfo;
            _lCurTotalWin = totalWin;
            _lCurRoundWin = curRoundWin;
            _iTimes = Mathf.Clamp(times, 1, 10);
        }

        /// <summary>
        /// Halts everything in flight: sounds, the settlement coroutine, all tracked reel and panel
        /// tweens, UIGame18Root's StopJinbi effect, and any tweens whose id is this object's name.
        /// Reel positions and texts are left as they are; StopBothAniAndRestSceneStatus adds that
        /// reset.
        /// </summary>
        internal void StopBothAni()
        {
            if (onStopSound != null)
            {
                onStopSound(enSound_CashCove.CASHCOVE_WHIRL_START,false);
                onStopSound(enSound_CashCove.CASHCOVE_WHIRL_END, false);
                onStopSound(enSound_CashCove.CASHCOVE_WIN_MASSIVE, false);
                onStopSound(enSound_CashCove.CASHCOVE_WIN_FISH, false);
                onStopSound(enSound_CashCove.CASHCOVE_WIN_LINE, false);
            }

            if (_doThingsForWinCor != null)
            {
                this.StopCoroutine(_doThingsForWinCor);
            }

            _curTweenerList.ForEach(x => { x.Kill(); });
            _curTweenerList.Clear();

            _massiveWinTwLst.ForEach(x => { x.Kill(); });
            _massiveWinTwLst.Clear();

            UIGame18Root.Instance.StopJinbi();
            DOTween.Kill(this.gameObject.name);
        }

        internal void StopBothAniAndRestSceneStatus()
        {
            StopBothAni();
            RestSceneStatus();
        }

        /// <summary>
        /// Cuts a running spin short: once StopBothAni has killed the spin tweens, each reel plays
        /// DoEndScrollAni with its usual stagger, so they still land left to right.
        /// </summary>
        internal void SkipScrollingToEnd()
        {
            StopBothAni();

            DoEndScrollAni(m_Scroll[0], 0 * timeClip);
            DoEndScrollAni(m_Scroll[1], 1 * timeClip);
            DoEndScrollAni(m_Scroll[2], 2 * timeClip);
            DoEndScrollAni(m_Scroll[3], 3 * timeClip);
            // As in the spin, only the last landscape reel gets the end callback, so the
            // settlement runs once.
            DoEndScrollAni(m_Scroll[4], 4 * timeClip, SetStartSpriteAfterEndWhril);

            DoEndScrollAni(m_ScrollV[0], 0 * timeClip);
            DoEndScrollAni(m_ScrollV[1], 1 * timeClip);
            DoEndScrollAni(m_ScrollV[2], 2 * timeClip);
            DoEndScrollAni(m_ScrollV[3], 3 * timeClip);
            DoEndScrollAni(m_ScrollV[4], 4 * timeClip);
        }
        internal void SkipScrollStatus()
        {

        }
        /// <summary>
        /// Ends settlement at once: stops all animation, resets the reels and reports the win as
        /// the coroutine would at its end.
        /// </summary>
        internal void SkipSettlement()
        {
            HandleSkipAniButtonClick();
        }

        /// <summary>
        /// Plays one reel's spin as a chain of tweens, each started from the previous one's
        /// OnComplete: raise, roll, then ScrollEndMethod's dip and rebound. remainTime and
        /// curScrollTime are captured by the lambdas and shared along the chain, so each stage
        /// subtracts its own length from the time still left.
        /// </summary>
        private void DoScrollMove(ScrollRect scroll, float stampTime, float theoreticalDelayTime ,TweenCallback callBack=null)
        {
            // passTime is how far past this reel's stagger the server clock already is. A reel
            // that has not reached it gets the full _eachWhirlTime; one already past it gets at
            // most _eachDelayTime. Example with defaults for reel 2 on a fresh spin: stampTime 0,
            // stagger 1.0, passTime -1, so remainTime is 6.
            float passTime = stampTime - theoreticalDelayTime;
            float realDelayTime = theoreticalDelayTime;
            float remainTime = 0;
            if (passTime > 0)
            {
                remainTime = Mathf.Clamp(_eachDelayTime - passTime, 0, _eachDelayTime);
            }
            else
            {
                remainTime = _eachWhirlTime;
            }

            Tweener raiseTween = null;
            // A stage runs at full length when enough time remains, otherwise for its length minus
            // the remainder, and not at all once remainTime is zero or less. With the default
            // timeRaise of 0 the raise is instant.
            float curScrollTime = (remainTime < timeRaise) ? timeRaise - remainTime : timeRaise;
            curScrollTime = remainTime <= 0 ? 0 : curScrollTime;
            raiseTween = DOTween.To(x => { scroll.verticalNormalizedPosition = x; }, raise0, raise1, curScrollTime).SetEase(Ease.InOutCubic).OnComplete(() =>
            {
                if (_curTweenerList.Contains(raiseTween))
                {
                    _curTweenerList.Remove(raiseTween);
                }

                // Continuing reel 2: remainTime stays 6, realRollTime = 2.5 + 1.0 = 3.5, one turn
                // = 3.5 / 3 ≈ 1.167, curScrollTime = 3.5, so loopTimes = ceil(3.5 / 1.167) = 3
                // full turns.
                remainTime -= timeRaise;
                float realRollTime = timeRoll + realDelayTime;
                float rollOneTurnTime = realRollTime / quanshu;
                curScrollTime = (remainTime < realRollTime) ? realRollTime - remainTime : realRollTime;
                curScrollTime = remainTime <= 0 ? 0 : curScrollTime;

                int loopTimes = Mathf.CeilToInt(curScrollTime / rollOneTurnTime);
                // Snaps to the raise end value before the roll tween takes over the position.
                scroll.verticalNormalizedPosition = raise1;
                Tweener rollTween = null;
                // Each loop scrolls linearly from roll0 to roll1 in one turn; OnComplete fires
                // only after the last loop.
                rollTween = DOTween.To(x => { scroll.verticalNormalizedPosition = x; }, roll0, roll1, rollOneTurnTime).SetEase(Ease.Linear).SetLoops(loopTimes).OnComplete(() =>
                {
                    if (_curTweenerList.Contains(rollTween))
                    {
                        _curTweenerList.Remove(rollTween);
                    }

                    // Reel 2 then has 6 - 3.5 = 2.5 left, more than timeDown, so its dip gets the
                    // full 0.18.
                    remainTime -= realRollTime;
                    curScrollTime = (remainTime < timeDown) ? timeDown - remainTime : timeDown;
                    curScrollTime = remainTime <= 0 ? 0 : curScrollTime;

                    // Reel 0 has the shortest turns and on a normal spin finishes first, so it
                    // ends the looping start sound and writes the result into every reel's resting
                    // window while the others are still rolling.
                    if (scroll == m_Scroll[0])
                    {
                        if (onStopSound != null)
                        {
                            onStopSound(enSound_CashCove.CASHCOVE_WHIRL_START);
                        }
                        ResetScrollForWin();
                    }

                    // Back to the resting window before the dip, which moves
                    // content.anchoredPosition rather than the normalized position.
                    scroll.verticalNormalizedPosition = 0;
                    ScrollEndMethod(scroll, curScrollTime, remainTime, callBack);
                });
                _curTweenerList.Add(rollTween);
            });
            // Tweens register in _curTweenerList when created and remove themselves on completion,
            // so the list holds only live tweens for StopBothAni to kill.
            _curTweenerList.Add(raiseTween);
        }

        /// <summary>
        /// Short stop sequence used by SkipScrollingToEnd: a move to roll1, at most one final turn,
        /// then the standard dip and rebound.
        /// </summary>
        private void DoEndScrollAni(ScrollRect scroll, float delayTime, TweenCallback callBack = null)
        {
            float oneTurnTime = (timeRoll + delayTime) / quanshu;
            float startScrollValue = scroll.verticalNormalizedPosition;
            // The factor of 0 makes toTopTime zero, so the first tween has no duration and the
            // final turn follows at once.
            float toTopTime = ((1 - startScrollValue) * oneTurnTime) * 0;

            Tweener toTopTween = null;
            toTopTween = DOTween.To(x => { scroll.verticalNormalizedPosition = x; }, startScrollValue, roll1, toTopTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (_curTweenerList.Contains(toTopTween))
                {
                    _curTweenerList.Remove(toTopTween);
                }

                toTopTween = null;
                // The final turn lasts the reel's stagger, capped at one normal turn. Reel 0
                // (stagger 0) gets 0; reel 1 gets 0.5 against a 1.0 turn; reel 4 keeps a full turn
                // of (2.5 + 2.0) / 3 = 1.5, since its 2.0 stagger is longer.
                float curScrollTime = delayTime - toTopTime;
                curScrollTime = curScrollTime <= 0 ? 0 : curScrollTime;

                int loopTimes = 1;
                if (curScrollTime<oneTurnTime)
                { oneTurnTime = curScrollTime; }
                Tweener rollTween = null;
                rollTween = DOTween.To(x => { scroll.verticalNormalizedPosition = x; }, roll0, roll1, oneTurnTime).SetEase(Ease.Linear).SetLoops(loopTimes).OnComplete(() =>
                {
                    if (_curTweenerList.Contains(rollTween))
                    {
                        _curTweenerList.Remove(rollTween);
                    }
                    rollTween = null;
                    scroll.verticalNormalizedPosition = 0;

                    // As in the full spin, reel 0 finishes first and loads the result into every
                    // reel.
                    if (scroll == m_Scroll[0])
                    {
                        ResetScrollForWin();
                    }

                    // Passing timeDown + timeRebound as the time left gives both landing stages
                    // their full lengths: 0.5 - 0.18 = 0.32 remains for the rebound.
                    curScrollTime = timeDown;
                    ScrollEndMethod(scroll, curScrollTime, timeDown + timeRebound, callBack);
                });
                _curTweenerList.Add(rollTween);
            });
            _curTweenerList.Add(toTopTween);
        }

        /// <summary>
        /// Lands a reel: a dip of downAxisY from the content's current y, then a rebound to that y,
        /// after which both scroll positions are zeroed and callBack runs. remainTime trims the
        /// rebound the same way DoScrollMove trims its stages.
        /// </summary>
        private void ScrollEndMethod(ScrollRect scroll, float curScrollTime, float remainTime, TweenCallback callBack = null)
        {
            // Plays the landing sound once per spin, on reel 0.
            if (scroll == m_Scroll[0] && curScrollTime >= 0f )
            {
                if (onPlaySound != null)
                {
                    onPlaySound(enSound_CashCove.CASHCOVE_WHIRL_END);
                }
            }

            // ScrollEnd is stored here but no listener is told.
            _enCurWhirlStatus = EnWhirlStatus.ScrollEnd;
            // Example: content at y 0 dips to -120 in 0.18 with OutCubic, then returns to 0 in
            // 0.32.
            float startAptY = scroll.content.anchoredPosition.y;
            float midPos = startAptY + downAxisY;
            Tweener downTween = null;
            downTween = scroll.content.DOAnchorPosY(midPos, curScrollTime, false).SetEase(Ease.OutCubic).OnComplete(() =>
             {
                 remainTime -= timeDown;
                 curScrollTime = remainTime < timeRebound ? timeRebound - remainTime : timeRebound;
                 curScrollTime = remainTime <= 0 ? 0 : curScrollTime;
                 if (_curTweenerList.Contains(downTween))
                 {
                     _curTweenerList.Remove(downTween);
                 }
                 
                     Tweener reboundTween = null;
                     reboundTween = scroll.content.DOAnchorPosY(startAptY, curScrollTime).SetEase(Ease.OutCubic).OnComplete(() =>
                      {
                          // Zeroing both values puts the reel exactly on its resting window
                          // whatever the tweens left behind.
                          scroll.verticalNormalizedPosition = 0f;
                          scroll.content.anchoredPosition = Vector2.zero;
                          if (_curTweenerList.Contains(reboundTween))
                          {
                              _curTweenerList.Remove(reboundTween);
                          }
                          // Only the last landscape reel passes a callback, and that callback
                          // starts settlement.
                          if (callBack != null)
                          { callBack(); }
                      });
                     _curTweenerList.Add(reboundTween);
             });
            _curTweenerList.Add(downTween);
        }

        /// <summary>
        /// Writes three sprites into the last three cells of a reel, the resting window, after
        /// putting the reel at its rest position. A reel with fewer than three active cells throws
        /// inside the try and is only logged with the count found.
        /// </summary>
        private void SetCurThreeCubeSprite(ScrollRect targetScroll, Sprite topSpt, Sprite midSpt, Sprite bottomSpt, bool needChangeBg = false)
        {
            int itemCount = 0;
            try
            {
                 UIGame18ScrollWhirlItem[] tempItemAry = targetScroll.content.GetComponentsInChildren<UIGame18ScrollWhirlItem>();
                itemCount = tempItemAry.Length;
                targetScroll.verticalNormalizedPosition = 0f;
                targetScroll.content.anchoredPosition = Vector2.zero;

                tempItemAry[itemCount-3].sprite = topSpt;
                tempItemAry[itemCount-2].sprite = midSpt;
                tempItemAry[itemCount-1].sprite = bottomSpt;
            }
            catch (Exception e)
            {
                Debug.Log(GameConfig.GetColorContent(4, e.Message+" "+itemCount+ " "+targetScroll.name));
            }
        }

        /// <summary>
        /// Same as SetCurThreeCubeSprite but for the first three cells, the top window of the
        /// strip.
        /// </summary>
        private void SetWillWinCubeSprite(ScrollRect targetScroll, Sprite topSpt, Sprite midSpt, Sprite bottomSpt, bool needChangeBg = false)
        {
            int itemCount = 0;
            try
            {
                UIGame18ScrollWhirlItem[] tempItemAry = targetScroll.content.GetComponentsInChildren<UIGame18ScrollWhirlItem>();  //0 1 2
                targetScroll.verticalNormalizedPosition = 0f;
                targetScroll.content.anchoredPosition = Vector2.zero;

                tempItemAry[0].sprite = topSpt;
                tempItemAry[1].sprite = midSpt;
                tempItemAry[2].sprite = bottomSpt;
            }
            catch (Exception e)
            {
                Debug.Log(GameConfig.GetColorContent(4, e.Message + " " + itemCount + " " + targetScroll.name));
            }
        }

        /// <summary>
        /// Runs when the last landscape reel lands. Without a result grid nothing happens and the
        /// status stays ScrollEnd; otherwise settlement is broadcast and either goes straight to
        /// the end-of-round report when there are no pay lines or restarts the win coroutine.
        /// </summary>
        private void SetStartSpriteAfterEndWhril()
        {
            if (_curWinSymbol!=null)
            {
                _enCurWhirlStatus = EnWhirlStatus.Settlement;
                if (onScrollStatusChangeEvent != null)
                {
                    onScrollStatusChangeEvent(_enCurWhirlStatus);
                }

                if (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    DoSomethingsEndOfWin();
                }
                else
                {
                    if (_doThingsForWinCor != null)
                    {
                        this.StopCoroutine(_doThingsForWinCor);
                    }
                    _doThingsForWinCor = StartCoroutine(DoSomethingForWin2());
                }
            }
        }

        /// <summary>
        /// Copies the stored result grid into the resting window of every reel on both sets; a grid
        /// too small for five reels of three rows is caught and logged with the reel reached.
        /// </summary>
        private void ResetScrollForWin()
        {
            if (_curWinSymbol==null)
            {
                return;
            }
            int xIndex = 0, yIndex = 0;
            try
            {
                for (int i = 0; i < m_Scroll.Length; i++)
                {
                    SetCurThreeCubeSprite(m_Scroll[i], GetCurSpriteBySymbol(_curWinSymbol[xIndex, yIndex]), GetCurSpriteBySymbol(_curWinSymbol[xIndex, yIndex + 1]), GetCurSpriteBySymbol(_curWinSymbol[xIndex, yIndex + 2]));
                    SetCurThreeCubeSprite(m_ScrollV[i], GetCurSpriteBySymbol(_curWinSymbol[xIndex, yIndex]), GetCurSpriteBySymbol(_curWinSymbol[xIndex, yIndex + 1]), GetCurSpriteBySymbol(_curWinSymbol[xIndex, yIndex + 2]));
                    ++xIndex;
                }
            }
            catch (Exception e)
            {
                Debug.Log(xIndex + "  " + e.Message);
            }
        }
        #region Begin -- Win pay process
        /// <summary>
        /// Do somethings for win.
        /// </summary>
        /// <returns>The something for win.</returns>
        IEnumerator DoSomethingForWin2()
        {
            // Scoring pass over the pay lines. perScroll[0..4] counts special-symbol cells (wind
            // and the four fish) per reel on the current line and perScroll[5] their total; a
            // line's symbolScore is the product of the non-zero reel counts. Example: specials at
            // reel 0 row 1, reel 1 rows 0 and 2, and reel 2 row 1 give [1,2,1,0,0,4] and a score
            // of 1 x 2 x 1 = 2.
            int[] symbolScore = new int[_curWinPayLineInfo.Length];
            int[] perScroll = new int[6];
            // Cells to animate, indexed [reel, row]; a cell that appears on several lines is still
            // animated once.
            bool[,] willPlayAni = new bool[5, 3];
            bool haveSpecialWin = false;
            // Highest winScore among lines holding at least one special symbol; it gates the
            // massive win.
            int maxMultiple = 0;
            // Scatter cells from all lines together, so a cell on two lines is counted twice.
            List<SymbolInfo> scatterForWinLst = new List<SymbolInfo>();
            for (int i = 0; i < _curWinPayLineInfo.Length; i++)
            {
                foreach (var item in _curWinPayLineInfo[i].symbolList)
                {
                    if (item.Symbol.Equals(_sWind) || item.Symbol.Equals(_sGoldenFish) || item.Symbol.Equals(_sPurpleFish) || item.Symbol.Equals(_sGreenFish) || item.Symbol.Equals(_sBlueFish))
                    {
                        // posX must be 0 to 4; 5 would land in the total slot.
                        ++perScroll[item.posX];
                        ++perScroll[5];
                        willPlayAni[item.posX, item.posY] = true;
                        haveSpecialWin = true;
                    }
                    else if (item.Symbol.Equals(_sScatter))
                    {
                        scatterForWinLst.Add(item);
                    }
                }
                // A line with no special symbols scores 0 and leaves maxMultiple unchanged; the
                // counters are cleared only when they were used, so every line starts from zeros.
                if (perScroll[5] == 0)
                {
                    symbolScore[i] = 0;
                }
                else
                {
                    symbolScore[i] = 1;
                    for (int j = 0; j < perScroll.Length - 1; j++)
                    {
                        if (perScroll[j] > 0)
                        {
                            symbolScore[i] *= perScroll[j];
                        }
                        perScroll[j] = 0;
                    }
                    perScroll[5] = 0;
                    maxMultiple = Mathf.Max(maxMultiple, _curWinPayLineInfo[i].winScore);
                }
            }

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (willPlayAni[i, j])
                    {
                        AfterScrollAndPlayAni(i, j);
                    }
                }
            }

            // Three or more collected scatter entries play the Television frame animation on each
            // of them, numbered reel * 3 + row.
            if (scatterForWinLst.Count >= 3)
            {
                foreach (var item in scatterForWinLst)
                {
                    if (onPlayScrollAniEvent!=null)
                    {
                        onPlayScrollAniEvent(item.posX * 3 + item.posY, UIGame18FrameAnimation.enFrameAni.Television);
                    }
                }
            }

            // totalWaiteTime holds the panel display time and is counted down by one for each
            // one-second flicker wait below, so the panel still stays up for its configured time
            // when the flicker is shorter.
            float totalWaiteTime = 0;
            // A massive win needs the round win and the best line multiple both at their trigger
            // values and a panel to show; otherwise the fish sound plays when any special symbol
            // won, and the line sound when none did.
            if (_lCurRoundWin>= UIGame18Config._MASSIVE_WIN_TRIGGER_VALUE_&& maxMultiple>=UIGame18Config._MASSIVE_WIN_TRIGGER_MULTIPLE_&& m_MassiveWinRoot!=null)
            {
                if (onPlaySound!=null)
                {
                    onPlaySound(enSound_CashCove.CASHCOVE_WIN_MASSIVE);
                }
                PlayMassiveWin(_lCurRoundWin);
                totalWaiteTime = UIGame18Config._MASSIVE_WIN_TOTAL_TIME_;
            }
            else if (haveSpecialWin)
            {
                if (onPlaySound != null)
                {
                    onPlaySound(enSound_CashCove.CASHCOVE_WIN_FISH);
                }
            }
            else
            {
                if (onPlaySound != null)
                {
                    onPlaySound(enSound_CashCove.CASHCOVE_WIN_LINE);
                }
            }

            float delayTime = _cubeFlickerTime * 2 + _cubeFlickerTimeDelay;
            // Each line's cell combinations are computed once and replayed _cubeFlickerTimes
            // times.
            if (_curWinPayLineInfo != null && _curWinPayLineInfo.Length > 0)
            {
                List<List<int>>[] tempvalAry = new List<List<int>>[_curWinPayLineInfo.Length];
                for (int i = 0; i < _curWinPayLineInfo.Length; i++)
                {
                    tempvalAry[i] = GetFlickPstArray(_curWinPayLineInfo[i].symbolList);
                }
                List<List<int>> tempFlickLst=null;
                int tempX = 0, tempY = 0;
                for (int timeflag = 0; timeflag < _cubeFlickerTimes; timeflag++)
                {
                    // Within each round, lines are shown in order, up to _PAY_LINE_MAX_SHOW_ of
                    // them, and each line's win text is set before its combinations flicker.
                    for (int wayIndex = 0; wayIndex < _curWinPayLineInfo.Length && wayIndex<UIGame18Config._PAY_LINE_MAX_SHOW_; wayIndex++)
                    {
                        SetWhrilWinText(_curWinPayLineInfo[wayIndex].winScore,symbolScore[wayIndex],_iTimes);

                        tempFlickLst = tempvalAry[wayIndex];
                        if (tempFlickLst.Count>0)
                        {
                            // Each combination lists one row per reel starting at reel 0, so the
                            // list index is the reel and the value the row; every cell flickers on
                            // both sets, then the coroutine waits one second before the next
                            // combination.
                            for (int flickLstArry = 0; flickLstArry < tempFlickLst.Count; flickLstArry++)
                            {
                                for (int i = 0; i < tempFlickLst[flickLstArry].Count; i++)
                                {
                                    tempX = i;
                                    tempY = tempFlickLst[flickLstArry][i];
                                    _curTweenerList.Add(ScrollFlickerTween(tempX, tempY, m_Scroll[tempX],m_ItemScale));
                                    _curTweenerList.Add(ScrollFlickerTween(tempX, tempY, m_ScrollV[tempX], m_ItemScaleV));
                                }
                                yield return new WaitForSeconds(1.0f);
                                totalWaiteTime--;
                            }
                        }
                    }
                }
            }
            // Waits out the rest of the panel time, then puts the panel in its final state and
            // hides it.
            if (totalWaiteTime>0f)
            {
                yield return new WaitForSeconds(totalWaiteTime);
                StopMassiveWinOrBigWin();
                m_MassiveWinRoot.SetActive(false);
                m_MassiveWinRootV.SetActive(false);
            }
            if (onStopFrameAniEvent!=null)
            {
                onStopFrameAniEvent();
            }
            // Resetting before the report leaves the reels idle by the time listeners hear status
            // None and the win.
            RestSceneStatus();
            DoSomethingsEndOfWin();
        }

        /// <summary>
        /// Gets the flick pixel array.
        /// </summary>
        /// <returns>The flick pixel array.</returns>
        /// <param name="winInfo">Win info.</param>
        List<List<int>> GetFlickPstArray(SymbolInfo[] winInfo)
        {
            // Expands a pay line into every way of picking one cell per reel. Cells are grouped by
            // reel, and the lists are built from the highest reel down, each reel's rows
            // multiplying the combinations, then reversed so each list runs from reel 0. The reels
            // present must be exactly 0 to n-1; with null or empty input the lookup of reel -1
            // throws.
            List<List<int>> resultVal = new List<List<int>>();
            Dictionary<int, List<int>> temp = new Dictionary<int, List<int>>();
            if (winInfo!=null)
            {
                for (int i = 0; i < winInfo.Length; i++)
                {
                    if (!temp.ContainsKey(winInfo[i].posX))
                    {
                        temp.Add(winInfo[i].posX,new List<int>());
                    }
                    temp[winInfo[i].posX].Add(winInfo[i].posY);
                }
            }

            List<List<int>> tempLst = new List<List<int>>();
            List<List<int>> crtLst = new List<List<int>>();
            List<int> tempValueLst = new List<int>();
            // Example: reel 0 row {0}, reel 1 rows {1, 2}, reel 2 row {2} build [[2]], then
            // [[2,1],[2,2]], then [[2,1,0],[2,2,0]], reversed to [[0,1,2],[0,2,2]]. The count, 1 x
            // 2 x 1 = 2, equals that line's symbolScore.
            int reelIndex = temp.Keys.Count - 1;
            for (int i = 0; i < temp[reelIndex].Count; i++)
            {
                tempValueLst = new List<int>();
                tempValueLst.Add(temp[reelIndex][i]);
                crtLst.Add(tempValueLst);
            }
            reelIndex -= 1;
            for (; reelIndex >= 0; reelIndex--)
            {
                tempLst = new List<List<int>>();
                for (int i = 0; i < temp[reelIndex].Count; i++)
                {
                    for (int lenIndex = 0; lenIndex < crtLst.Count; lenIndex++)
                    {
                         tempValueLst = new List<int>();
                        crtLst[lenIndex].ForEach (x => { tempValueLst.Add(x); });
                        tempValueLst.Add(temp[reelIndex][i]);
                        tempLst.Add(tempValueLst);
                    }
                }
                crtLst = tempLst;
            }

            resultVal = crtLst;
            resultVal.ForEach(x => { x.Reverse(); });
            return resultVal;
        }

        /// <summary>
        /// Sets the child scale stastus.
        /// </summary>
        /// <param name="targetSR">Target s.</param>
        /// <param name="childIndexInPayLine">Child index in pay line.</param>
        /// <param name="scale">Scale.</param>
        void SetChildScaleStastus(ScrollRect targetSR, int childIndexInPayLine, Vector2 scale)
        {
            // childIndexInPayLine counts from the end of the reel's children: with 10 children, 0
            // selects child 9 and 2 selects child 7. An index at or beyond the child count is
            // ignored, and the scale goes to the selected cell's first child.
            if (targetSR == null||childIndexInPayLine>= targetSR.content.childCount)
            {
                return;
            }
            int correctChildIndex = targetSR.content.childCount - childIndexInPayLine - 1;
            targetSR.content.GetChild(correctChildIndex).GetChild(0).localScale = scale;
        }

        /// <summary>
        /// Scrolls the flicker tween.
        /// </summary>
        /// <returns>The flicker tween.</returns>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <param name="target">Target.</param>
        Tweener ScrollFlickerTween(int x,int y,ScrollRect target,float itemScale)
        {
            Tweener resultTween = null;
            // Maps row y to one of the last three children, using the landscape reel's child count
            // for both sets: with 30 children, rows 0, 1 and 2 become children 27, 28 and 29.
            int childIndex = Mathf.Clamp((m_Scroll[x].content.childCount-2+y)-1,0,target.content.childCount);
            Transform child = target.content.GetChild(childIndex);
            Transform childTf = child.GetChild(0);
            Image biankuang = child.GetComponent<Image>();
            // The first tween turns on the Image of the cell object when it starts; after it
            // completes, a second tween waits _cubeFlickerTimeDelay, then forces the resting scale
            // and turns the Image off. The Image therefore stays on for about 0.02 + 0.7 + 0.02
            // seconds, inside the one-second wait per combination. Only the first tween is
            // returned and tracked.
            resultTween = (childTf.DOScale(itemScale,_cubeFlickerTime)).OnStart(()=> {
                if (biankuang != null)
                {
                    biankuang.enabled = true;
                }
            }).OnComplete(()=> {
                ((childTf.DOScale(itemScale, _cubeFlickerTime))).SetDelay(_cubeFlickerTimeDelay).OnComplete(()=> {
                    childTf.localScale = new Vector3(itemScale,itemScale, itemScale);
                    if (biankuang != null)
                    {
                        biankuang.enabled = false;
                    }
                });
            });
            return resultTween;
        }
        #endregion -- End

        /// <summary>
        /// Rests the scene status.
        /// </summary>
        private void RestSceneStatus()
        {
            // Puts every reel back at rest: the first three cells to their resting scale, the last
            // three UIGame18ScrollWhirlItem cells through ReItemStatus, and both scroll positions
            // to zero. Each reel needs at least three cells; null reel entries are skipped.
            for (int i = 0; i < m_Scroll.Length; i++)
            {
                if (m_Scroll[i] != null)
                {
                    m_Scroll[i].content.GetChild(0).localScale = new Vector3(m_ItemScale, m_ItemScale, m_ItemScale);
                    m_Scroll[i].content.GetChild(1).localScale = new Vector3(m_ItemScale, m_ItemScale, m_ItemScale);
                    m_Scroll[i].content.GetChild(2).localScale = new Vector3(m_ItemScale, m_ItemScale, m_ItemScale);

                    UIGame18ScrollWhirlItem[] tempItemAry = m_Scroll[i].content.GetComponentsInChildren<UIGame18ScrollWhirlItem>();
                    if (tempItemAry != null)
                    {
                        tempItemAry[tempItemAry.Length-1].ReItemStatus();
                        tempItemAry[tempItemAry.Length-2].ReItemStatus();
                        tempItemAry[tempItemAry.Length-3].ReItemStatus();
                    }
                    m_Scroll[i].verticalNormalizedPosition = 0f;
                    m_Scroll[i].content.anchoredPosition = Vector2.zero;
                }
            }
            for (int i = 0; i < m_ScrollV.Length; i++)
            {
                if (m_ScrollV[i] != null)
                {
                    m_ScrollV[i].content.GetChild(0).localScale = new Vector3(m_ItemScaleV, m_ItemScaleV, m_ItemScaleV);
                    m_ScrollV[i].content.GetChild(1).localScale = new Vector3(m_ItemScaleV, m_ItemScaleV, m_ItemScaleV);
                    m_ScrollV[i].content.GetChild(2).localScale = new Vector3(m_ItemScaleV, m_ItemScaleV, m_ItemScaleV);

                    UIGame18ScrollWhirlItem[] tempItemAry = m_ScrollV[i].content.GetComponentsInChildren<UIGame18ScrollWhirlItem>();
                    if (tempItemAry != null)
                    {
                        tempItemAry[tempItemAry.Length - 1].ReItemStatus();
                        tempItemAry[tempItemAry.Length - 2].ReItemStatus();
                        tempItemAry[tempItemAry.Length - 3].ReItemStatus();
                    }
                    m_ScrollV[i].verticalNormalizedPosition = 0f;
                    m_ScrollV[i].content.anchoredPosition = Vector2.zero;
                }
            }
            // Then the idle prompt is shown and both panels hidden.
            SetWhrilPromptText();

            if (m_MassiveWinRoot!=null)
            {
                m_MassiveWinRoot.SetActive(false);
            }
            if (m_MassiveWinRootV != null)
            {
                m_MassiveWinRootV.SetActive(false);
            }
        }

        /// <summary>
        /// Closes a round: stops the whirl sounds, shows the idle prompt, returns the status to
        /// None and reports _lCurTotalWin as both total and current win.
        /// </summary>
        private void DoSomethingsEndOfWin()
        {
            onStopSound(enSound_CashCove.CASHCOVE_WHIRL_START,false);
            onStopSound(enSound_CashCove.CASHCOVE_WHIRL_END, false);

            SetWhrilPromptText();
            _enCurWhirlStatus = EnWhirlStatus.None;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(_enCurWhirlStatus);
            }
            if (onScrollWinEvent != null)
            {
                onScrollWinEvent(_lCurTotalWin, _lCurTotalWin);
            }
        }

        /// <summary>
        /// Afters the scroll and play ani.
        /// </summary>
        /// <param name="i">The index.</param>
        /// <param name="j">The j index.</param>
        private void AfterScrollAndPlayAni(int i, int j)
        {
            // Plays the frame animation that matches the special symbol in result cell (i, j),
            // numbered 3 * i + j; symbols that are not special do nothing. When the handler
            // returns true the static icon is hidden on both sets so only the animation shows.
            int curIndex = 3 * i + j;
            if (_curWinSymbol[i, j].Equals(LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_GOLDENFISH)[0]))
            {
                if (onPlayScrollAniEvent(curIndex, UIGame18FrameAnimation.enFrameAni.GoldnFish))
                {
                    MaskLocalSpecialIcon(i, j);
                }
            }
            else if (_curWinSymbol[i, j].Equals(LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_PURPLEFISH)[0]))
            {
                if (onPlayScrollAniEvent(curIndex, UIGame18FrameAnimation.enFrameAni.PurpleFish))
                {
                    MaskLocalSpecialIcon(i, j);
                }
            }
            else if (_curWinSymbol[i, j].Equals(LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_BLUEFISH)[0]))
            {
                if (onPlayScrollAniEvent(curIndex, UIGame18FrameAnimation.enFrameAni.BlueFish))
                {
                    MaskLocalSpecialIcon(i, j);
                }
            }
            else if (_curWinSymbol[i, j].Equals(LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_GREENFISH)[0]))
            {
                if (onPlayScrollAniEvent(curIndex, UIGame18FrameAnimation.enFrameAni.GreenFish))
                {
                    MaskLocalSpecialIcon(i, j);
                }
            }
            else if (_curWinSymbol[i, j].Equals(LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_SCATTER)[0]))
            {
                if (onPlayScrollAniEvent(curIndex, UIGame18FrameAnimation.enFrameAni.Television))
                {
                    MaskLocalSpecialIcon(i, j);
                }
            }
            else if (_curWinSymbol[i, j].Equals(LocManager.GetInstance().GetCashCoveSymbol(enCashcove_Symbol.KEY_WIND)[0]))
            {
                if (onPlayScrollAniEvent(curIndex, UIGame18FrameAnimation.enFrameAni.MoveText))
                {
                    MaskLocalSpecialIcon(i, j);
                }
            }
        }
        /// <summary>
        /// Maskes the local special icon.
        /// </summary>
        /// <param name="x">Reel index.</param>
        /// <param name="y">Row index.</param>
        void MaskLocalSpecialIcon(int x, int y)
        {
            try
            {
               // The cell sits at length - 3 + y, row y of the resting window counted from its
               // top; an index error is logged.
               ScrollRect tempSrTemp = m_Scroll[x];
               UIGame18ScrollWhirlItem[] wsi = tempSrTemp.content.GetComponentsInChildren<UIGame18ScrollWhirlItem>();
                wsi[(wsi.Length - 3) + y].HideImageSprite();
                tempSrTemp = m_ScrollV[x];
                wsi = tempSrTemp.content.GetComponentsInChildren<UIGame18ScrollWhirlItem>();
                wsi[(wsi.Length - 3) + y].HideImageSprite();
            }
            catch (Exception e)
            {
                Debug.Log("Hide spcial count error!!!!!!!"+e.Message);
            }
        }

        #endregion

        /// <summary>
        /// Handles the skip ani button click.
        /// </summary>
        private void HandleSkipAniButtonClick()
        {
            // Same end path as the coroutine's, without waiting for the flicker or the panel.
            StopBothAniAndRestSceneStatus();
            DoSomethingsEndOfWin();
        }

        /// <summary>
        /// Keys of the special symbols, filled in MyStart; they stay empty until then, so
        /// settlement must follow MyStart.
        /// </summary>
        string _sGoldenFish = string.Empty;
        string _sGreenFish = string.Empty;
        string _sBlueFish = string.Empty;
        string _sPurpleFish = string.Empty;
        string _sScatter = string.Empty;
        string _sWind = string.Empty;
        /// <summary>
        /// Whole spin budget for a reel that has not passed its stagger, compared directly with the
        /// timestamp gap StartWhirl computes.
        /// </summary>
        [NonSerialized]
        public float _eachWhirlTime = 6;
        /// <summary>
        /// Catch-up window: a reel already past its stagger gets at most this much time left.
        /// </summary>
        [NonSerialized]
        public float _eachDelayTime = 0.4f;
        /// <summary>
        /// Length of each flicker scale tween and the hold between its two halves.
        /// </summary>
        private float _cubeFlickerTime = 0.02f;
        private float _cubeFlickerTimeDelay = 0.7f;
        /// <summary>
        /// Number of times every pay line's combinations are replayed.
        /// </summary>
        private int _cubeFlickerTimes = 3;
        /// <summary>
        /// Live reel and flicker tweens, killed by StopBothAni.
        /// </summary>
        private List<Tweener> _curTweenerList;
        private winPayLine[] _curWinPayLineInfo;
        private Coroutine _doThingsForWinCor;
        private long _lCurTotalWin;
        private long _lCurRoundWin;
        /// <summary>
        /// Live panel tweens, killed before a new panel animation starts and by StopBothAni and the
        /// stop and hide methods.
        /// </summary>
        private List<Tweener> _massiveWinTwLst;
        private int _iWindCount;

        /// <summary>
        /// Creates the fake reel.
        /// </summary>
        private void CreateFakeReel()
        {
            // The pools are reloaded first because each FillInTheSprite call spends their stock;
            // RestSceneStatus then puts the rebuilt strips back at rest.
            LoadSymbolPool();

            CreateFakeReel(0, enCashCove_ReelProbability.KEY_REEL1);
            CreateFakeReel(1, enCashCove_ReelProbability.KEY_REEL2);
            CreateFakeReel(2, enCashCove_ReelProbability.KEY_REEL3);
            CreateFakeReel(3, enCashCove_ReelProbability.KEY_REEL4);
            CreateFakeReel(4, enCashCove_ReelProbability.KEY_REEL5);

            RestSceneStatus();
        }

        /// <summary>
        /// Creates the fake reel.
        /// </summary>
        /// <param name="scrollIndex">The reel index.</param>
        /// <param name="enReel">The reel.</param>
        private void CreateFakeReel(int scrollIndex, enCashCove_ReelProbability enReel)
        {
            // Builds one reel's strip: the reel config draws how many filler cells to use, both
            // sets are grown to that count plus six, filler sprites go into cells 3 up to three
            // short of that size, and extra landscape cells left from a longer earlier strip are
            // hidden. Inactive cells are included so earlier hidden ones can be reused.
            FenbeNex.CashCove_ReelProbabilityItem tempItem = LocManager.GetInstance().GetCashCoveReelProbability(enReel);
            if (tempItem != null)
            {
                UIGame18ScrollWhirlItem[] childImg = m_Scroll[scrollIndex].content.GetComponentsInChildren<UIGame18ScrollWhirlItem>(true);
                UIGame18ScrollWhirlItem[] childImgV = m_ScrollV[scrollIndex].content.GetComponentsInChildren<UIGame18ScrollWhirlItem>(true);
                if (childImg == null)
                {
                    Debug.LogError("get reel child error !!!!!!!!! " + m_Scroll[scrollIndex].name);
                    return;
                }
                int willChildCount = GetWillChildCount(tempItem);
                if (willChildCount == -1)
                {
                    Debug.LogError("will child count error");
                    return;
                }
                // Example: a draw of 20 makes 26 cells; cells 3 to 22 get filler, cells 0 to 2 are
                // left for the top window and the last three stay the resting window. If the strip
                // already had 30 cells, cells 23 to 26 are hidden and 27 to 29 stay last.
                willChildCount += 6;
                CreateChild(ref childImg, willChildCount);
                CreateChild(ref childImgV, willChildCount);
                willChildCount -= 3;

                FillInTheSprite(childImg, childImgV, willChildCount, tempItem, enReel);
                for (int i = willChildCount; i < childImg.Length - 3; i++)
                {
                    childImg[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Gets the name of the symbol by symbol.
        /// </summary>
        /// <returns>The symbol name by symbol.</returns>
        /// <param name="symbol">Symbol.</param>
        internal string GetSymbolNameBySymbol(string symbol)
        {
            // Display name of a symbol key, or an empty string for an unknown key.
            string sptName = string.Empty;
            if (_symbolToIconDataDic.ContainsKey(symbol))
            {
                sptName = _symbolToIconDataDic[symbol].symbolName;
            }
            return sptName;
        }

        /// <summary>
        /// Gets the current sprite by symbol.
        /// </summary>
        /// <returns>The current sprite by symbol.</returns>
        /// <param name="willShowSymbol">Will show symbol.</param>
        private Sprite GetCurSpriteBySymbol(string willShowSymbol)
        {
            // Resolves a symbol key to its reel sprite in two steps: key to icon name for the
            // current game state, then icon name to sprite. A null or empty key returns null at
            // once; a key or icon name that is not found falls through to a logged null.
            if (string.IsNullOrEmpty(willShowSymbol))
            {
                return null;
            }
            string sptName = string.Empty;
            if (_symbolToIconDataDic.ContainsKey(willShowSymbol))
            {
                // Main game, initial state and free game all use defaultIcon; any other state is
                // logged and leaves no icon name.
                switch (UIGame18Root.Instance.CurGameStatus)
                {
                    case CashCoveProto.enGameState.enGameState_Init:
                    case CashCoveProto.enGameState.enGameState_In_CommonGame:
                        sptName = _symbolToIconDataDic[willShowSymbol].defaultIcon;
                        break;
                    case CashCoveProto.enGameState.enGameState_In_SmallGame:
                        sptName = _symbolToIconDataDic[willShowSymbol].defaultIcon;
                        break;
                    default:
                        Debug.LogError("error to load get symbol icon at unuseful scene !!!!");
                        break;
                }
            }

            if (_scrollIconDic.ContainsKey(sptName))
            {
                return _scrollIconDic[sptName];
            }

			Debug.Log("sptname " + sptName + " is null!!!!!!!!!" + willShowSymbol);
            return null;
        }

        /// <summary>
        /// Loads the symbol pool.
        /// </summary>
        private void LoadSymbolPool()
        {
            // Rebuilds the pools from config, restoring the stock spent during the previous spin.
            // SymbolPoolData is a struct, but its arrays are shared references, which is why
            // FillInTheSprite can subtract through a dictionary copy. A symbol repeated in the
            // config makes Add throw.
            _symbolPoolDataDic.Clear();
            Dragon_SymbolPoolItem[] tempItem = LocManager.GetInstance().GetBothDragonPool();
            if (tempItem != null)
            {
                for (int j = 0; j < tempItem.Length; j++)
                {
                    SymbolPoolData tspd = new SymbolPoolData();
                    // Slot k holds the stock for reel k; FillInTheSprite indexes it by casting the
                    // reel enum, which relies on KEY_REEL1 to KEY_REEL5 being 0 to 4.
                    tspd.mainReelPool = new int[5];
                    tspd.mainReelPool[0] = tempItem[j].mMainReel1;
                    tspd.mainReelPool[1] = tempItem[j].mMainReel2;
                    tspd.mainReelPool[2] = tempItem[j].mMainReel3;
                    tspd.mainReelPool[3] = tempItem[j].mMainReel4;
                    tspd.mainReelPool[4] = tempItem[j].mMainReel5;

                    tspd.freeReelPool = new int[5];
                    tspd.freeReelPool[0] = tempItem[j].mFreeReel1;
                    tspd.freeReelPool[1] = tempItem[j].mFreeReel2;
                    tspd.freeReelPool[2] = tempItem[j].mFreeReel3;
                    tspd.freeReelPool[3] = tempItem[j].mFreeReel4;
                    tspd.freeReelPool[4] = tempItem[j].mFreeReel5;
                    _symbolPoolDataDic.Add(tempItem[j].mSymbol, tspd);
                }
            }
            else
            {
                Debug.LogError("Get symbol pool error !!!!!");
            }
        }

        /// <summary>
        /// Gets the will child count.
        /// </summary>
        /// <returns>The will child count.</returns>
        /// <param name="reelData">Reel data.</param>
        private int GetWillChildCount(FenbeNex.CashCove_ReelProbabilityItem reelData)
        {
            // Draws a filler-cell count from three weighted options, retrying up to
            // _MAX_WHILE_COUNT_ times and returning -1 if no draw lands. Example: probabilities
            // 0.5, 0.3 and 0.2 give bounds 50, 80 and 100, so a draw of 37 picks mFakeSymbol0, 65
            // picks mFakeSymbol1 and 92 picks mFakeSymbol2. If the three sum below 1, draws at or
            // above the last bound retry.
            int resultVal = -1;
            for (int i = 0; i < UIGame18Config._MAX_WHILE_COUNT_; i++)
            {
				int iProbability = _rdmNum.Next(0, 100);
                float pstFloatVlue0 = (reelData.mProbability0) * 100;
                float pstFloatVlue1 = (reelData.mProbability0 + reelData.mProbability1) * 100;
                float pstFloatVlue2 = (reelData.mProbability0 + reelData.mProbability1 + reelData.mProbability2) * 100;
                if (0 <= iProbability && iProbability < pstFloatVlue0)
                {
                    resultVal = reelData.mFakeSymbol0;
                    break;
                }
                else if (pstFloatVlue0 <= iProbability && iProbability < pstFloatVlue1)
                {
                    resultVal = reelData.mFakeSymbol1;
                    break;
                }
                else if (pstFloatVlue1 <= iProbability && iProbability < pstFloatVlue2)
                {
                    resultVal = reelData.mFakeSymbol2;
                    break;
                }
                else
                {
                    resultVal = -1;
                }
            }
            return resultVal;
        }

        /// <summary>
        /// Creates the child.
        /// </summary>
        /// <param name="childImg">Child image.</param>
        /// <param name="willChildCount">Will child count.</param>
        private void CreateChild(ref UIGame18ScrollWhirlItem[] childImg, int willChildCount)
        {
            // Grows a reel's cell array to willChildCount by cloning cell 0 under the same parent;
            // an array already that long is left alone, so strips never shrink. The existing array
            // needs at least one cell.
            if (willChildCount > childImg.Length)
            {
                UIGame18ScrollWhirlItem[] tempImgAry = new UIGame18ScrollWhirlItem[willChildCount];
                childImg.CopyTo(tempImgAry, 0);
                for (int i = childImg.Length; i < willChildCount; i++)
                {
                    GameObject templateObj = tempImgAry[0].gameObject;
                    GameObject childGameObject = Instantiate(templateObj, templateObj.transform.parent);
                    childGameObject.transform.localScale = Vector3.one;
                    childGameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
                    // Clones are inserted at sibling index 4, inside the strip, so the first three
                    // and last three cells keep their hierarchy positions; the new array, though,
                    // lists the clones at its end.
                    childGameObject.transform.SetSiblingIndex(4);
                    tempImgAry[i] = childGameObject.GetComponent<UIGame18ScrollWhirlItem>();
                }
                // The caller's reference is replaced with a copy of the grown array.
                childImg = tempImgAry.Clone() as UIGame18ScrollWhirlItem[];
            }
        }

        /// <summary>
        /// Fills the in the sprite.
        /// </summary>
        /// <param name="childImg">Child image.</param>
        /// <param name="willChildCount">Will child count.</param>
        /// <param name="reelData">Reel data.</param>
        private void FillInTheSprite(UIGame18ScrollWhirlItem[] childImg,UIGame18ScrollWhirlItem[] childImgV, int willChildCount, FenbeNex.CashCove_ReelProbabilityItem reelData, enCashCove_ReelProbability enReel)
        {
            // Fills cells 3 up to willChildCount - 1 on both sets with filler symbols drawn
            // against the pools and the reel's run probabilities.
            for (int i = 3; i < willChildCount; i++)
            {
                childImg[i].gameObject.SetActive(true);
				childImgV[i].gameObject.SetActive(true);
				string symbolType = string.Empty;
                int pool = -1;
                int willReduceCount = 0;
                for (int j = 0; j < UIGame18Config._MAX_WHILE_COUNT_; j++)
                {
                    pool = -1;
                    // Draws symbols until one has stock left on this reel for the current mode,
                    // main or free game; symbols missing from the pools, or any other mode, count
                    // as -1. The random index spans GetCashCoveSymbolCount, which must not exceed
                    // the length of _symbolSortName.
                    for (int k = 0; k < UIGame18Config._MAX_WHILE_COUNT_ && pool <= 0; k++)
                    {
						int symbolIndex = _rdmNum.Next(0, LocManager.GetInstance().GetCashCoveSymbolCount());
                        symbolType = _symbolSortName[symbolIndex];
                        if (_symbolPoolDataDic.ContainsKey(symbolType))
                        {
                            if (UIGame18Root.Instance.CurGameStatus == enGameState.enGameState_In_CommonGame)
                            {
                                pool = _symbolPoolDataDic[symbolType].mainReelPool[(int)enReel];
                            }
                            else if (UIGame18Root.Instance.CurGameStatus == enGameState.enGameState_In_SmallGame)
                            {
                                pool = _symbolPoolDataDic[symbolType].freeReelPool[(int)enReel];
                            }
                            else
                            {
                                pool = -1;
                            }
                        }
                        else
                        {
                            pool = -1;
                        }
                    }
                    // A -1 after all attempts logs and stops filling, leaving the remaining cells
                    // with whatever sprites they already had.
                    if (pool == -1)
                    {
                        Debug.LogError("fill texture error !!!");
                        return;
                    }
                    childImg[i].sprite = GetCurSpriteBySymbol(symbolType);
					childImgV[i].sprite = childImg[i].sprite;
                    willReduceCount = 1;
                    // A pick that matches the cell above, or an empty key, is redrawn; once the
                    // attempts run out the last pick is kept. At i = 3 the comparison is against
                    // cell 2 of the top window.
                    if (childImg[i].sprite == childImg[i - 1].sprite || string.IsNullOrEmpty(symbolType))
                    {
                        continue;
                    }
                    break;
                }
                // One roll of 0 to 99 decides runs of a repeated symbol, each needing room left in
                // the filler range and enough stock. Example with mFourSameSymbol 0.1,
                // mThreeSameSymbol 0.2 and mTwoSameSymbol 0.3: 15 gives a run of three, 25 a run
                // of two, 40 a single cell. The four-cell check is a separate if, so after it the
                // three-cell check runs against the advanced i.
                int randomSymbol = _rdmNum.Next(0, 100);
                if (willChildCount - i >= 4 && randomSymbol < reelData.mFourSameSymbol * 100 && pool >= 4)
                {
                    childImg[i + 1].sprite = childImg[i].sprite;
                    childImg[i + 2].sprite = childImg[i].sprite;
                    childImg[i + 3].sprite = childImg[i].sprite;
					childImgV[i + 1].sprite = childImg[i].sprite;
					childImgV[i + 2].sprite = childImg[i].sprite;
					childImgV[i + 3].sprite = childImg[i].sprite;
					i += 3;
                    willReduceCount = 4;
                }
                if (willChildCount - i >= 3 && randomSymbol < reelData.mThreeSameSymbol * 100 && pool >= 3)
                {
                    childImg[i + 1].sprite = childImg[i].sprite;
                    childImg[i + 2].sprite = childImg[i].sprite;
					childImgV[i + 1].sprite = childImg[i].sprite;
					childImgV[i + 2].sprite = childImg[i].sprite;
					i += 2;
                    willReduceCount = 3;
                }
                else
                if (willChildCount - i >= 2 && randomSymbol < reelData.mTwoSameSymbol * 100 && pool >= 2)
                {
                    childImg[i + 1].sprite = childImg[i].sprite;
					childImgV[i + 1].sprite = childImg[i].sprite;
					i += 1;
                    willReduceCount = 2;
                }
                // Subtracts willReduceCount, as set by the last run branch taken, from this
                // symbol's stock on this reel; the change lasts until LoadSymbolPool runs again.
                if (_symbolPoolDataDic.ContainsKey(symbolType))
                {
                    if (UIGame18Root.Instance.CurGameStatus == enGameState.enGameState_In_CommonGame)
                    {
                        _symbolPoolDataDic[symbolType].mainReelPool[(int)enReel] -= willReduceCount;
                    }
                    else if (UIGame18Root.Instance.CurGameStatus == enGameState.enGameState_In_SmallGame)
                    {
                        _symbolPoolDataDic[symbolType].freeReelPool[(int)enReel] -= willReduceCount;
                    }
                }
            }
        }

        /// <summary>
        /// Default texts, replaced by localized strings in MyStart. The setters below fill their
        /// placeholders with the bet multiple, a line score and the multiplier.
        /// </summary>
        private string _whrilingStatusText = "Playing 243 ways with a bet multiplier of {0}...";
        private string _whrilingOverText = "Game Over";
        private string _whrilingLuckText = "Good Luck";
        private string _whrilingSymbolThreeText = "Symbol_Win Pays {0} x {1} x {2}";
        private string _whrilingSymbolTwoText = "Symbol_Win Pays {0} x {1}";
        private string _whrilingSpinText = "Free Spin Pays {0}";
        private string _whrilingStartText = "PRESS BUTTON TO START THE BONUS!";
        private string _whrilingStartFreeText = "WAIT FOR FREE GAME START!";
        /// <summary>
        /// Sets the whriling text.
        /// </summary>
        internal void SetWhrilingText()
        {
            // Text while the reels spin: win texts are cleared, the status text shows the luck
            // text and the info text shows the bet multiple.
            if (m_SymbolWinText != null)
            {
                m_SymbolWinText.text = string.Empty;
            }
            if (m_SymbolWinTextV != null)
            {
                m_SymbolWinTextV.text = string.Empty;
            }
            if (m_FreeSpinText != null)
            {
                m_FreeSpinText.text = string.Empty;
            }
            if (m_FreeSpinTextV != null)
            {
                m_FreeSpinTextV.text = string.Empty;
            }

            if (m_GameStatusText != null)
            {
                m_GameStatusText.text = _whrilingLuckText;
            }
            if (m_GameStatusTextV != null)
            {
                m_GameStatusTextV.text = _whrilingLuckText;
            }

            // The bet multiple is BetCount divided by _betMultiple and truncated, e.g. 550 / 100
            // gives 5.
            float betMutiple = (int)(UIGame18Root.Instance.BetCount / UIGame18Root._betMultiple);
            if (m_DefeatText != null)
            {
                m_DefeatText.text = string.Format(_whrilingStatusText, betMutiple);
            }
            if (m_DefeatTextV != null)
            {
                m_DefeatTextV.text = string.Format(_whrilingStatusText, betMutiple);
            }
        }

        /// <summary>
        /// Sets the whril promp text.
        /// </summary>
        internal void SetWhrilPromptText()
        {
            // Idle prompt: all win and status texts are cleared; the info text asks the player to
            // start, or during a free game shows the waiting text only while free spins remain.
            if (m_SymbolWinText != null)
            {
                m_SymbolWinText.text = string.Empty;
            }
            if (m_SymbolWinTextV != null)
            {
                m_SymbolWinTextV.text = string.Empty;
            }

            if (m_FreeSpinText != null)
            {
                m_FreeSpinText.text = string.Empty;
            }
            if (m_FreeSpinTextV != null)
            {
                m_FreeSpinTextV.text = string.Empty;
            }

            if (m_GameStatusText != null)
            {
                m_GameStatusText.text = string.Empty;
            }
            if (m_GameStatusTextV != null)
            {
                m_GameStatusTextV.text = string.Empty;
            }

            string tempStartText = string.Empty;
            if (UIGame18Root.Instance.CurGameStatus != enGameState.enGameState_In_SmallGame)
            {
                tempStartText = _whrilingStartText;
            }
            else
            {
                tempStartText = UIGame18Root.Instance.FreeTimes == 0 ? string.Empty : _whrilingStartFreeText;
            }
            if (m_DefeatText != null)
            {
                m_DefeatText.text = tempStartText;
            }
            if (m_DefeatTextV != null)
            {
                m_DefeatTextV.text = tempStartText;
            }
        }

        /// <summary>
        /// Sets the whril win text.
        /// </summary>
        /// <param name="lineScore">Line score.</param>
        /// <param name="perScrollMultiple">Per scroll multiple.</param>
        /// <param name="multiplier">Multiplier.</param>
        internal void SetWhrilWinText(long lineScore, int perScrollMultiple, int multiplier)
        {
            // Shows one line's win. The multiplier is clamped to 0..10 and the shown payout is
            // lineScore x multiplier x bet multiple, e.g. 3 x 2 x 5 = 30. Outside the free game
            // the breakdown leaves the multiplier out and the status shows the game-over text; in
            // the free game the breakdown includes it and the status is blank.
            multiplier = Mathf.Clamp(multiplier, 0, 10);
            if (m_DefeatText != null)
            {
                m_DefeatText.text = string.Empty;
            }
            if (m_DefeatTextV != null)
            {
                m_DefeatTextV.text = string.Empty;
            }
            string showWinInfoText = string.Empty, gameStatusInfo = string.Empty;
            long winScore = 0;
            int betMutiple = (int)(UIGame18Root.Instance.BetCount / UIGame18Root._betMultiple);
            if (UIGame18Root.Instance.CurGameStatus != enGameState.enGameState_In_SmallGame)
            {
                showWinInfoText = string.Format(_whrilingSymbolTwoText, lineScore.ToString(), betMutiple.ToString());
                gameStatusInfo = _whrilingOverText;
            }
            else
            {
                showWinInfoText = string.Format(_whrilingSymbolThreeText, lineScore.ToString(), betMutiple.ToString(), multiplier.ToString());
                gameStatusInfo = string.Empty;
            }
            winScore = lineScore * multiplier * betMutiple;
            if (m_SymbolWinText != null)
            {
                m_SymbolWinText.text = showWinInfoText;
            }
            if (m_SymbolWinTextV != null)
            {
                m_SymbolWinTextV.text = showWinInfoText;
            }

            if (m_FreeSpinText != null)
            {
                m_FreeSpinText.text = string.Format(_whrilingSpinText, winScore);
            }
            if (m_FreeSpinTextV != null)
            {
                m_FreeSpinTextV.text = string.Format(_whrilingSpinText, winScore);
            }

            if (m_GameStatusText != null)
            {
                m_GameStatusText.text = gameStatusInfo;
            }
            if (m_GameStatusTextV != null)
            {
                m_GameStatusTextV.text = gameStatusInfo;
            }
        }

        #region Massive win
        /// <summary>
        /// Plaies the massive win.
        /// </summary>
        /// <param name="winValue">Win value.</param>
        internal void PlayMassiveWin(long winValue)
        {
            // Starts the massive-win panel on both layouts: the massive title pulses, the value
            // text runs DoTextJump from 0 while growing from zero scale, the background turns, and
            // UIGame18Root's PlayJinbi effect starts. The shown value is winValue divided by the
            // room type and stored back in _lCurRoundWin, so a later StopMassiveWinOrBigWin shows
            // the same number.
            if (m_MassiveWinRoot == null)
            {
                return;
            }
            winValue = UIGame18Config.FloatToLong(winValue / UIGame18Root.Instance.RoomType);
            _lCurRoundWin = winValue;
            m_MassiveWinRoot.SetActive(true);
            m_MassiveWinRootV.SetActive(true);
            _massiveWinTwLst.ForEach(x => { x.Kill(); });
            _massiveWinTwLst.Clear();
            m_BigWinTopTextTF.gameObject.SetActive(false);
            m_BigWinTopTextTFV.gameObject.SetActive(false);

            m_MassiveWinTopTextTF.gameObject.SetActive(true);
            m_MassiveWinTopTextTFV.gameObject.SetActive(true);
            if (m_MassiveWinTopTextTF != null)
            {
                m_MassiveWinTopTextTF.localScale = Vector3.one*0.5f;
                // Scaling from 0.5 to 1 as a three-loop yoyo goes up, down and up again, ending at
                // full size.
                _massiveWinTwLst.Add(m_MassiveWinTopTextTF.DOScale(1, UIGame18Config._MASSIVE_WIN_PROMPT_SCALE_TIME_).SetLoops(3,LoopType.Yoyo));
                m_MassiveWinTopTextTFV.localScale = Vector3.one * 0.5f;
                _massiveWinTwLst.Add(m_MassiveWinTopTextTFV.DOScale(1, UIGame18Config._MASSIVE_WIN_PROMPT_SCALE_TIME_).SetLoops(3, LoopType.Yoyo));
            }

            if (m_MassiveWinValueText != null)
            {
                _massiveWinTwLst.Add(UIGame18Config.DoTextJump(m_MassiveWinValueText, 0, winValue, UIGame18Config._MASSIVE_WIN_JUMP_TIME_));
                m_MassiveWinValueText.transform.localScale = Vector3.zero;
                _massiveWinTwLst.Add(m_MassiveWinValueText.transform.DOScale(1, UIGame18Config._MASSIVE_WIN_VALUE_SCALE_TIME_));

                _massiveWinTwLst.Add(UIGame18Config.DoTextJump(m_MassiveWinValueTextV, 0, winValue, UIGame18Config._MASSIVE_WIN_JUMP_TIME_));
                m_MassiveWinValueTextV.transform.localScale = Vector3.zero;
                _massiveWinTwLst.Add(m_MassiveWinValueTextV.transform.DOScale(1, UIGame18Config._MASSIVE_WIN_VALUE_SCALE_TIME_));
            }
            if (m_MassiveWinValueBgTF!=null)
            {
                m_MassiveWinValueBgTF.localRotation = Quaternion.Euler(0, 0, 0);
                // Each of three loops turns the background from 0 to 180 degrees around z,
                // restarting from 0.
                _massiveWinTwLst.Add(m_MassiveWinValueBgTF.DOLocalRotate(new Vector3(0, 0, 180), UIGame18Config._MASSIVE_WIN_VALUE_BG_TURN_TIME_, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear));
                m_MassiveWinValueBgTFV.localRotation = Quaternion.Euler(0, 0, 0);
                _massiveWinTwLst.Add(m_MassiveWinValueBgTFV.DOLocalRotate(new Vector3(0, 0, 180), UIGame18Config._MASSIVE_WIN_VALUE_BG_TURN_TIME_, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear));
            }
            UIGame18Root.Instance.PlayJinbi();
        }

        /// <summary>
        /// Plaies the big win.
        /// </summary>
        /// <param name="winValue">Win value.</param>
        internal void PlayBigWin(long winValue)
        {
            // Same as PlayMassiveWin but with the big-win title shown instead of the massive one.
            if (m_MassiveWinRoot == null)
            {
                return;
            }
            winValue = UIGame18Config.FloatToLong(winValue / UIGame18Root.Instance.RoomType);
            _lCurRoundWin = winValue;
            m_MassiveWinRoot.SetActive(true);
            m_MassiveWinRootV.SetActive(true);
            _massiveWinTwLst.ForEach(x => { x.Kill(); });
            _massiveWinTwLst.Clear();
            m_BigWinTopTextTF.gameObject.SetActive(true);
            m_BigWinTopTextTFV.gameObject.SetActive(true);
            m_MassiveWinTopTextTF.gameObject.SetActive(false);
            m_MassiveWinTopTextTFV.gameObject.SetActive(false);
            if (m_BigWinTopTextTF != null)
            {
                m_BigWinTopTextTF.localScale = Vector3.one * 0.5f;
                _massiveWinTwLst.Add(m_BigWinTopTextTF.DOScale(1, UIGame18Config._MASSIVE_WIN_PROMPT_SCALE_TIME_).SetLoops(3, LoopType.Yoyo));
                m_BigWinTopTextTFV.localScale = Vector3.one * 0.5f;
                _massiveWinTwLst.Add(m_BigWinTopTextTFV.DOScale(1, UIGame18Config._MASSIVE_WIN_PROMPT_SCALE_TIME_).SetLoops(3, LoopType.Yoyo));
            }

            if (m_MassiveWinValueText != null)
            {
                _massiveWinTwLst.Add(UIGame18Config.DoTextJump(m_MassiveWinValueText, 0, winValue, UIGame18Config._MASSIVE_WIN_JUMP_TIME_));
                m_MassiveWinValueText.transform.localScale = Vector3.zero;
                _massiveWinTwLst.Add(m_MassiveWinValueText.transform.DOScale(1, UIGame18Config._MASSIVE_WIN_VALUE_SCALE_TIME_));

                _massiveWinTwLst.Add(UIGame18Config.DoTextJump(m_MassiveWinValueTextV, 0, winValue, UIGame18Config._MASSIVE_WIN_JUMP_TIME_));
                m_MassiveWinValueTextV.transform.localScale = Vector3.zero;
                _massiveWinTwLst.Add(m_MassiveWinValueTextV.transform.DOScale(1, UIGame18Config._MASSIVE_WIN_VALUE_SCALE_TIME_));
            }
            if (m_MassiveWinValueBgTF != null)
            {
                m_MassiveWinValueBgTF.localRotation = Quaternion.Euler(0, 0, 0);
                _massiveWinTwLst.Add(m_MassiveWinValueBgTF.DOLocalRotate(new Vector3(0, 0, 180), UIGame18Config._MASSIVE_WIN_VALUE_BG_TURN_TIME_, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear));
                m_MassiveWinValueBgTFV.localRotation = Quaternion.Euler(0, 0, 0);
                _massiveWinTwLst.Add(m_MassiveWinValueBgTFV.DOLocalRotate(new Vector3(0, 0, 180), UIGame18Config._MASSIVE_WIN_VALUE_BG_TURN_TIME_, RotateMode.Fast).SetLoops(3).SetEase(Ease.Linear));
            }
            UIGame18Root.Instance.PlayJinbi();
        }

        /// <summary>
        /// Jumps the panel to its end state: tweens killed, titles and value at full scale,
        /// background unrotated and the value text set to _lCurRoundWin. The panel stays visible;
        /// HideMassiveWinOrBigWin or RestSceneStatus hides it.
        /// </summary>
        internal void StopMassiveWinOrBigWin()
        {
            _massiveWinTwLst.ForEach(x => { x.Kill(); });
            _massiveWinTwLst.Clear();
            m_BigWinTopTextTF.localScale = Vector3.one;
            m_BigWinTopTextTFV.localScale = Vector3.one;
            m_MassiveWinTopTextTF.localScale = Vector3.one;
            m_MassiveWinTopTextTFV.localScale = Vector3.one;
            m_MassiveWinValueText.transform.localScale = Vector3.one;
            m_MassiveWinValueTextV.transform.localScale = Vector3.one;
            m_MassiveWinValueBgTF.localRotation = Quaternion.Euler(0, 0, 0);
            m_MassiveWinValueBgTFV.localRotation = Quaternion.Euler(0, 0, 0);

            m_MassiveWinValueText.text = _lCurRoundWin.ToString();
            m_MassiveWinValueTextV.text = _lCurRoundWin.ToString();
        }

        /// <summary>
        /// Kills the panel tweens and hides both panels without writing the final value.
        /// </summary>
        internal void HideMassiveWinOrBigWin()
        {
            _massiveWinTwLst.ForEach(x => { x.Kill(); });
            _massiveWinTwLst.Clear();
            m_MassiveWinRoot.SetActive(false);
            m_MassiveWinRootV.SetActive(false);
        }

        #endregion
    }
}
