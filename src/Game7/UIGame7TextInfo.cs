/*
 * Drives the table's information panel: player name and chips, total and confirmed bets, bet
 * limits, round label, a wall clock, the win/lose amount, and a per-second countdown whose color
 * and bars change as time runs out. Most values are written to paired H and V text fields. Callers
 * switch the countdown between states with StartCount (directly or through CountForStart or
 * CountForWaite), StopCount, StartDealing and HideForResult. Once a frame, Update reads the flags
 * these set to tick the count, play tick sounds and, after StopCount or StartDealing, hide the
 * status display three seconds later. Number changes can animate through DOTween, and StopTween
 * kills any tweens still running.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Game7;

namespace Game7
{
    public class UIGame7TextInfo : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPlayerInfoTextH;
        [SerializeField]
        private Text mPlayerInfoTextV;
        [SerializeField]
        private Text mPlayerNumbTextH;
        [SerializeField]
        private Text mPlayerNumbTextV;
        [SerializeField]
        private Image mPlayerHeadImage;
        [SerializeField]
        private Text mTotalChipsTextH;
        [SerializeField]
        private Text mTotalChipsTextV;
        [SerializeField]
        private Text mConfirmBetTextH;
        [SerializeField]
        private Text mConfirmBetTextV;
        [SerializeField]
        private Text mLimitInfoTextH;
        [SerializeField]
        private Text mLimitInfoTextV;
        [SerializeField]
        private Text mPeriodeTextH;
        [SerializeField]
        private Text mPeriodeTextV;
        [SerializeField]
        private Text mPeriodeLiveText;
        [SerializeField]
        private Text mTimeInfoText;
        [SerializeField]
        private Text mDaojishiInfoTextH;
        [SerializeField]
        private Text mDaojishiInfoTextV;

        [SerializeField]
        private Text mDaojishiStopTextH;
        [SerializeField]
        private Text mDaojishiStopTextV;

        [SerializeField]
        private Text mDaojishiNumTextH;
        [SerializeField]
        private Text mDaojishiNumTextV;

        [SerializeField]
        private Text mWinLoseText;
        //倒计时特效
        [SerializeField]
        private Image mDaojishiLeftImg;
        [SerializeField]
        private Image mDaojishiRightImg;
        [SerializeField]
        private Image mDaojishiQuanImg;
        [SerializeField]
        private Image mDaojishiVerticalBKGImg;
        [SerializeField]
        private GameObject mBuzhidaoshishaRoot;
        /// <summary>
        /// Thresholds in seconds for the color ramp. From 80 down past 40 the color goes from green
        /// to yellow, from 40 down past 15 it goes from yellow to red, and at 15 or below it stays
        /// red. The first value also scales the bar width.
        /// </summary>
        private float[] TimeClip = new float[] { 80, 40, 15, 0 };
        /// <summary>
        /// CurCount and TimeCount hold realtimeSinceStartup deadlines for the next countdown tick
        /// and the next clock refresh.
        /// </summary>
        private float CurCount;
        private float TimeCount;
        /// <summary>
        /// Seconds left on the countdown. It drops to -1 when the count ends or HideForResult runs,
        /// but the displayed value is clamped to 0.
        /// </summary>
        private float CurTimeCount = 80;
        private bool IsChangeColor;
        /// <summary>
        /// When set by StopCount or RectCount, this forces a countdown tick on the next frame
        /// without waiting for CurCount.
        /// </summary>
        private bool IsRecetCount;
        private bool IsCount;
        /// <summary>
        /// While IsTick is false, a tick plays no sound and only sets it to true. It is cleared
        /// when the count runs out or HideForResult runs.
        /// </summary>
        private bool IsTick;
        private bool IsTimer;
        /// <summary>
        /// Set by StopCount so the next redraw paints the vertical background in
        /// StartDealingBgImgColor once; it is then cleared.
        /// </summary>
        private bool IsResultBgImgColor;
        private bool IsStartDealing;
        /// <summary>
        /// Deadline after which Update hides the vertical stop text, the vertical background and
        /// mBuzhidaoshishaRoot. It is set to now plus StartDealingShowTextTime.
        /// </summary>
        private float CountForDealingSHow;
        private float StartDealingShowTextTime = 3.0f;
        private Color ResultStatusBgImgColor = new Color(255f / 255, 194f / 255, 0f / 255);
        private Color StartDealingBgImgColor = new Color(6f / 255, 185f / 255, 191f / 255);

        /// <summary>
        /// Tweens started by LetTextNumberJump, kept so StopTween can kill them.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();

        void Start()
        {

            if (mPlayerHeadImage)
            {
                int iconid = 0;
                ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                if (accountBaseInfo != null)
                {
                    string iconid_s = accountBaseInfo.icon;
                    // A null or empty icon string falls back to icon 0. Any other value must parse
                    // as an int, or int.Parse throws.
                    if (iconid_s == null || (iconid_s != null && iconid_s.Length == 0))
                    {
                        iconid = 0;
                    }
                    else
                    {
                        iconid = int.Parse(iconid_s);
                    }
                }
                Sprite headIcon = UGUITools.GetHeadSprite(iconid);
                mPlayerHeadImage.sprite = headIcon;
            }

            if (mDaojishiRightImg)
            {
                mDaojishiRightImg = null;
            }
            if (mDaojishiLeftImg)
            {
                mDaojishiLeftImg = null;
            }
        }

        void OnDestroy()
        {
            mPlayerInfoTextH = null;
            mPlayerInfoTextV = null;
            mPlayerNumbTextH = null;
            mPlayerNumbTextV = null;
            mTotalChipsTextH = null;
            mTotalChipsTextV = null;
            mConfirmBetTextH = null;
            mConfirmBetTextV = null;
            mLimitInfoTextH = null;
            mLimitInfoTextV = null;
            mPeriodeTextH = null;
            mPeriodeTextV = null;
            mTimeInfoText = null;
            mDaojishiInfoTextH = null;
            mDaojishiInfoTextV = null;
            mDaojishiStopTextH = null;
            mDaojishiStopTextV = null;
            mDaojishiNumTextH = null;
            mDaojishiNumTextV = null;
            mDaojishiLeftImg = null;
            mDaojishiRightImg = null;
            mDaojishiQuanImg = null;
            mDaojishiVerticalBKGImg = null;
            mBuzhidaoshishaRoot = null;
            TweenerLst = null;
        }


        // Update is called once per frame
        void Update()
        {


            // Refreshes the wall clock from local time at most once per real second.
            if (TimeCount <= Time.realtimeSinceStartup)
            {
                TimeCount = Time.realtimeSinceStartup + 1;
                mTimeInfoText.text = DateTime.Now.ToString("HH:mm:ss");
            }

            if (IsCount)
            {
                // A tick runs once per second of real time, or at once when IsRecetCount is set.
                if (CurCount <= Time.realtimeSinceStartup || IsRecetCount)
                {
                    IsRecetCount = false;
                    // The tick sound plays only for counts from 11 down to 1, and only once IsTick
                    // has been set.
                    if (CurTimeCount <= 11 && CurTimeCount >= 1 && IsTick)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_TICK));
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
                    // Going from 0 to -1 ends the countdown: counting and ticking stop and the
                    // time-zero tip is shown. The decrement happens before the text is written, so
                    // StartCount with curTime 10 shows 9 on its first frame.
                    if (CurTimeCount >= 0)
                    {
                        CurTimeCount--;
                        if (CurTimeCount < 0)
                        {
                            IsCount = false;
                            IsTick = false;
                            UIGame7Root.Instance.ShowTipsWithTime0();
                        }
                        IsChangeColor = true;
                        CurCount = Time.realtimeSinceStartup + 1;
                    }
                    else
                    {
                        IsChangeColor = false;
                    }

                    // Clamping turns -1 into 0, so the number shown never goes negative.
                    CurTimeCount = Mathf.Clamp(CurTimeCount, 0, CurTimeCount);
                    mDaojishiNumTextH.text = CurTimeCount + "";
                    mDaojishiNumTextV.text = CurTimeCount + "";
                    if (IsChangeColor)
                    {
                        Color color = Color.green;
                        float time = 0;
                        // Example: at 60 the first band gives r = (80 - 60) / (80 - 40) = 0.5,
                        // which is color (0.5, 1, 0). At 20 the second band gives g = 1 - (40 -
                        // 20) / (40 - 15) = 0.2, which is color (1, 0.2, 0).
                        if (TimeClip[0] >= CurTimeCount && CurTimeCount > TimeClip[1])
                        {
                            color = Color.green;
                            time = 1 * (TimeClip[0] - CurTimeCount) / (TimeClip[0] - TimeClip[1]);
                            color.r = time;
                        }
                        else if (TimeClip[1] >= CurTimeCount && CurTimeCount > TimeClip[2])
                        {
                            color = new Color(1, 1, 0);
                            time = 1.0f - 1 * (TimeClip[1] - CurTimeCount) / (TimeClip[1] - TimeClip[2]);
                            color.g = time;
                        }
                        else
                        {
                            color = Color.red;
                        }
                        mDaojishiInfoTextH.color = color;
                        if (mDaojishiLeftImg)
                        {
                            mDaojishiLeftImg.color = color;
                        }
                        if (mDaojishiRightImg)
                        {
                            mDaojishiRightImg.color = color;
                        }
                        mDaojishiQuanImg.color = color;
                        mDaojishiNumTextH.color = color;
                        // The vertical background takes StartDealingBgImgColor on the one redraw
                        // after StopCount; otherwise it takes the countdown color.
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : color;

                        if (IsResultBgImgColor)
                        {
                            IsResultBgImgColor = false;
                        }
                        // The bars shrink in proportion to the time left. At 40 seconds they are
                        // 65 * 40 / 80 = 32.5 wide and 18 high.
                        float width = 65 * (CurTimeCount / TimeClip[0]);
                        if (mDaojishiLeftImg)
                        {
                            mDaojishiLeftImg.rectTransform.sizeDelta = new Vector2(width, 18);
                        }
                        if (mDaojishiRightImg)
                        {
                            mDaojishiRightImg.rectTransform.sizeDelta = new Vector2(width, 18);
                        }
                    }
                }
            }

            if (IsStartDealing)
            {
                // Three seconds after StopCount or StartDealing, the vertical stop text, the
                // vertical background and mBuzhidaoshishaRoot are hidden again.
                if (CountForDealingSHow < Time.realtimeSinceStartup)
                {
                    mDaojishiStopTextV.enabled = false;
                    mDaojishiVerticalBKGImg.enabled = false;
                    mBuzhidaoshishaRoot.gameObject.SetActive(false);
                    IsStartDealing = false;
                }

            }

        }

        Tweener LetTextNumberJump(Text target, long endCount, float delayTime = 0, float jumpTime = -1)
        {
            // -1 is the marker for the default duration from UIGame7Config.
            if (jumpTime == -1)
                jumpTime = UIGame7Config.TWEEN_TIME_TEXTJUMP;
            long startCount = 0;
            // The start value is the part after the last colon with commas removed, so "Bet:
            // 1,500" starts from 1500. Text that doesn't parse, such as an empty field, gets no
            // tween and keeps its text.
            string[] strs = target.text.Split(':');
            // 千分符处理
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out startCount))
            {
                // Equal values need no animation, so null is returned.
                if (startCount == endCount)
                {
                    return null;
                }

                Tweener twe = null;

                // The tween runs on floats, and each step truncates to long and replaces the whole
                // text, which drops any prefix before the colon. OnComplete writes the exact
                // endCount, which large values could miss after conversion to float.
                twe = DOTween.To(
                    (value) =>
                    {
                        long numTmp = (long)value;
                        target.text = MoneyConvert.GetThousandsSeparator(numTmp);
                    }, startCount, endCount, jumpTime).SetDelay(delayTime).OnComplete(() =>
                    {
                        target.text = MoneyConvert.GetThousandsSeparator(endCount);
                    });


                TweenerLst.Add(twe);
                return twe;
            }
            return null;
        }


        //开始时的计数
        public void CountForStart(int allTime, int curTime)
        {
            // Sets both labels to the start caption, then runs the shared countdown setup.
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_START);
            StartCount(allTime, curTime);
        }
        //等待时的计数
        public void CountForWaite(int allTime, int curTime)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_WAITE);
            StartCount(allTime, curTime);
        }
        public void StartCount(int allTime, int curTime)
        {

            // Cancels any pending hide from StopCount or StartDealing so the countdown display
            // stays up.
            CountForDealingSHow = 0;
            IsStartDealing = false;
            // Setting the deadline to now makes Update tick on its next frame.
            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            CurTimeCount = curTime;
            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(true);
            }
            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled = true;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
            mDaojishiVerticalBKGImg.enabled = true;
        }
        /// <summary>
        /// This does not touch IsCount. If counting is on, the next Update runs the final tick from
        /// 0 to -1: it shows the time-zero tip and does the one StartDealingBgImgColor redraw.
        /// Meanwhile the stop caption shows and is hidden three seconds later.
        /// </summary>
        public void StopCount()
        {
            mDaojishiVerticalBKGImg.enabled = true;

            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }

        /// <summary>
        /// This does the same display switch as StopCount but with the dealing caption. Because it
        /// clears IsRecetCount, a running countdown reaches -1 only at its next one-second tick.
        /// </summary>
        public void StartDealing()
        {
            mDaojishiVerticalBKGImg.enabled = true;

            IsRecetCount = false;
            CurTimeCount = 0;
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
        }

        /// <summary>
        /// Pausing only stops ticks. On resume, if the CurCount deadline has already passed, the
        /// next tick runs on the next frame.
        /// </summary>
        public void PauseCount(bool isPause)
        {
            IsCount = !isPause;
        }

        public void RectCount(int timeCount)
        {
            // Only values from 0 to 80 are accepted; others are ignored. An accepted value is
            // redrawn on the next frame, and it shows one less because the tick decrements first.
            if (TimeClip[0] >= timeCount && timeCount >= TimeClip[3])
            {
                CurTimeCount = timeCount;
                IsRecetCount = true;
                IsCount = true;
            }
        }

        /// <summary>
        /// With isTween, both fields animate from their current numbers after delayTime; otherwise
        /// they are set at once.
        /// </summary>
        public void SetConfirmBetText(long val, bool isTween, float delayTime = 0)
        {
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

        /// <summary>
        /// Both total fields must be assigned, or nothing is updated.
        /// </summary>
        public void SetTotalBetText(long val, bool isTween = true, float delayTime = 0)
        {
            if (mTotalChipsTextH && mTotalChipsTextV)
            {
                if (isTween)
                {
                    LetTextNumberJump(mTotalChipsTextH, val);
                    LetTextNumberJump(mTotalChipsTextV, val);
                }
                else
                {
                    mTotalChipsTextH.text = MoneyConvert.GetThousandsSeparator(val);
                    mTotalChipsTextV.text = MoneyConvert.GetThousandsSeparator(val);
                }
            }
        }

        /// <summary>
        /// Each orientation is updated only if its name field is assigned, and its chips field only
        /// if that field is assigned too.
        /// </summary>
        public void SetPlayerInfoText(string name, long chips, bool isTween = true, float delayTime = 0)
        {
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = name;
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



        public void SetLimitText(long min, long max)
        {
            if (mLimitInfoTextH)
            {
                // Limits are formatted by UIGame7Config.GetKg and joined with a hyphen, min first.
                mLimitInfoTextH.text = UIGame7Config.GetKg(min) + "-" + UIGame7Config.GetKg(max);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = UIGame7Config.GetKg(min) + "-" + UIGame7Config.GetKg(max);
            }
        }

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
            if (mPeriodeLiveText)
            {
                // The live label puts a localized caption in front of the round text.
                mPeriodeLiveText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TEXT_PERIODE) + periode;
            }
        }

        /// <summary>
        /// Unlike StopCount and StartDealing, this clears IsStartDealing, so the result background
        /// and mBuzhidaoshishaRoot stay visible until another state method changes them.
        /// </summary>
        public void HideForResult()
        {
            mDaojishiVerticalBKGImg.enabled = true;

            // Counting stops, so Update leaves the result display alone.
            CurTimeCount = -1;
            IsCount = false;
            IsTick = false;
            IsRecetCount = false;
            IsStartDealing = false;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.color = ResultStatusBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
        }

        public void StopTween()
        {
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    // Kill(false) stops each tween without jumping to its end, so texts keep their
                    // current in-between numbers. A later LetTextNumberJump then starts from the
                    // value shown.
                    TweenerLst[i].Kill(false);
                }
            }
            TweenerLst.Clear();
        }

        /// <summary>
        /// 设置本次下注输赢
        /// </summary>
        /// <param name="value"></param>
        public void SetWinLose(long value = 0)
        {
            mWinLoseText.text = MoneyConvert.GetThousandsSeparator(value);
            // Zero counts as a win and shows in green.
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
    }
}
