/*
 * Drives the betting toolbar of a table screen. It has a row of chip-amount buttons whose last
 * entry opens a custom-amount input page, paired undo, clear, same-bet, double and confirm
 * buttons, four data tabs and a leave button, and each click is forwarded to UIGame7Root.Instance
 * with a click sound. MyStart must run first to wire the input page callbacks and all listeners.
 * Init then loads chip values, greys chips below the root's minimum, resets the phase state and
 * selects the first enabled chip without animation. The selected chip is tracked by
 * CurJumpedChipsBtnIndex and PreJumpedChipsBtnIndex and is shown by raising it BetJumpY units.
 * Every tween created here goes into BtnTweenerLst, so StopTween can kill pending moves before a
 * new hide, show or Init starts.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7TableButtons : MonoBehaviour
    {
        /// <summary>
        /// Chip buttons, matched by index to OneChips. The last button is the custom-amount button:
        /// it shows "?" until an amount is entered, and clicking it opens mInputChips instead of
        /// setting a fixed amount.
        /// </summary>
        [SerializeField]
        private Button[] mBetChipsButtonsK;

        /// <summary>
        /// Each action below exists as an H and a V copy. AddClickListener wires both copies of a
        /// pair to the same handler, and the phase methods enable or disable the two copies
        /// together.
        /// </summary>
        [SerializeField]
        private Button mUndoButtonH;

        [SerializeField]
        private Button mUndoButtonV;

        [SerializeField]
        private Button mClearButtonH;

        [SerializeField]
        private Button mClearButtonV;

        [SerializeField]
        private Button mSameButtonH;

        [SerializeField]
        private Button mSameButtonV;

        [SerializeField]
        private Button mBet2xButtonH;

        [SerializeField]
        private Button mBet2xButtonV;

        [SerializeField]
        private Button mConfirmButtonH;

        [SerializeField]
        private Button mConfirmButtonV;

        [SerializeField]
        private Button mHistoryButton;

        [SerializeField]
        private Button mStatisticButton;

        [SerializeField]
        private Button mPayoutButton;

        [SerializeField]
        private Button mLimitButton;

        [SerializeField]
        private Button mLeaveButton;

        /// <summary>
        /// Custom-amount page. MyStart wires onInputOk to InputChipsCount and onInputClose to
        /// InputChipsClose, and HideButtons deactivates it.
        /// </summary>
        [SerializeField]
        private UIGame7TableInputChips mInputChips;

        /// <summary>
        /// Sprite swapped onto the selected data tab by ShowDataClickImg, while mNoClickSprite goes
        /// onto the others.
        /// </summary>
        [SerializeField]
        private Sprite mOnClickSprite;

        [SerializeField]
        private Sprite mNoClickSprite;

        /// <summary>
        /// These five containers are slid as a group by HideButtons and ShowButtons. At rest they
        /// sit at the zero position, and when hidden they sit at the offsets read from
        /// UIGame7Config.
        /// </summary>
        [SerializeField]
        private RectTransform mMoveTfBgH;

        [SerializeField]
        private RectTransform mMoveTfBgV;

        [SerializeField]
        private RectTransform mMoveTfBtnBetH;

        [SerializeField]
        private RectTransform mMoveTfBtnBetV;

        [SerializeField]
        private RectTransform mMoveTfBtnChip;

        private bool IsHideButton = false;

        /// <summary>
        /// Default chip values, one per chip button. Init only labels entries before the final one,
        /// so the trailing -1 pairs with the custom-amount button and is never shown or sent as an
        /// amount. Init replaces this array when it is given a non-null one.
        /// </summary>
        private long[] OneChips = new long[]
        {
            1000,
            5000,
            10000,
            50000,
            100000,
            500000,
            -1
        };

        /// <summary>
        /// Local y a selected chip is raised to. Unselected chips sit at y 0, and BetJumpTime is
        /// the duration of that move in seconds.
        /// </summary>
        private float BetJumpY = 15f;
        private float BetJumpTime = 0.01f;

        /// <summary>
        /// Index of the raised chip button, where -1 means none. PreJumpedChipsBtnIndex keeps the
        /// one selected before it, so InputChipsClose can fall back to it when the custom amount is
        /// cancelled.
        /// </summary>
        private int CurJumpedChipsBtnIndex = -1;
        private int PreJumpedChipsBtnIndex = -1;

        /// <summary>
        /// Tweens still running. Each one removes itself in its OnComplete, and StopTween kills and
        /// clears whatever is left.
        /// </summary>
        private List<Tweener> BtnTweenerLst = new List<Tweener>();

        /// <summary>
        /// Must run before Init. The input page is initialised and hidden here, and the button
        /// listeners are attached once.
        /// </summary>
        public void MyStart()
        {
            mInputChips.Init();
            mInputChips.onInputOk = InputChipsCount;
            mInputChips.onInputClose = InputChipsClose;
            mInputChips.gameObject.SetActive(false);

            AddClickListener();
        }

        /// <summary>
        /// Detaches listeners before the references are dropped, because RemoveClickListener
        /// dereferences every button field.
        /// </summary>
        private void OnDestroy()
        {
            RemoveClickListener();
            mBetChipsButtonsK = null;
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
            mHistoryButton = null;
            mStatisticButton = null;
            mPayoutButton = null;
            mLimitButton = null;
            mInputChips = null;
            mOnClickSprite = null;
            mNoClickSprite = null;
            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnChip = null;
            BtnTweenerLst = null;
        }

        private void Update()
        {

        }

        /// <summary>
        /// Kill with complete set to false does not fire OnComplete. As a result, the self-removal
        /// callbacks do not modify the list during this foreach. Pending follow-ups also never run,
        /// such as the snap-and-deactivate step queued by HideButtons.
        /// </summary>
        private void StopTween()
        {
            foreach (var item in BtnTweenerLst)
            {
                DG.Tweening.TweenExtensions.Kill(item, false);
            }
            BtnTweenerLst.Clear();
        }

        private void AddClickListener()
        {
            mHistoryButton.onClick.AddListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.AddListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.AddListener(HandlePayoutButtonClick);
            mLimitButton.onClick.AddListener(HandleLimitButtonClick);

            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // Copies the loop variable so each lambda keeps its own index; capturing i
                // directly would leave every lambda with the final loop value. OneChips[index] is
                // read at click time, so an array swapped in by Init is picked up without
                // rewiring.
                int index = i;
                mBetChipsButtonsK[index].onClick.AddListener(() => { OnBetChipsButtonClick(true, mBetChipsButtonsK[index], OneChips[index], index); });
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
        /// The chip lambdas cannot be removed by reference, so those buttons and the action pairs
        /// are cleared with RemoveAllListeners. That also drops any listener attached to them
        /// elsewhere.
        /// </summary>
        private void RemoveClickListener()
        {
            mHistoryButton.onClick.RemoveListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.RemoveListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.RemoveListener(HandlePayoutButtonClick);
            mLimitButton.onClick.RemoveListener(HandleLimitButtonClick);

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
        /// isTween true comes from a user click and animates the change. isTween false comes from
        /// Init and snaps positions instantly. Both paths play the chip sound at the end, even when
        /// nothing changed.
        /// </summary>
        private void OnBetChipsButtonClick(bool isTween, Button targetBtn, long oneChips, int curIndex)
        {
            if (isTween)
            {
                // Clicking the already raised chip changes nothing, except that the custom-amount
                // button reopens its input page so a new amount can be entered.
                if (CurJumpedChipsBtnIndex == curIndex)
                {
                    //用户点击了同一个按钮
                    //判断是否点击输入按钮
                    if (curIndex == mBetChipsButtonsK.Count() - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // The clicked chip starts rising right away. When a chip was already raised,
                    // that chip is lowered, and the index update waits until its lowering tween
                    // completes.
                    LetBetChipMoveY(targetBtn, BetJumpY);
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        // First selection has no earlier chip to lower, so the indices update at
                        // once and PreJumpedChipsBtnIndex becomes -1.
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = curIndex;
                    }
                    else
                    {
                        LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0f).OnComplete(() =>
                        {
                            // If the chip being lowered is the custom-amount button, its label
                            // goes back to "?". This makes a later InputChipsClose treat it as
                            // empty. The indices move only here, so if StopTween kills this tween
                            // first they keep their old values.
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
                            }
                            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>());
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = curIndex;
                        });
                    }

                    //判断是否点击输入按钮
                    if (curIndex == mBetChipsButtonsK.Count() - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);

                    }
                    else
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            else
            {
                // Non-animated path used by Init. Init has just set the current index to -1, so
                // the clamp turns it into 0. Button 0 is therefore lowered here, which covers the
                // button Init's reset loop skips. Example: with offect 2, button 0 goes to y 0,
                // button 2 goes to y 15, Pre becomes 0 and Cur becomes 2.
                if (CurJumpedChipsBtnIndex != curIndex)
                {
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);
                    Vector3 vec = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition;
                    mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(vec.x, 0f);

                    vec = targetBtn.GetComponent<RectTransform>().localPosition;
                    targetBtn.GetComponent<RectTransform>().localPosition = new Vector3(vec.x, BetJumpY);

                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = curIndex;

                    // The root is told the amount only for fixed chips. When every fixed chip is
                    // below the minimum, Init lands on the custom-amount button and no amount is
                    // sent.
                    if (curIndex != mBetChipsButtonsK.Count() - 1)
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CHIPS));
        }

        /// <summary>
        /// Called by the input page on confirm. The amount goes to the root, and the custom
        /// button's label is replaced so InputChipsClose no longer sees "?". Values of 1000 or more
        /// use UIGame7Config.GetKg formatting, and smaller values show as plain digits.
        /// </summary>
        private void InputChipsCount(long chipsCount)
        {
            UIGame7Root.Instance.SetOneChips(chipsCount);
            if (chipsCount >= 1000)
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Count() - 1].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(chipsCount);
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>());
            }
            else
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Count() - 1].GetComponentInChildren<Text>().text = chipsCount + string.Empty;
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>());
            }
        }

        /// <summary>
        /// Called when the input page closes. If the custom button is selected but still shows "?",
        /// no amount was entered. In that case it is lowered, the previous chip is raised again,
        /// and that chip becomes current. The root still holds that chip's amount, because clicking
        /// the custom button sent none.
        /// </summary>
        private void InputChipsClose(long chipsCount)
        {
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                var txt = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponentInChildren<Text>();
                if (txt.text.CompareTo("?") == 0)
                {
                    LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0f);
                    LetBetChipMoveY(mBetChipsButtonsK[PreJumpedChipsBtnIndex], BetJumpY);
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                }
            }
        }

        /// <summary>
        /// tr is declared before assignment so the completion lambda can remove this same tween
        /// from the list. The snap on completion sets the final y exactly to moveY.
        /// </summary>
        private Tweener LetBetChipMoveY(Button target, float moveY)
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
        /// Same tracking as LetBetChipMoveY, but for the sliding containers over
        /// UIGame7Config.TweenTime. Callers may chain their own OnComplete on the returned tweener.
        /// </summary>
        private Tweener LetTfMove(RectTransform targetTf, Vector2 endValue)
        {
            Tweener tn = null;
            tn = DG.Tweening.ShortcutExtensions.DOLocalMove(targetTf, endValue, UIGame7Config.TweenTime).OnComplete(() =>
            {
                BtnTweenerLst.Remove(tn);
            });
            BtnTweenerLst.Add(tn);
            return tn;
        }

        /// <summary>
        /// Shows (true) or hides (false) the child at index 1 of each of the eight action buttons.
        /// SetButtonShowWithoutSameButton shows it whenever it disables them.
        /// </summary>
        private void SetAllButtonsAlpha(bool isHide)
        {
            mUndoButtonH.transform.GetChild(1).gameObject.SetActive(isHide);
            mUndoButtonV.transform.GetChild(1).gameObject.SetActive(isHide);
            mClearButtonH.transform.GetChild(1).gameObject.SetActive(isHide);
            mClearButtonV.transform.GetChild(1).gameObject.SetActive(isHide);
            mBet2xButtonH.transform.GetChild(1).gameObject.SetActive(isHide);
            mBet2xButtonV.transform.GetChild(1).gameObject.SetActive(isHide);
            mConfirmButtonH.transform.GetChild(1).gameObject.SetActive(isHide);
            mConfirmButtonV.transform.GetChild(1).gameObject.SetActive(isHide);
        }

        /// <summary>
        /// false places the five containers at their hidden offsets from UIGame7Config, and true
        /// returns them to the zero position. HideButtons and ShowButtons use it to set a start
        /// point and to snap the end point.
        /// </summary>
        private void SetMoveRectransformPst(bool isReset)
        {
            if (!isReset)
            {
                mMoveTfBgH.localPosition = new Vector2(0f, UIGame7Config.MoveBgYH);
                mMoveTfBgV.localPosition = new Vector2(0f, UIGame7Config.MoveBGYV);
                mMoveTfBtnBetH.localPosition = new Vector2(0, UIGame7Config.MoveBtnBetYH);
                mMoveTfBtnBetV.localPosition = new Vector2(UIGame7Config.MoveBtnBetXV, 0f);
                mMoveTfBtnChip.localPosition = new Vector2(0f, UIGame7Config.MoveBtnChips);
            }
            else
            {
                mMoveTfBgH.localPosition = Vector2.zero;
                mMoveTfBgV.localPosition = Vector2.zero;
                mMoveTfBtnBetH.localPosition = Vector2.zero;
                mMoveTfBtnBetV.localPosition = Vector2.zero;
                mMoveTfBtnChip.localPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// Takes the opposite sense to SetMoveRectransformPst: true deactivates the five
        /// containers.
        /// </summary>
        private void SetButtonHide(bool isHide)
        {
            mMoveTfBgH.gameObject.SetActive(!isHide);
            mMoveTfBgV.gameObject.SetActive(!isHide);
            mMoveTfBtnBetH.gameObject.SetActive(!isHide);
            mMoveTfBtnBetV.gameObject.SetActive(!isHide);
            mMoveTfBtnChip.gameObject.SetActive(!isHide);
        }

        /// <summary>
        /// false disables the eight undo, clear, double and confirm buttons and shows their index-1
        /// child; true does the reverse. A disabled Button component ignores clicks, so this is
        /// what blocks those actions outside the betting phase.
        /// </summary>
        private void SetButtonShowWithoutSameButton(bool isFail)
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
        /// Enables or disables the same-bet pair, showing the index-1 child while it is disabled,
        /// in the same way as the other action buttons.
        /// </summary>
        private void SetSameGameButtonShow(bool isShow)
        {
            mSameButtonH.enabled = isShow;
            mSameButtonV.enabled = isShow;
            mSameButtonH.transform.GetChild(1).gameObject.SetActive(!isShow);
            mSameButtonV.transform.GetChild(1).gameObject.SetActive(!isShow);
        }

        private void HandleConfirmButtonClick()
        {
            UIGame7Root.Instance.SendConfirmBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HandleClearButtonClick()
        {
            UIGame7Root.Instance.SendClearBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HandleUndoButtonClick()
        {
            UIGame7Root.Instance.SendUndoBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HanldleSameButtonClick()
        {
            UIGame7Root.Instance.SendSameBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void Handle2XButtonClick()
        {
            UIGame7Root.Instance.Send2XBet();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        /// <summary>
        /// The key string sent here must match a case in ShowDataClickImg, where the same string
        /// highlights the history tab. The statistic handler follows the same rule.
        /// </summary>
        private void HanldeHistoryButtonClick()
        {
            UIGame7Root.Instance.SendDataRequest("历史");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HandleStatisticButtonClick()
        {
            UIGame7Root.Instance.SendDataRequest("统计");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HandlePayoutButtonClick()
        {
            UIGame7Root.Instance.HandlePayoutClick();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HandleLimitButtonClick()
        {
            UIGame7Root.Instance.HandleLimitClick();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        private void HandleLeaveButtonClick()
        {
            UIGame7Root.Instance.SendLeaveRequest();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CLICK2));
        }

        /// <summary>
        /// Resets the toolbar for a table. A null array keeps the current OneChips. Pending tweens
        /// are killed, and chips from index 1 up are lowered. Button 0 is lowered later by the
        /// non-animated click at the end.
        /// </summary>
        public void Init(long[] oneChips)
        {
            if (oneChips != null)
            {
                OneChips = oneChips;
            }
            StopTween();
            CurJumpedChipsBtnIndex = -1;
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                Vector3 vec = mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(vec.x, 0f);
            }

            mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>());

            // Starts in the fully disabled state, the same as SetEndBetButtonShow, until a phase
            // method switches the buttons on.
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);

            // Counts chips below UIGame7Root.Instance.CurMinBlindForChips. With an ascending array
            // such as the default, those are the lowest entries, so offect ends up as the index of
            // the first enabled chip. Example: a minimum of 10000 disables 1000 and 5000, offect
            // becomes 2, and chip 10000 is selected.
            int offect = 0;
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // Only entries before the last OneChips element get amounts. With the default
                // seven entries, buttons 0 to 5 are labelled and every later button shows "?".
                if (i < OneChips.Length - 1)
                {

                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>());
                    }
                    else
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = OneChips[i] + string.Empty;
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>());
                    }

                    // Greys the chip to RGB 116/255 and disables it. This overrides the white
                    // colour and enabled state set just above.
                    if (OneChips[i] < UIGame7Root.Instance.CurMinBlindForChips)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(116f / 255f, 116f / 255f, 116f / 255f);
                        mBetChipsButtonsK[i].enabled = false;
                        offect++;
                    }
                }
                else
                {
                    mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>());
                }
            }
            // Selects the first enabled chip without animation and sends its amount to the root.
            // If all fixed chips are disabled, offect reaches the custom-amount button and no
            // amount is sent.
            OnBetChipsButtonClick(false, mBetChipsButtonsK[offect], OneChips[offect], offect);
        }

        /// <summary>
        /// Clears all four tabs to mNoClickSprite, then marks the tab matching type. An unmatched
        /// type leaves all four unmarked. Index 1 is the second Image in each button's hierarchy,
        /// after any Image on the button itself.
        /// </summary>
        public void ShowDataClickImg(string type)
        {
            mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            switch (type)
            {
                case "历史":
                    mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "统计":
                    mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "赔率":
                    mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "限制":
                    mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
            }
        }

        /// <summary>
        /// Start of betting: only the same-bet pair is usable, and undo, clear, double and confirm
        /// stay disabled.
        /// </summary>
        public void SetStartBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(true);
        }

        /// <summary>
        /// Mid betting: undo, clear, double and confirm are usable, and same-bet is disabled.
        /// </summary>
        public void SetMidBetButtonShow()
        {
            SetButtonShowWithoutSameButton(true);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// End of betting: all ten action buttons are disabled.
        /// </summary>
        public void SetEndBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// Closes the input page and kills pending tweens before sliding out. Animated hiding first
        /// resets the containers to zero and activates them so the slide is visible. When the
        /// mMoveTfBgH tween completes, all five snap to their offsets and deactivate. The other
        /// tweens carry no follow-up.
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
                LetTfMove(mMoveTfBgH, new Vector2(0f, UIGame7Config.MoveBgYH)).OnComplete(() =>
                {
                    SetMoveRectransformPst(false);
                    SetButtonHide(true);
                });
                LetTfMove(mMoveTfBgV, new Vector2(0f, UIGame7Config.MoveBGYV));
                LetTfMove(mMoveTfBtnBetV, new Vector2(UIGame7Config.MoveBtnBetXV, 0f));
                // This container tweens toward UIGame7Config.MoveBgYH, while the final snap in
                // SetMoveRectransformPst places it at MoveBtnBetYH.
                LetTfMove(mMoveTfBtnBetH, new Vector2(0, UIGame7Config.MoveBgYH));
                LetTfMove(mMoveTfBtnChip, new Vector2(0f, UIGame7Config.MoveBtnChips));

            }
            else
            {
                SetMoveRectransformPst(false);
                SetButtonHide(true);
            }
        }

        /// <summary>
        /// StopTween here also cancels the deactivate step of an unfinished hide, because killed
        /// tweens do not complete. Animated showing starts from the hidden offsets with the
        /// containers active. When the mMoveTfBgH tween completes, all five snap to zero.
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
                LetTfMove(mMoveTfBtnBetV, Vector2.zero);
                LetTfMove(mMoveTfBtnChip, Vector2.zero);
            }
            else
            {
                SetMoveRectransformPst(true);
                SetButtonHide(false);
            }
        }

    }
}
