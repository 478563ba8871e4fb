/*
 * Displays a round result: the three winning card sprites in a middle and a left group, an
 * optional signed win amount with a win or lose badge, and a chip that flies from the current win
 * image to a target point in each layout. SetResult fills the images and text. Show activates the
 * panel and starts the chip tweens, and Hide deactivates it and stops them. Both Show and Hide
 * call StopTween, so a new chip flight never overlaps an old one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Game12
{
    public class UIGame12Resulet : MonoBehaviour
    {
        [SerializeField]
        private Text m_MidWinValueText;
        [SerializeField]
        private Image[] m_MidWInImg;
        [SerializeField]
        private Image[] m_LeftWinImg;

        [SerializeField]
        private Image m_MidInfoImg;

        [SerializeField]
        private Image m_LeftWinValBgImgH;

        [SerializeField]
        private Sprite m_WinInfoSpt;
        [SerializeField]
        private Sprite m_LoseInfoSpt;

            

        [SerializeField]
        private Transform m_FlyChipH;
        [SerializeField]
        private Transform m_FlyChipV;

        /// <summary>
        /// Holds the running chip tweens so that StopTween can kill them before new ones start.
        /// </summary>
        private Tweener ChipFlyHTweener;
        private Tweener ChipFlyVTweener;
 
        private Image CurWinImgH;
        private Image CurWinImgV;

        private Transform mFlyChipH;
        private Transform mFlyChipV;

        private bool IsWin;

        // Use this for initialization
        void Start()
        { 
        }

        private void OnDestroy()
        {
            m_MidWinValueText = null;
            m_MidWInImg = null;
            m_LeftWinImg = null;
            m_MidInfoImg = null;
            m_LeftWinValBgImgH = null;
            m_WinInfoSpt = null;
            m_LoseInfoSpt = null;
            m_FlyChipH = null;
            m_FlyChipV = null;
        }

        /// <summary>
        /// Kill stops a tween without running its OnComplete, so the chips are hidden here
        /// explicitly.
        /// </summary>
        private void StopTween()
        {
            if (ChipFlyHTweener != null) ChipFlyHTweener.Kill();
            if(ChipFlyVTweener!=null) ChipFlyVTweener.Kill();

            
            ChipFlyHTweener = null;
            ChipFlyVTweener = null;

            if (mFlyChipH) mFlyChipH.gameObject.SetActive(false);
            if (mFlyChipV) mFlyChipV.gameObject.SetActive(false);
        }

        /// <summary>
        /// Acts only on layouts whose current win image is set. When flyChips is false, the chip
        /// stays hidden but the win image is still shown.
        /// </summary>
        public void Show(bool flyChips)
        {
            gameObject.SetActive(true);

            StopTween();

            if (CurWinImgH != null)
            {
                CurWinImgH.gameObject.SetActive(true);
                if (mFlyChipH)
                {
                    if (flyChips)
                    {
                        // The chip starts at the win image, waits 0.5 seconds, then moves to
                        // m_FlyChipH over UIGame12Config.TWEEN_CHIP_FLYTIME with cubic easing. It
                        // hides itself when it arrives.
                        mFlyChipH.transform.position = CurWinImgH.transform.position;

                        mFlyChipH.gameObject.SetActive(true);
                        ChipFlyHTweener = mFlyChipH.DOMove(m_FlyChipH.position, UIGame12Config.TWEEN_CHIP_FLYTIME, false)
                            .SetDelay(0.5f)
                            .SetEase(Ease.InOutCubic)
                            .OnComplete(() => mFlyChipH.gameObject.SetActive(false));
                    }
                    else
                    {
                        mFlyChipH.gameObject.SetActive(false);
                    }
                }
            }

            if (CurWinImgV != null)
            {
                CurWinImgV.gameObject.SetActive(true);
                if (mFlyChipH)
                {
                    if (flyChips)
                    {
                        mFlyChipV.transform.position = CurWinImgV.transform.position;
                        mFlyChipV.gameObject.SetActive(true);
                        ChipFlyVTweener = mFlyChipV.DOMove(m_FlyChipV.position, UIGame12Config.TWEEN_CHIP_FLYTIME, false)                       
                            .SetDelay(0.5f)
                            .SetEase(Ease.InOutCubic)
                            .OnComplete(() => mFlyChipV.gameObject.SetActive(false));
                    }
                    else
                    {
                        mFlyChipV.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Also hides the win images and chips, so the next Show starts from a hidden state.
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
            StopTween();

            if (CurWinImgH != null)
            {
                CurWinImgH.gameObject.SetActive(false); 
            }
            if (CurWinImgV != null)
            {
                CurWinImgV.gameObject.SetActive(false);
            }
            if (mFlyChipH != null)
            {
                    mFlyChipH.gameObject.SetActive(false);
            } 
            if (mFlyChipV != null)
            {
                    mFlyChipV.gameObject.SetActive(false);
            }
        }

        public void SetResult(bool isWin, int[] winNum, long winCount, bool isShowWinValue)
        {
            // Exactly three numbers are needed, one per card slot. Anything else is logged and the
            // previous result stays on screen.
            if (winNum == null || winNum.Length != 3)
            {
                Debug.LogError("error in set result + " + winNum);
                return;
            }
            IsWin = isWin;

            // Both image arrays must hold at least three entries, and the same sprite goes into
            // the middle and left groups.
            for (int i = 0; i < winNum.Length; i++)
            {
                m_MidWInImg[i].sprite = UIGame12Root.Instance.GetCardTypeSpt(winNum[i]);
                m_LeftWinImg[i].sprite = UIGame12Root.Instance.GetCardTypeSpt(winNum[i]);
            }

             if (isShowWinValue)
             {

                m_MidInfoImg.transform.parent.gameObject.SetActive(true);
                m_MidWinValueText.gameObject.SetActive(true);
                // The sign is added by hand, so the formatter only sees a non-negative value:
                // -1500 becomes a minus sign followed by the grouped 1500.
                if (winCount < 0)
                {
                    m_MidWinValueText.text = "-" + MoneyConvert.GetThousandsSeparator(-winCount);
                }
                else
                {
                    m_MidWinValueText.text = MoneyConvert.GetThousandsSeparator(winCount);
                }
                // Widens the text to its preferred width so the whole amount fits.
                m_MidWinValueText.rectTransform.sizeDelta = new Vector2(m_MidWinValueText.preferredWidth, m_MidWinValueText.rectTransform.sizeDelta.y);
                m_MidInfoImg.sprite = isWin ? m_WinInfoSpt : m_LoseInfoSpt;
             }
             else
             {
                // Without a win value, both the badge's parent and the amount text are hidden.
                m_MidInfoImg.transform.parent.gameObject.SetActive(false);
                m_MidWinValueText.gameObject.SetActive(false);
             }
        }
    }

}
