/*
 * Drives the betting table's UI by wrapping one UIGame13TableChipsItem, which owns the number
 * buttons, chip images and highlights, and passing bet, clear, highlight and bet-window calls on
 * to it. Init must run before any other public method, because CurTableChipsItem is set only
 * there. TableTo3D moves the horizontal and vertical table images, texts and chip layers between a
 * flat layout and the 3D pose from UIGame13Config, either at once or by DOTween, and first kills
 * any transition still running. The item calls GetChipsImg back to pick the chip sprite a number
 * shows for its bet amount.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    public class UIGame13TableChips : MonoBehaviour
    {
        // 桌子
        // 下注筹碼
        private UIGame13TableChipsItem CurTableChipsItem = null;

        // 下注筹碼
        [SerializeField]
        private UIGame13TableChipsItem mTableChipsItem = null;

        // 桌子图片 H
        [SerializeField]
        private RectTransform mTableImgH = null;

        // 桌子图片 V
        [SerializeField]
        private RectTransform mTableImgV = null;

        // 桌子文本 H
        [SerializeField]
        private RectTransform mTableTextH = null;

        // 桌子文本 V
        [SerializeField]
        private RectTransform mTableTextV = null;

        // 筹码图片
        [SerializeField]
        private Sprite[] mChipsSprite = null;

        /// <summary>
        /// GetChipsImg returns this whenever isError is set, before any amount is checked.
        /// </summary>
        [SerializeField]
        private Sprite mErrorBetSprite = null;

        // 3D 补间
        private Tweener[] TableTweenersH = new Tweener[3];
        /// <summary>
        /// Each array holds the move, rotate and scale tweener of one group, in that order;
        /// StopTween kills all eighteen before a new transition starts.
        /// </summary>
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableTextTweenersH = new Tweener[3];
        private Tweener[] TableTextTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        /// <summary>
        /// 关闭补间动画
        /// </summary>
        private void StopTween()
        {
            // Kill(false) stops each tween where it is without jumping to its end value, so the
            // next TableTo3D starts from the current pose.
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
        /// 到达3D 每一个部分的角度
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="isTween"></param>
        private void TableTo3DTween(RectTransform rect, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool isTween)
        {
            // With isTween the move, rotate and scale tweens run together over
            // UIGame13Config.TweenTime and their handles are stored for StopTween; otherwise the
            // pose is applied at once and the array keeps its old handles.
            if (isTween)
            {
                tweeners[0] = rect.DOLocalMove(position, UIGame13Config.TweenTime);
                tweeners[1] = rect.DOLocalRotate(rotation, UIGame13Config.TweenTime);
                tweeners[2] = rect.DOScale(scale, UIGame13Config.TweenTime);
            }
            else
            {
                rect.localPosition = position;
                rect.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                rect.localScale = scale;
            }
        }

        /// <summary>
        /// 点击下注的按钮
        /// </summary>
        /// <param name="index"></param>
        private void HandleTableBetClick(int index)
        {
            // A negative index is logged and dropped; any other index, which is the same for a
            // horizontal and a vertical button, goes to the root's SendNumberClickBet.
            if (index < 0)
            {
                Debug.LogError($"bet index error : {index}");
                return;
            }
            UIGame13Root.Instances.SendNumberClickBet(index);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The serialized item becomes the only item this class talks to, and every later
            // public method dereferences CurTableChipsItem, so they all need Init to have run.
            CurTableChipsItem = mTableChipsItem;
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                // The item calls back through this delegate on each number click while betting is
                // open.
                CurTableChipsItem.onTableClickEvent = HandleTableBetClick;
                // RemoveAllLight also creates the item's shared list of flash tweens, which
                // SetHighLightImage needs before it can add any.
                CurTableChipsItem.RemoveAllLight();
            }

        }

        /// <summary>
        /// Picks a chip sprite: the error sprite on isError, mChipsSprite[0] when CurAllBlind is
        /// missing or the bet is zero, the last sprite below the smallest blind, else the sprite of
        /// the blind band holding the total. Example with CurAllBlind {10, 50, 100, 500} and
        /// CurOneChips 50: a total of 60 fits 50 &lt;= 60 &lt; 100, giving index 1; 200 fits no
        /// tested band and falls back to index 2; 5 gives the last sprite.
        /// </summary>
        public Sprite GetChipsImg(long unConfirm, long confirm, UnityEngine.UI.Image img, bool isError = false)
        {
            if (isError)
            {
                return mErrorBetSprite;
            }
            int oldSpriteIndex = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                if (img.sprite == mChipsSprite[i])
                {
                    oldSpriteIndex = i;
                    break;
                }
            }
            // 总下注
            int index = -1;
            if (UIGame13Root.Instances.CurAllBlind == null)
                return mChipsSprite[0];
            // 未确认
            unConfirm = unConfirm == -1 ? 0 : unConfirm;
            // 已确认
            confirm = confirm == -1 ? 0 : confirm;
            // A -1 in either count counts as zero, so -1 and -1 together take the empty-bet
            // sprite.
            long count = unConfirm + confirm;
            if (count == 0)
            {
                return mChipsSprite[0];
            }
            else if (count < UIGame13Root.Instances.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            else
            {

                var curOneChips = UIGame13Root.Instances.CurOneChips;
                // Stays true only when CurOneChips equals none of CurAllBlind[0] through
                // CurAllBlind[Length-2]; then the last sprite is returned whichever band matched,
                // e.g. CurOneChips 500 with the blinds above.
                bool isOneChipsExist = true;
                if (UIGame13Root.Instances.CurAllBlind != null)
                {
                    // The loop stops before Length-2, so totals from CurAllBlind[Length-2] upward
                    // are reached only through the fallback below, and mChipsSprite needs at least
                    // Length-1 entries for that index.
                    for (int i = 0; i < UIGame13Root.Instances.CurAllBlind.Length - 2; i++)
                    {
                        if (UIGame13Root.Instances.CurAllBlind[i] <= count && count < UIGame13Root.Instances.CurAllBlind[i + 1])
                        {
                            index = i;
                        }
                        if (curOneChips == UIGame13Root.Instances.CurAllBlind[i])
                        {
                            isOneChipsExist = false;
                        }
                    }

                    index = index == -1 ? (UIGame13Root.Instances.CurAllBlind.Length - 2) : index;
                    if (UIGame13Root.Instances.CurOneChips == UIGame13Root.Instances.CurAllBlind[UIGame13Root.Instances.CurAllBlind.Length - 2])
                    {
                        isOneChipsExist = false;
                    }
                }
                if (isOneChipsExist)
                {
                    return mChipsSprite[mChipsSprite.Length - 1];
                }
            }
            return mChipsSprite[index];
        }

        /// <summary>
        /// The item drops negative indexes silently and logs and drops indexes of 52 or more.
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
        /// StopTween runs first so a transition in progress cannot fight the new one. The flat
        /// layout is position zero, zero rotation and scale one; only the horizontal group gets the
        /// configured 3D rotation, and the vertical group keeps zero rotation in both states.
        /// </summary>
        public void TableTo3D(bool isTo3d, bool isTween)
        {
            // 关闭补间
            StopTween();

            var hPos = isTo3d ? UIGame13Config.Table3DPositionH : Vector2.zero;
            var vPos = isTo3d ? UIGame13Config.Table3DPositionV : Vector2.zero;

            //3D 旋转
            var hRot = isTo3d ? UIGame13Config.Table3DRotationH : Vector2.zero;

            //3D 缩放
            var hScale = isTo3d ? UIGame13Config.Table3DScaleH : Vector3.one;
            var vScale = isTo3d ? UIGame13Config.Table3DScaleV : Vector3.one;
            // 水平
            TableTo3DTween(mTableImgH, hPos, hRot, hScale, TableTweenersH, isTween);
            // The horizontal image and text keep their own tweener arrays so StopTween can kill
            // both.
            TableTo3DTween(mTableTextH, hPos, hRot, hScale, TableTextTweenersH, isTween);
            // GetHorizontalRect picks its node by child order inside the item, so reordering the
            // item's children changes what moves here.
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), hPos, hRot, hScale, TableChipsTweenersH, isTween);
            // 垂直
            TableTo3DTween(mTableImgV, vPos, Vector3.zero, vScale, TableTweenersV, isTween);
            // The vertical image and text keep their own arrays in the same way.
            TableTo3DTween(mTableTextV, vPos, Vector3.zero, vScale, TableTextTweenersV, isTween);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), vPos, Vector3.zero, vScale, TableChipsTweenersV, isTween);

            // 设置底部节点
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        public void StartBet()
        {
            // This flag gates only presses and clicks in the item; bet texts, highlights and
            // clearing still work while betting is stopped.
            CurTableChipsItem.SetBetStatus(true);
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        public void SetValueHighLight(int index)
        {
            // Starts the looping flash for this number in both layouts; RemoveHighLight kills
            // those tweens.
            CurTableChipsItem.SetHighLightImage(index, true);
        }

        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        /// <summary>
        /// Disables only the Image components of the press overlays; their GameObjects stay active.
        /// </summary>
        public void RemoveAllBlueImg()
        {
            CurTableChipsItem.RemoveAllBlueImg();
        }
    }
}
