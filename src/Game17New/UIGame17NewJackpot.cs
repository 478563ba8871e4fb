/*
 * Runs a card-flip jackpot pick in which each card is mirrored in a horizontal and a vertical
 * layout that share one click handler per index. MyStart must run first because it builds the
 * per-card lookups from the item roots. A click on an unopened card asks the root to send a turn
 * request and blocks further clicks until the reply arrives through SetJackpotOneTurn. That method
 * records the revealed dragon in _positionWithOpen, animates the flip and then highlights every
 * card showing the same dragon. SetJackpotHavenTurn restores cards that were already opened,
 * without animation, and SetJackpotWin, ShowJackpotWin and ShowWinSelect fill in, show and
 * highlight the winning result.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17New
{
    internal sealed class UIGame17NewJackpot : MonoBehaviour
    {
        [Header("Res")]
        [SerializeField] private Sprite[] m_JackpotSpts;
        [SerializeField] private Sprite[] m_WinTitleTextSpt;
        
        [Header("Item")]
        [SerializeField] private GameObject[] m_ItemRootH;
        [SerializeField] private GameObject[] m_ItemRootV;
        private Image[] m_JackpotImgsH;
        /// <summary>
        /// Dragon revealed at each card index, where 0 marks a card that is still unopened, as
        /// HandleButtonClick expects; InitView and Clear reallocate the array to the real card
        /// count.
        /// </summary>
        private int[] _positionWithOpen = new int[12];
        private Button[] m_JackpotBtnH;
        private ParticleSystem[] m_SelectPSH;
        private UISpriteAnimation[] m_TurnAniH;
        
        private Image[] m_JackpotImgsV;
        private Button[] m_JackpotBtnV;
        private ParticleSystem[] m_SelectPSV;
        private UISpriteAnimation[] m_TurnAniV;

        private int _totalChoice;
        
        [Header("win")]
        [SerializeField] private GameObject m_WinRootH;
        [SerializeField] private Image m_WinTitleTextImgH;
        [SerializeField] private Image m_WinLeftIconImgH;
        [SerializeField] private GameObject m_WinRootV;
        [SerializeField] private Image m_WinTitleTextImgV;
        [SerializeField] private Image m_WinLeftIconImgV;
        
        private int[] _curJackpotValue; 
        /// <summary>
        /// Number of cards opened so far, capped at 12; a click sends this count plus one as the
        /// turn number.
        /// </summary>
        private int _iCurHaveBeenTurnedCard = 0;
        
        
        /// <summary>
        /// Dragon of the pending win, set by SetJackpotWin; -1 means no win has been set.
        /// </summary>
        private int _iWillWinDragon = -1;
        
        private float _WAITE_CARD_TURN_TIME_ = 1f;
        private string _TURN_ANIMATION_NAME_ = "DragonsTurnCard";


        private Coroutine _curShowWinCor = null;
        private Coroutine _curShowSelectCor = null;
        /// <summary>
        /// Set while a win is shown so that card clicks are ignored; the next turn result clears
        /// it.
        /// </summary>
        private bool _bCurIsWinAndCanNotClick = false;
        
        
        internal void MyStart()
        {
            // The horizontal root count sets the card count for both layouts, so m_ItemRootV needs
            // at least as many entries.
            _totalChoice = m_ItemRootH.Length;
            
            m_JackpotBtnH = new Button[_totalChoice];
            m_TurnAniH = new UISpriteAnimation[_totalChoice];
            m_JackpotImgsH = new Image[_totalChoice];
            m_SelectPSH = new ParticleSystem[_totalChoice];
            for (int i = 0; i < _totalChoice; i++)
            {
                // Copying the loop index gives each listener its own captured value instead of the
                // shared loop variable.
                int curIndex = i;
                
                m_JackpotBtnH[i] = m_ItemRootH[i].GetComponent<Button>();
                m_JackpotBtnH[i].onClick.AddListener(delegate
                {
                    HandleButtonClick(curIndex);
                });
                
                // Each item root needs children named image_mask, image_show and select_particle
                // that carry these components.
                m_TurnAniH[i] = m_ItemRootH[i].transform.Find("image_mask").GetComponent<UISpriteAnimation>();
                m_JackpotImgsH[i] = m_ItemRootH[i].transform.Find("image_show").GetComponent<Image>();
                m_SelectPSH[i] = m_ItemRootH[i].transform.Find("select_particle").GetComponent<ParticleSystem>();
            }
            
            m_JackpotBtnV = new Button[_totalChoice];
            m_TurnAniV = new UISpriteAnimation[_totalChoice];
            m_JackpotImgsV = new Image[_totalChoice];
            m_SelectPSV = new ParticleSystem[_totalChoice];
            for (int i = 0; i < _totalChoice; i++)
            {
                int curIndex = i;
                
                m_JackpotBtnV[i] = m_ItemRootV[i].GetComponent<Button>();
                m_JackpotBtnV[i].onClick.AddListener(delegate
                {
                    HandleButtonClick(curIndex);
                });
                
                m_TurnAniV[i] = m_ItemRootV[i].transform.Find("image_mask").GetComponent<UISpriteAnimation>();
                m_JackpotImgsV[i] = m_ItemRootV[i].transform.Find("image_show").GetComponent<Image>();
                m_SelectPSV[i] = m_ItemRootV[i].transform.Find("select_particle").GetComponent<ParticleSystem>();
            }
            
            m_WinRootH.SetActive(false);
            m_WinRootV.SetActive(false);
            
            _iCurHaveBeenTurnedCard = 0;
        }

        internal void StopTween()
        {
            if (_curShowWinCor != null)
            {
                StopCoroutine(_curShowWinCor);
                _curShowWinCor = null;
            }

            if (_curShowSelectCor != null)
            {
                StopCoroutine(_curShowSelectCor);
            }
            
            StopSelectPS();
        }
        
        private void OnEnable()
        {
            
        }

        /// <summary>
        /// True from a successful turn request until SetJackpotOneTurn handles the reply, which
        /// blocks repeated requests.
        /// </summary>
        private bool _bIsClickAndWait = false;

        private void Update()
        {
            
        }

        private void OnDestroy()
        {
            
        }

        internal void StopSelectPS()
        {
            for (int i = 0; i < m_SelectPSH.Length; i++)
            {
                m_SelectPSH[i].gameObject.SetActive(false);
                m_SelectPSV[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns every card to face-down, with the mask shown and the revealed image and
        /// particles hidden, and resets all pick and click state.
        /// </summary>
        internal void InitView()
        {
            StopTween();
            
            m_WinRootH.SetActive(false);
            m_WinRootV.SetActive(false);
            
            for (int i = 0; i < _totalChoice; i++)
            {
                m_TurnAniH[i].gameObject.SetActive(true);
                m_TurnAniH[i].Stop();
                m_SelectPSH[i].gameObject.SetActive(false);
                m_JackpotImgsH[i].gameObject.SetActive(false);
                
                m_TurnAniV[i].gameObject.SetActive(true);
                m_TurnAniV[i].Stop();
                m_SelectPSV[i].gameObject.SetActive(false);
                m_JackpotImgsV[i].gameObject.SetActive(false);
            }
            
            _iWillWinDragon = -1;
            _iCurHaveBeenTurnedCard = 0;
            _bIsClickAndWait = false;
            _bCurIsWinAndCanNotClick = false;

            _positionWithOpen = new int[_totalChoice];
        }

        /// <summary>
        /// Resets the pick state and stops running effects, but unlike InitView it leaves the card
        /// visuals as they are, and it drops the stored jackpot values.
        /// </summary>
        internal void Clear()
        {
            StopTween();
            _bCurIsWinAndCanNotClick = false;
            
            _positionWithOpen = new int[_totalChoice];
            
            _curJackpotValue = null;
            _iCurHaveBeenTurnedCard = 0;
            _iWillWinDragon = -1;

            _curShowWinCor = null;
            _curShowSelectCor = null;
        }
        
        internal void SetJackpotView(int[] value)
        {
            _curJackpotValue = value;
        }
        
        internal void SetJackpotOneTurn(int turnIndex, int seqIndex, int dragonTurned)
        {
            if (turnIndex < 0 || turnIndex >= _totalChoice)
            {
                return;
            }

            // A repeated result for a card that already holds that dragon only makes its images
            // visible, with no sound, count change or animation.
            if (_positionWithOpen[turnIndex] == dragonTurned)
            {
                m_JackpotImgsH[turnIndex].gameObject.SetActive(true);
                m_JackpotImgsV[turnIndex].gameObject.SetActive(true);
                return;
            }

            _positionWithOpen[turnIndex] = dragonTurned;

            _bCurIsWinAndCanNotClick = false;
            
            // Play Sound
            SoundManager.GetInstance().StopSound(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_TURN);
            // The sound is stopped before it is played so that each flip starts it afresh.
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_TURN);
            
            _bIsClickAndWait = false;
            // The clamp keeps the count between 0 and 12 however many results arrive.
            _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard + 1, 0, 12);
            _curShowSelectCor = StartCoroutine(IEJackpotShow(turnIndex, dragonTurned));
        }
        
        /// <summary>
        /// The revealed images stay hidden while both mask animations play for 0.8 seconds; then
        /// the images appear and the match check runs.
        /// </summary>
        private IEnumerator IEJackpotShow(int turnIndex, int dragonTurned)
        {
            m_JackpotImgsH[turnIndex].gameObject.SetActive(false);
            m_JackpotImgsH[turnIndex].sprite = m_JackpotSpts[dragonTurned];

            m_JackpotImgsV[turnIndex].gameObject.SetActive(false);
            m_JackpotImgsV[turnIndex].sprite = m_JackpotSpts[dragonTurned];

            m_TurnAniH[turnIndex].PlayFromStart(true);
            m_TurnAniV[turnIndex].PlayFromStart(true);
            yield return new WaitForSeconds(0.8f);
            
            m_JackpotImgsH[turnIndex].gameObject.SetActive(true);
            m_JackpotImgsV[turnIndex].gameObject.SetActive(true);
            
            CheckForSameEffect(dragonTurned);
        }
        
        /// <summary>
        /// Restores an already opened card at once: images, sprite, recorded dragon and count are
        /// set with no animation, sound or click-state change, and then matches are highlighted.
        /// </summary>
        internal void SetJackpotHavenTurn(int turnIndex, int seqIndex, int dragonTurned)
        {
            if (turnIndex < 0 || turnIndex >= _totalChoice)
            {
                return;
            }

            m_JackpotImgsH[turnIndex].gameObject.SetActive(true);
            m_JackpotImgsH[turnIndex].sprite = m_JackpotSpts[dragonTurned];
            
            m_JackpotImgsV[turnIndex].gameObject.SetActive(true);
            m_JackpotImgsV[turnIndex].sprite = m_JackpotSpts[dragonTurned];
            
            _positionWithOpen[turnIndex] = dragonTurned;
            _iCurHaveBeenTurnedCard = Mathf.Clamp(_iCurHaveBeenTurnedCard + 1, 0, 12);
            
            CheckForSameEffect(dragonTurned);
        }
        
        /// <summary>
        /// Highlights only when at least two open cards hold dragonTurned; if cards 2 and 5 both
        /// hold dragon 3, each gets the effect, and a lone card gets none.
        /// </summary>
        private void CheckForSameEffect(int dragonTurned)
        {
            List<int> sameIndex = new List<int>();
            for (int i = 0; i < _totalChoice; i++)
            {
                if (_positionWithOpen[i] == dragonTurned)
                {
                    sameIndex.Add(i);
                }
            }
            
            if (sameIndex.Count > 1)
            {
                sameIndex.ForEach(x => {
                    PlaySameEffect(x, dragonTurned);
                });
            }
        }
        
        internal void SetJackpotWin(int jackpotDragon)
        {
            // The bounds check uses the title sprite array, and m_JackpotSpts is indexed with the
            // same value.
            if (jackpotDragon < 0 || jackpotDragon >= m_WinTitleTextSpt.Length)
            {
                return;
            }

            _bCurIsWinAndCanNotClick = true;
            m_WinTitleTextImgH.sprite = m_WinTitleTextSpt[jackpotDragon];
            m_WinTitleTextImgV.sprite = m_WinTitleTextSpt[jackpotDragon];
            m_WinLeftIconImgH.sprite = m_JackpotSpts[jackpotDragon];
            m_WinLeftIconImgV.sprite = m_JackpotSpts[jackpotDragon];
            
            _iWillWinDragon = jackpotDragon;
        }

        internal void ShowJackpotWin()
        {
            m_WinRootH.SetActive(true);
            m_WinRootV.SetActive(true);
        }
        
        /// <summary>
        /// Highlights every card that holds the dragon stored by SetJackpotWin, so that call must
        /// come first; after InitView or Clear the stored value is -1.
        /// </summary>
        internal void ShowWinSelect()
        {
            for (int i = 0; i < _totalChoice; i++)
            {
                if (_positionWithOpen[i] == _iWillWinDragon)
                {
                    PlaySameEffect(i, _iWillWinDragon);
                }
            }
        }
        
        private void PlaySameEffect(int i, int dragonTurned)
        {
            // An effect that is already playing is left running, so repeated match checks don't
            // restart it; only the horizontal system is tested, and the vertical one follows it.
            if (m_SelectPSH[i].gameObject.activeSelf && m_SelectPSH[i].isPlaying)
            {
                return;
            }
            // The particle colour comes from a config table indexed by dragon number.
            Color col = UIGame17NewConfig._JACKPOT_BG_COL_[dragonTurned];
            var main = m_SelectPSH[i].main;
            main.startColor = col;
            main.playOnAwake = true;
            var mainV = m_SelectPSV[i].main;
            mainV.startColor = col;
            mainV.playOnAwake = true;
            m_SelectPSH[i].gameObject.SetActive(true);
            m_SelectPSH[i].Play();
            m_SelectPSV[i].gameObject.SetActive(true);
            m_SelectPSV[i].Play();
        }
        
        /// <summary>
        /// Clicks are dropped while a request is pending, while a win is shown, or on a card that
        /// is already open.
        /// </summary>
        private void HandleButtonClick(int btnIndex)
        {
            if (_bIsClickAndWait)
            {
                return;
            }

            if (_bCurIsWinAndCanNotClick)
            {
                return;
            }
            if (_positionWithOpen[btnIndex] != 0)
            {
                return;
            }
            
            // The wait flag is set only when the root reports that the request went out, so a
            // failed send leaves the card clickable.
            if (UIGame17NewRoot.Instance.SendJackpotTurnOver(_iCurHaveBeenTurnedCard + 1, btnIndex))
            {
                _bIsClickAndWait = true;
            }
        }
    }
}
