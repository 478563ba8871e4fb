/*
 * Drives the betting toolbar of a table screen: a row of chip buttons, the undo, clear, same,
 * double and confirm action pairs (horizontal and vertical layout copies), the history, rule and
 * payment tabs, and a leave button. MyStart wires the input-chips popup and every click listener,
 * and Init then rebuilds the chip labels from a value array and raises the first usable chip.
 * Clicks are turned into calls on the UIGame12Root singleton, while the raised chip's index is
 * kept in CurJumpedChipsBtnIndex and PreJumpedChipsBtnIndex so the custom-amount popup can hand
 * the selection back when closed. Every DOTween tween is recorded in BtnTweenerLst so StopTween
 * can kill it before a new layout change starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
    public class UIGame12TableButtons : MonoBehaviour
    {
        [SerializeField]
        Text[] mBetChipsButtonsTextK;
        [SerializeField]
        Text mUndoButtonTextH;
        [SerializeField]
        Text mUndoButtonTextV;
        [SerializeField]
        Text mClearButtonTextH;
        [SerializeField]
        Text mClearButtonTextV;
        [SerializeField]
        Text mSameButtonTextH;
        [SerializeField]
        Text mSameButtonTextV;
        [SerializeField]
        Text mBet2xButtonTextH;
        [SerializeField]
        Text mBet2xButtonTextV;
        [SerializeField]
        Text mConfirmButtonTextH;
        [SerializeField]
        Text mConfirmButtonTextV;
        [SerializeField]
        Button[] mBetChipsButtonsK;
        [SerializeField]
        Button mUndoButtonH;
        [SerializeField]
        Button mUndoButtonV;
        [SerializeField]
        Button mClearButtonH;
        [SerializeField]
        Button mClearButtonV;
        [SerializeField]
        Button mSameButtonH;
        [SerializeField]
        Button mSameButtonV;
        [SerializeField]
        Button mBet2xButtonH;
        [SerializeField]
        Button mBet2xButtonV;
        [SerializeField]
        Button mConfirmButtonH;
        [SerializeField]
        Button mConfirmButtonV;
        [SerializeField]
        Button m_HistoryButton;   //历史按钮
        [SerializeField]
        Button m_RuleButton;      //规则按钮
        [SerializeField]
        Button m_PaymentButton;   //派彩按钮
        [SerializeField]
        Button mLeaveButton;  //返回
        [SerializeField]
        Button mVedioPlayButton;
        [SerializeField]
        Button mVedioStopButton;
        [SerializeField]
        Button mLiveStreamButtom;
        [SerializeField]
        UIGame12TableInputChips mInputChips;
        [SerializeField]
        Sprite mOnClickSprite;
        [SerializeField]
        Sprite mNoClickSprite;
        [SerializeField]
        Sprite m_OnClickSpriteV;
        [SerializeField]
        Sprite m_NoClickSpriteV;

        /// <summary>
        /// Tint for disabled buttons, 92/255 (about 0.36) on each colour channel at full alpha.
        /// </summary>
        Color m_GrayButtonColor = new Color(92.0f/255.0f,92.0f/255.0f,92.0f/255.0f,1.0f);
        [SerializeField]
        RectTransform mMoveTfBgH;
        [SerializeField]
        RectTransform mMoveTfBgV;
        [SerializeField]
        RectTransform mMoveTfBtnBetH;
        [SerializeField]
        RectTransform mMoveTfBtnBetV;
        [SerializeField]
        RectTransform mMoveTfBtnTextH;
        [SerializeField]
        RectTransform mMoveTfBtnTextV;
        [SerializeField]
        RectTransform mMoveTfBtnChip;
        [SerializeField]
        RectTransform mMoveTfBtnChipText;

        bool IsHideButton;
        /// <summary>
        /// Entry i is the stake for chip button i, and the click lambdas and Init index it by
        /// button position, so it needs at least as many entries as mBetChipsButtonsK has buttons;
        /// Init can replace the whole array.
        /// </summary>
        long[] OneChips = new long[] { 1000, 5000, 10000, 50000, 100000, 500000, -1 };//-1是自定义最后要计算

        /// <summary>
        /// Local Y, in units, that a selected chip and its label are lifted to; an unselected chip
        /// sits at Y 0.
        /// </summary>
        float BetJumpY = 15.0f;
        /// <summary>
        /// Duration in seconds of the chip lift and drop tweens; it is short enough that the move
        /// is close to instant.
        /// </summary>
        float BetJumpTime = 0.01f;
        /// <summary>
        /// Index of the currently raised chip button, with -1 meaning none; PreJumpedChipsBtnIndex
        /// keeps the earlier one so a cancelled custom entry can return to it.
        /// </summary>
        int CurJumpedChipsBtnIndex = -1;
        int PreJumpedChipsBtnIndex = -1;
        /// <summary>
        /// Tweens that are still running, each removing itself from the list when it completes, so
        /// StopTween can kill whatever is in progress.
        /// </summary>
        List<Tweener> BtnTweenerLst = new List<Tweener>();
        float CurButtonShowTime = 0f;
        readonly float VedioButtonShowTime = 10f;
        bool IsVedioButtonShow = false;
        Tweener VideoButtonTweener;
        /// <summary>
        /// Local Y given to the video button group's parent at start, placing it 50 units below its
        /// origin.
        /// </summary>
        readonly float VideoButtonHideY = -50f;
        /// <summary>
        /// Must run before the buttons are used: it sets up the chip-input popup and its callbacks,
        /// hides the popup, and registers every click listener. The popup is initialised before its
        /// callbacks are assigned and is then deactivated, so it only shows when the custom chip
        /// opens it.
        /// </summary>
        public void MyStart()
        {
            mInputChips.Init();
            mInputChips.onInputOk = InputChipsCount;
            mInputChips.onInputClose = InputChipsClose;
            mInputChips.gameObject.SetActive(false);
            AddClickListener();
            mVedioPlayButton.transform.parent.localPosition = new Vector2(0, VideoButtonHideY);
        }

        /// <summary>
        /// RemoveClickListener runs first because it reads the button fields that the lines after
        /// it set to null; in the other order it would throw a NullReferenceException.
        /// </summary>
        private void OnDestroy()
        {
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
            m_PaymentButton = null;
            m_RuleButton = null;
            mInputChips = null;
            mOnClickSprite = null;
            mNoClickSprite = null;
            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnTextH = null;
            mMoveTfBtnTextV = null;
            mMoveTfBtnChip = null;
            mMoveTfBtnChipText = null;
            BtnTweenerLst = null;

            mVedioPlayButton = null;
            mVedioStopButton = null;
            mLiveStreamButtom = null;
        }
        bool ShowLiveOffText = false;
        private void Update()
        {
        }

        #region TweenAboutFunctions
        /// <summary>
        /// Kill(false) stops each tween where it is without running its OnComplete callback, so no
        /// callback removes entries from the list while the loop walks it; the list is cleared
        /// afterwards in one step.
        /// </summary>
        void StopTween()
        {
            foreach(var tn in BtnTweenerLst)
            {
                tn.Kill(false);
            }
            BtnTweenerLst.Clear();
        }
        #endregion
        #region ButtonListener

        /// <summary>
        /// Registers every click handler; both layout copies of each action button share one
        /// handler, so a click in either orientation does the same thing.
        /// </summary>
        void AddClickListener()
        {
            m_HistoryButton.onClick.AddListener(HanldeHistoryButtonClick);
            m_PaymentButton.onClick.AddListener(HandlePaymengButtonClick);
            m_RuleButton.onClick.AddListener(HanldeRuleButtonClick);
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // A copy of i made per iteration so each lambda keeps its own button index; the
                // value in OneChips is read at click time, so an array later passed to Init is
                // seen by these listeners.
                var curIndex = i;
                mBetChipsButtonsK[curIndex].onClick.AddListener(() =>
                {
                    OnBetChipsButtonClick(true, mBetChipsButtonsK[curIndex], OneChips[curIndex], curIndex);
                });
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
        /// Removes by handler from the three tab buttons and clears every listener on the rest,
        /// including the lambdas added for the chip buttons, which cannot be removed by reference.
        /// </summary>
        void RemoveClickListener()
        {
            m_HistoryButton.onClick.RemoveListener(HanldeHistoryButtonClick);
            m_PaymentButton.onClick.RemoveListener(HandlePaymengButtonClick);
            m_RuleButton.onClick.RemoveListener(HanldeRuleButtonClick);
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
            mVedioPlayButton.onClick.RemoveAllListeners();
            mVedioStopButton.onClick.RemoveAllListeners();
            mLiveStreamButtom.onClick.RemoveAllListeners();
            
        }
        /// <summary>
        /// Selects chip curIndex. With isTween true (a real click) the chip is lifted by tween and
        /// the old one dropped; with isTween false (Init) positions are set at once. The last
        /// button is the custom amount: selecting it opens the input popup rather than setting a
        /// stake, and the stake is set later by InputChipsCount. The chip sound plays on every
        /// path.
        /// </summary>
        void OnBetChipsButtonClick(bool isTween,Button targetBtn, long oneChips,int curIndex)
        {
            if (isTween)
            {
                // Clicking the chip that is already raised only matters for the custom chip, which
                // opens the popup again so the amount can be changed.
                if (CurJumpedChipsBtnIndex == curIndex)
                {
                    //如果是自定义的筹码
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                else
                {
                    LetBetChipMoveY(targetBtn.gameObject, BetJumpY);
                    LetBetChipMoveY(mBetChipsButtonsTextK[curIndex].transform.parent.gameObject, BetJumpY);
                    // No chip was raised yet, so the new index is recorded at once and there is
                    // nothing to lower.
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = curIndex;
                    }
                    else
                    {
                        LetBetChipMoveY(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                        // The old chip is lowered first, and the indexes only move to the new chip
                        // once that drop finishes, BetJumpTime later; until then
                        // CurJumpedChipsBtnIndex still names the old chip.
                        LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0).OnComplete(() => {
                            // When the chip being left is the custom one, its label goes back to
                            // "?", so a custom amount is not shown once another chip is picked.
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
                            }
                            UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = curIndex;
                        });
                    }
                    //如果是自定义的筹码
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                    else
                    {
                        // Non-custom chips set the stake right away from OneChips, for example
                        // index 2 of the default array gives 10000.
                        UIGame12Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            else
            {
                if (CurJumpedChipsBtnIndex != curIndex)
                {
                    // After Init sets the index to -1, Clamp turns it into 0, so the first button
                    // is the one put back to Y 0 before the target is raised.
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);
                    var curPos = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition;
                    mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(curPos.x, 0);
                    mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(curPos.x, 0);

                    curPos = targetBtn.GetComponent<RectTransform>().localPosition;
                    targetBtn.GetComponent<RectTransform>().localPosition = new Vector3(curPos.x, BetJumpY);
                    mBetChipsButtonsTextK[curIndex].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(curPos.x, BetJumpY);
                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = curIndex;
                    // As in the tweened path, the custom chip sets no stake here; Init only
                    // reaches this with the custom index when every listed chip is below the
                    // minimum.
                    if (curIndex != mBetChipsButtonsK.Length - 1)
                    {
                        UIGame12Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CHIPS));
        }
        /// <summary>
        /// Popup confirm callback: the entered amount becomes the stake, and the custom chip's
        /// label shows it, formatted by GetKg from 1000 up and as plain digits below, for example
        /// 500 gives "500".
        /// </summary>
        void InputChipsCount(long chipsCount)
        {
            UIGame12Root.Instance.SetOneChips(chipsCount);
            if (chipsCount >= 1000)
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = UIGame12Config.GetKg(chipsCount);
                UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
            else
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = chipsCount+"";
                UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
        }
        /// <summary>
        /// Popup close callback. When the custom chip is raised and its label is still "?", meaning
        /// no amount was confirmed, the custom chip is lowered and the chip raised before it is
        /// lifted again. The stake is left alone, because choosing the custom chip never set one.
        /// </summary>
        void InputChipsClose(long chipsCount)
        {
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                var curShowText = mBetChipsButtonsTextK[CurJumpedChipsBtnIndex];
                if (curShowText.text.CompareTo("?") == 0)
                {
                    LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0);
                    LetBetChipMoveY(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                    LetBetChipMoveY(mBetChipsButtonsK[PreJumpedChipsBtnIndex].gameObject, BetJumpY);
                    LetBetChipMoveY(mBetChipsButtonsTextK[PreJumpedChipsBtnIndex].transform.parent.gameObject, BetJumpY);
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                }
            }
        }
        #endregion
        #region TableButtonsRelated

        /// <summary>
        /// Tweens the object's local Y to moveY and, on completion, sets the exact final position
        /// and drops the tween from BtnTweenerLst. The tween is returned so callers can chain their
        /// own callback.
        /// </summary>
        Tweener LetBetChipMoveY(GameObject target, float moveY)
        {
            Tweener tr = null;
            tr = target.transform.DOLocalMoveY(moveY, BetJumpTime).OnComplete(() =>
            {
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, moveY);
                BtnTweenerLst.Remove(tr);
            });
            BtnTweenerLst.Add(tr);
            return tr;
        }

        /// <summary>
        /// Moves a panel to endValue over UIGame12Config.TweenTime, recording the tween in
        /// BtnTweenerLst until it completes so StopTween can stop it.
        /// </summary>
        Tweener LetTfMove(RectTransform targetTf, Vector2 endValue)
        {
            Tweener tn = null;
            tn = targetTf.DOLocalMove(endValue, UIGame12Config.TweenTime).OnComplete(() => {
                BtnTweenerLst.Remove(tn);
            });
            BtnTweenerLst.Add(tn);
            return tn;
        }
        /// <summary>
        /// Shows or hides child 1 of each action button's parent, an overlay over disabled buttons,
        /// for undo, clear, double and confirm in both layouts. The same button is handled by
        /// SetSameGameButtonShow.
        /// </summary>
        void SetAllButtonsAlpha(bool isHide)
        {
            Color targetColor = isHide ? m_GrayButtonColor : new Color(1,1,1,1);
            mUndoButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mUndoButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mClearButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mClearButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mBet2xButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mBet2xButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mConfirmButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(isHide);
            mConfirmButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(isHide);

        }
        /// <summary>
        /// isReset true puts every movable panel at its shown position, the local origin. false
        /// puts them at their hidden offsets from UIGame12Config: horizontal panels move along Y
        /// and the vertical bet-button panels along X.
        /// </summary>
        void SetMoveRectransformPst(bool isReset)
        {
            if (!isReset)
            {
                mMoveTfBgH.localPosition = new Vector2(0, UIGame12Config.MoveBgYH);
                mMoveTfBgV.localPosition = new Vector2(0, UIGame12Config.MoveBGYV);
                mMoveTfBtnBetH.localPosition = new Vector2(0, UIGame12Config.MoveBtnBetYH);
                mMoveTfBtnTextH.localPosition = new Vector2(0, UIGame12Config.MoveBtnBetYH);
                mMoveTfBtnBetV.localPosition = new Vector2(UIGame12Config.MoveBtnBetXV, 0);
                mMoveTfBtnTextV.localPosition = new Vector2(UIGame12Config.MoveBtnBetXV, 0);
                mMoveTfBtnChip.localPosition = new Vector2(0, UIGame12Config.MoveBtnChips);
                mMoveTfBtnChipText.localPosition = new Vector2(0, UIGame12Config.MoveBtnChips);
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
        /// Turns the movable panels' GameObjects on or off together; the hide and show tweens keep
        /// them active while moving and deactivate them only when hidden.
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
        #endregion

        #region ButtonClick
        /// <summary>
        /// false disables the undo, clear, double and confirm buttons in both layouts and shows
        /// their grey overlays, and true enables them and hides the overlays. Setting enabled on a
        /// Button component stops it handling clicks, while the GameObject stays visible.
        /// </summary>
        void SetButtonShowWithoutSameButton(bool isFail)
        {
            if (!isFail)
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
        /// The overlay is shown when the button is not, so its flag is the inverse of isShow.
        /// </summary>
        void SetSameGameButtonShow(bool isShow)
        {
            mSameButtonH.enabled = isShow;
            mSameButtonV.enabled = isShow;
            Color targetColor = isShow ? Color.white : m_GrayButtonColor;
            mSameButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(!isShow);
            mSameButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(!isShow);
        }
        /// <summary>
        /// Every action handler below hands its request to UIGame12Root.Instance and then plays the
        /// click sound; no state in this class changes.
        /// </summary>
        void HandleConfirmButtonClick()
        {
            UIGame12Root.Instance.SendConfirmBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void HandleClearButtonClick()
        {
            UIGame12Root.Instance.SendClearBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void HandleUndoButtonClick()
        {
            UIGame12Root.Instance.SendUndoBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void HanldleSameButtonClick()
        {
            UIGame12Root.Instance.SendSameBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void Handle2XButtonClick()
        {
            UIGame12Root.Instance.Send2XBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        /// <summary>
        /// The second argument passed to SendDataRequest is true for each of the three tab buttons.
        /// </summary>
        void HandlePaymengButtonClick()
        {
            UIGame12Root.Instance.SendDataRequest(enButtonType.Payment, true);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void HanldeHistoryButtonClick()
        {
            UIGame12Root.Instance.SendDataRequest(enButtonType.History, true);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void HanldeRuleButtonClick()
        {
            UIGame12Root.Instance.SendDataRequest(enButtonType.Rule, true);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }

        void HandleLeaveButtonClick()
        {
            UIGame12Root.Instance.SendLeaveRequest();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CLICK));
        }
        #endregion
        #region Proc
        /// <summary>
        /// Rebuilds the toolbar for a new chip set: takes the new values if any were given, stops
        /// running tweens, lowers the chips from the second button on to Y 0, resets the custom
        /// label to "?", disables every action button, and finally selects the first usable chip
        /// without a tween.
        /// </summary>
        public void Init(long[] oneChips)
        {
            if (oneChips != null)
            {
                OneChips = oneChips;
            }
            StopTween();

            // Set to -1 so the untweened selection at the end Clamps it to button 0.
            CurJumpedChipsBtnIndex = -1;
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                var curPos = mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(curPos.x, 0);
                mBetChipsButtonsTextK[i].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(curPos.x, 0);
            }
            mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
            UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
            // Counts the chips below the table minimum. With ascending values, as in the default
            // array, this count is the index of the first usable chip; for example a minimum of
            // 10000 disables 1000 and 5000 and selects index 2.
            int FirstCanUseChipIndex = 0;
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // The last OneChips entry is the custom slot, so only indexes below
                // OneChips.Length - 1 get a fixed value. With the default 7 entries, buttons 0 to
                // 5 are labelled and button 6 gets "?".
                if (i < OneChips.Length - 1)
                {
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsTextK[i].text = UIGame12Config.GetKg(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[i], 18);
                    }
                    else
                    {
                        mBetChipsButtonsTextK[i].text = OneChips[i] + "";
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[i], 18);
                    }   
                    // Chips below CurMinBlindForChips get a grey tint and are disabled after being
                    // set up as usable, so the last assignment wins.
                    if (OneChips[i] < UIGame12Root.Instance.CurMinBlindForChips)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(0.454902f, 0.454902f, 0.454902f);
                        mBetChipsButtonsK[i].enabled = false;
                        FirstCanUseChipIndex++;
                    }
                }
                else
                {
                    mBetChipsButtonsTextK[i].text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    UIGame12Config.AutoFixTextSize(mBetChipsButtonsTextK[i], 18);
                }
            }
            // Selects without a tween, so positions and the stake are correct right away, even
            // while tweens could not run.
            OnBetChipsButtonClick(false, mBetChipsButtonsK[FirstCanUseChipIndex], OneChips[FirstCanUseChipIndex], FirstCanUseChipIndex);

        }

        /// <summary>
        /// The tab buttons act as one selection: all three are first set to the unselected sprite,
        /// then only the one matching type gets the selected sprite. Any other type leaves all
        /// three unselected.
        /// </summary>
        internal void ShowDataClickImg(enButtonType type)
        {
            // In the horizontal scene, where the rule page opens over the side panel, the Rule button does not get the highlight, and the other
            // highlights are left as they are.
            if (UIGame12Root.Instance.GetCurScenceStatus() == enSceneStatus.HorizontalScreen && type == enButtonType.Rule)
            {
                return;
            }
            var onClickImg = mOnClickSprite;
            var noClickImg = mNoClickSprite;
            // The vertical layout has its own sprite pair; every other scene status uses the
            // horizontal sprites.
            if (UIGame12Root.Instance.GetCurScenceStatus() == enSceneStatus.VerticalScreen)
            {
                onClickImg = m_OnClickSpriteV;
                noClickImg = m_NoClickSpriteV;
            }
            m_HistoryButton.GetComponent<Image>().sprite = noClickImg;
            m_PaymentButton.GetComponent<Image>().sprite = noClickImg;
            m_RuleButton.GetComponent<Image>().sprite = noClickImg;

            switch (type)
            {
                case enButtonType.History:
                    m_HistoryButton.GetComponent<Image>().sprite = onClickImg;
                    break;

                case enButtonType.Rule:
                    m_RuleButton.GetComponent<Image>().sprite = onClickImg;
                    break;

                case enButtonType.Payment:
                    m_PaymentButton.GetComponent<Image>().sprite = onClickImg;
                    break;
            }
        }



        /// <summary>
        /// Bet-phase presets: at the start only "same" can be used, while betting the undo, clear,
        /// double and confirm buttons can be used but "same" cannot, and at the end none can.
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
        #endregion

        float ShowTweenTime = 0.3f;
        #region HideAndShowButton
        /// <summary>
        /// Closes the chip popup and stops running tweens first, so an earlier show tween cannot
        /// finish after this one and undo it. With a tween, the panels start at their shown
        /// position, still active, and slide to their hidden offsets; once the horizontal
        /// background arrives, all of them are snapped to the hidden offsets and deactivated.
        /// Without a tween this happens at once.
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
                // Only this tween carries the end-of-move callback, so the snap and deactivation
                // are timed by the horizontal background, which moves over the same TweenTime as
                // the others.
                LetTfMove(mMoveTfBgH, new Vector2(0, UIGame12Config.MoveBgYH)).OnComplete(() =>
                {
                    SetMoveRectransformPst(false); 
                    SetButtonHide(true);
                });
                LetTfMove(mMoveTfBgV, new Vector2(0, UIGame12Config.MoveBGYV));

                LetTfMove(mMoveTfBtnBetV, new Vector2(UIGame12Config.MoveBtnBetXV, 0));
                LetTfMove(mMoveTfBtnTextV, new Vector2(UIGame12Config.MoveBtnBetXV, 0));

                LetTfMove(mMoveTfBtnBetH, new Vector2(0, UIGame12Config.MoveBgYH));
                LetTfMove(mMoveTfBtnTextH, new Vector2(0, UIGame12Config.MoveBgYH));

                LetTfMove(mMoveTfBtnChip, new Vector2(0, UIGame12Config.MoveBtnChips));
                LetTfMove(mMoveTfBtnChipText, new Vector2(0, UIGame12Config.MoveBtnChips));
            }
            else
            {
                SetMoveRectransformPst(false);
                SetButtonHide(true);
            }
            
        }

        /// <summary>
        /// The mirror of HideButtons: the panels start at their hidden offsets but active, slide to
        /// the origin, and are snapped there once the horizontal background's tween finishes. The
        /// chip popup is not opened again.
        /// </summary>
        public void ShowButtons(bool isTween = true)
        {
            IsHideButton = false;
            StopTween();
            if (isTween)
            {
                SetMoveRectransformPst(false);
                SetButtonHide(false);
                LetTfMove(mMoveTfBgH, Vector2.zero).OnComplete(() =>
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
        #endregion
        
    }
}
