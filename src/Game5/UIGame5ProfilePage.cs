/*
 * Slide-in panel showing a room member's head icon, name and chips. OpenGame4ProfilePage fills the
 * fields and tweens the root in to local x 418. Close, reached from the close button or the
 * background mask through HandleCloseEvent, tweens it out to local x 718 and pops the page from
 * UGUITools once that tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
namespace Game5
{
    public class UIGame5ProfilePage : MonoBehaviour
    {
        [SerializeField]
        private Image mRootImage;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mCloseMask;

        /// <summary>
        /// 玩家头像
        /// </summary>
        [SerializeField]
        private Image mHeadIconImage;
        /// <summary>
        /// 玩家名字
        /// </summary>
        [SerializeField]
        private Text mNameText;
        /// <summary>
        /// 玩家身价
        /// </summary>
        [SerializeField]
        private Text mChips;
        /// <summary>
        /// 超过点
        /// </summary>
        [SerializeField]
        private Text mChipsAll;
        void Start()
        {

        }

        private void OnDestroy()
        {
            mCloseMask = null;
            mRootImage = null;
            mCloseButton = null;
            mHeadIconImage = null;
            mNameText = null;
            mChips = null;
        }

        private void OnEnable()
        {
            mCloseMask.onClick.AddListener(HandleCloseEvent);
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }

        private void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }
        public void OpenGame4ProfilePage(RoomMember roomMember)
        {
            int iIconID = 0;
            // A null or empty icon string maps to icon 0; any other value must parse as an
            // integer, since int.Parse throws a FormatException otherwise.
            if (roomMember.icon == null || (roomMember.icon != null && roomMember.icon.Length == 0))
            {
                iIconID = 0;
            }
            else
            {
                iIconID = int.Parse(roomMember.icon);
            }
            mHeadIconImage.sprite = UGUITools.GetHeadSprite(iIconID);

            //右侧身价
            if (roomMember.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
            {
                // The second chip line appears only for the logged-in account, showing its coin
                // balance minus the member's jetton; for other members that line's parent is
                // hidden.
                mChipsAll.transform.parent.gameObject.SetActive(true);
                mChipsAll.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - roomMember.jetton);
                UpdateHeadChipLength(mChipsAll);
            }
            else
            {
                mChipsAll.transform.parent.gameObject.SetActive(false);
            }

            //左侧身价
            mChips.text = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
            UpdateHeadChipLength(mChips);
            mNameText.text = roomMember.name;
            // Starts after a 0.1 s delay and takes 0.4 s; the completion callback is empty.
            mRootImage.rectTransform.DOLocalMoveX(418, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
            { });
        }

        public void Close()
        {
            mRootImage.rectTransform.DOLocalMoveX(718, 0.3f, false).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                // The page is popped only after the slide-out completes, so it stays on screen
                // during the 0.3 s tween.
                UGUITools.Pop(UGUITools.S_GAME5_PROFILEPAGE);
            });
        }

        private void UpdateHeadChipLength(Text mValueText)
        {
            // Texts up to 66 units wide get a fixed 66-wide box and a 100-wide background; wider
            // texts grow both with a 44-unit margin. Example: a preferred width of 80 gives a text
            // width of 125 and a background width of 124.
            if (mValueText.preferredWidth > 66)
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth + 1, mValueText.GetComponent<RectTransform>().sizeDelta.y);
                // Expects children named "bkg" and "Image" under the text's parent; the background
                // takes its height from "Image".
                mValueText.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth, mValueText.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, mValueText.GetComponent<RectTransform>().sizeDelta.y);
                mValueText.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(100, mValueText.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        private void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            Close();
        }
    }
}
