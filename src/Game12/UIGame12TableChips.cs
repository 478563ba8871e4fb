/*
 * Drives the bet table UI. It holds one UIGame12TableChipsItem and wires its clicks to
 * UIGame12Root.SendNumberClickBet. It forwards bet amounts, highlights and the open or closed bet
 * state to that item, and it picks the chip sprite each spot shows. Init must run first, because
 * it copies mTableChipsItem into CurTableChipsItem, which every other public method uses.
 * TableTo3D moves the horizontal and vertical table images, texts and chip layers between a flat
 * layout and the 3D layout from UIGame12Config, either at once or with DOTween tweens kept in six
 * three-slot arrays that StopTween kills.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game12
{
    public class UIGame12TableChips : MonoBehaviour
    {
        [SerializeField] private UIGame12TableChipsItem mTableChipsItem = null;
        [SerializeField] private RectTransform mTableImgH = null;
        [SerializeField] private RectTransform mTableImgV = null;
        [SerializeField] private RectTransform mTableTextH = null;
        [SerializeField] private RectTransform mTableTextV = null;
        /// <summary>
        /// Chip sprites in blind order. Index 0 is used for an empty spot or when no blinds are
        /// known. The last entry is used for totals below the smallest blind or when the current
        /// chip is not among the blinds. The entries between follow the blind ranges in
        /// GetChipsImg.
        /// </summary>
        [SerializeField] private Sprite[] mChipsSprite;
        [SerializeField] private Sprite mErrorBetSprite;

        private UIGame12TableChipsItem CurTableChipsItem = null;
        /// <summary>
        /// Each tweener array holds the move, rotate and scale tweens of one rect, in that order,
        /// as TableTo3DTween fills them.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableTextTweenersH = new Tweener[3];
        private Tweener[] TableTextTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        private void Start()
        {
        }

        private void OnDestroy()
        {
            mTableImgH = null;
            mTableImgV = null;
            mTableTextH = null;
            mTableTextV = null;
            mChipsSprite = null;
            this.mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
        }

        #region
        /// <summary>
        /// Runs before a new layout is applied, so a running move, rotate or scale does not keep
        /// writing over the new values; Kill(false) stops each tween without jumping to its end
        /// value.
        /// </summary>
        private void StopTween()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);
            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);
            TableTextTweenersH[0].Kill(false);
            TableTextTweenersH[1].Kill(false);
            TableTextTweenersH[2].Kill(false);
            TableTextTweenersV[0].Kill(false);
            TableTextTweenersV[1].Kill(false);
            TableTextTweenersV[2].Kill(false);
            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);
            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }

        /// <summary>
        /// With isTween, the three tweens run over UIGame12Config.TweenTime and are stored in slots
        /// 0 to 2 for StopTween; otherwise the transform is set at once and the array is left as it
        /// is. rotation is Euler angles in degrees, and a Vector2 passed in arrives with z = 0.
        /// </summary>
        private void TableTo3DTween(RectTransform rect, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool isTween)
        {
            if (isTween)
            {
                tweeners[0] = rect.DOLocalMove(position, UIGame12Config.TweenTime);
                tweeners[1] = rect.DOLocalRotate(rotation, UIGame12Config.TweenTime);
                tweeners[2] = rect.DOScale(scale, UIGame12Config.TweenTime);
            }
            else
            {
                rect.localPosition = position;
                rect.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                rect.localScale = scale;
            }
        }
        #endregion

        #region 按钮控制
        /// <summary>
        /// Bound as the item's onTableClickEvent in Init; a negative index is logged and not sent.
        /// </summary>
        private void HandleTableBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame12Root.Instance.SendNumberClickBet(index);
        }
        #endregion

        #region 外边调用
        public void Init()
        {
            CurTableChipsItem = mTableChipsItem;
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                // Clicks on any table button reach HandleTableBetClick through this delegate.
                // RemoveAllLight then clears leftover highlights and blue overlays, and its first
                // hide also creates the list that flashing tweens are kept in.
                CurTableChipsItem.onTableClickEvent = new UIGame12TableChipsItem.OnClickDelegate(HandleTableBetClick);
                CurTableChipsItem.RemoveAllLight();
            }
        }

        /// <summary>
        /// Picks the sprite from the unconfirmed plus confirmed bet, where -1 counts as 0. Example
        /// with CurAllBlind {10, 50, 100, 500}, assuming CurOneChips is matched below: a total of
        /// 60 falls in [50, 100) and gives index 1. A total of 300 matches no range the loop
        /// checks, because the loop stops before the last pair, so it takes Length - 2 = 2. A total
        /// of 5 is below 10 and gets the last sprite, and 0 gets sprite 0.
        /// </summary>
        public Sprite GetChipsImg(long unConfirm, long confirm, Image img, bool isError = false)
        {
            if (isError)
            {
                return mErrorBetSprite;
            }

            int index = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                if (img.sprite == mChipsSprite[i])
                {
                    index = i;
                    break;
                }
            }

            int curChipsIndex = -1;
            if (UIGame12Root.Instance.CurAllBlind == null)
            {
                return mChipsSprite[0];
            }

            unConfirm = (unConfirm == -1) ? 0 : unConfirm;
            confirm = (confirm == -1) ? 0 : confirm;
            long allBet = unConfirm + confirm;
            if (allBet == 0)
            {
                return mChipsSprite[0];
            }
            else if (allBet < UIGame12Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            // isFind stays true, and the last sprite is returned, unless CurOneChips equals one of
            // CurAllBlind[0] to CurAllBlind[Length - 2]. In the example above, CurOneChips 500
            // gives the last sprite whatever the total.
            bool isFind = true;
            if (UIGame12Root.Instance.CurAllBlind != null)
            {
                for (int i = 0; i < UIGame12Root.Instance.CurAllBlind.Length - 2; i++)
                {
                    if (UIGame12Root.Instance.CurAllBlind[i] <= allBet && allBet < UIGame12Root.Instance.CurAllBlind[i + 1])
                    {
                        curChipsIndex = i;
                    }
                    if (UIGame12Root.Instance.CurOneChips == UIGame12Root.Instance.CurAllBlind[i])//修改多处筹码筹码显示不准
                    {
                        isFind = false;
                    }
                }
                curChipsIndex = (curChipsIndex == -1) ?
                    UIGame12Root.Instance.CurAllBlind.Length - 2 : curChipsIndex;

                if (UIGame12Root.Instance.CurOneChips == UIGame12Root.Instance.CurAllBlind[UIGame12Root.Instance.CurAllBlind.Length - 2])
                {
                    isFind = false;
                }
            }

            if (isFind)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            return mChipsSprite[curChipsIndex];

        }

        public void SetOneBet(int index, long totalBet, long unconfirmBet, long confirmBet, bool isErrorBet = false)
        {
            CurTableChipsItem.SetOneBetCount(index, totalBet, unconfirmBet, confirmBet, isErrorBet);
        }

        public void ClearAllChips()
        {
            CurTableChipsItem.ClearAllBet();
        }

        /// <summary>
        /// When isTo3d is false, every rect goes back to zero position, zero rotation and unit
        /// scale. The vertical set uses its own position and scale but is never rotated.
        /// </summary>
        public void TableTo3D(bool isTo3d, bool isTween)
        {
            StopTween();

            Vector2 position = isTo3d ? UIGame12Config.Table3DPositionH : Vector2.zero;
            Vector2 position2 = isTo3d ? UIGame12Config.Table3DPositionV : Vector2.zero;
            Vector2 rotation = isTo3d ? UIGame12Config.Table3DRotationH : Vector2.zero;
            Vector3 scale = isTo3d ? UIGame12Config.Table3DScaleH : Vector3.one;
            Vector3 scale2 = isTo3d ? UIGame12Config.Table3DScaleV : Vector3.one;

            // The image and text rects keep their own tweener arrays so StopTween can kill both.
            TableTo3DTween(mTableImgH, position, rotation, scale, TableTweenersH, isTween);
            TableTo3DTween(mTableTextH, position, rotation, scale, TableTextTweenersH, isTween);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), position, rotation, scale, TableChipsTweenersH, isTween);

            TableTo3DTween(mTableImgV, position2, Vector2.zero, scale2, TableTweenersV, isTween);
            TableTo3DTween(mTableTextV, position2, Vector2.zero, scale2, TableTextTweenersV, isTween);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), position2, Vector2.zero, scale2, TableChipsTweenersV, isTween);

            // Rescales the chip image of every spot at once, whether or not isTween is set.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        /// <summary>
        /// Opens clicks and press overlays on the item; StopBet closes them again.
        /// </summary>
        public void StartBet()
        {
            CurTableChipsItem.SetBetStatus(true);
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        public void SetValueHighLight(int index)
        {
            CurTableChipsItem.SetHighLightImage(index, true);
        }

        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        public void RemoveAllBlueImg()
        {
            CurTableChipsItem.RemoveAllBlueImg();
        }
        #endregion
    }
}
