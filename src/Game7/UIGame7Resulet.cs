/*
 * Shows one round's result panel: the winning number with its neighbours, a colour-matched
 * background, an optional win or loss amount, and a highlight on the winning cell of the current
 * 24, 36 or 50 table, with separate horizontal (H) and vertical (V) layouts. SetResult has to run
 * before Show. It picks the table's cell arrays and flying-chip transforms and stores the winning
 * cells in CurWinImgH/V. Show then activates those cells and can tween a chip from each cell to a
 * target. Show and Hide both stop any running chip tween first. Table type and number colour come
 * from UIGame7Root.Instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Resulet : MonoBehaviour
    {
        [SerializeField] private Text mMidLeftText = null;

        [SerializeField] private Text mMidMidText = null;

        [SerializeField] private Text mMidRightText = null;

        [SerializeField] private Text mMidWinValueText = null;

        [SerializeField] private Text mLeftWinValueTextH = null;

        [SerializeField] private Text mLeftWinValueTextV = null;

        [SerializeField] private Image mMidInfoImg = null;

        [SerializeField] private Image mMidBkgImg = null;

        [SerializeField] private Image mLeftWinValBgImgH = null;

        /// <summary>
        /// Cell highlight images for each table, indexed by winning-number offset. The H and V
        /// arrays are read with the same index, so each V array must be at least as long as its H
        /// array. The parent of element 0 is toggled as the container for the whole table.
        /// </summary>
        [SerializeField] private Image[] mTable24WinImgH = null;

        [SerializeField] private Image[] mTable24WinImgV = null;

        [SerializeField] private Image[] mTable36WinImgH = null;

        [SerializeField] private Image[] mTable36WinImgV = null;

        [SerializeField] private Image[] mTable50WinImgH = null;

        [SerializeField] private Image[] mTable50WinImgV = null;

        [SerializeField] private Sprite mWinInfoSpt = null;

        [SerializeField] private Sprite mLoseInfoSpt = null;

        [SerializeField] private Sprite mBgWinBlackSpt = null;

        [SerializeField] private Sprite mBgWinBlueSpt = null;

        [SerializeField] private Sprite mBgWinRedSpt = null;

        [SerializeField] private Sprite mBgWinRedSptT50 = null;

        [SerializeField] private Sprite mLeftWinValBgBlackSpt = null;

        [SerializeField] private Sprite mLeftWinValBgRedSpt = null;

        [SerializeField] private Sprite mLeftWinValBgBlueSpt = null;

        /// <summary>
        /// Chip objects that fly from the winning cell. SetResult copies the pair for the current
        /// table into mFlyChipH/V.
        /// </summary>
        [SerializeField] private Transform mFlyChip24H = null;

        [SerializeField] private Transform mFlyChip24V = null;

        [SerializeField] private Transform mFlyChip36H = null;
        [SerializeField] private Transform mFlyChip36V = null;

        [SerializeField] private Transform mFlyChip50H = null;
        [SerializeField] private Transform mFlyChip50V = null;


        /// <summary>
        /// Destinations the H and V chips move toward.
        /// </summary>
        [SerializeField] private Transform mFlyRectTFH = null;
        [SerializeField] private Transform mFlyRectTFV = null;

        /// <summary>
        /// Kept so a running flight can be killed before a new Show or a Hide.
        /// </summary>
        private Tweener ChipFlyHTweener = null;
        private Tweener ChipFlyVTweener = null;

        /// <summary>
        /// Winning cells chosen by SetResult and later activated by Show; null when the index was
        /// out of range.
        /// </summary>
        private Image CurWinImgH = null;
        private Image CurWinImgV = null;

        private Transform mFlyChipH = null;
        private Transform mFlyChipV = null;

        private bool IsWin = false;

        private void Start() {
        }

        /// <summary>
        /// Drops the serialized and cached references when the component is destroyed.
        /// </summary>
        private void OnDestroy() {
            mMidLeftText = null;
            mMidMidText = null;
            mMidRightText = null;
            mMidWinValueText = null;
            mLeftWinValueTextH = null;
            mLeftWinValueTextV = null;
            mMidInfoImg = null;
            mMidBkgImg = null;
            mLeftWinValBgImgH = null;
            mTable24WinImgH = null;
            mTable24WinImgV = null;
            mTable36WinImgH = null;
            mTable36WinImgV = null;
            mTable50WinImgH = null;
            mTable50WinImgV = null;
            mWinInfoSpt = null;
            mLoseInfoSpt = null;
            mBgWinBlackSpt = null;
            mBgWinBlueSpt = null;
            mBgWinRedSpt = null;
            mLeftWinValBgBlackSpt = null;
            mLeftWinValBgRedSpt = null;
            mLeftWinValBgBlueSpt = null;
            CurWinImgH = null;
            CurWinImgV = null;

            mFlyChip24H = null;
            mFlyChip24V = null;
            mFlyChip36H = null;
            mFlyChip36V = null;
            mFlyChip50H = null;
            mFlyChip50V = null;
            mFlyRectTFH = null;
            mFlyRectTFV = null;
        }

        /// <summary>
        /// Killing a tween does not by default run its OnComplete, which is what hides the chip, so
        /// the chips are deactivated here instead.
        /// </summary>
        private void StopTween() {
            if (ChipFlyHTweener!= null) {
                ChipFlyHTweener.Kill();
                
            }
            if (ChipFlyVTweener!= null) {
                ChipFlyVTweener.Kill();
                
            }
            ChipFlyHTweener = null;
            ChipFlyVTweener = null;
            if (mFlyChipH) {
                mFlyChipH.gameObject.SetActive(false);
            }
            if (mFlyChipV) {
                mFlyChipV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each layout runs on its own: with no current cell, that side shows nothing and flies
        /// nothing. With flyChips false, the chip is only hidden.
        /// </summary>
        public void Show(bool flyChips) {
            gameObject.SetActive(true);
            StopTween();

            if (CurWinImgH != null) {
                CurWinImgH.gameObject.SetActive(true);

                if (mFlyChipH) {
                    if (flyChips) {
                        // The chip starts on the cell and, after a 0.5 s delay, moves linearly to
                        // mFlyRectTFH over TWEEN_CHIP_FLYTIME, then hides itself.
                        mFlyChipH.transform.position = CurWinImgH.transform.position;
                        mFlyChipH.gameObject.SetActive(true);
                        ChipFlyHTweener = mFlyChipH.DOMove(mFlyRectTFH.position, UIGame7Config.TWEEN_CHIP_FLYTIME)
                            .SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(()=>
                            {
                                mFlyChipH.gameObject.SetActive(false);
                            });
                    }
                    else {
                        mFlyChipH.gameObject.SetActive(false);
                    }
                }
            }

            if (CurWinImgV != null) {
                CurWinImgV.gameObject.SetActive(true);

                if (mFlyChipV) {
                    if (flyChips) {
                        mFlyChipV.transform.position = CurWinImgV.transform.position;
                        mFlyChipV.gameObject.SetActive(true);
                        // Same flight as the H chip, toward mFlyRectTFV.
                        ChipFlyVTweener = mFlyChipV.DOMove(mFlyRectTFV.position, UIGame7Config.TWEEN_CHIP_FLYTIME)
                            .SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(() => {
                                mFlyChipV.gameObject.SetActive(false);
                            }); ;
                    }
                    else {
                        mFlyChipV.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Deactivates the panel, stops the tweens and hides the current cells and chips so the
        /// next Show starts clean.
        /// </summary>
        public void Hide() {
            gameObject.SetActive(false);
            StopTween();

            if (CurWinImgH != null) {
                CurWinImgH.gameObject.SetActive(false);
            }
            if (CurWinImgV != null) {
                CurWinImgV.gameObject.SetActive(false);
            }
            if (mFlyChipH != null) {
                mFlyChipH.gameObject.SetActive(false);
            }
            if (mFlyChipV != null) {
                mFlyChipV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the panel for one result but does not show it; call Show afterwards.
        /// </summary>
        public void SetResult(bool isWin, int winNum, long winCount, bool isShowWinValue) {
            IsWin = isWin;

            // All three table containers are hidden first, so only the current table's container
            // is re-enabled below.
            if (mTable24WinImgH.Length > 0) {
                mTable24WinImgH[0].transform.parent.gameObject.SetActive(false);
            }

            if (mTable36WinImgH.Length > 0) {
                mTable36WinImgH[0].transform.parent.gameObject.SetActive(false);
            }

            if (mTable50WinImgH.Length > 0) {
                mTable50WinImgH[0].transform.parent.gameObject.SetActive(false);
            }

            mMidMidText.text = winNum + string.Empty;

            // leftNum is the highest number treated as having a lower neighbour and rightNum the
            // lowest number on the table, used to decide which neighbour labels to blank.
            int leftNum = 0;
            int rightNum = 0;

            if (UIGame7Root.Instance.CurTableType == enTableType.T50) {
                leftNum = 49;
                rightNum = 0;
            }
            else if (UIGame7Root.Instance.CurTableType == enTableType.T36) {
                leftNum = 36;
                rightNum = 1;
            }
            else if (UIGame7Root.Instance.CurTableType == enTableType.T24) {
                leftNum = 24;
                rightNum = 1;
            }

            // At the low end, or above leftNum, only the right neighbour is shown. For example, on
            // T36 winNum 1 gives left "" and right "2", winNum 36 gives left "35" and right "",
            // and 20 gives "19" and "21".
            if (winNum == rightNum || winNum > leftNum) {
                mMidLeftText.text = string.Empty;
                mMidRightText.text = (winNum + 1) + string.Empty;
            }
            else if (winNum == leftNum) {
                mMidLeftText.text = (winNum - 1) + string.Empty;
                mMidRightText.text = string.Empty;
            }
            else {
                mMidLeftText.text = (winNum - 1) + string.Empty;
                mMidRightText.text = (winNum + 1) + string.Empty;
            }

            mLeftWinValueTextH.text = winNum + string.Empty;
            mLeftWinValueTextV.text = winNum + string.Empty;

            // Only red, black and blue change the sprites; any other colour leaves the previous
            // sprites in place.
            var numberColor = UIGame7Root.Instance.GetNumberColor(winNum);

            if (numberColor == Color.red) {
                // T50 has its own red background sprite.
                mMidBkgImg.sprite = UIGame7Root.Instance.CurTableType == enTableType.T50?mBgWinRedSptT50: mBgWinRedSpt;
                mLeftWinValBgImgH.sprite = mLeftWinValBgRedSpt;
            }
            else if (numberColor == Color.black) {
                mMidBkgImg.sprite = mBgWinBlackSpt;
                mLeftWinValBgImgH.sprite = mLeftWinValBgBlackSpt;
            }
            else if (numberColor == Color.blue) {
                mMidBkgImg.sprite = mBgWinBlueSpt;
                mLeftWinValBgImgH.sprite = mLeftWinValBgBlueSpt;
            }

            Image[] TableWinImgH = null;
            Image[] TableWinImgV = null;

            // curShowNum converts winNum to an array index. T24 and T36 are 1-based, so 36 becomes
            // index 35. T50 maps 50 to index 0 and keeps other values as they are.
            int curShowNum = winNum;

            switch (UIGame7Root.Instance.CurTableType) {
                case enTableType.T24:
                    TableWinImgH = mTable24WinImgH;
                    TableWinImgV = mTable24WinImgV;
                    mFlyChipH = mFlyChip24H;
                    mFlyChipV = mFlyChip24V;
                    curShowNum--;
                    break;
                case enTableType.T36:
                    TableWinImgH = mTable36WinImgH;
                    TableWinImgV = mTable36WinImgV;
                    mFlyChipH = mFlyChip36H;
                    mFlyChipV = mFlyChip36V;
                    curShowNum--;
                    break;
                case enTableType.T50:
                    TableWinImgH = mTable50WinImgH;
                    TableWinImgV = mTable50WinImgV;
                    mFlyChipH = mFlyChip50H;
                    mFlyChipV = mFlyChip50V;
                    curShowNum = curShowNum == 50 ? 0 : curShowNum;
                    break;
                default:
                    // With an unknown table type the arrays stay null, and the fly chips keep
                    // whatever the previous call assigned.
                    Debug.LogError("log error now !");
                    break;
            }

            // If no array was chosen, CurWinImgH/V also keep their values from the previous call.
            if (TableWinImgH != null && TableWinImgH.Length > 0) {
                TableWinImgH[0].transform.parent.gameObject.SetActive(true);
                TableWinImgV[0].transform.parent.gameObject.SetActive(true);

                // Every cell is hidden here; Show later activates only the current one.
                for (int i = 0; i < TableWinImgH.Length; i++) {
                    TableWinImgH[i].gameObject.SetActive(false);
                    TableWinImgV[i].gameObject.SetActive(false);
                }

                // An out-of-range index clears the current cells, so Show highlights nothing and
                // flies no chip.
                if (curShowNum >= 0 && curShowNum < TableWinImgH.Length) {
                    CurWinImgH = TableWinImgH[curShowNum];
                    CurWinImgV = TableWinImgV[curShowNum];
                }
                else {
                    CurWinImgH = null;
                    CurWinImgV = null;
                }
            }

            if (isShowWinValue) {
                mMidInfoImg.transform.parent.gameObject.SetActive(true);
                mMidWinValueText.gameObject.SetActive(true);

                // The sign is added by hand and the formatter receives the absolute value; for
                // example, -1500 becomes "-" followed by the formatted 1500.
                if (winCount < 0) {
                    mMidWinValueText.text = "-" + MoneyConvert.GetThousandsSeparator(-winCount);
                }
                else {
                    mMidWinValueText.text = MoneyConvert.GetThousandsSeparator(winCount);
                }
                // The text rect is resized to the text's preferred width so it matches the
                // formatted amount's length.
                mMidWinValueText.rectTransform.sizeDelta = new Vector2(mMidWinValueText.preferredWidth, mMidWinValueText.rectTransform.sizeDelta.y);

                // The icon follows isWin, not the sign of winCount.
                mMidInfoImg.sprite = isWin ? mWinInfoSpt : mLoseInfoSpt;
            }
            else {
                mMidInfoImg.transform.parent.gameObject.SetActive(false);
                mMidWinValueText.gameObject.SetActive(false);
            }
        }
    }
}
