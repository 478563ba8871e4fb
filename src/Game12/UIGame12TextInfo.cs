/*
 * Drives a table info panel whose texts mostly come in horizontal and vertical pairs, with both
 * members of a pair updated together. Callers fill player, bet, limit, period and win texts
 * through the public setters, and the numeric setters can roll a number with a DOTween tween that
 * is recorded in TweenerLst so StopTween can kill it. A per-second countdown runs in Update:
 * StartCount, CountForStart or CountForWaite arm it, RectCount and PauseCount adjust it, and
 * StopCount, StartDealing and HideForResult switch it to the stop, dealing and result displays.
 * Each processed second decrements CurTimeCount, may play a tick, shows the number and tints both
 * background images by the TimeClip bands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
    /// <summary>
    /// 資訊開始
    /// </summary>
    public class UIGame12TextInfo : MonoBehaviour 
    {
        /// <summary>
        /// Countdown thresholds in seconds, in descending order: above 40 up to 80 is the green
        /// band, above 15 up to 40 is the yellow band, and 15 and below is red. The first and last
        /// entries also bound the values that RectCount accepts.
        /// </summary>
        private float[] TimeClip = new float[] { 80, 40, 15, 0 };

        [SerializeField] private Text mTitleText;       // title
        [SerializeField] private Text mPlayerInfoTextH; // 玩家資訊 橫向
        [SerializeField] private Text mPlayerInfoTextV; // 玩家資訊 直向
        [SerializeField] private Text mPlayerNumbTextH; // 玩家分數 橫向
        [SerializeField] private Text mPlayerNumbTextV; // 玩家分數 直向
        [SerializeField] private Image mPlayerHeadImage; // 玩家頭像

        [SerializeField] private Text mConfirmBetTextH; // 玩家下注
        [SerializeField] private Text mConfirmBetTextV; // 玩家下注

        [SerializeField] private Text mLimitInfoTextH;  // 額度資訊 橫向
        [SerializeField] private Text mLimitInfoTextV;  // 額度資訊 直向

        [SerializeField] private Text mPeriodeTextH;    // 期數橫向
        [SerializeField] private Text mPeriodeTextV;    // 期數直向
        [SerializeField] private Text mDaojishiInfoTextH;//倒計時 橫向
        [SerializeField] private Text mDaojishiInfoTextV;//倒計時 直向

        [SerializeField] private Text mDaojishiStopTextH;//倒計時 停止文字

        [SerializeField] private Text mDaojishiStopTextV;//倒計時 停止文字

        [SerializeField] private Text mDaojishiNumTextH;//倒計時 數字
        [SerializeField] private Text mDaojishiNumTextV;//倒計時 數字

        [SerializeField] private Text mWinLoseText;//贏得籌碼

        [SerializeField] private Image mDaojishiVerticalBKGImg;//倒計時 背景 紅綠燈作用
        [SerializeField] private Image mDaojishiHorizontalBKGImg;//倒計時 背景 紅綠燈作用

        // start
        private void Start()
        {
            if (mPlayerHeadImage)
            {
                int headIconIndex = 0;
                ClientProto.AccountBaseInfo baseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                if (baseInfo != null)
                {
                    string serverHeadIconIndex = baseInfo.icon;
                    // An absent or empty icon string falls back to head index 0; any other value
                    // must be an integer string, or int.Parse throws and the rest of Start is
                    // skipped.
                    if (serverHeadIconIndex == null || (serverHeadIconIndex != null && serverHeadIconIndex.Length == 0))
                    {
                        headIconIndex = 0;
                    }
                    else
                    {
                        headIconIndex = int.Parse(serverHeadIconIndex);
                    }

                }
                Sprite headSprite = UGUITools.GetHeadSprite(headIconIndex);
                mPlayerHeadImage.sprite = headSprite;
            }

            mDaojishiInfoTextH.color = Color.black;
        }

        // destroy
        private void OnDestroy()
        {
            mPlayerInfoTextH = null;
            mPlayerInfoTextV = null;
            mPlayerNumbTextH = null;
            mPlayerNumbTextV = null;

            mConfirmBetTextH = null;
            mConfirmBetTextV = null;

            mLimitInfoTextH = null;
            mLimitInfoTextV = null;

            mPeriodeTextH = null;
            mPeriodeTextV = null;

            mDaojishiInfoTextH = null;
            mDaojishiInfoTextV = null;

            mDaojishiStopTextH = null;
            mDaojishiStopTextV = null;

            mDaojishiNumTextH = null;
            mDaojishiNumTextV = null;

            mDaojishiVerticalBKGImg = null;
            mDaojishiHorizontalBKGImg = null;
            TweenerLst = null;
        }

        #region Tips Operation
        /// <summary>
        /// Realtime at or after which Update processes the next countdown second.
        /// </summary>
        private float CurCount;
        private float TimeCount;
        private bool IsChangeColor = false;//是否需要設定顏色
        /// <summary>
        /// When true, Update processes a second on the next frame without waiting for CurCount, and
        /// it is cleared as soon as that second is handled.
        /// </summary>
        private bool IsRecetCount;//注单停止与开始执行差值
        private bool IsCount = false;//是否開始計時
        /// <summary>
        /// Stays false until the first processed second after arming, so that second is always
        /// silent; cleared again when the count expires or HideForResult runs.
        /// </summary>
        private bool IsTick = false;  //是否已經撥放過計時音
        private bool IsTimer = false;

        /// <summary>
        /// Seconds left; the text shows this value after the decrement, clamped so it never reads
        /// below 0.
        /// </summary>
        private float CurTimeCount = 80;//激活狀態時, 才從80開始算

        /// <summary>
        /// Set by StopCount so that the next processed second paints StartDealingBgImgColor instead
        /// of the band colour, once.
        /// </summary>
        private bool IsResultBgImgColor = false;//是否設定結果發牌中背景圖顏色
        private bool IsStartDealing = false;
        private float StartDealingShowTextTime = 3;
        private float CountForDealingSHow;
        private Color ResultStatusBgImgColor = new Color(255 / 255.0f, 194 / 255.0f, 0 / 255.0f);//結束注單時影響圖片
        private Color StartDealingBgImgColor = new Color(6f / 255f, 185f / 255f, 191f / 255f);//開始發牌時的背景圖色片

        /// <summary>
        /// Tweens made by LetTextNumberJump; finished ones stay here until StopTween clears the
        /// list.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();

        private void Update()
        {
            if (TimeCount <= Time.realtimeSinceStartup)
            {
                TimeCount = Time.realtimeSinceStartup + 1;
            }

            if (IsCount)
            {
                // Runs at most once per realtime second, or at once when IsRecetCount is set;
                // Time.realtimeSinceStartup ignores Time.timeScale, so a slowed or zero time scale
                // does not stall the count.
                if (CurCount <= Time.realtimeSinceStartup || IsRecetCount)
                {
                    if (IsRecetCount)
                    {
                        IsRecetCount = false;
                    }

                    // The check happens before the decrement, so ticks play for values 11 down to
                    // 1 and the numbers shown alongside them are 10 down to 0.
                    if (CurTimeCount >= 1 && CurTimeCount <= 11 && IsTick)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_TICK));

                    }
                    else
                    {
                        if (!IsTick)
                        {
                            IsTick = true;
                        }

                        if (!IsTimer)
                        {
                            IsTimer = true;
                        }
                    }

                    // Going from 0 to -1 stops counting, clears IsTick and calls the root's
                    // ShowTipsWithTime0; the clamp below then shows (0).
                    if (CurTimeCount >= 0)
                    {
                        CurTimeCount--;

                        if (CurTimeCount < 0)
                        {
                            IsCount = false;
                            IsTick = false;
                            UIGame12Root.Instance.ShowTipsWithTime0();
                        }

                        IsChangeColor = true;
                        CurCount = Time.realtimeSinceStartup + 1;
                    }
                    else
                    {
                        IsChangeColor = false;
                    }

                    // Using the value itself as the maximum means the clamp only raises negatives
                    // to 0, e.g. -1 becomes 0.
                    CurTimeCount = Mathf.Clamp(CurTimeCount, 0, CurTimeCount);

                    mDaojishiNumTextH.text = "(" + CurTimeCount + ")";
                    mDaojishiNumTextV.text = "(" + CurTimeCount + ")";

                    if (IsChangeColor)
                    {
                        Color setColor = Color.green;
                        float g = 0;

                        // Examples: at 60, r = (80-60)/(80-40) = 0.5, giving (0.5, 1, 0); at 20, g
                        // = 1-(40-20)/(40-15) = 0.2, giving (1, 0.2, 0). At 15 or below, and also
                        // above 80 because no band matches, the colour is red.
                        if (TimeClip[0] >= CurTimeCount && CurTimeCount > TimeClip[1])
                        {
                            setColor = Color.green;
                            g = 1 * (TimeClip[0] - CurTimeCount) / (TimeClip[0] - TimeClip[1]);
                            setColor.r = g;
                        }
                        else if (TimeClip[1] >= CurTimeCount && CurTimeCount > TimeClip[2])
                        {
                            setColor = new Color(255 / 255.0f, 255 / 255.0f, 0 / 255.0f);
                            g = 1 - (1 * (TimeClip[1] - CurTimeCount) / (TimeClip[1] - TimeClip[2]));
                            setColor.g = g;
                        }
                        else
                        {
                            setColor = Color.red;
                        }

                        // A pending IsResultBgImgColor overrides the band colour for this one
                        // second and is then consumed.
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : setColor;
                        mDaojishiHorizontalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : setColor;
                        if (IsResultBgImgColor)
                        {
                            IsResultBgImgColor = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 讓字開始跳動
        /// </summary>
        /// <param name="target">目標</param>
        /// <param name="endCount">結束的數字</param>
        /// <param name="delayTime">延遲執行事件</param>
        /// <param name="jumpTime">跳動的時間</param>
        private Tweener LetTextNumberJump(Text target, long endCount, float delayTime = .0f, float jumpTime = -1)
        {
            // -1 means the configured default duration; any other value, including 0, is used as
            // given.
            if (jumpTime == -1)
            {
                jumpTime = UIGame12Config.TWEEN_TIME_TEXTJUMP;
            }

            long startCount;
            // The start value is the text after the last colon with commas removed, e.g. 1,200
            // parses as 1200. If the text does not parse, or already equals endCount, no tween is
            // made and null is returned.
            string[] textArray = target.text.Split(':');

            if (long.TryParse(textArray[textArray.Length - 1].Replace(",", string.Empty), out startCount))
            {
                if (startCount == endCount)
                {
                    return null;
                }

                // Each step's value is cast to long before display, and OnComplete writes the
                // exact endCount, so the final text does not rely on the interpolated value. The
                // setter replaces the whole text, so any prefix before a colon is lost.
                Tweener tween =
                 DOTween.To(value =>
                 {
                     long shownValue = (long)value;
                     target.text = MoneyConvert.GetThousandsSeparator(shownValue);

                 }, startCount, endCount, jumpTime).SetDelay(delayTime)
                 .OnComplete(() =>
                 {
                     target.text = MoneyConvert.GetThousandsSeparator(endCount);
                 });

                TweenerLst.Add(tween);
                return tween;
            }
            return null;
        }
        #endregion

        #region Funcion

        // 譜倒數開始
        public void CountForStart(int allTime, int curTime)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_START);
            StartCount(allTime, curTime);
        }

        /// <summary> 倒數等待 </summary>
        public void CountForWaite(int allTime, int curTime)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_WAITE);
            StartCount(allTime, curTime);
        }

        /// <summary> 開始倒數 </summary>
        public void StartCount(int allTime, int curTime)
        {
            CountForDealingSHow = 0;
            IsStartDealing = false;
            // Setting CurCount to now makes the first Update process a second at once, so the
            // number and colour appear with no one-second wait; e.g. curTime 30 first shows (29).
            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            CurTimeCount = curTime;
            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;
            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled = true;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
        }

        /// <summary> 停止倒數 </summary>
        public void StopCount()
        {
            mDaojishiHorizontalBKGImg.enabled = true;
            mDaojishiVerticalBKGImg.enabled = true;
            // Dropping to 0 with IsRecetCount set means that, if counting is still on, the next
            // Update moves to -1, ends the count and calls ShowTipsWithTime0 straight away.
            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;

            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }

        /// <summary> 開始發牌 </summary>
        public void StartDealing()
        {
            mDaojishiHorizontalBKGImg.enabled = true;
            mDaojishiVerticalBKGImg.enabled = true;
            IsRecetCount = false;
            // IsRecetCount is cleared here, so if counting is still on, the end at -1 comes on the
            // next scheduled second rather than at once.
            CurTimeCount = 0;
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
        }

        public void PauseCount(bool isPause)
        {
            // Pausing freezes CurTimeCount but does not move CurCount, so after a pause longer
            // than a second the next second is processed on the first frame after resuming.
            IsCount = !isPause;
        }

        /// <summary> 重設時間計時 </summary>
        public void RectCount(int timeCount)
        {
            // Only values from 0 to 80 inclusive are taken; anything else is ignored and does not
            // resume counting. An accepted value is processed on the next frame and shows one
            // less, e.g. 50 shows (49).
            if (TimeClip[0] >= timeCount && timeCount >= TimeClip[3])
            {
                CurTimeCount = timeCount;
                IsRecetCount = true;
                IsCount = true;

            }
        }

        /// <summary> 設定玩家下注 </summary>
        public void SetConfirmBetText(long val, bool isTween, float delayTime = 0f)
        {
            // Both bet texts must exist; otherwise neither is updated.
            if (mConfirmBetTextH && mConfirmBetTextV)
            {
                if (isTween)
                {
                    LetTextNumberJump(mConfirmBetTextH, val, delayTime);
                    LetTextNumberJump(mConfirmBetTextV, val, delayTime);
                }
                else
                {
                    mConfirmBetTextH.text = MoneyConvert.GetThousandsSeparator(val);
                    mConfirmBetTextV.text = MoneyConvert.GetThousandsSeparator(val);
                }
            }
        }

        /// <summary> 設定玩家資料文字 </summary>
        public void SetPlayerInfoText(string name, long chips, bool isTween = true, float delayTime = 0f)
        {
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = name;

                // Each orientation is handled on its own, and its chip number is written only when
                // its name text also exists.
                if (mPlayerNumbTextH)
                {
                    if (isTween)
                    {
                        LetTextNumberJump(mPlayerNumbTextH, chips, delayTime);
                    }
                    else
                    {
                        mPlayerNumbTextH.text = MoneyConvert.GetThousandsSeparator(chips);
                    }
                }
            }

            if (mPlayerInfoTextV)
            {
                mPlayerInfoTextV.text = name;

                if (mPlayerNumbTextV)
                {
                    if (isTween)
                    {
                        LetTextNumberJump(mPlayerNumbTextV, chips, delayTime);
                    }
                    else
                    {
                        mPlayerNumbTextV.text = MoneyConvert.GetThousandsSeparator(chips);
                    }
                }
            }
        }

        /// <summary> 設定限註文字 </summary>
        public void SetLimitText(long min, long max)
        {
            if (mLimitInfoTextH)
            {
                mLimitInfoTextH.text = UIGame12Config.GetKg(min) + "-" + UIGame12Config.GetKg(max);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = UIGame12Config.GetKg(min) + "-" + UIGame12Config.GetKg(max);
            }
        }

        /// <summary> 設定場次文字 </summary>
        public void SetPeriodeText(string periode)
        {
            if (mPeriodeTextH)
            {
                mPeriodeTextH.text = periode;
            }
            if (mPeriodeTextV)
            {
                mPeriodeTextV.text = periode;
            }
        }

        /// <summary> 顯示結果隱藏 </summary>
        public void HideForResult()
        {
            mDaojishiHorizontalBKGImg.enabled = true;
            mDaojishiVerticalBKGImg.enabled = true;
            // -1 with IsCount false keeps Update idle until StartCount or RectCount arms the count
            // again; IsTick is false, so the first second after that is silent.
            CurTimeCount = -1;
            IsCount = false;
            IsTick = false;
            IsRecetCount = false;
            IsStartDealing = false;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.color = ResultStatusBgImgColor;
            mDaojishiHorizontalBKGImg.color = ResultStatusBgImgColor;
        }

        /// <summary> 停止Tween </summary>
        public void StopTween()
        {
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    // Kill does not run OnComplete, so each killed text keeps its last rolled
                    // value rather than the exact target.
                    TweenerLst[i].Kill();
                }
            }
            TweenerLst.Clear();
        }

        /// <summary> 設定贏得金額 </summary>
        public void SetWinLose(long value = 0)
        {
            mWinLoseText.text = MoneyConvert.GetThousandsSeparator(value);
            // Zero counts as a win and is shown green; only negative values are red.
            if (value >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }

        public void SetTitle(string title)
        {
            mTitleText.text = title;
        }
        #endregion
    }
}
