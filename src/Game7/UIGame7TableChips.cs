/*
 * Drives the Game7 bet table. Init picks one of three chip layout items by table type, hides the
 * other two, sets the border sprites and wires the item's click callbacks to handlers that forward
 * non-negative indices to UIGame7Root. Most other public methods pass bet counts, highlights and
 * bet status straight to that current item, so Init must run before them. GetChipsImg maps a bet
 * total onto a chip sprite using the blind levels and current chip value held by UIGame7Root.
 * TableTo3D moves the horizontal and vertical table images, together with the item's matching
 * rects, between a flat and a tilted 3D pose, either at once or through DOTween tweens kept in
 * four three-slot arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game7
{
    public class UIGame7TableChips : MonoBehaviour
    {
        [SerializeField]
        private GameObject mTableMaskGo;
        [SerializeField]
        private GameObject mTableFrameGoH;
        [SerializeField]
        private GameObject mTableFrameGoV;
        [SerializeField]
        private GameObject mTableShaodwGo;

        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem24;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem36;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem50;

        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;
        [SerializeField]
        private GameObject mHighLightGo;
        /// <summary>
        /// Chip sprites are picked by GetChipsImg. Index 0 is for an empty bet or missing blinds,
        /// and the last entry is for a total below the first blind or an unmatched chip value.
        /// Otherwise the bracket index is used, which can reach CurAllBlind.Length - 2, so the
        /// array needs at least CurAllBlind.Length - 1 entries.
        /// </summary>
        [SerializeField]
        private Sprite[] mChipsSprite;
        [SerializeField]
        private Sprite mErrorBetSprite;
        [SerializeField]
        private Sprite mBlueBkgSprite;



        [SerializeField]
        private Sprite mBorderFullSprite;
        [SerializeField]
        private Sprite mBorderTornHSprite;
        [SerializeField]
        private Sprite mBorderTornVSprite;


        /// <summary>
        /// Set only by Init. TableTo3D and the forwarding methods dereference it with no null
        /// check.
        /// </summary>
        private UIGame7TableChipsItem CurTableChipsItem;
       

        /// <summary>
        /// Each array holds the move, rotate and scale tweens, in slots 0, 1 and 2, last started
        /// for one rect. The H/V arrays are for the table images, and the Chips H/V arrays for the
        /// current item's rects.
        /// </summary>
        Tweener[] TableTweenersH = new Tweener[3];
        Tweener[] TableTweenersV = new Tweener[3];
        Tweener[] TableChipsTweenersH = new Tweener[3];
        Tweener[] TableChipsTweenersV = new Tweener[3];

        private void Start()
        {
           
        }

        /// <summary>
        /// Releases the serialized references, sprites and tween arrays when the component is
        /// destroyed.
        /// </summary>
        void OnDestroy()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;
            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
            mHighLightGo = null;
            mTableMaskGo = null;
            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }

        /// <summary>
        /// Kill(false) stops each stored tween where it is, without jumping to its end values or
        /// running OnComplete. A TableTo3D call made mid-animation therefore starts from the
        /// current pose, and the earlier frame and mask switch never fires.
        /// </summary>
        void StopTween()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);
            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);

            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);
            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }


        /// <summary>
        /// With isTween, the three tweens run over UIGame7Config.TweenTime and overwrite the array
        /// slots so StopTween can reach them. Otherwise the same local position, Euler rotation and
        /// scale are applied at once and the array is left untouched.
        /// </summary>
        void TableTo3DTween(RectTransform rect, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool isTween)
        {
            if (isTween)
            {
                tweeners[0] = rect.DOLocalMove(position, UIGame7Config.TweenTime);
                tweeners[1] = rect.DOLocalRotate(rotation, UIGame7Config.TweenTime);
                tweeners[2] = rect.DOScale(scale, UIGame7Config.TweenTime);
            }
            else
            {
                rect.localPosition = position;
                rect.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                rect.localScale = scale;
            }
        }



        /// <summary>
        /// Receives number-cell clicks from the current item; a negative index is logged as an
        /// error and no bet is sent.
        /// </summary>
        void HandleNumberBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendNumberClickBet(index);
        }

        /// <summary>
        /// Same guard for the outside bet cells, which go to SendExternClickBet instead.
        /// </summary>
        void HanldeExternBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendExternClickBet(index);
        }

        public void Init(enTableType curType)
        {
            UIGame7TableChipsItem BakTableChipsItem = null;
            UIGame7TableChipsItem BakTableChipsItem1 = null;

            // Sprites are swapped only when both frames exist. T36 gets the torn horizontal and
            // vertical borders, and every other type gets the full border on both.
            if (mTableFrameGoH && mTableFrameGoV)
            {
                Image imgH = mTableFrameGoH.transform.GetComponent<Image>();
                Image imgV = mTableFrameGoV.transform.GetComponent<Image>();
                Sprite SpriteH = mBorderFullSprite;
                Sprite SpriteV = mBorderFullSprite;
                if (curType == enTableType.T36)
                {
                    SpriteH = mBorderTornHSprite;
                    SpriteV = mBorderTornVSprite;
                }
                if (imgH)
                {
                    imgH.sprite = SpriteH;
                }
                if (imgV)
                {
                    imgV.sprite = SpriteV;
                }
            }

            // Exactly one layout item stays active: T24 uses the 24 item, T36 the 36 item, and
            // any other type the 50 item. The other two are hidden.
            if (curType == enTableType.T24)
            {
                CurTableChipsItem = mTableChipsItem24;
                BakTableChipsItem = mTableChipsItem36;
                BakTableChipsItem1 = mTableChipsItem50;
            }
            else if (curType == enTableType.T36)
            {
                CurTableChipsItem = mTableChipsItem36;
                BakTableChipsItem = mTableChipsItem24;
                BakTableChipsItem1 = mTableChipsItem50;

                // Only T36 disables the shadow Image; nothing in this method re-enables it for the
                // other types.
                if (mTableShaodwGo)
                {
                    Image imgShadow = mTableShaodwGo.transform.GetComponent<Image>();
                    if (imgShadow)
                    {
                        imgShadow.enabled = false;
                    }
                }
            }
            else
            {
                CurTableChipsItem = mTableChipsItem50;
                BakTableChipsItem = mTableChipsItem36;
                BakTableChipsItem1 = mTableChipsItem24;
            }

            // Inactive GameObjects neither render nor receive UI events, so only the current
            // item's cells can be seen or clicked.
            if (BakTableChipsItem != null)
            {
                BakTableChipsItem.gameObject.SetActive(false);
            }
            if (BakTableChipsItem1 != null)
            {
                BakTableChipsItem1.gameObject.SetActive(false);
            }

            // Scale is reset to one before the item is shown and initialised. The callbacks are
            // assigned with =, so calling Init again replaces the handlers rather than adding
            // more.
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                CurTableChipsItem.onNumberClickEvent = HandleNumberBetClick;
                CurTableChipsItem.onExternClickEvent = HanldeExternBetClick;
            }
        }

        /// <summary>
        /// The error flag wins over every other rule and returns the error sprite. No blind list,
        /// or a combined total of zero, gives sprite 0; a positive total below the first blind
        /// gives the last sprite.
        /// </summary>
        public Sprite GetChipsImg(long unConfirm, long confirm, Image img, bool isError = false)
        {
            if (isError)
            {
                return mErrorBetSprite;
            }

            int curChipsIndex = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                if (img.sprite == mChipsSprite[i])
                {
                    curChipsIndex = i;
                    break;
                }
            }

            int newIndex = -1;

            if (UIGame7Root.Instance.CurAllBlind == null)
            {
                return mChipsSprite[0];
            }

            // An amount of -1 counts as nothing placed, so -1 and 50 sum to 50.
            unConfirm = unConfirm == -1 ? 0 : unConfirm;
            confirm = confirm == -1 ? 0 : confirm;
            long total = unConfirm + confirm;

            if (total == 0)
            {
                return mChipsSprite[0];
            }

            if (total < UIGame7Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            bool isNormal = true;
            if (UIGame7Root.Instance.CurAllBlind != null)
            {
                // The loop covers blinds 0 to Length-3 and keeps the last bracket where blind[i]
                // <= total < blind[i+1]. It marks the chip value as matched when CurOneChips
                // equals one of those blinds. Blind Length-2 is checked after the loop, and the
                // last blind never is.
                for (int i = 0; i < UIGame7Root.Instance.CurAllBlind.Length - 2; i++)
                {
                    if (UIGame7Root.Instance.CurAllBlind[i] <= total && total < UIGame7Root.Instance.CurAllBlind[i + 1])
                    {
                        newIndex = i;
                    }

                    if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[i])
                    {
                        isNormal = false;
                    }
                }

                // Example with blinds {10, 50, 100, 500}: a total of 70 hits i = 1, giving
                // newIndex 1. A total of 300 or 800 matches no bracket in the loop, so it falls
                // back to 2.
                newIndex = newIndex == -1 ? UIGame7Root.Instance.CurAllBlind.Length - 2 : newIndex;

                if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length - 2])
                {
                    isNormal = false;
                }
            }

            // If CurOneChips equals none of blinds 0 to Length-2 (for example 500 above), the last
            // sprite is returned whatever the bracket. Otherwise the bracket's sprite is used, for
            // example sprite 1 for a total of 70 with CurOneChips 50.
            if (isNormal)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            return mChipsSprite[newIndex];
        }

        /// <summary>
        /// Passes one cell's amounts and error flag to the current item unchanged.
        /// </summary>
        public void SetOneBet(int index, long totalBet, long unconfirmBet, long confirmBet, bool isErrorBet = false)
        {
            CurTableChipsItem.SetOneBetCount(index, totalBet, unconfirmBet, confirmBet, isErrorBet);
        }

        public void ClearAllChips()
        {
            CurTableChipsItem.ClearAllBet();
        }

        /// <summary>
        /// The flat pose is zero position, zero rotation and unit scale; the 3D pose takes
        /// positions, scales and the horizontal rotation from UIGame7Config. The vertical pieces
        /// are never rotated. Each table image and the item's matching rect get identical targets,
        /// so the chips stay over their image.
        /// </summary>
        public void TableTo3D(bool isTo3d, bool isTween)
        {
            StopTween();
            Vector2 tableH_Position = isTo3d ? UIGame7Config.Table3DPositionH : Vector2.zero;
            Vector2 tableV_Position = isTo3d ? UIGame7Config.Table3DPositionV : Vector2.zero;
            // Held in a Vector2, so any z is dropped and the Euler rotation gets z = 0.
            Vector2 tableH_Rotation = isTo3d ? UIGame7Config.Table3DRotationH : Vector2.zero;
            Vector3 tableH_Scale = isTo3d ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 tableV_Scale = isTo3d ? UIGame7Config.Table3DScaleV : Vector3.one;
           
            TableTo3DTween(mTableImgH, tableH_Position, tableH_Rotation, tableH_Scale, TableTweenersH, isTween);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), tableH_Position, tableH_Rotation, tableH_Scale, TableChipsTweenersH, isTween);

            TableTo3DTween(mTableImgV, tableV_Position, Vector3.zero, tableV_Scale, TableTweenersV, isTween);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), tableV_Position, Vector3.zero, tableV_Scale, TableChipsTweenersV, isTween);

            // When tweening, the frames, shadow and mask switch only when the vertical chips'
            // scale tween completes. In 3D the frames and shadow show and the mask hides; in the
            // flat pose it is the reverse.
            if (isTween)
            {
                TableChipsTweenersV[2].OnComplete(() =>
                {
                    mTableFrameGoH.gameObject.SetActive(isTo3d);
                    mTableFrameGoV.gameObject.SetActive(isTo3d);
                    mTableShaodwGo.gameObject.SetActive(isTo3d);
                    mTableMaskGo.gameObject.SetActive(!isTo3d);
                });
            }
            else
            {
                mTableFrameGoH.gameObject.SetActive(isTo3d);
                mTableFrameGoV.gameObject.SetActive(isTo3d);
                mTableShaodwGo.gameObject.SetActive(isTo3d);
                mTableMaskGo.gameObject.SetActive(!isTo3d);
            }
            // Applied at once, even while the tweens are still running.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        public void StartBet()
        {
            // Enables betting on the current item; StopBet below disables it.
            CurTableChipsItem.SetBetStatus(true);
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        public void SetValueHighLight(int index)
        {
            // Hands the shared highlight object to the current item for the cell at index.
            CurTableChipsItem.SetHighLightImage(mHighLightGo, index, true);
        }

        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        public void RemoveAllBlueImg()
        {
            CurTableChipsItem.RemoveAllBlueImg();
        }

        /// <summary>
        /// The blue background sprite is only handed out here, for callers to apply themselves.
        /// </summary>
        public Sprite GetBlueSprite()
        {
            return mBlueBkgSprite;
        }

        /// <summary>
        /// Sets the mask directly, independent of TableTo3D, which also sets it when it finishes.
        /// </summary>
        public void ShowTableMask()
        {
            mTableMaskGo.SetActive(true);
        }

        public void HideTableMask()
        {
            mTableMaskGo.SetActive(false);
        }
    }
}
