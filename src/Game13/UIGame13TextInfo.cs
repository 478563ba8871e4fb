/*
 * Drives the table's information panel, where each label comes as an H and a V copy and each
 * setter writes both. Update runs a once-per-second countdown whose state is shared with
 * StartCount, StopCount, StartDealing, RectCount, PauseCount and HideForResult. Those methods only
 * set flags and CurTimeCount. Update then decrements the count, plays a tick in the last seconds,
 * writes "(n)" to both number labels and fades both backgrounds from green through yellow to red.
 * Number labels can also roll toward a new value through DOTween tweens kept in TweenerLst, which
 * StopTween kills.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace Game13
{
    /// <summary>
    /// 文本信息组件类
    /// </summary>
    public class UIGame13TextInfo : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;            //title text

        [SerializeField]
        private Text mPlayerInfoTextH;      //player text 
        [SerializeField]
        private Text mPlayerInfoTextV;      //player text 
        [SerializeField]
        private Text mPlayerNumbTextH;      //player info text 
        [SerializeField]
        private Text mPlayerNumbTextV;      //player info text 
        [SerializeField]
        private Image mPlayerHeadImage;     //player head image
       
        [SerializeField]
        private Text mConfirmBetTextH;      //confirm bet text
        [SerializeField]
        private Text mConfirmBetTextV;      //confirm bet text
         
        [SerializeField]
        private Text mLimitInfoTextH;       //limit text
        [SerializeField]
        private Text mLimitInfoTextV;       //limit text
        
        [SerializeField]
        private Text mPeriodeTextH;         //periode text
        [SerializeField]
        private Text mPeriodeTextV;         //periode text
         
        [SerializeField]
        private Text mDaojishiInfoTextH;     //倒计时 title text 
        [SerializeField]
        private Text mDaojishiInfoTextV;     //倒计时 title text 


        [SerializeField]
        private Text mDaojishiStopTextH;     //倒计时停止 title text 
        [SerializeField]
        private Text mDaojishiStopTextV;     //倒计时停止 title text 

        [SerializeField]
        private Text mDaojishiNumTextH;     //倒计时 num text
        [SerializeField]
        private Text mDaojishiNumTextV;     //倒计时 num text

        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private Image mDaojishiVerticalBKGImg;
        [SerializeField]
        private Image mDaojishiHorizontalBKGImg;


        //时间分段
        private float[] TimeClip = new float[4] { 80, 40, 15, 0 };
        //当前时间
        private float CurCount = 0;
        private float TimeCount = 0;
        /// <summary>
        /// CurTimeCount holds the seconds left. CurCount above is the realtime deadline for the
        /// next one-second step, and TimeClip's 80, 40, 15 and 0 are the band edges Update uses for
        /// the background colour.
        /// </summary>
        private float CurTimeCount = 80;
        /// <summary>
        /// Set only by a step that decremented the count, so only those steps recolour the
        /// backgrounds.
        /// </summary>
        private bool IsChangeColor = false;
        /// <summary>
        /// Forces Update to run a step on its next frame without waiting for the CurCount deadline;
        /// that step clears it.
        /// </summary>
        private bool IsRecetCount = false;
        /// <summary>
        /// Gate for the whole countdown in Update: while false, nothing advances and the number
        /// labels are not redrawn.
        /// </summary>
        private bool IsCount = false;
        /// <summary>
        /// While false, a step that would tick stays silent and sets this back to true, so after it
        /// is cleared the first second inside the 1 to 11 window makes no sound.
        /// </summary>
        private bool IsTick = false;    //是否播报时间
        private bool IsTimer = false;   //是否播报计时器
        //停止倒计时操作增加
        private bool IsResultBgImgColor = false;
        private bool IsStartDealing = false;
        private float StartDealingShowTextTime = 3;//要显示 3 秒
        private float CountForDealingSHow = 0;
        /// <summary>
        /// Used only by HideForResult.
        /// </summary>
        private Color ResultStatusBgImgColor = new Color(255.0f / 255, 194.0f / 255, 0.0f / 255);//ffc200
        /// <summary>
        /// Used by StopCount and StartDealing, and by the first recolouring step after StopCount.
        /// </summary>
        private Color StartDealingBgImgColor = new Color(6.0f / 255, 185.0f / 255, 191.0f / 255);//06b9bf
        //保存tween动画队列
        private List<Tweener> TweenerLst = new List<Tweener>();

        private void Start()
        {
            // The head image is optional; without it, only the label colour below is set.
            if(mPlayerHeadImage)
            {
                int iconIndex = 0;
                ClientProto.AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                if (info != null)
                {
                    string iconStr = info.icon;
                    // A null or empty icon string falls back to head 0; any other string must
                    // parse as an integer or int.Parse throws.
                    if (iconStr == null || (iconStr != null && iconStr.Length == 0))
                    {
                        iconIndex = 0;
                    }
                    else
                    {
                        iconIndex = int.Parse(iconStr);
                    }
                }

                Sprite headSprite = UGUITools.GetHeadSprite(iconIndex);
                mPlayerHeadImage.sprite = headSprite;
            }
            mDaojishiInfoTextH.color = Color.black;
        }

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

        /// <summary>
        /// A step runs only while IsCount is true, and only when the CurCount deadline has passed
        /// or IsRecetCount forces one. Trace with CurTimeCount 5 after StartCount: the first step
        /// is silent if IsTick was false, decrements to 4 and shows "(4)". Later steps tick and
        /// count down. The step that starts at 0 decrements to -1, ends the count and shows the
        /// zero tip, and the clamp below displays "(0)".
        /// </summary>
        private void Update()
        {
            if (TimeCount <= Time.realtimeSinceStartup)
            {
                TimeCount = Time.realtimeSinceStartup + 1;
            }


            if (IsCount)
            {
                if (CurCount <= Time.realtimeSinceStartup || IsRecetCount)
                {
                    IsRecetCount = false;

                    if (1f <= CurTimeCount && CurTimeCount <= 11f && IsTick)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_TICK));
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

                    // A step that finds the count already negative only skips recolouring.
                    if (CurTimeCount >= 0)
                    {
                        CurTimeCount--;
                        if (CurTimeCount < 0)
                        {
                            IsCount = false;
                            IsTick = false;   //不播倒数计时
                            UIGame13Root.Instances.ShowTipsWithTime0();
                        }
                        IsChangeColor = true;
                        // The next step falls one real second from now; realtimeSinceStartup
                        // ignores Time.timeScale, so slowing game time doesn't slow the countdown.
                        CurCount = Time.realtimeSinceStartup + 1;
                    }
                    else
                    {
                        IsChangeColor = false;
                    }

                    // Using the value as its own upper bound means the clamp only lifts negatives
                    // to 0, so -1 is shown as "(0)".
                    CurTimeCount = Mathf.Clamp(CurTimeCount, 0, CurTimeCount);
                    mDaojishiNumTextH.text = "(" + CurTimeCount + ")";
                    mDaojishiNumTextV.text = "(" + CurTimeCount + ")";
                    if (IsChangeColor)
                    {
                        Color renderer = Color.green;
                        float NumForClip = 0.0f;
                        // Above 40 and up to 80, the colour moves from green toward yellow with r
                        // = (80 - c) / 40: c = 60 gives r = 0.5 and c = 41 gives 0.975.
                        if (TimeClip[0] >= CurTimeCount && CurTimeCount > TimeClip[1])
                        {
                            renderer = Color.green;
                            NumForClip = 1 * (TimeClip[0] - CurTimeCount) / (TimeClip[0] - TimeClip[1]);
                            renderer.r = NumForClip;
                        }
                        else if (TimeClip[1] >= CurTimeCount && CurTimeCount > TimeClip[2])
                        {
                            // Above 15 and up to 40, yellow loses green with g = 1 - (40 - c) /
                            // 25: c = 40 gives 1 and c = 30 gives 0.6.
                            renderer = new Color(1.0f, 1.0f, 0f);
                            NumForClip = 1 - 1 * (TimeClip[1] - CurTimeCount) / (TimeClip[1] - TimeClip[2]);
                            renderer.g = NumForClip;
                        }
                        else
                        {
                            // At 15 or less, and also above 80, the background is plain red.
                            renderer = Color.red;
                        }
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : renderer;
                        mDaojishiHorizontalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : renderer;
                        if (IsResultBgImgColor)//下注时间到了，显示waiting
                        {
                            IsResultBgImgColor = false;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// 让text平滑增加值
        /// </summary>
        /// <param name="target">目标对象</param>
        /// <param name="endCount">开始跳的值</param>
        /// <param name="delayTime">延迟时间</param>
        /// <param name="jumpTime">跳动时间</param>
        /// <returns></returns>
        private Tweener LetTextNumberJump(Text target, long endCount, float delayTime = 0, float jumpTime = -1)
        {
            // -1 is the sentinel that selects the configured default duration.
            if(jumpTime == -1)
            {
                jumpTime = UIGame13Config.TWEEN_TIME_TEXTJUMP;
            }

            long startCount = 0;
            // The start value is whatever follows the last ':' with commas removed, so "Bet:1,250"
            // and "1,250" both start at 1250. Text that doesn't parse leaves the label untouched
            // and returns null.
            string[] nameTemp = target.text.Split(new char[] { ':' });
            if (long.TryParse(nameTemp[nameTemp.Length - 1].Replace(",", string.Empty), out startCount))
            {
                // Equal values need no tween, and null is returned just as for unparseable text.
                if (startCount == endCount)
                {
                    return null;
                }
                Tweener tempTweener = null;
                // Each update truncates the float to a long and writes only the formatted number,
                // so any text before the colon is replaced. OnComplete writes endCount exactly, in
                // case the last update fell short.
                tempTweener = DOTween.To(
                (value) =>
                {
                    long temp = (long)value;
                    target.text = MoneyConvert.GetThousandsSeparator(temp);
                }, startCount, endCount, jumpTime).SetDelay(delayTime).OnComplete(
                () =>
                {
                    target.text = MoneyConvert.GetThousandsSeparator(endCount);
                });
                // The tween stays in the list until StopTween kills and clears it; finished tweens
                // are not removed.
                TweenerLst.Add(tempTweener);
                return tempTweener;
            }
            return null;
        }

        public void CountForStart(int allTime, int curTime)
        {
            // Sets both header labels to the localized start text, then hands over to StartCount.
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_START);
            StartCount(allTime, curTime);
        }

        public void CountForWaite(int allTime, int curTime)
        {
            // Same as CountForStart, but with the waiting header text.
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_WAITE);
            StartCount(allTime, curTime);
        }

        /// <summary>
        /// Setting CurCount to now makes the first step run on the next Update, and that step
        /// already shows curTime - 1: 20 shows "(19)". This restores the header and number labels
        /// and hides the stop labels that StopCount or StartDealing enabled.
        /// </summary>
        public void StartCount(int allTime, int curTime)
        {
            CountForDealingSHow = 0;
            IsStartDealing = false;
            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            CurTimeCount = curTime;
            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;

            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled = true;

            //停止的时候要关闭
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
        }

        /// <summary>
        /// The count ends through Update. With CurTimeCount at 0 and IsRecetCount set, the next
        /// frame's step (if IsCount is true) decrements to -1, stops counting and shows the zero
        /// tip. Through IsResultBgImgColor, it also keeps the StartDealingBgImgColor set here.
        /// While paused, that step waits until counting resumes.
        /// </summary>
        public void StopCount()//IsStartDealing  true显示waitting 其他显示dealing
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;

            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            //停止的时候要打开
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

        /// <summary>
        /// Shows the dealing text with the same colours as StopCount, but leaves IsCount and
        /// IsResultBgImgColor unchanged and doesn't force an immediate step.
        /// </summary>
        public void StartDealing()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            IsRecetCount = false;
            CurTimeCount = 0;
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;

            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            //停止的时候要打开
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
        }

        /// <summary>
        /// Only toggles the gate. CurCount is kept, so if its deadline passed during the pause, a
        /// step runs on the first frame after resuming.
        /// </summary>
        public void PauseCount(bool isPause)
        {
            IsCount = !isPause;
        }

        /// <summary>
        /// Values outside 0 to 80 (TimeClip[3] to TimeClip[0]) are ignored. An accepted value
        /// restarts counting with a step on the next frame, so RectCount(30) shows "(29)" on yellow
        /// with g = 1 - 11/25 = 0.56.
        /// </summary>
        public void RectCount(int timeCount)
        {
            if (TimeClip[0] >= timeCount && timeCount >= TimeClip[3])
            {
                CurTimeCount = timeCount;
                IsRecetCount = true;
                IsCount = true;
            }
        }
       
        /// <summary>
        /// Writes nothing unless both labels exist; with isTween, each label rolls from its current
        /// number after delayTime.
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
        /// Each orientation is handled on its own, and its number label is set only when its name
        /// label exists too.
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
                // GetKg formats each bound, and the label reads min, a hyphen, then max.
                mLimitInfoTextH.text = UIGame13Config.GetKg(min) + "-" + UIGame13Config.GetKg(max);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = UIGame13Config.GetKg(min) + "-" + UIGame13Config.GetKg(max);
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
        }

        /// <summary>
        /// 结算页面时Text显示隐藏设置调整
        /// </summary>
        public void HideForResult()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            // Counting stops, so Update leaves the result colour set below in place.
            CurTimeCount = -1;
            IsCount = false;
            // With IsTick cleared, the first second inside the tick window stays silent once a
            // later count starts.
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

        /// <summary>
        /// Killing without completing skips OnComplete, so each label keeps whatever value its
        /// tween last wrote.
        /// </summary>
        public void StopTween()
        {
            MonoBehaviour.print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    TweenerLst[i].Kill();
                }
            }
            TweenerLst.Clear();
        }

        /// <summary>
        /// 显示玩家输赢
        /// </summary>
        public void SetWinLose(long value = 0)
        {
            mWinLoseText.text = MoneyConvert.GetThousandsSeparator(value);
            // Zero counts as a win and is shown in green.
            if (value >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }

        /// <summary>
        /// 设置房间名
        /// </summary>
        /// <param name="title"></param>
        public void SetTitle(string title)
        {
            mTitleText.text = title;
        }
    }
}
