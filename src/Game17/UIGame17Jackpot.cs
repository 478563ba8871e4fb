/*
 * Runs the dragon card turn-over. MyStart must come first, because it sizes the per-card arrays
 * and wires each card button to HandleButtonClick. A click asks UIGame17Root to send a turn and
 * blocks further clicks until the reply reaches SetJackpotOneTurn. That call records the dragon,
 * plays the turn animation and shows the face 0.8 seconds later. SetJackpotWin, ShowJackpotWin and
 * ShowWinSelect mark the won dragon, show the win panel and light its cards, and InitView and
 * Clear reset everything for the next round.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// The twelve cards of the dragon turn-over in one layout (the root holds one for the
    /// horizontal and one for the vertical screen). Each card root has the children "image_mask"
    /// (the turn animation), "image_show" (the dragon face) and "select_particle".
    /// </summary>
    internal sealed class UIGame17Jackpot : MonoBehaviour
    {
        /// <summary>
        /// Indexed by dragon number; ShowFace and SetJackpotWin skip any dragon outside this array.
        /// </summary>
        [SerializeField] private Sprite[] m_JackpotSpts;
        [SerializeField] private Sprite[] m_WinTitleTextSpt;
        [SerializeField] private GameObject[] m_ItemRoot;
        [SerializeField] private GameObject m_WinRoot;
        [SerializeField] private Image m_WinTitleTextImg;
        [SerializeField] private Image m_WinLeftIconImg;

        /// <summary>
        /// These three arrays run parallel to m_ItemRoot. An entry is null where a card lacks that
        /// child, and every use checks for it.
        /// </summary>
        private Image[] _showImgs;
        private UISpriteAnimation[] _turnAnis;
        private ParticleSystem[] _selectPSs;
        /// <summary>
        /// Dragon per card position; 0 means the card is not turned yet.
        /// </summary>
        private int[] _positionWithOpen = new int[0];
        private int[] _curJackpotValue;
        /// <summary>
        /// The number of cards open so far; the next click sends this plus one as the turn's
        /// sequence number.
        /// </summary>
        private int _iCurHaveBeenTurnedCard;
        private int _iWillWinDragon = -1;
        private bool _bIsClickAndWait;
        private bool _bCurIsWinAndCanNotClick;
        private Coroutine _curShowSelectCor;

        internal void MyStart()
        {
            int total = m_ItemRoot.Length;
            _showImgs = new Image[total];
            _turnAnis = new UISpriteAnimation[total];
            _selectPSs = new ParticleSystem[total];
            _positionWithOpen = new int[total];
            for (int i = 0; i < total; i++)
            {
                // Copied on each pass so that each listener captures its own index, not the loop
                // variable shared by every pass.
                int curIndex = i;
                Button btn = m_ItemRoot[i].GetComponent<Button>();
                if (btn != null)
                {
                    btn.onClick.AddListener(delegate { HandleButtonClick(curIndex); });
                }
                _turnAnis[i] = FindChild<UISpriteAnimation>(m_ItemRoot[i], "image_mask");
                _showImgs[i] = FindChild<Image>(m_ItemRoot[i], "image_show");
                _selectPSs[i] = FindChild<ParticleSystem>(m_ItemRoot[i], "select_particle");
            }
            if (m_WinRoot != null) m_WinRoot.SetActive(false);
            _iCurHaveBeenTurnedCard = 0;
        }

        internal void StopTween()
        {
            if (_curShowSelectCor != null)
            {
                StopCoroutine(_curShowSelectCor);
                _curShowSelectCor = null;
            }
            // The null test lets StopTween, and so Clear, run before MyStart has built the arrays.
            for (int i = 0; _selectPSs != null && i < _selectPSs.Length; i++)
            {
                if (_selectPSs[i] != null) _selectPSs[i].gameObject.SetActive(false);
            }
        }

        internal void InitView()
        {
            StopTween();
            if (m_WinRoot != null) m_WinRoot.SetActive(false);
            for (int i = 0; _showImgs != null && i < _showImgs.Length; i++)
            {
                // Every card goes back to its back: the animation object is shown and stopped, and
                // the face is hidden.
                if (_turnAnis[i] != null) { _turnAnis[i].gameObject.SetActive(true); _turnAnis[i].Stop(); }
                if (_showImgs[i] != null) _showImgs[i].gameObject.SetActive(false);
            }
            Clear();
        }

        internal void Clear()
        {
            StopTween();
            // A fresh array sized to the cards, so every card reads 0, meaning unturned.
            _positionWithOpen = new int[m_ItemRoot == null ? 0 : m_ItemRoot.Length];
            _curJackpotValue = null;
            _iCurHaveBeenTurnedCard = 0;
            _iWillWinDragon = -1;
            _bIsClickAndWait = false;
            _bCurIsWinAndCanNotClick = false;
        }

        internal void SetJackpotView(int[] value)
        {
            _curJackpotValue = value;
        }

        internal void SetJackpotOneTurn(int turnIndex, int seqIndex, int dragonTurned)
        {
            // Positions out of range are dropped, including any reply that arrives before MyStart
            // has sized the array.
            if (turnIndex < 0 || turnIndex >= _positionWithOpen.Length)
            {
                return;
            }
            _bIsClickAndWait = false;
            // A repeated reply for an open card only shows its face again.
            if (_positionWithOpen[turnIndex] == dragonTurned)
            {
                ShowFace(turnIndex, dragonTurned);
                return;
            }
            _positionWithOpen[turnIndex] = dragonTurned;
            _bCurIsWinAndCanNotClick = false;
            // Example: with 12 cards and 3 open, the count becomes 4, and it never goes above 12.
            _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard + 1, 0, _positionWithOpen.Length);
            // Only the newest coroutine is kept, and that is the one StopTween stops.
            _curShowSelectCor = StartCoroutine(IEJackpotShow(turnIndex, dragonTurned));
        }

        private IEnumerator IEJackpotShow(int turnIndex, int dragonTurned)
        {
            // The face is hidden first so the turn animation plays over the card back.
            if (_showImgs[turnIndex] != null) _showImgs[turnIndex].gameObject.SetActive(false);
            if (_turnAnis[turnIndex] != null) _turnAnis[turnIndex].PlayFromStart(true);
            yield return new WaitForSeconds(0.8f);
            ShowFace(turnIndex, dragonTurned);
        }

        /// <summary>
        /// Restores a card turned before, at once and without animation.
        /// </summary>
        internal void SetJackpotHavenTurn(int turnIndex, int seqIndex, int dragonTurned)
        {
            if (turnIndex < 0 || turnIndex >= _positionWithOpen.Length)
            {
                return;
            }
            // Unlike SetJackpotOneTurn, there is no check for an already recorded card, so
            // restoring one card twice counts it twice, up to the card count.
            _positionWithOpen[turnIndex] = dragonTurned;
            _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard + 1, 0, _positionWithOpen.Length);
            ShowFace(turnIndex, dragonTurned);
        }

        /// <summary>
        /// Shows again every card turned so far, after this layout has been hidden.
        /// </summary>
        internal void RestTurnCard()
        {
            for (int i = 0; i < _positionWithOpen.Length; i++)
            {
                // 0 marks an unturned card, so only turned cards are redrawn.
                if (_positionWithOpen[i] != 0)
                {
                    ShowFace(i, _positionWithOpen[i]);
                }
            }
        }

        internal void SetJackpotWin(int jackpotDragon)
        {
            // A dragon outside the sprite array is ignored, leaving the win unset and clicks
            // allowed.
            if (jackpotDragon < 0 || jackpotDragon >= m_JackpotSpts.Length)
            {
                return;
            }
            // Clicks stay blocked until Clear runs or SetJackpotOneTurn records a new card, which
            // clears this flag.
            _bCurIsWinAndCanNotClick = true;
            if (m_WinTitleTextImg != null && jackpotDragon < m_WinTitleTextSpt.Length) m_WinTitleTextImg.sprite = m_WinTitleTextSpt[jackpotDragon];
            if (m_WinLeftIconImg != null) m_WinLeftIconImg.sprite = m_JackpotSpts[jackpotDragon];
            _iWillWinDragon = jackpotDragon;
        }

        internal void ShowJackpotWin()
        {
            if (m_WinRoot != null) m_WinRoot.SetActive(true);
        }

        internal void ShowWinSelect()
        {
            for (int i = 0; i < _positionWithOpen.Length; i++)
            {
                // Every open card that holds the won dragon is lit; if the dragon is on three
                // cards, three particles play.
                if (_positionWithOpen[i] == _iWillWinDragon && _selectPSs[i] != null)
                {
                    _selectPSs[i].gameObject.SetActive(true);
                    _selectPSs[i].Play();
                }
            }
        }

        private void ShowFace(int index, int dragon)
        {
            if (_showImgs == null || _showImgs[index] == null)
            {
                return;
            }
            // A dragon out of range still shows the face, with the sprite it already had.
            if (dragon >= 0 && dragon < m_JackpotSpts.Length) _showImgs[index].sprite = m_JackpotSpts[dragon];
            _showImgs[index].gameObject.SetActive(true);
        }

        /// <summary>
        /// A click is ignored while a turn is awaited, after a win, or on a card already turned.
        /// </summary>
        private void HandleButtonClick(int btnIndex)
        {
            if (_bIsClickAndWait || _bCurIsWinAndCanNotClick || _positionWithOpen[btnIndex] != 0)
            {
                return;
            }
            // The wait lock is set only when the send reports success, so after a failed send the
            // card stays clickable. Example: with 2 cards open, clicking card 5 sends (3, 5).
            if (UIGame17Root.Instance.SendJackpotTurnOver(_iCurHaveBeenTurnedCard + 1, btnIndex))
            {
                _bIsClickAndWait = true;
            }
        }

        private static T FindChild<T>(GameObject root, string childName) where T : Component
        {
            Transform child = root.transform.Find(childName);
            return child == null ? null : child.GetComponent<T>();
        }
    }
}
