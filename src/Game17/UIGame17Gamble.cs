/*
 * Runs the gamble panel, which is kept in a horizontal layout and a vertical layout that are
 * filled with the same data. When the component is enabled, it turns all card slots face down,
 * sets the next slot to fill to 4, wires the suit, colour and leave buttons to requests sent
 * through UIGame17Root, and starts an inactivity deadline that Update turns into a close request.
 * Callers then push state in. SetCardShow flips one slot at a time from slot 4 downward,
 * ResetCardShow restores cards already shown, SetHistory fills the history strip, and the Set
 * methods write money values. The WithAni variants animate their text with tweens kept in
 * _tweenerLst so that StopTween can kill them. When the component is disabled, it clears the
 * deadline and removes the button listeners, so the next enable does not stack duplicate handlers.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// Each widget field has a horizontal copy and a V-suffixed vertical copy. Most methods
    /// null-check each copy and write both, so one layout can be left unassigned in the inspector.
    /// </summary>
    sealed internal class UIGame17Gamble : MonoBehaviour
    {
        [Header("Horizontal")]
        [Space(10)]
        [SerializeField] private GameObject m_GambleWinRoot = null;
        [SerializeField] private GameObject m_OnlyPlayerHaveRoot = null;
        [SerializeField] private Button m_GambleRedButton = null;
        [SerializeField] private Button m_GambleBlackButton = null;
        [SerializeField] private Button m_GambleHongButton = null;
        [SerializeField] private Button m_GambleFangButton = null;
        [SerializeField] private Button m_GambleMeiButton = null;
        [SerializeField] private Button m_GambleHeiButton = null;
        [SerializeField] private Button m_GambleLeaveButton = null;
        [SerializeField] private Text m_GambleAmountText = null;
        [SerializeField] private Text m_GambleSuitToWinText = null;
        [SerializeField] private Text m_GambleColorToWinText = null;
        [SerializeField] private Text m_GambleLeaveWinText = null;
        /// <summary>
        /// History slots. SetHistory fills them newest first and hides any slot past the supplied
        /// history.
        /// </summary>
        [SerializeField] private Image[] m_HistoryImg = null;
        /// <summary>
        /// Card images, indexed by the same slot number as m_CardAni and _curShowIndex. The shown
        /// code uses slots 4 down to 0.
        /// </summary>
        [SerializeField] private Image[] m_CardImg = null;
        [SerializeField] private Animator[] m_CardAni = null;
        [Header("Vertical")]
        [Space(10)]
        [SerializeField] private GameObject m_GambleWinRootV = null;
        [SerializeField] private GameObject m_OnlyPlayerHaveRootV = null;
        [SerializeField] private Button m_GambleRedButtonV = null;
        [SerializeField] private Button m_GambleBlackButtonV = null;
        [SerializeField] private Button m_GambleHongButtonV = null;
        [SerializeField] private Button m_GambleFangButtonV = null;
        [SerializeField] private Button m_GambleMeiButtonV = null;
        [SerializeField] private Button m_GambleHeiButtonV = null;
        [SerializeField] private Button m_GambleLeaveButtonV = null;
        [SerializeField] private Text m_GambleAmountTextV = null;
        [SerializeField] private Text m_GambleSuitToWinTextV = null;
        [SerializeField] private Text m_GambleColorToWinTextV = null;
        [SerializeField] private Text m_GambleLeaveWinTextV = null;
        [SerializeField] private Image[] m_HistoryImgV = null;
        [SerializeField] private Image[] m_CardImgV = null;
        [SerializeField] private Animator[] m_CardAniV = null;
        [Header("Resource")]
        [Space(10)]
        [SerializeField] private Sprite[] m_HistorySpt = null;
        /// <summary>
        /// GetCardSprite reads this array as consecutive groups of four, one group for each of the
        /// 13 columns of _carValue. Each group holds one entry for each of the four rows, in row
        /// order.
        /// </summary>
        [SerializeField] private Sprite[] m_CardSpt = null;
        /// <summary>
        /// Slot that the next SetCardShow call fills. It counts down from 4, and once it drops
        /// below 0, further flips are ignored until OnEnable or ResetCardShow sets it back to 4.
        /// </summary>
        private int _curShowIndex = 0;
        /// <summary>
        /// GetCardSprite finds a value's position in this table and splits it into row and column.
        /// Position alone selects the sprite, so the table must contain every value the server can
        /// send.
        /// </summary>
        private int[] _carValue = {   //服务器返回的值，3-怕，2-梅花，1-红心，0-方片，顺序是path by path的，和fnt图的顺序不一致（顺序不影响）
        33,34,35,36,37,38,39,40,41,42,43,44,45,
        01,02,03,04,05,06,07,08,09,10,11,12,13,
        17,18,19,20,21,22,23,24,25,26,27,28,29,
        49,50,51,52,53,54,55,56,57,58,59,60,61 };
        /// <summary>
        /// Animator state played when a card is turned. It is started at time 0 for a live flip and
        /// at time 1 for a restored card.
        /// </summary>
        private string _aniName = "DragonsTurnCard";
        /// <summary>
        /// Time, in realtimeSinceStartup seconds, at which Update sends a close request. The value
        /// -1 means no deadline is running.
        /// </summary>
        private float _fLastPlayerDoTime = -1f;

        /// <summary>
        /// Tweens created by the WithAni methods. The list can hold null entries, so StopTween
        /// checks each one before killing it.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();
        /// <summary>
        /// Kills every stored tween and empties the list. DOTween's Kill without the complete flag
        /// does not run OnComplete, so the exact final text written in those callbacks is skipped,
        /// and killed texts keep whatever value they had reached.
        /// </summary>
        internal void StopTween()
        {
            for (int i = 0; i < _tweenerLst.Count; ++i)
            {
                // SetGambleWinAmountWithAni adds its second tween while that tween is still null,
                // so null entries have to be skipped here.
                if (_tweenerLst[i] != null)
                {
                    _tweenerLst[i].Kill();
                }
            }
            _tweenerLst.Clear();
        }

        #region Mono
        /// <summary>
        /// Resets the panel for a new round each time the object becomes active. The listeners
        /// added here are removed again in OnDisable.
        /// </summary>
        private void OnEnable()
        {
            if (m_CardAni != null)
            {
                for (int i = 0; i < m_CardAni.Length; ++i)
                {
                    // This animator flag holds a card on its back. SetCardShow and ResetCardShow
                    // clear it for the slots they reveal.
                    m_CardAni[i].SetBool("BackDefalut", true);
                }
            }
            if (m_CardAniV != null)
            {
                for (int i = 0; i < m_CardAniV.Length; ++i)
                {
                    m_CardAniV[i].SetBool("BackDefalut", true);
                }
            }
            // Five slots, numbered 4 down to 0, are filled in descending order.
            _curShowIndex = 4;
            // Starts the inactivity deadline. SetCardShow pushes it back with the same delay after
            // each reveal.
            _fLastPlayerDoTime = Time.realtimeSinceStartup + UIGame17Config._GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_;
            if (m_GambleRedButton != null)
            {
                // Each delegate captures its own fixed selection, and the horizontal and vertical
                // buttons for the same choice send the same value.
                m_GambleRedButton.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_RED); });
            }
            if (m_GambleRedButtonV != null)
            {
                m_GambleRedButtonV.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_RED); });
            }
            if (m_GambleBlackButton != null)
            {
                m_GambleBlackButton.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_BLACK); });
            }
            if (m_GambleBlackButtonV != null)
            {
                m_GambleBlackButtonV.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_BLACK); });
            }
            if (m_GambleHeiButton != null)
            {
                m_GambleHeiButton.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HEITAO); });
            }
            if (m_GambleHeiButtonV != null)
            {
                m_GambleHeiButtonV.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HEITAO); });
            }
            if (m_GambleHongButton != null)
            {
                m_GambleHongButton.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HONGXIN); });
            }
            if (m_GambleHongButtonV != null)
            {
                m_GambleHongButtonV.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_HONGXIN); });
            }
            if (m_GambleMeiButton != null)
            {
                m_GambleMeiButton.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_MEIHUA); });
            }
            if (m_GambleMeiButtonV != null)
            {
                m_GambleMeiButtonV.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_MEIHUA); });
            }
            if (m_GambleFangButton != null)
            {
                m_GambleFangButton.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_FANGKUAI); });
            }
            if (m_GambleFangButtonV != null)
            {
                m_GambleFangButtonV.onClick.AddListener(delegate { HandleGambleButtonClick(Dragons5Proto.enCardSelect.enCardSelect_FANGKUAI); });
            }
            if (m_GambleLeaveButton != null)
            {
                m_GambleLeaveButton.onClick.AddListener(HandleGambleLeaveClick);
            }
            if (m_GambleLeaveButtonV != null)
            {
                m_GambleLeaveButtonV.onClick.AddListener(HandleGambleLeaveClick);
            }
            // The win panel starts hidden whenever the component is enabled.
            CloseGambleWin();
        }
        /// <summary>
        /// Polls the inactivity deadline on every frame. Real time is used, so the countdown
        /// continues even when Time.timeScale is zero.
        /// </summary>
        private void Update()
        {
            if(_fLastPlayerDoTime != -1f)
            {
                if (Time.realtimeSinceStartup > _fLastPlayerDoTime)
                {
                    UIGame17Root.Instance.SendGambleClose();
                    // Pushes the deadline 20 seconds ahead instead of clearing it. While nothing
                    // else resets it, the close request repeats every 20 seconds until the object
                    // is disabled.
                    _fLastPlayerDoTime = Time.realtimeSinceStartup + 20f;
                }
            }
        }
        /// <summary>
        /// Clears the deadline so a hidden panel sends no close requests. RemoveAllListeners drops
        /// only listeners added at runtime, which keeps OnEnable from adding a second copy of each
        /// handler.
        /// </summary>
        private void OnDisable()
        {
            // Update treats -1 as no deadline running.
            _fLastPlayerDoTime = -1f;
            if (m_GambleRedButton != null)
            {
                m_GambleRedButton.onClick.RemoveAllListeners();
            }
            if (m_GambleRedButtonV != null)
            {
                m_GambleRedButtonV.onClick.RemoveAllListeners();
            }
            if (m_GambleBlackButton != null)
            {
                m_GambleBlackButton.onClick.RemoveAllListeners();
            }
            if (m_GambleBlackButtonV != null)
            {
                m_GambleBlackButtonV.onClick.RemoveAllListeners();
            }
            if (m_GambleHeiButton != null)
            {
                m_GambleHeiButton.onClick.RemoveAllListeners();
            }
            if (m_GambleHeiButtonV != null)
            {
                m_GambleHeiButtonV.onClick.RemoveAllListeners();
            }
            if (m_GambleHongButton != null)
            {
                m_GambleHongButton.onClick.RemoveAllListeners();
            }
            if (m_GambleHongButtonV != null)
            {
                m_GambleHongButtonV.onClick.RemoveAllListeners();
            }
            if (m_GambleMeiButton != null)
            {
                m_GambleMeiButton.onClick.RemoveAllListeners();
            }
            if (m_GambleMeiButtonV != null)
            {
                m_GambleMeiButtonV.onClick.RemoveAllListeners();
            }
            if (m_GambleFangButton != null)
            {
                m_GambleFangButton.onClick.RemoveAllListeners();
            }
            if (m_GambleFangButtonV != null)
            {
                m_GambleFangButtonV.onClick.RemoveAllListeners();
            }
            if (m_GambleLeaveButton != null)
            {
                m_GambleLeaveButton.onClick.RemoveAllListeners();
            }
            if (m_GambleLeaveButtonV != null)
            {
                m_GambleLeaveButtonV.onClick.RemoveAllListeners();
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Maps a server card value to its sprite by finding the value's position in _carValue and
        /// reordering that position to match the layout of m_CardSpt.
        /// </summary>
        private Sprite GetCardSprite(int value)
        {
            // If the value is not found in _carValue, index stays 0, so the first table entry's
            // sprite is returned.
            int index = 0;
            for (int i = 0; i < _carValue.Length; ++i)
            {
                if (_carValue[i] == value)
                {
                    index = i;
                    break;
                }
            }
            int quotient = index / 13;
            int remainder = index % 13;

            // For example, position 14 gives quotient 1 and remainder 1, so the result is 1*4+1 =
            // 5. Position 51 gives 3 and 12, so the result is 12*4+3 = 51.
            int newIndex = remainder * 4 + quotient;
            // Clamping keeps the lookup inside m_CardSpt when that array has fewer than 52
            // sprites. Out-of-range positions then reuse the last sprite.
            newIndex = Mathf.Clamp(newIndex, 0, m_CardSpt.Length - 1);

            return m_CardSpt[newIndex];
        }
        /// <summary>
        /// Only plays the click sound and forwards the choice. The revealed card comes back later
        /// through SetCardShow.
        /// </summary>
        private void HandleGambleButtonClick(Dragons5Proto.enCardSelect select)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
            UIGame17Root.Instance.SendGambleSelect(select);
        }
        private void HandleGambleLeaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
            // The IsMyPlayNow flag on UIGame17Root decides between sending the same close request
            // that the inactivity deadline sends and opening ShowTuichuBox.
            if (UIGame17Root.Instance.IsMyPlayNow)
            {
                UIGame17Root.Instance.SendGambleClose();
            }
            else
            {
                UIGame17Root.Instance.ShowTuichuBox();
            }
        }
        #endregion

        #region internal
        /// <summary>
        /// Shows the history newest first. A null array hides every slot in both layouts. The
        /// method returns at once if the horizontal slot array is unassigned, so the vertical strip
        /// is not updated either.
        /// </summary>
        internal void SetHistory(int[] tempHis)
        {
            if (m_HistoryImg == null) return;
            if (tempHis == null)
            {
                for (int i = 0; i < m_HistoryImg.Length; ++i)
                {
                    m_HistoryImg[i].gameObject.SetActive(false);
                }
                if (m_HistoryImgV != null)
                {
                    for (int i = 0; i < m_HistoryImgV.Length; ++i)
                    {
                        m_HistoryImgV[i].gameObject.SetActive(false);
                    }
                }
                return;
            }
            // The method reverses a copy of the array, which leaves the caller's array unchanged.
            int[] temp = tempHis.Clone() as int[];
            for (int i = 0; i < temp.Length; ++i)
            {
                // Swaps from both ends inward and stops at the middle. For example, [a,b,c] swaps
                // positions 0 and 2, then stops at i=1 because endIndex is also 1, giving [c,b,a].
                int endIndex = temp.Length - 1 - i;
                if (endIndex <= i) break;
                var tempData = temp[i];
                temp[i] = temp[endIndex];
                temp[endIndex] = tempData;
            }

            // If the history has more entries than there are slots, only the newest ones that fit
            // are shown. If it has fewer, the remaining slots are hidden by the next loop.
            int minCount = Mathf.Min(temp.Length, m_HistoryImg.Length);
            for (int i = 0; i < minCount; ++i)
            {
                m_HistoryImg[i].sprite = m_HistorySpt[temp[i]];
                m_HistoryImg[i].gameObject.SetActive(true);
            }
            for (int i = minCount; i < m_HistoryImg.Length; ++i)
            {
                m_HistoryImg[i].gameObject.SetActive(false);
            }

            if (m_HistoryImgV != null)
            {
                minCount = Mathf.Min(temp.Length, m_HistoryImgV.Length);
                for (int i = 0; i < minCount; ++i)
                {
                    m_HistoryImgV[i].sprite = m_HistorySpt[temp[i]];
                    m_HistoryImgV[i].gameObject.SetActive(true);
                }
                for (int i = minCount; i < m_HistoryImgV.Length; ++i)
                {
                    m_HistoryImgV[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Reveals one newly turned card in slot _curShowIndex, then moves to the next lower slot.
        /// The cardSuit argument is not read, because the sprite comes from value alone.
        /// </summary>
        internal void SetCardShow(Dragons5Proto.enCardSelect cardSuit, int value)
        {
            // After five flips the index is -1, so any extra calls return without changing
            // anything.
            if (_curShowIndex < 0 || _curShowIndex >= m_CardImg.Length) return;
            m_CardImg[_curShowIndex].sprite = GetCardSprite(value);
            if (m_CardImgV != null)
            {
                // The vertical slot reuses the sprite resolved for the horizontal slot, so the
                // lookup runs only once.
                m_CardImgV[_curShowIndex].sprite = m_CardImg[_curShowIndex].sprite;
            }
            m_CardAni[_curShowIndex].SetBool("BackDefalut", false);
            // The animation starts at normalized time 0, so the player sees the full turn.
            m_CardAni[_curShowIndex].Play(_aniName, 0, 0);
            if (m_CardAniV != null)
            {
                m_CardAniV[_curShowIndex].SetBool("BackDefalut", false);
                m_CardAniV[_curShowIndex].Play(_aniName, 0, 0);
            }
            // Moves to the next slot down, so consecutive calls fill slots 4, 3, 2 and so on.
            _curShowIndex--;
            // A revealed card counts as player activity, so the inactivity deadline starts again
            // from now.
            _fLastPlayerDoTime = Time.realtimeSinceStartup + UIGame17Config._GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_GAMBLE_TURN));
        }
        /// <summary>
        /// Restores cards that were already revealed, for example when the panel is rebuilt. Entry
        /// 0 goes to slot 4, entry 1 to slot 3, and so on, and _curShowIndex is left on the next
        /// free slot.
        /// </summary>
        internal void ResetCardShow(int[] haveCardShow)
        {
            // A null array returns before _curShowIndex is reset, so the slot counter keeps its
            // earlier value.
            if (haveCardShow == null) return;
            _curShowIndex = 4;
            for (int i = 0; i < haveCardShow.Length; ++i)
            {
                // Entries past the fifth are ignored once the index falls below 0.
                if (_curShowIndex < 0 || _curShowIndex >= m_CardImg.Length) break;
                m_CardImg[_curShowIndex].sprite = GetCardSprite(haveCardShow[i]);
                if (m_CardImgV != null)
                {
                    m_CardImgV[_curShowIndex].sprite = m_CardImg[_curShowIndex].sprite;
                }
                m_CardAni[_curShowIndex].SetBool("BackDefalut", false);
                // The animation starts at normalized time 1, so the card appears already turned,
                // with no animation.
                m_CardAni[_curShowIndex].Play(_aniName, 0, 1f);
                if (m_CardAniV != null)
                {
                    m_CardAniV[_curShowIndex].SetBool("BackDefalut", false);
                    m_CardAniV[_curShowIndex].Play(_aniName, 0, 1f);
                }
                _curShowIndex--;
            }
        }
        internal void ShowGambleWin()
        {
            if (m_GambleWinRoot != null)
            {
                m_GambleWinRoot.SetActive(true);
            }
            if (m_GambleWinRootV != null)
            {
                m_GambleWinRootV.SetActive(true);
            }
        }
        internal void CloseGambleWin()
        {
            if (m_GambleWinRoot != null)
            {
                m_GambleWinRoot.SetActive(false);
            }
            if (m_GambleWinRootV != null)
            {
                m_GambleWinRootV.SetActive(false);
            }
        }
        /// <summary>
        /// Shows the objects under m_OnlyPlayerHaveRoot only when isMe is true, and hides them
        /// otherwise.
        /// </summary>
        internal void SetGambleStatusForPlayer(bool isMe)
        {
            if (m_OnlyPlayerHaveRoot != null)
            {
                m_OnlyPlayerHaveRoot.SetActive(isMe);
            }
            if (m_OnlyPlayerHaveRootV != null)
            {
                m_OnlyPlayerHaveRootV.SetActive(isMe);
            }
        }
        internal void SetGambleAmountText(long amount)
        {
            if (m_GambleAmountText != null)
            {
                m_GambleAmountText.text = MoneyConvert.GetThousandsSeparator(amount);
            }
            if (m_GambleAmountTextV != null)
            {
                m_GambleAmountTextV.text = MoneyConvert.GetThousandsSeparator(amount);
            }
        }
        /// <summary>
        /// Counts the amount text from its current value to the new amount, after a delay that
        /// gives the card flip time to finish.
        /// </summary>
        internal void SetGambleAmountTextWithAni(long amount)
        {
            if (m_GambleAmountText != null)
            {
                long fAimValue = 0L;
                // The start value is parsed from the displayed text with the separators removed.
                // If parsing fails, TryParse leaves fAimValue at 0, so the count starts from zero.
                long.TryParse(m_GambleAmountText.text.Replace(",", string.Empty), out fAimValue);
                Tweener tempT = null;
                // The callback refers to tempT, which is assigned only after this expression
                // returns. The callback runs later, so by then tempT holds the tween it removes
                // from the list.
                tempT = UIGame17Config.DoTextJump(m_GambleAmountText, fAimValue, amount).OnComplete(delegate
                {
                    if (_tweenerLst.Contains(tempT))
                    {
                        _tweenerLst.Remove(tempT);
                    }
                    tempT = null;
                    m_GambleAmountText.text = MoneyConvert.GetThousandsSeparator(amount);
                }).SetDelay(UIGame17Config._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                // The tween is stored so that StopTween can cancel it before the delay or count
                // finishes.
                _tweenerLst.Add(tempT);
            }
            if (m_GambleAmountTextV != null)
            {
                long fAimValue = 0L;
                long.TryParse(m_GambleAmountTextV.text.Replace(",", string.Empty), out fAimValue);
                Tweener tempT = null;
                tempT = UIGame17Config.DoTextJump(m_GambleAmountTextV, fAimValue, amount).OnComplete(delegate
                {
                    if (_tweenerLst.Contains(tempT))
                    {
                        _tweenerLst.Remove(tempT);
                    }
                    tempT = null;
                    m_GambleAmountTextV.text = MoneyConvert.GetThousandsSeparator(amount);
                }).SetDelay(UIGame17Config._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(tempT);
            }
        }
        internal void SetGambleSuitToWIn(long winValue)
        {
            if (m_GambleSuitToWinText != null)
            {
                m_GambleSuitToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
            }
            if (m_GambleSuitToWinTextV != null)
            {
                m_GambleSuitToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
            }
        }
        internal void SetGambleSuitToWInWithAni(long winValue)
        {
            // Unity's bool conversion also treats a destroyed Text as false, not only an
            // unassigned one.
            if (m_GambleSuitToWinText)
            {
                long fAimValue = 0L;
                long.TryParse(m_GambleSuitToWinText.text.Replace(",", string.Empty), out fAimValue);
                Tweener tempT = null;
                tempT = UIGame17Config.DoTextJump(m_GambleSuitToWinText, fAimValue, winValue).OnComplete(delegate
                {
                    if (_tweenerLst.Contains(tempT))
                    {
                        _tweenerLst.Remove(tempT);
                    }
                    tempT = null;
                    m_GambleSuitToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17Config._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(tempT);
            }
            if (m_GambleSuitToWinTextV)
            {
                long fAimValue = 0L;
                long.TryParse(m_GambleSuitToWinTextV.text.Replace(",", string.Empty), out fAimValue);
                Tweener tempT = null;
                tempT = UIGame17Config.DoTextJump(m_GambleSuitToWinTextV, fAimValue, winValue).OnComplete(delegate
                {
                    if (_tweenerLst.Contains(tempT))
                    {
                        _tweenerLst.Remove(tempT);
                    }
                    tempT = null;
                    m_GambleSuitToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17Config._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(tempT);
            }
        }
        internal void SetGambleRedOrBlackToWin(long winValue)
        {
            if (m_GambleColorToWinText != null)
            {
                m_GambleColorToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
            }
            if (m_GambleColorToWinTextV != null)
            {
                m_GambleColorToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
            }
        }
        internal void SetGambleRedOrBlackToWinWithAni(long winValue)
        {
            if (m_GambleColorToWinText)
            {
                long fAimValue = 0L;
                long.TryParse(m_GambleColorToWinText.text.Replace(",", string.Empty), out fAimValue);
                Tweener tempT = null;
                tempT = UIGame17Config.DoTextJump(m_GambleColorToWinText, fAimValue, winValue).OnComplete(delegate
                {
                    if (_tweenerLst.Contains(tempT))
                    {
                        _tweenerLst.Remove(tempT);
                    }
                    tempT = null;
                    m_GambleColorToWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17Config._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(tempT);
            }
            if (m_GambleColorToWinTextV)
            {
                long fAimValue = 0L;
                long.TryParse(m_GambleColorToWinTextV.text.Replace(",", string.Empty), out fAimValue);
                Tweener tempT = null;
                tempT = UIGame17Config.DoTextJump(m_GambleColorToWinTextV, fAimValue, winValue).OnComplete(delegate
                {
                    if (_tweenerLst.Contains(tempT))
                    {
                        _tweenerLst.Remove(tempT);
                    }
                    tempT = null;
                    m_GambleColorToWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
                }).SetDelay(UIGame17Config._GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_);
                _tweenerLst.Add(tempT);
            }
        }
        internal void SetGambleWinAmount(long winValue)
        {
            if (m_GambleLeaveWinText != null)
            {
                m_GambleLeaveWinText.text = MoneyConvert.GetThousandsSeparator(winValue);
            }
            if (m_GambleLeaveWinTextV != null)
            {
                m_GambleLeaveWinTextV.text = MoneyConvert.GetThousandsSeparator(winValue);
            }
        }
        /// <summary>
        /// Counts the win text up from zero to the converted score, writes the exact formatted
        /// value, then runs a scale animation and finally restores the text to normal scale.
        /// </summary>
        internal void SetGambleWinAmountWithAni(double fWinScore)
        {
            // The score arrives as a double and is turned into the long value used for the
            // displayed text.
            var _WinScore = UIGame17Config.FloatToLong(fWinScore);
            if (m_GambleLeaveWinText != null)
            {
                Tweener tempV = null;
                Tweener tempP = null;
                tempV = UIGame17Config.DoTextJumpWillWin(m_GambleLeaveWinText, 0L, _WinScore).OnComplete(delegate
                {
                    m_GambleLeaveWinText.text = MoneyConvert.GetThousandsSeparator(_WinScore);
                    // The scale tween is created only after the count finishes, and 1.5f is passed
                    // on to the scale helper in UIGame17Config.
                    tempP = UIGame17Config.DoTextScealChangeWillWin(m_GambleLeaveWinText, 1.5f).OnComplete(delegate
                    {
                        if (_tweenerLst.Contains(tempV))
                        {
                            _tweenerLst.Remove(tempV);
                        }
                        if (_tweenerLst.Contains(tempP))
                        {
                            _tweenerLst.Remove(tempP);
                        }
                        // The text scale is put back to normal scale at the end, so the next round
                        // starts from unit scale.
                        m_GambleLeaveWinText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tempV);
                // At this point tempP is still null, because it is assigned only inside the
                // completion callback, so a null entry is added to the list.
                _tweenerLst.Add(tempP);
            }
            if (m_GambleLeaveWinTextV != null)
            {
                Tweener tempV = null;
                Tweener tempP = null;
                tempV = UIGame17Config.DoTextJumpWillWin(m_GambleLeaveWinTextV, 0L, _WinScore).OnComplete(delegate
                {
                    m_GambleLeaveWinTextV.text = MoneyConvert.GetThousandsSeparator(_WinScore);
                    tempP = UIGame17Config.DoTextScealChangeWillWin(m_GambleLeaveWinTextV, 1.5f).OnComplete(delegate
                    {
                        if (_tweenerLst.Contains(tempV))
                        {
                            _tweenerLst.Remove(tempV);
                        }
                        if (_tweenerLst.Contains(tempP))
                        {
                            _tweenerLst.Remove(tempP);
                        }
                        m_GambleLeaveWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tempV);
                _tweenerLst.Add(tempP);
            }
        }
        #endregion
    }
}
