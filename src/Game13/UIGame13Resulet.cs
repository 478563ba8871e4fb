/*
 * Drives the round-result panel. SetResult puts the three result icons in the middle and left
 * areas from the root's sprites and can show the signed win amount with a win or lose badge. Show
 * and Hide toggle the panel, and Show can also fly a chip with DOTween from the current win image
 * to a fixed target in the horizontal and vertical layouts. Both Show and Hide call StopTween
 * first, so a flight from an earlier show cannot keep running into a new show or past a hide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    public class UIGame13Resulet : MonoBehaviour
    {
        #region Inspector Designate Variable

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

        #endregion

        /// <summary>
        /// Handles of the running chip flights, kept so StopTween can kill them; null when no
        /// flight has been started since the last stop.
        /// </summary>
        private Tweener ChipFlyHTweener;
        private Tweener ChipFlyVTweener;

        private Image CurWinImgH;
        private Image CurWinImgV;

        private Transform mFlyChipH;
        private Transform mFlyChipV;

        private bool IsWin;

        #region live cycle methods


        void OnDestroy()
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

        #endregion

        private void StopTween()
        {
            // Kill stops the tween in place without running its OnComplete hide, so the chips are
            // hidden explicitly below; nulling the handles keeps a later call from killing a
            // finished tween again.
            if (ChipFlyHTweener != null)
                ChipFlyHTweener.Kill();

            if (ChipFlyVTweener != null)
                ChipFlyVTweener.Kill();

            ChipFlyHTweener = null;
            ChipFlyVTweener = null;

            if (mFlyChipH)
            {
                mFlyChipH.gameObject.SetActive(false);
            }

            if (mFlyChipV)
            {
                mFlyChipV.gameObject.SetActive(false);
            }

        }

        #region Public Methods

        public void Show(bool flyChips)
        {
            this.gameObject.SetActive(true);
            StopTween();

            if (CurWinImgH != null)
            {
                CurWinImgH.gameObject.SetActive(true);

                if (mFlyChipH)
                {
                    if (flyChips)
                    {
                        // The chip starts on the win image, waits 0.5 s, then eases out to
                        // m_FlyChipH over UIGame13Config.TWEEN_CHIP_FLYTIME and hides itself on
                        // arrival.
                        mFlyChipH.transform.position = CurWinImgH.transform.position;
                        mFlyChipH.gameObject.SetActive(true);
                        ChipFlyHTweener = mFlyChipH.DOMove(m_FlyChipH.position, UIGame13Config.TWEEN_CHIP_FLYTIME).SetDelay(0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
                          {
                              mFlyChipH.gameObject.SetActive(false);
                          });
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
                        // Same flight for the vertical layout, ending at m_FlyChipV.
                        mFlyChipV.transform.position = CurWinImgV.transform.position;
                        mFlyChipV.gameObject.SetActive(true);
                        ChipFlyVTweener = mFlyChipV.DOMove(m_FlyChipV.position, UIGame13Config.TWEEN_CHIP_FLYTIME).SetDelay(0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
                        {
                            mFlyChipV.gameObject.SetActive(false);
                        });
                    }
                    else
                    {
                        mFlyChipV.gameObject.SetActive(false);
                    }
                }

            }

        }

        public void Hide()
        {
            // Also kills any flight in progress and turns off both win images and both chips, so
            // the next Show starts from a hidden state.
            this.gameObject.SetActive(false);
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
            // Exactly three values are needed because one loop indexes both icon arrays by the
            // same position; any other input is logged and leaves the panel unchanged.
            if (winNum == null || winNum.Length != 3)
            {
                Debug.LogError("error in set result + " + winNum);
                return;
            }

            this.IsWin = isWin;

            for (int i = 0; i < winNum.Length; i++)
            {
                // Each sprite comes from UIGame13Root by value, and the middle and left icons at
                // one index always get the same sprite.
                m_MidWInImg[i].sprite = UIGame13Root.Instances.GetCardTypeSpt(winNum[i]);
                m_LeftWinImg[i].sprite = UIGame13Root.Instances.GetCardTypeSpt(winNum[i]);
            }

            if (isShowWinValue)
            {
                m_MidInfoImg.transform.parent.gameObject.SetActive(true);
                m_MidWinValueText.gameObject.SetActive(true);
                // For a negative amount the magnitude is formatted and a minus sign put in front,
                // e.g. -1500 becomes "-" followed by the formatted 1500.
                if (winCount < 0)
                {
                    //ZH:千分位符
                    m_MidWinValueText.text = "-" + MoneyConvert.GetThousandsSeparator(-winCount);
                }
                else
                {
                    //ZH:千分位符
                    m_MidWinValueText.text = MoneyConvert.GetThousandsSeparator(winCount);
                }

                // The width is set to the text's preferred width, so the box fits the formatted
                // amount while keeping its height.
                m_MidWinValueText.rectTransform.sizeDelta = new Vector2(m_MidWinValueText.preferredWidth, m_MidWinValueText.rectTransform.sizeDelta.y);
                // The badge follows isWin, not the sign of winCount.
                m_MidInfoImg.sprite = isWin ? m_WinInfoSpt : m_LoseInfoSpt;
            }
            else
            {
                // Hiding the info image's parent removes the whole amount area, not only the
                // badge.
                m_MidInfoImg.transform.parent.gameObject.SetActive(false);
                m_MidWinValueText.gameObject.SetActive(false);
            }

        }




        #endregion
    }
}
