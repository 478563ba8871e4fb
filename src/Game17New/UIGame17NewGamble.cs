/*
 * Drives a gamble panel that exists twice, once in a horizontal and once in a vertical layout, and
 * its setters write matching values into both copies, skipping null inspector references. OnEnable
 * wires the colour, suit and leave buttons to send the player's choice through UIGame17NewRoot,
 * resets the card animators to their back state and starts an inactivity deadline that Update
 * polls each frame. OnDisable clears that deadline and the listeners. Card reveals fill slots from
 * index 4 downward through _curShowIndex, choosing a sprite by the card value's position in
 * _carValue. Amount texts are either set at once or counted up by DOTween tweens held in
 * _tweenerLst, so StopTween can cancel them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game17New
{
    sealed class UIGame17NewGamble : MonoBehaviour
    {
        #region Inspector
        /// <summary>
        /// References under this header belong to the horizontal layout and each has a V twin under
        /// the Vertical header; the twins are addressed with the same slot index, so each V array
        /// needs at least as many entries as its horizontal partner.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        [Space(10f)]
        private GameObject m_GambleWinRoot;
        [SerializeField]
        private GameObject m_OnlyPlayerHaveRoot;
        [SerializeField]
        private Button m_GambleRedButton;
        [SerializeField]
        private Button m_GambleBlackButton;
        [SerializeField]
        private Button m_GambleHongButton;
        [SerializeField]
        private Button m_GambleFangButton;
        [SerializeField]
        private Button m_GambleMeiButton;
        [SerializeField]
        private Button m_GambleHeiButton;
        [SerializeField]
        private Button m_GambleLeaveButton;
        [SerializeField]
        private Text m_GambleAmountText;
        [SerializeField]
        private Text m_GambleSuitToWinText;
        [SerializeField]
        private Text m_GambleColorToWinText;
        [SerializeField]
        private Text m_GambleLeaveWinText;
        [SerializeField]
        private Image[] m_HistoryImg;
        [SerializeField]
        private Image[] m_CardImg;
        [SerializeField]
        private Animator[] m_CardAni;

        [Header("Vertical")]
        [SerializeField]
        [Space(10f)]
        private GameObject m_GambleWinRootV;
        [SerializeField]
        private GameObject m_OnlyPlayerHaveRootV;
        [SerializeField]
        private Button m_GambleRedButtonV;
        [SerializeField]
        private Button m_GambleBlackButtonV;
        [SerializeField]
        private Button m_GambleHongButtonV;
        [SerializeField]
        private Button m_GambleFangButtonV;
        [SerializeField]
        private Button m_GambleMeiButtonV;
        [SerializeField]
        private Button m_GambleHeiButtonV;
        [SerializeField]
        private Button m_GambleLeaveButtonV;
        [SerializeField]
        private Text m_GambleAmountTextV;
        [SerializeField]
        private Text m_GambleSuitToWinTextV;
        [SerializeField]
        private Text m_GambleColorToWinTextV;
        [SerializeField]
        private Text m_GambleLeaveWinTextV;
        [SerializeField]
        private Image[] m_HistoryImgV;
        [SerializeField]
        private Image[] m_CardImgV;
        [SerializeField]
        private Animator[] m_CardAniV;

        [Header("Resource")]
        [SerializeField]
        [Space(10f)]
        private Sprite[] m_HistorySpt;
        /// <summary>
        /// Indexed by GetCardSprite's remapped position (column * 4 + row), clamped into range, so
        /// entries are read in groups of four per column of _carValue.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardSpt;
        #endregion

        private long _curWinVal;

        /// <summary>
        /// Next card slot to reveal; it starts at 4 and counts down, and once it drops below 0
        /// further reveals are ignored until OnEnable or ResetCardShow sets it back to 4.
        /// </summary>
        private int _curShowIndex;
        /// <summary>
        /// Holds 52 card values in four rows of 13; only a value's position here matters, because
        /// GetCardSprite turns that position into a sprite index.
        /// </summary>
        private int[] _carValue = new int[]{ 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45,
                                             1,   2,  3,  4,  5,  6,  7,  8,  9, 10, 11, 12, 13,
                                             17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29,
                                             49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61 };
        /// <summary>
        /// Animator state played on every card animator when a card is turned.
        /// </summary>
        private string _aniName = "DragonsTurnCard";
        /// <summary>
        /// Realtime deadline after which Update asks the server to close the gamble; -1 means no
        /// deadline is running.
        /// </summary>
        private float _fLastPlayerDoTime = -1;

        /// <summary>
        /// Every count-up tween started here is added to this list so StopTween can kill it;
        /// completion callbacks remove their own tweens again.
        /// </summary>
        System.Collections.Generic.List<DG.Tweening.Tweener> _tweenerLst = new List<Tweener>();

        /// <summary>
        /// Kill(false) stops each tween without completing it, so the OnComplete callbacks that
        /// write the final formatted amount never run and the texts keep whatever value they had
        /// mid-jump.
        /// </summary>
        internal void StopTween()
        {
            for (int i = 0; i < _tweenerLst.Count; i++)
            {
                if (_tweenerLst[i] != null)
                    _tweenerLst[i].Kill(false);
            }
            _tweenerLst.Clear();
        }
        void OnEnable()
        {
            // Puts both layouts' cards back face-down each time the panel opens, before any reveal
            // sets BackDefalut to false again.
            if(m_CardAni != null)
            {
                for (int i = 0; i < m_CardAni.Length; i++)
                {
                    m_CardAni[i].SetBool("BackDefalut", true);
                }
            }
            if(m_CardAniV != null)
            {
                for (int i = 0; i < m_CardAniV.Length; i++)
                {
                    m_CardAniV[i].SetBool("BackDefalut", true);
                }
            }   

            // Reveals always start from slot 4 and move toward slot 0.
            _curShowIndex = 4;

            // Uses realtimeSinceStartup, so the timeout keeps running even when Time.timeScale is
            // changed.
            _fLastPlayerDoTime = Time.realtimeSinceStartup + UIGame17NewConfig._GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_;

            // These lambdas are added on every enable; OnDisable removes all listeners, which is
            // what keeps a button from sending its choice twice after the panel is shown again.
            if (m_GambleRedButton != null)
                m_GambleRedButton.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_RED); });

            if (m_GambleRedButtonV != null)
                m_GambleRedButtonV.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_RED); });

            if (m_GambleBlackButton != null)
                m_GambleBlackButton.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_BLACK); });

            if (m_GambleBlackButtonV != null)
                m_GambleBlackButtonV.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_BLACK); });

            if (m_GambleHeiButton != null)
                m_GambleHeiButton.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HEITAO); });

            if (m_GambleHeiButtonV != null)
                m_GambleHeiButtonV.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HEITAO); });

            if (m_GambleHongButton != null)
                m_GambleHongButton.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HONGXIN); });

            if (m_GambleHongButtonV != null)
                m_GambleHongButtonV.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HONGXIN); });

            if (m_GambleMeiButton != null)
                m_GambleMeiButton.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_MEIHUA); });

            if (m_GambleMeiButtonV != null)
                m_GambleMeiButtonV.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_MEIHUA); });

            if (m_GambleFangButton != null)
                m_GambleFangButton.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_FANGKUAI); });

            if (m_GambleFangButtonV != null)
                m_GambleFangButtonV.onClick.AddListener(() => { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_FANGKUAI); });

            if (m_GambleLeaveButton != null)
                m_GambleLeaveButton.onClick.AddListener(HandleGambleLeaveClick);
            if (m_GambleLeaveButtonV != null)
                m_GambleLeaveButtonV.onClick.AddListener(HandleGambleLeaveClick);

            // Also closes the big-win page, so a win overlay from an earlier gamble does not
            // remain on screen when the panel reopens.
            CloseGambleWin();
        }
        void Update()
        {
            // The -1 check comes first, so a disabled panel or a cleared deadline never sends a
            // close request.
            if (_fLastPlayerDoTime != -1 && _fLastPlayerDoTime < Time.realtimeSinceStartup)
            {//超时无玩家操作 自动关闭
                UIGame17NewRoot.Instance.SendGambleClose();
                // After requesting a close the deadline is pushed 20 seconds ahead, so while the
                // panel stays open the request repeats at most once every 20 seconds rather than
                // every frame.
                _fLastPlayerDoTime = Time.realtimeSinceStartup + 20f;
            }
        }
        void OnDisable()
        {
            // Stops Update's timeout check; OnEnable starts a fresh deadline the next time the
            // panel is shown.
            _fLastPlayerDoTime = -1;

            if (m_GambleRedButton != null)
                m_GambleRedButton.onClick.RemoveAllListeners();
            if (m_GambleRedButtonV != null)
                m_GambleRedButtonV.onClick.RemoveAllListeners();

            if (m_GambleBlackButton != null)
                m_GambleBlackButton.onClick.RemoveAllListeners();
            if (m_GambleBlackButtonV != null)
                m_GambleBlackButtonV.onClick.RemoveAllListeners();

            if (m_GambleHeiButton != null)
                m_GambleHeiButton.onClick.RemoveAllListeners();
            if (m_GambleHeiButtonV != null)
                m_GambleHeiButtonV.onClick.RemoveAllListeners();

            if (m_GambleHongButton != null)
                m_GambleHongButton.onClick.RemoveAllListeners();
            if (m_GambleHongButtonV != null)
                m_GambleHongButtonV.onClick.RemoveAllListeners();

            if (m_GambleMeiButton != null)
                m_GambleMeiButton.onClick.RemoveAllListeners();
            if (m_GambleMeiButtonV != null)
                m_GambleMeiButtonV.onClick.RemoveAllListeners();

            if (m_GambleFangButton != null)
                m_GambleFangButton.onClick.RemoveAllListeners();
            if (m_GambleFangButtonV != null)
                m_GambleFangButtonV.onClick.RemoveAllListeners();

            if (m_GambleLeaveButton != null)
                m_GambleLeaveButton.onClick.RemoveAllListeners();
            if (m_GambleLeaveButtonV != null)
                m_GambleLeaveButtonV.onClick.RemoveAllListeners();
        }
        internal void SetHistory(int[] tempHis)
        {
            // The vertical history is updated only when the horizontal array exists, because this
            // early return skips both.
            if (m_HistoryImg == null)
            {
                return;
            }
            // A null history hides every history image in both layouts; an empty array has the
            // same effect further down, since tempLen becomes 0.
            if (tempHis == null)
            {
                for (int i = 0; i < m_HistoryImg.Length; i++)
                {
                    m_HistoryImg[i].gameObject.SetActive(false);
                }
                if (m_HistoryImgV != null)
                    for (int i = 0; i < m_HistoryImgV.Length; i++)
                    {
                        m_HistoryImgV[i].gameObject.SetActive(false);
                    }
                return;
            }

            // Works on a clone so the caller's array is left in its original order.
            int[] newHis = tempHis.Clone() as int[];
            // Reverses the copy in place by swapping mirrored pairs; for length 5 it swaps (0,4)
            // and (1,3), then stops at i = 2 because anotherIndex equals i, and {a,b,c,d,e}
            // becomes {e,d,c,b,a}.
            for (int i = 0; i < newHis.Length; i++)
            {
                int anotherIndex = newHis.Length - 1 - i;
                if (anotherIndex <= i)
                {
                    break;
                }
                int tempIndex = newHis[i];
                newHis[i] = newHis[anotherIndex];
                newHis[anotherIndex] = tempIndex;
            }

            // With more entries than images the extra entries are dropped, and with fewer entries
            // the leftover images are hidden by the next loop.
            int tempLen = Mathf.Min(newHis.Length, m_HistoryImg.Length);
            for (int i = 0; i < tempLen; i++)
            {
                // The history value itself is the sprite index; there is no range check here.
                m_HistoryImg[i].sprite = m_HistorySpt[newHis[i]];
                m_HistoryImg[i].gameObject.SetActive(true);
            }
            for (int i = tempLen; i < m_HistoryImg.Length; i++)
            {
                m_HistoryImg[i].gameObject.SetActive(false);
            }

            // Fills the vertical layout from the same reversed copy, with its own length limit.
            if (m_HistoryImgV != null)
            {
                tempLen = Mathf.Min(newHis.Length, m_HistoryImgV.Length);
                for (int i = 0; i < tempLen; i++)
                {
                    m_HistoryImgV[i].sprite = m_HistorySpt[newHis[i]];
                    m_HistoryImgV[i].gameObject.SetActive(true);
                }
                for (int i = tempLen; i < m_HistoryImgV.Length; i++)
                {
                    m_HistoryImgV[i].gameObject.SetActive(false);
                }
            }
        }
        internal void SetCardShow(Dragons5Proto.enCardSelect cardSuit, int value)
        {
            // Once all slots have been revealed the index is below 0 and the call does nothing,
            // not even restarting the inactivity timer.
            if (_curShowIndex < 0 || _curShowIndex >= m_CardImg.Length)
            {
                return;
            }

            // The sprite is resolved once and copied to the vertical card so both layouts always
            // show the same face.
            m_CardImg[_curShowIndex].sprite = GetCardSprite(value);
            if (m_CardImgV != null)
                m_CardImgV[_curShowIndex].sprite = m_CardImg[_curShowIndex].sprite;

            // Playing from normalized time 0 runs the full turn animation, in contrast to
            // ResetCardShow, which jumps to the end.
            m_CardAni[_curShowIndex].SetBool("BackDefalut", false);
            m_CardAni[_curShowIndex].Play(_aniName, 0, 0);
            if (m_CardAniV != null)
            {
                m_CardAniV[_curShowIndex].SetBool("BackDefalut", false);
                m_CardAniV[_curShowIndex].Play(_aniName, 0, 0);
            }
            // Moves to the next slot to the left, so five reveals fill slots 4, 3, 2, 1, 0 in that
            // order.
            _curShowIndex--;

            // A reveal counts as player activity and pushes the auto-close deadline back by the
            // full configured time.
            _fLastPlayerDoTime = Time.realtimeSinceStartup + UIGame17NewConfig._GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_;
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_TURN);
        }
        internal void ResetCardShow(int[] haveCardShow)
        {
            // A null list leaves both the slots and _curShowIndex untouched.
            if (haveCardShow == null)
                return;

            // Rebuilds already-revealed cards: haveCardShow[0] goes into slot 4, [1] into slot 3
            // and so on, stopping when the list ends or slot 0 has been filled, and leaving
            // _curShowIndex on the next free slot.
            _curShowIndex = 4;
            for (int i = 0; i < haveCardShow.Length && 0 <= _curShowIndex && _curShowIndex < m_CardImg.Length; i++)
            {
                m_CardImg[_curShowIndex].sprite = GetCardSprite(haveCardShow[i]);
                if (m_CardImgV != null)
                    m_CardImgV[_curShowIndex].sprite = m_CardImg[_curShowIndex].sprite;

                m_CardAni[_curShowIndex].SetBool("BackDefalut", false);
                // Normalized time 1 jumps straight to the end of the turn animation, so restored
                // cards appear face-up without replaying the flip or the turn sound.
                m_CardAni[_curShowIndex].Play(_aniName, 0, 1f);
                if (m_CardAniV != null)
                {
                    m_CardAniV[_curShowIndex].SetBool("BackDefalut", false);
                    m_CardAniV[_curShowIndex].Play(_aniName, 0, 1f);
                }

                _curShowIndex--;
            }
        }        
        /// <summary>
        /// Opens the big-win page with the amount and shows both win roots; CloseGambleWin reverses
        /// all three.
        /// </summary>
        internal void ShowGambleWin(long _lGambleAmount)
        {
            UIGame17NewBigWinPage.Open(_lGambleAmount);

            if (m_GambleWinRoot != null)
                m_GambleWinRoot.SetActive(true);
            if (m_GambleWinRootV != null)
                m_GambleWinRootV.SetActive(true);
        }
        internal void CloseGambleWin()
        {
            UIGame17NewBigWinPage.Close();

            if (m_GambleWinRoot != null)
                m_GambleWinRoot.SetActive(false);
            if (m_GambleWinRootV != null)
                m_GambleWinRootV.SetActive(false);
        }
        /// <summary>
        /// The roots are shown only when isMe is true, so another player's gamble displays the
        /// panel without them.
        /// </summary>
        internal void SetGambleStatusForPlayer(bool isMe)
        {
            if (m_OnlyPlayerHaveRoot != null)
                m_OnlyPlayerHaveRoot.SetActive(isMe);
            if (m_OnlyPlayerHaveRootV != null)
                m_OnlyPlayerHaveRootV.SetActive(isMe);
        }
        /// <summary>
        /// Sets the text at once with no tween, which also gives the next
        /// SetGambleAmountTextWithAni call its starting value.
        /// </summary>
        internal void SetGambleAmountText(long amount)
        {
            if (m_GambleAmountText != null)
                m_GambleAmountText.text = MoneyConvert.GetThousandsSeparator(amount);
            if (m_GambleAmountTextV != null)
                m_GambleAmountTextV.text = MoneyConvert.GetThousandsSeparator(amount);
        }
        internal void SetGambleAmountTextWithAni(long amount)
        {
            if (m_GambleAmountText != null)
            {
                long nowVal = 0;
                // The count-up starts from the number currently displayed, read by stripping the
                // thousands separators; if parsing fails, nowVal stays 0 and the jump starts from
                // zero.
                long.TryParse(m_GambleAmountText.text.Replace(",", string.Empty), out nowVal);

                Tweener t1 = null;
                // t1 is declared before assignment so the completion lambda can capture it and
                // remove exactly this tween from the list.
                t1 = UIGame17NewConfig.DoTextJump(m_GambleAmountText, nowVal, amount).OnComplete(() =>
                {
                    if (_tweenerLst.Contains(t1))
                        _tweenerLst.Remove(t1);
                    t1 = null;

                    // The tween's last frame is overwritten with the exact formatted amount, so
                    // the text ends on the precise value.
                    m_GambleAmountText.text = MoneyConvert.GetThousandsSeparator(amount);
                }).SetDelay(UIGame17NewConfig._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                // Added right away, so StopTween can cancel the tween even during its start delay.
                _tweenerLst.Add(t1);
            }
            if (m_GambleAmountTextV != null)
            {
                long nowVal = 0;
                long.TryParse(m_GambleAmountTextV.text.Replace(",", string.Empty), out nowVal);

                Tweener t1 = null;
                t1 = UIGame17NewConfig.DoTextJump(m_GambleAmountTextV, nowVal, amount).OnComplete(() =>
                {
                    if (_tweenerLst.Contains(t1))
                        _tweenerLst.Remove(t1);
                    t1 = null;

                    m_GambleAmountTextV.text = MoneyConvert.GetThousandsSeparator(amount);
                }).SetDelay(UIGame17NewConfig._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(t1);
            }
        }
        /// <summary>
        /// Immediate version of SetGambleSuitToWInWithAni; it also sets the starting value the
        /// animated version parses.
        /// </summary>
        internal void SetGambleSuitToWIn(long winValue)
        {
            if (m_GambleSuitToWinText != null)
                m_GambleSuitToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
            if (m_GambleSuitToWinTextV != null)
                m_GambleSuitToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
        }
        internal void SetGambleSuitToWInWithAni(long winValue)
        {
            // Uses Unity's object-to-bool conversion, which is false for both a null and a
            // destroyed Text.
            if (m_GambleSuitToWinText)
            {
                long nowVal = 0L;
                // Same parse-and-jump pattern as the bet amount: the count-up starts from the
                // displayed number, or from 0 if the text does not parse.
                long.TryParse(m_GambleSuitToWinText.text.Replace(",", string.Empty), out nowVal);

                Tweener t1 = null;
                t1 = UIGame17NewConfig.DoTextJump(m_GambleSuitToWinText, nowVal, winValue).OnComplete(() =>
                {
                    if (_tweenerLst.Contains(t1))
                        _tweenerLst.Remove(t1);
                    t1 = null;

                    m_GambleSuitToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17NewConfig._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(t1);
            }
            if (m_GambleSuitToWinTextV)
            {
                long nowVal = 0L;
                long.TryParse(m_GambleSuitToWinTextV.text.Replace(",", string.Empty), out nowVal);

                Tweener t1 = null;
                t1 = UIGame17NewConfig.DoTextJump(m_GambleSuitToWinTextV, nowVal, winValue).OnComplete(() =>
                {
                    if (_tweenerLst.Contains(t1))
                        _tweenerLst.Remove(t1);
                    t1 = null;

                    m_GambleSuitToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17NewConfig._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(t1);
            }
        }
        /// <summary>
        /// Immediate version of SetGambleRedOrBlackToWinWithAni and the source of its starting
        /// value.
        /// </summary>
        internal void SetGambleRedOrBlackToWin(long winValue)
        {
            if (m_GambleColorToWinText != null)
                m_GambleColorToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
            if (m_GambleColorToWinTextV != null)
                m_GambleColorToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
        }
        internal void SetGambleRedOrBlackToWinWithAni(long winValue)
        {
            if (m_GambleColorToWinText)
            {
                long nowVal = 0L;
                // The colour prize text counts up from its current displayed value after the same
                // card-turn delay as the other amount texts.
                long.TryParse(m_GambleColorToWinText.text.Replace(",", string.Empty), out nowVal);

                Tweener t1 = null;
                t1 = UIGame17NewConfig.DoTextJump(m_GambleColorToWinText, nowVal, winValue).OnComplete(() =>
                {
                    if (_tweenerLst.Contains(t1))
                        _tweenerLst.Remove(t1);
                    t1 = null;

                    m_GambleColorToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17NewConfig._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(t1);
            }
            if (m_GambleColorToWinTextV)
            {
                long nowVal = 0L;
                long.TryParse(m_GambleColorToWinTextV.text.Replace(",", string.Empty), out nowVal);

                Tweener t1 = null;
                t1 = UIGame17NewConfig.DoTextJump(m_GambleColorToWinTextV, nowVal, winValue).OnComplete(() =>
                {
                    if (_tweenerLst.Contains(t1))
                        _tweenerLst.Remove(t1);
                    t1 = null;

                    m_GambleColorToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17NewConfig._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(t1);
            }
        }
        /// <summary>
        /// Writes the leave amount to both layouts without animation.
        /// </summary>
        internal void SetGambleWinAmount(long winValue)
        {
            _curWinVal = winValue;

            if (m_GambleLeaveWinText != null)
                m_GambleLeaveWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
            if (m_GambleLeaveWinTextV != null)
                m_GambleLeaveWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
        }
        internal void SetGambleWinAmountWithAni(double fWinScore)
        {
            // The score arrives as a double and is converted by FloatToLong before it is stored
            // and shown.
            var winScore = UIGame17NewConfig.FloatToLong(fWinScore);
            _curWinVal = winScore;

            if (m_GambleLeaveWinText != null)
            {
                Tweener t1 = null;
                Tweener t2 = null;
                // Unlike the other animated setters, this count always starts from 0 rather than
                // from the displayed text, and it has no start delay.
                t1 = UIGame17NewConfig.DoTextJumpWillWin(m_GambleLeaveWinText, 0, winScore).OnComplete(() =>
                {
                    m_GambleLeaveWinText.text = MoneyConvert.GetThousandsSeparator(winScore);
                    // The scale pulse is chained inside t1's completion, so it begins only after
                    // the count-up finishes, with the text first snapped to the exact formatted
                    // score.
                    t2 = UIGame17NewConfig.DoTextScealChangeWillWin(m_GambleLeaveWinText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(t1))
                            _tweenerLst.Remove(t1);
                        if (_tweenerLst.Contains(t2))
                            _tweenerLst.Remove(t2);

                        // Puts the text back to normal size after the pulse so the next pulse
                        // starts from scale 1.
                        m_GambleLeaveWinText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);
            }
            if (m_GambleLeaveWinTextV != null)
            {
                Tweener t1 = null;
                Tweener t2 = null;
                t1 = UIGame17NewConfig.DoTextJumpWillWin(m_GambleLeaveWinTextV, 0, winScore).OnComplete(() =>
                {
                    m_GambleLeaveWinTextV.text = MoneyConvert.GetThousandsSeparator(winScore);
                    t2 = UIGame17NewConfig.DoTextScealChangeWillWin(m_GambleLeaveWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(t1))
                            _tweenerLst.Remove(t1);
                        if (_tweenerLst.Contains(t2))
                            _tweenerLst.Remove(t2);

                        m_GambleLeaveWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(t1);
                _tweenerLst.Add(t2);
            }
        }

        /// <summary>
        /// Looks up the value's position in _carValue and splits it into a row (index / 13) and a
        /// column (index % 13); for example value 1 sits at index 13, giving row 1 and column 0, so
        /// sprite 0 * 4 + 1 = 1 is used.
        /// </summary>
        Sprite GetCardSprite(int value)
        {
            // A value that is not in the table leaves index at 0 and gets the same sprite as the
            // table's first entry.
            int index = 0;
            for (int i = 0; i < _carValue.Length; i++)
            {
                if (_carValue[i] == value)
                {
                    index = i;
                    break;
                }
            }
            int modV = index / 13;
            int devV = index % 13;
            int temp = devV * 4 + modV;
            // The clamp keeps a short m_CardSpt from being read past its end; positions beyond it
            // all show its last sprite.
            temp = Mathf.Clamp(temp, 0, m_CardSpt.Length - 1);

            return m_CardSpt[temp];
        }
        /// <summary>
        /// Only plays the click sound and sends the choice; the card reveal and new amounts arrive
        /// later through SetCardShow and the amount setters.
        /// </summary>
        void HandleGambleButtonClick(Dragons5Proto.enCardSelect select)
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.SendGambleSelect(select);
        }
        /// <summary>
        /// When it is this player's turn, leaving sends a gamble close; otherwise it opens
        /// ShowTuichuBox on the root instead of sending anything.
        /// </summary>
        void HandleGambleLeaveClick()
        {
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
                UIGame17NewRoot.Instance.SendGambleClose();
            else
                UIGame17NewRoot.Instance.ShowTuichuBox();
        }
    }
}
