/*
 * Drives a table's betting toolbar: a row of chip-value buttons, the undo, clear, repeat, double
 * and confirm buttons, four data-page buttons and a leave button. Each action button exists in
 * both an H and a V layout. Clicks are forwarded to UIGame13Root.Instances, which gets the chosen
 * chip value through SetOneChips and the bet actions through its Send methods, while this class
 * keeps only the visual state. The selected chip is shown by raising its button and label with
 * short DOTween tweens, and the raised chip is tracked in CurJumpedChipsBtnIndex and
 * PreJumpedChipsBtnIndex. The last chip button opens a custom-amount input page whose callbacks
 * feed back into that same state. MyStart must run first to wire listeners, then Init sets chip
 * values and preselects a chip, and the SetStart/Mid/EndBetButtonShow and Hide/ShowButtons calls
 * change which buttons are usable and whether the panels are on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace Game13
{
    /// <summary>
    /// Game13桌子按钮管理脚本
    /// </summary>
    public class UIGame13TableButtons : MonoBehaviour
    {
        //下注筹码按钮文本
        [SerializeField]
        UnityEngine.UI.Text[] mBetChipsButtonsTextK = null;
        //撤销按钮文本
        [SerializeField]
        UnityEngine.UI.Text mUndoButtonTextH = null;
        [SerializeField]
        UnityEngine.UI.Text mUndoButtonTextV = null;
        //清除按钮文本
        [SerializeField]
        UnityEngine.UI.Text mClearButtonTextH = null;
        [SerializeField]
        UnityEngine.UI.Text mClearButtonTextV = null;
        //相同按钮文本
        [SerializeField]
        UnityEngine.UI.Text mSameButtonTextH = null;
        [SerializeField]
        UnityEngine.UI.Text mSameButtonTextV = null;
        //双倍按钮文本
        [SerializeField]
        UnityEngine.UI.Text mBet2xButtonTextH = null;
        [SerializeField]
        UnityEngine.UI.Text mBet2xButtonTextV = null;
        //确认按钮文本
        [SerializeField]
        UnityEngine.UI.Text mConfirmButtonTextH = null;
        [SerializeField]
        UnityEngine.UI.Text mConfirmButtonTextV = null;

        /// <summary>
        /// Grey, semi-transparent tint applied to the image and label of disabled action buttons,
        /// the repeat button included.
        /// </summary>
        Color m_GrayButtonColor = new Color(0.36078432f, 0.36078432f, 0.36078432f, 0.5411765f);
        //下注筹码按钮
        [SerializeField]
        UnityEngine.UI.Button[] mBetChipsButtonsK = null;

        /// <summary>
        /// Default chip values, replaced by Init when it gets a non-null array. Init labels only
        /// the first Length - 1 entries, so the final entry here is never shown; buttons from that
        /// position on are labelled "?", and only the last button opens the amount input page.
        /// </summary>
        int[] OneChips = { 1000, 5000, 10000, 50000, 100000, 500000, -1 };
        //当前筹码值跳高Y值
        float BetJumpY = 15.0f;
        //筹码跳动时间
        float BetJumpTime = 0.01f;
        //当前跳高筹码按钮下标
        int CurJumpedChipsBtnIndex = -1;
        /// <summary>
        /// Together with CurJumpedChipsBtnIndex above, holds the raised chip button and the one
        /// raised before it, with -1 meaning none. The previous index lets InputChipsClose raise
        /// the earlier chip again when the custom amount page is closed without a value.
        /// </summary>
        int PreJumpedChipsBtnIndex = -1;
        /// <summary>
        /// Live chip and panel tweens registered by LetBetChipMoveY and LetTfMove, so StopTween can
        /// kill them when the chips are reset or the panels change direction.
        /// </summary>
        List<Tweener> BtnTweenerLst = new List<Tweener>();
        //撤销按钮
        [SerializeField]
        UnityEngine.UI.Button mUndoButtonH = null;
        [SerializeField]
        UnityEngine.UI.Button mUndoButtonV = null;
        //清除按钮
        [SerializeField]
        UnityEngine.UI.Button mClearButtonH = null;
        [SerializeField]
        UnityEngine.UI.Button mClearButtonV = null;
        //重复按钮
        [SerializeField]
        UnityEngine.UI.Button mSameButtonH = null;
        [SerializeField]
        UnityEngine.UI.Button mSameButtonV = null;
        //2倍按钮
        [SerializeField]
        UnityEngine.UI.Button mBet2xButtonH = null;
        [SerializeField]
        UnityEngine.UI.Button mBet2xButtonV = null;
        //确认按钮
        [SerializeField]
        UnityEngine.UI.Button mConfirmButtonH = null;
        [SerializeField]
        UnityEngine.UI.Button mConfirmButtonV = null;
        //付款按钮
        [SerializeField]
        UnityEngine.UI.Button m_PaymentButton = null;
        //历史按钮
        [SerializeField]
        UnityEngine.UI.Button m_HistoryButton = null;
        //规则按钮
        [SerializeField]
        UnityEngine.UI.Button m_RuleButton = null;
        [SerializeField]
        UnityEngine.UI.Button mLeaveButton = null;
        [SerializeField]
        UnityEngine.UI.Button m_RecordButton = null;

        /// <summary>
        /// Custom-amount input page opened by the last chip button; its onInputOk and onInputClose
        /// callbacks are assigned in MyStart.
        /// </summary>
        [SerializeField]
        UIGame13TableInputChips mInputChips = null;

        /// <summary>
        /// Sprites swapped onto the record, history, rule and payment buttons by ShowDataClickImg
        /// to mark which data page is selected.
        /// </summary>
        [SerializeField]
        UnityEngine.Sprite mOnClickSprite = null;
        [SerializeField]
        UnityEngine.Sprite mNoClickSprite = null;

        /// <summary>
        /// Panels that HideButtons and ShowButtons slide between local zero (on screen) and the
        /// offsets in UIGame13Config; the H panels move along Y, the vertical bet buttons and their
        /// labels along X.
        /// </summary>
        [SerializeField]
        RectTransform mMoveTfBgH = null;
        [SerializeField]
        RectTransform mMoveTfBgV = null;
        [SerializeField]
        RectTransform mMoveTfBtnBetH = null;
        [SerializeField]
        RectTransform mMoveTfBtnBetV = null;
        [SerializeField]
        RectTransform mMoveTfBtnTextH = null;
        [SerializeField]
        RectTransform mMoveTfBtnTextV = null;
        [SerializeField]
        RectTransform mMoveTfBtnChip = null;
        [SerializeField]
        RectTransform mMoveTfBtnChipText = null;
        /// <summary>
        /// Moved by VideoButtonMove; Update slides it to VideoButtonHideY once the deadline in
        /// CurButtonShowTime has passed.
        /// </summary>
        [SerializeField]
        RectTransform mMoveVideoRoot = null;

        bool IsHideButton = false;
        /// <summary>
        /// Deadline compared with Time.realtimeSinceStartup in Update, so it is measured in real
        /// seconds regardless of Time.timeScale.
        /// </summary>
        float CurButtonShowTime = 0;
        readonly float VedioButtonShowTime = 10.0f;
        /// <summary>
        /// Local Y the video root is moved to when Update hides it.
        /// </summary>
        readonly float VideoButtonHideY = -50f;
        float ShowTweenTime = 0.3f;
        bool IsVedioButtonShow = false;
        Tweener VideoButtonTweener = null;
        bool ShowLiveOffText = false;

        /// <summary>
        /// Must run before any click is expected: it wires the input page callbacks, keeps the page
        /// hidden and attaches every button listener. No chip values are set here; that is left to
        /// Init.
        /// </summary>
        public void MyStart()
        {
            mInputChips.Init();
            mInputChips.onInputOk = InputChipsCount;
            mInputChips.onInputClose = InputChipsClose;
            // The page starts hidden; only the last chip button shows it, through OpenPage
            // followed by SetActive(true).
            mInputChips.gameObject.SetActive(false);
            AddClickListener();
        }

        void OnDestroy()
        {
            // Listeners are removed before the fields are cleared, since RemoveClickListener reads
            // those same fields.
            RemoveClickListener();
            mUndoButtonTextH = null;
            mUndoButtonTextV = null;
            mClearButtonTextH = null;
            mClearButtonTextV = null;
            mSameButtonTextH = null;
            mSameButtonTextV = null;
            mBet2xButtonTextH = null;
            mBet2xButtonTextV = null;
            mConfirmButtonTextH = null;
            mConfirmButtonTextV = null;

            mBetChipsButtonsK = null;
            mBetChipsButtonsTextK = null;
            mUndoButtonH = null;
            mUndoButtonV = null;
            mClearButtonH = null;
            mClearButtonV = null;
            mSameButtonH = null;
            mSameButtonV = null;
            mBet2xButtonH = null;
            mBet2xButtonV = null;
            mConfirmButtonH = null;
            mConfirmButtonV = null;
            m_HistoryButton = null;
            m_RecordButton = null;
            m_RuleButton = null;
            mInputChips = null;
            mOnClickSprite = null;
            mNoClickSprite = null;
            m_PaymentButton = null;

            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnTextH = null;
            mMoveTfBtnTextV = null;
            mMoveTfBtnChip = null;
            mMoveTfBtnChipText = null;

            BtnTweenerLst = null;
        }

        void Update()
        {
            // The deadline is checked only while the video buttons are marked shown. When it
            // expires, the flag is cleared first, so the hide move starts once rather than on
            // every later frame.
            if (IsVedioButtonShow)
            {
                if (CurButtonShowTime < Time.realtimeSinceStartup)
                {
                    IsVedioButtonShow = false;
                    VideoButtonMove(VideoButtonHideY);
                }
            }
        }

        /// <summary>
        /// Kills any running video-root tween before starting a new one, so two moves never compete
        /// over the same transform. The new tween runs for ShowTweenTime (0.3 s), and its
        /// completion sets the exact end position with X at 0.
        /// </summary>
        void VideoButtonMove(float moveY)
        {
            if (VideoButtonTweener != null)
            {
                VideoButtonTweener.Kill();
                VideoButtonTweener = null;
            }
            VideoButtonTweener = mMoveVideoRoot.DOLocalMoveY(moveY, ShowTweenTime).
                OnComplete(delegate()
                {
                    mMoveVideoRoot.localPosition = new Vector2(0, moveY);
                });
        }

        /// <summary>
        /// DOTween's Kill does not run OnComplete by default, so no completion callback removes
        /// killed tweens from the list; it is cleared here instead. Finishing callbacks chained in
        /// HideButtons and ShowButtons are dropped together with their tweens.
        /// </summary>
        void StopTween()
        {
            foreach (var Lst in BtnTweenerLst)
            {
                Lst.Kill();
            }
            BtnTweenerLst.Clear();
        }

        /// <summary>
        /// 添加UI事件
        /// </summary>
        void AddClickListener()
        {
            m_HistoryButton.onClick.AddListener(HanldeHistoryButtonClick);
            m_RuleButton.onClick.AddListener(HanldeRuleButtonClick);
            m_RecordButton.onClick.AddListener(HanldeRecordButtonClick);
            m_PaymentButton.onClick.AddListener(HandlePaymengButtonClick);

            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // A fresh copy of the loop variable for each iteration, so each lambda keeps its
                // own button index. OneChips[j] is read at click time, so values set later by Init
                // are still picked up.
                int j = i;
                mBetChipsButtonsK[j].onClick.AddListener(() => OnBetChipsButtonClick(true, mBetChipsButtonsK[j], OneChips[j], j));
            }
            mConfirmButtonH.onClick.AddListener(HandleConfirmButtonClick);
            mConfirmButtonV.onClick.AddListener(HandleConfirmButtonClick);
            mClearButtonH.onClick.AddListener(HandleClearButtonClick);
            mClearButtonV.onClick.AddListener(HandleClearButtonClick);
            mSameButtonH.onClick.AddListener(HanldleSameButtonClick);
            mSameButtonV.onClick.AddListener(HanldleSameButtonClick);
            mUndoButtonH.onClick.AddListener(HandleUndoButtonClick);
            mUndoButtonV.onClick.AddListener(HandleUndoButtonClick);
            mBet2xButtonH.onClick.AddListener(Handle2XButtonClick);
            mBet2xButtonV.onClick.AddListener(Handle2XButtonClick);
            mLeaveButton.onClick.AddListener(HandleLeaveButtonClick);
        }
        /// <summary>
        /// The chip buttons use anonymous lambdas that cannot be removed by reference, so their
        /// lists, like those of the action and leave buttons, are emptied with RemoveAllListeners.
        /// The four data buttons remove their named handlers.
        /// </summary>
        void RemoveClickListener()
        {
            m_RecordButton.onClick.RemoveListener(HanldeRecordButtonClick);
            m_HistoryButton.onClick.RemoveListener(HanldeHistoryButtonClick);
            m_RuleButton.onClick.RemoveListener(HanldeRuleButtonClick);
            m_PaymentButton.onClick.RemoveListener(HandlePaymengButtonClick);

            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].onClick.RemoveAllListeners();
            }
            mConfirmButtonH.onClick.RemoveAllListeners();
            mConfirmButtonV.onClick.RemoveAllListeners();
            mClearButtonH.onClick.RemoveAllListeners();
            mClearButtonV.onClick.RemoveAllListeners();
            mBet2xButtonH.onClick.RemoveAllListeners();
            mBet2xButtonV.onClick.RemoveAllListeners();
            mSameButtonH.onClick.RemoveAllListeners();
            mSameButtonV.onClick.RemoveAllListeners();
            mUndoButtonH.onClick.RemoveAllListeners();
            mUndoButtonV.onClick.RemoveAllListeners();
            mLeaveButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// 下注筹码按钮点击
        /// </summary>
        void OnBetChipsButtonClick(bool isTween, Button targetBtn, long oneChips, int curIndex)
        {
            // isTween is true for a user click, which animates the change, and false for the call
            // from Init, which sets positions directly. Trace: with chip 2 raised, clicking chip 4
            // raises button 4 and its label to BetJumpY (15) and lowers button 2 and its label to
            // 0. When the lowering tween ends, PreJumpedChipsBtnIndex becomes 2 and
            // CurJumpedChipsBtnIndex becomes 4. The sound at the end plays on every call,
            // including the one from Init.
            if (isTween)
            {
                //重复点击的时候，打开输入页面
                if (CurJumpedChipsBtnIndex == curIndex)
                {
                    // Clicking the chip that is already raised does nothing, except for the last
                    // (custom) chip, which reopens the amount page so a new value can be entered.
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                else//当前跳起来的不为自己则先设置当前跳起来的下沉，在点击的跳起来
                {
                    LetBetChipMoveY(targetBtn.gameObject, BetJumpY);
                    LetBetChipMoveY(mBetChipsButtonsTextK[curIndex].transform.parent.gameObject, BetJumpY);
                    //首次点击
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        // On the first click there is nothing to lower, so the indices change at
                        // once and the previous index stays -1.
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = curIndex;
                    }
                    else
                    {
                        // The old chip is lowered, and the indices change only in the lowering
                        // tween's callback. For the BetJumpTime (0.01 s) in between,
                        // CurJumpedChipsBtnIndex still names the old chip.
                        LetBetChipMoveY(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                        Tweener tr = LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0).OnComplete(delegate()
                        {
                            // A custom chip that is being lowered loses its amount label and shows
                            // "?" again. InputChipsClose relies on that "?" to tell whether an
                            // amount was entered since the custom chip was raised.
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
                            }
                            UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = curIndex;
                        });
                    }
                    // The custom chip sets no chip value here; the root keeps the previous chip's
                    // value until InputChipsCount receives an amount from the input page.
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                    else
                    {
                        UIGame13Root.Instances.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            else
            {
                // Direct path used by Init. CurJumpedChipsBtnIndex is -1 after Init, so the clamp
                // turns it into 0: button 0 and its label are lowered before the target is raised,
                // which covers button 0 being skipped by Init's reset loop.
                if (CurJumpedChipsBtnIndex != curIndex)
                {
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);
                    Vector3 tempPos = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition;
                    // The lowered label reuses the X of its button, and the raised label takes the
                    // X of the target button, so each label must share its button's local X.
                    mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(tempPos.x, 0);
                    mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(tempPos.x, 0);

                    tempPos = targetBtn.GetComponent<RectTransform>().localPosition;
                    targetBtn.GetComponent<RectTransform>().localPosition = new Vector3(tempPos.x, BetJumpY);
                    mBetChipsButtonsTextK[curIndex].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(tempPos.x, BetJumpY);
                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = curIndex;
                    // A custom chip preselected here keeps its "?" label and sets no chip value.
                    if (curIndex != mBetChipsButtonsK.Length - 1)
                    {
                        UIGame13Root.Instances.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CHIPS));
        }
        /// <summary>
        /// Callback for an amount confirmed on the input page: the amount becomes the root's chip
        /// value and the label of the last chip button. Values of 1000 and up are formatted by
        /// UIGame13Config.GetKg; smaller ones are shown as plain digits, so 500 becomes "500".
        /// </summary>
        void InputChipsCount(long chipsCount)
        {
            UIGame13Root.Instances.SetOneChips(chipsCount);
            if (chipsCount >= 1000)
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = UIGame13Config.GetKg(chipsCount);
                UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
            else
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "" + chipsCount;
                UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
        }
        /// <summary>
        /// Callback for closing the input page; it acts only while the custom chip is raised. If
        /// its label still reads "?", no amount was entered, so the custom chip and its label drop
        /// to 0 and the previously raised chip goes back up. No chip value is set, because the
        /// custom click did not change the root's value in this class.
        /// </summary>
        void InputChipsClose(long chipsCount)
        {
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                Text curBtnText = mBetChipsButtonsTextK[CurJumpedChipsBtnIndex];
                if (curBtnText.text.CompareTo("?") == 0)//如果文本是？则恢复上次的值
                {
                    LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0);
                    LetBetChipMoveY(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                    LetBetChipMoveY(mBetChipsButtonsK[PreJumpedChipsBtnIndex].gameObject, BetJumpY);
                    LetBetChipMoveY(mBetChipsButtonsTextK[PreJumpedChipsBtnIndex].transform.parent.gameObject, BetJumpY);
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                }
                else//如果文本不是？则使用当前值
                {

                }
            }
        }

        /// <summary>
        /// 筹码按钮Y轴移动
        /// </summary>
        /// <param name="target"></param>
        /// <param name="moveY"></param>
        Tweener LetBetChipMoveY(GameObject target, float moveY)
        {
            // Moves a chip button or label to a local Y over BetJumpTime, registers the tween in
            // BtnTweenerLst and returns it to the caller.
            Tweener tr = null;
            tr = target.transform.DOLocalMoveY(moveY, BetJumpTime).OnComplete(delegate()
             {
                 // Sets the final Y exactly and keeps the current X. tr is captured by reference
                 // and already holds the tween by the time this callback runs, so the right entry
                 // is removed.
                 target.transform.localPosition = new Vector3(target.transform.localPosition.x, moveY);
                 BtnTweenerLst.Remove(tr);
             });
            BtnTweenerLst.Add(tr);
            return tr;
        }

        /// <summary>
        /// Same bookkeeping as LetBetChipMoveY, for a whole panel moving on both axes over
        /// UIGame13Config.TweenTime. No final position is set here; callers fix the end state with
        /// SetMoveRectransformPst.
        /// </summary>
        Tweener LetTfMove(RectTransform targetTf, Vector2 endValue)
        {
            Tweener tn = null;
            tn = targetTf.DOLocalMove(endValue, UIGame13Config.TweenTime).OnComplete(delegate()
            {
                BtnTweenerLst.Remove(tn);
            });
            BtnTweenerLst.Add(tn);
            return tn;
        }

        /// <summary>
        /// isHide true tints the undo, clear, double and confirm buttons and their labels with the
        /// grey, semi-transparent colour, and false restores opaque white. The repeat button is
        /// left to SetSameGameButtonShow.
        /// </summary>
        void SetAllButtonsAlpha(bool isHide)
        {
            Color hideColor = isHide ? m_GrayButtonColor : new Color(1, 1, 1, 1);
            mUndoButtonH.GetComponent<Image>().color = hideColor;
            mUndoButtonTextH.color = hideColor;
            mUndoButtonV.GetComponent<Image>().color = hideColor;
            mUndoButtonTextV.color = hideColor;

            mClearButtonH.GetComponent<Image>().color = hideColor;
            mClearButtonTextH.color = hideColor;
            mClearButtonV.GetComponent<Image>().color = hideColor;
            mClearButtonTextV.color = hideColor;

            mBet2xButtonH.GetComponent<Image>().color = hideColor;
            mBet2xButtonTextH.color = hideColor;
            mBet2xButtonV.GetComponent<Image>().color = hideColor;
            mBet2xButtonTextV.color = hideColor;

            mConfirmButtonH.GetComponent<Image>().color = hideColor;
            mConfirmButtonTextH.color = hideColor;
            mConfirmButtonV.GetComponent<Image>().color = hideColor;
            mConfirmButtonTextV.color = hideColor;
        }

        /// <summary>
        /// isReset false puts every moving panel at its hidden offset from UIGame13Config, and true
        /// puts them all back at local zero, the on-screen layout. HideButtons and ShowButtons call
        /// it before tweening to fix the start point and again in a completion callback to fix the
        /// end point.
        /// </summary>
        void SetMoveRectransformPst(bool isReset)
        {
            if (isReset == false)
            {
                mMoveTfBgH.localPosition = new Vector2(0, UIGame13Config.MoveBgYH);
                mMoveTfBgV.localPosition = new Vector2(0, UIGame13Config.MoveBGYV);

                mMoveTfBtnBetH.localPosition = new Vector2(0, UIGame13Config.MoveBtnBetYH);
                mMoveTfBtnTextH.localPosition = new Vector2(0, UIGame13Config.MoveBtnBetYH);
                mMoveTfBtnBetV.localPosition = new Vector2(UIGame13Config.MoveBtnBetXV, 0);
                mMoveTfBtnTextV.localPosition = new Vector2(UIGame13Config.MoveBtnBetXV, 0);

                mMoveTfBtnChip.localPosition = new Vector2(0, UIGame13Config.MoveBtnChips);
                mMoveTfBtnChipText.localPosition = new Vector2(0, UIGame13Config.MoveBtnChips);
            }
            else
            {
                mMoveTfBgH.localPosition = Vector2.zero;
                mMoveTfBgV.localPosition = Vector2.zero;

                mMoveTfBtnBetH.localPosition = Vector2.zero;
                mMoveTfBtnTextH.localPosition = Vector2.zero;
                mMoveTfBtnBetV.localPosition = Vector2.zero;
                mMoveTfBtnTextV.localPosition = Vector2.zero;

                mMoveTfBtnChip.localPosition = Vector2.zero;
                mMoveTfBtnChipText.localPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// isHide deactivates every moving panel. Hide and show slides first reactivate them, so
        /// the panels stay visible while they move.
        /// </summary>
        void SetButtonHide(bool isHide)
        {
            mMoveTfBgH.gameObject.SetActive(!isHide);
            mMoveTfBgV.gameObject.SetActive(!isHide);

            mMoveTfBtnBetH.gameObject.SetActive(!isHide);
            mMoveTfBtnTextH.gameObject.SetActive(!isHide);
            mMoveTfBtnBetV.gameObject.SetActive(!isHide);
            mMoveTfBtnTextV.gameObject.SetActive(!isHide);
            mMoveTfBtnChip.gameObject.SetActive(!isHide);
            mMoveTfBtnChipText.gameObject.SetActive(!isHide);
        }

        /// <summary>
        /// isFail false disables the confirm, clear, undo and double buttons in both layouts and
        /// greys them; true enables them and restores their colour. Disabling the Button component
        /// stops it from handling clicks while the object stays visible.
        /// </summary>
        void SetButtonShowWithoutSameButton(bool isFail)
        {
            if (isFail == false)
            {
                mConfirmButtonH.enabled = false;
                mConfirmButtonV.enabled = false;
                mClearButtonH.enabled = false;
                mClearButtonV.enabled = false;
                mUndoButtonH.enabled = false;
                mUndoButtonV.enabled = false;
                mBet2xButtonH.enabled = false;
                mBet2xButtonV.enabled = false;
                SetAllButtonsAlpha(true);
            }
            else
            {
                mConfirmButtonH.enabled = true;
                mConfirmButtonV.enabled = true;
                mClearButtonH.enabled = true;
                mClearButtonV.enabled = true;
                mUndoButtonH.enabled = true;
                mUndoButtonV.enabled = true;
                mBet2xButtonH.enabled = true;
                mBet2xButtonV.enabled = true;
                SetAllButtonsAlpha(false);
            }
        }

        /// <summary>
        /// Same enable-and-tint logic for the repeat button alone, which the bet phases set apart
        /// from the other action buttons.
        /// </summary>
        void SetSameGameButtonShow(bool isShow)
        {
            mSameButtonH.enabled = isShow;
            mSameButtonV.enabled = isShow;
            Color sameBtnCol = isShow ? Color.white : m_GrayButtonColor;
            mSameButtonH.GetComponent<Image>().color = sameBtnCol;
            mSameButtonTextH.color = sameBtnCol;
            mSameButtonV.GetComponent<Image>().color = sameBtnCol;
            mSameButtonTextV.color = sameBtnCol;
        }

        #region OnClick
        /// <summary>
        /// 确认按钮点击
        /// </summary>
        void HandleConfirmButtonClick()
        {
            // Each handler forwards its action to the root singleton and then plays the click
            // sound; the H and V copies of a button share one handler.
            UIGame13Root.Instances.SendConfirmBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }

        /// <summary>
        /// 清除按钮点击
        /// </summary>
        void HandleClearButtonClick()
        {
            UIGame13Root.Instances.SendClearBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }

        /// <summary>
        /// 撤销按钮点击
        /// </summary>
        void HandleUndoButtonClick()
        {
            UIGame13Root.Instances.SendUndoBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }

        /// <summary>
        /// 相同按钮点击
        /// </summary>
        void HanldleSameButtonClick()
        {
            UIGame13Root.Instances.SendSameBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }

        /// <summary>
        /// 2倍按钮点击
        /// </summary>
        void Handle2XButtonClick()
        {
            UIGame13Root.Instances.Send2XBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }       
        /// <summary>
        /// 付款按钮
        /// </summary>
        void HandlePaymengButtonClick()
        {
            // The four data-page buttons share SendDataRequest and differ only in the enButtonType
            // passed.
            UIGame13Root.Instances.SendDataRequest(enButtonType.Payment,true);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }
        /// <summary>
        /// 历史按钮
        /// </summary>
        void HanldeHistoryButtonClick()
        {
            UIGame13Root.Instances.SendDataRequest(enButtonType.History,true);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }

        /// <summary>
        /// 规则按钮
        /// </summary>
        void HanldeRuleButtonClick()
        {
            UIGame13Root.Instances.SendDataRequest(enButtonType.Rule,true);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }
        /// <summary>
        /// 记录按钮
        /// </summary>
        void HanldeRecordButtonClick()
        {
            UIGame13Root.Instances.SendDataRequest(enButtonType.Record,true);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }

        /// <summary>
        /// 离开按钮
        /// </summary>
        void HandleLeaveButtonClick()
        {
            UIGame13Root.Instances.SendLeaveRequest();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CLICK));
        }
        #endregion

        /// <summary>
        /// Resets the chip row; a non-null oneChips replaces the chip values. Running tweens are
        /// killed and no chip is marked raised. Buttons 1 and up are set back to Y 0, with button 0
        /// handled by the final call. The action buttons start disabled, the repeat button
        /// included.
        /// </summary>
        public void Init(int[] oneChips)
        {
            if (oneChips != null)
                OneChips = oneChips;
            StopTween();
            CurJumpedChipsBtnIndex = -1;
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                Vector3 tempPos = mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(tempPos.x, 0);
                mBetChipsButtonsTextK[i].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(tempPos.x, 0);
            }
            mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
            UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
            int firstIndex = 0;

            // Entries below OneChips.Length - 1 get value labels; buttons past that, the last one
            // included, get "?". Values under the root's CurMinBlindForChips are then greyed and
            // disabled.
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                if (i < OneChips.Length - 1)
                {
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsTextK[i].text = UIGame13Config.GetKg(OneChips[i]);
                        // Every value is restored to white and enabled here; the check below
                        // greys the ones under the minimum again.
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(1, 1, 1);
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[i], 18);
                    }
                    else
                    {
                        mBetChipsButtonsTextK[i].text = OneChips[i] + "";
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(1, 1, 1);
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[i], 18);
                    }
                    if (OneChips[i] < UIGame13Root.Instances.CurMinBlindForChips)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(0.45490196f, 0.45490196f, 0.45490196f);
                        mBetChipsButtonsK[i].enabled = false;
                        // firstIndex counts the disabled values, so it names the first allowed
                        // chip only when the values rise, as they do in the default array. For
                        // example, with a minimum of 5000 the 1000 chip is greyed, firstIndex
                        // becomes 1 and the 5000 chip is preselected.
                        firstIndex++;
                    }
                }
                else
                {
                    mBetChipsButtonsTextK[i].text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    UIGame13Config.AutoFixTextSize(mBetChipsButtonsTextK[i], 18);
                }
            }
            // Preselects that chip without animation. Unless it is the last button, this also
            // makes its value the root's chip value.
            OnBetChipsButtonClick(false, mBetChipsButtonsK[firstIndex], OneChips[firstIndex], firstIndex);
        }

        /// <summary>
        /// Resets all four data buttons to the unselected sprite, then gives the selected sprite to
        /// the one matching type; any other type leaves all four unselected.
        /// </summary>
        internal void ShowDataClickImg(enButtonType type)
        {
            m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
            m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
            m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
            m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
            switch (type)
            {
                case enButtonType.History:
                    m_HistoryButton.GetComponent<Image>().sprite = mOnClickSprite;
                    m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
                    break;
                case enButtonType.Rule:
                    m_RuleButton.GetComponent<Image>().sprite = mOnClickSprite;
                    m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
                    break;
                case enButtonType.Record:
                    m_RecordButton.GetComponent<Image>().sprite = mOnClickSprite;
                    m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
                    break;
                case enButtonType.Payment:
                    m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mOnClickSprite;
                    break;
            }
        }
        /// <summary>
        /// Bet-phase presets: start enables only the repeat button, mid enables every action button
        /// except repeat, and end disables them all. The chip buttons are not touched.
        /// </summary>
        public void SetStartBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(true);
        }
        public void SetMidBetButtonShow()
        {
            SetButtonShowWithoutSameButton(true);
            SetSameGameButtonShow(false);
        }
        public void SetEndBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// Closes the input page and slides the panels off screen. Earlier tweens are killed first,
        /// so a show still in progress cannot finish after this. With isTween, the panels are
        /// placed at zero and activated, and all of them tween over the same TweenTime. Only the
        /// horizontal background tween's completion then sets the exact hidden offsets and
        /// deactivates the panels. Without isTween, the end state is set at once.
        /// </summary>
        public void HideButtons(bool isTween = true)
        {
            mInputChips.gameObject.SetActive(false);
            IsHideButton = true;
            StopTween();
            if (isTween)
            {
                SetMoveRectransformPst(true);
                SetButtonHide(false);
                LetTfMove(mMoveTfBgH, new Vector2(0, UIGame13Config.MoveBgYH)).OnComplete(delegate()
                {
                    SetMoveRectransformPst(false);
                    SetButtonHide(true);
                });
                LetTfMove(mMoveTfBgV, new Vector2(0, UIGame13Config.MoveBGYV));

                LetTfMove(mMoveTfBtnBetV, new Vector2(UIGame13Config.MoveBtnBetXV, 0));
                LetTfMove(mMoveTfBtnTextV, new Vector2(UIGame13Config.MoveBtnBetXV, 0));

                LetTfMove(mMoveTfBtnBetH, new Vector2(0, UIGame13Config.MoveBgYH));
                LetTfMove(mMoveTfBtnTextH, new Vector2(0, UIGame13Config.MoveBgYH));

                LetTfMove(mMoveTfBtnChip, new Vector2(0, UIGame13Config.MoveBtnChips));
                LetTfMove(mMoveTfBtnChipText, new Vector2(0, UIGame13Config.MoveBtnChips));
            }
            else
            {
                SetMoveRectransformPst(false);
                SetButtonHide(true);
            }
        }

        /// <summary>
        /// Reverse of HideButtons: the panels start at their hidden offsets, are activated and
        /// slide to zero, and the horizontal background tween's completion sets every panel exactly
        /// at zero. The input page is left as it is.
        /// </summary>
        public void ShowButtons(bool isTween = true)
        {
            IsHideButton = false;
            StopTween();
            if (isTween)
            {
                SetMoveRectransformPst(false);
                SetButtonHide(false);
                LetTfMove(mMoveTfBgH, Vector2.zero).OnComplete(delegate()
                {
                    SetMoveRectransformPst(true);
                    SetButtonHide(false);
                });
                LetTfMove(mMoveTfBgV, Vector2.zero);
                LetTfMove(mMoveTfBtnBetH, Vector2.zero);
                LetTfMove(mMoveTfBtnTextH, Vector2.zero);
                LetTfMove(mMoveTfBtnBetV, Vector2.zero);
                LetTfMove(mMoveTfBtnTextV, Vector2.zero);
                LetTfMove(mMoveTfBtnChip, Vector2.zero);
                LetTfMove(mMoveTfBtnChipText, Vector2.zero);
            }
            else
            {
                SetMoveRectransformPst(true);
                SetButtonHide(false);
            }
        }
    }
}
