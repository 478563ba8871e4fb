/*
 * Fills the point game's profile panel with head icon, name and table chips. For the signed-in
 * account it also shows the account coin minus table chips. Each value text and its background are
 * resized to fit the number. The panel slides in along X and slides out by its own width, then
 * pops the profile page through UGUIHelper. Close is reached from both the close button and the
 * mask, and those listeners exist only while the object is enabled.
 */
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointProfilePage : MonoBehaviour
	{
		[SerializeField]
		private Image mRootImage;

		[SerializeField]
		private Button mCloseButton;

		[SerializeField]
		private Button mCloseMask;

		[SerializeField]
		private Image mHeadIconImage;

		[SerializeField]
		private Text mNameText;

		[SerializeField]
		private Text mChips;

		[SerializeField]
		private Text mChipsAll;

		private void Start()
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
			int iconId = 0;
			// A null or empty icon falls back to 0; non-numeric text makes int.Parse throw
			// FormatException.
			iconId = ((roomMember.icon != null && (roomMember.icon == null || roomMember.icon.Length != 0)) ? int.Parse(roomMember.icon) : 0);
			mHeadIconImage.sprite = UGUITools.GetHeadSprite(iconId);
			if (roomMember.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
			{
				// The whole row, the text's parent with its background, is shown or hidden, not
				// just the text.
				mChipsAll.transform.parent.gameObject.SetActive(true);
				mChipsAll.text = MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - roomMember.jetton);
				UpdateHeadChipLength(mChipsAll);
			}
			else
			{
				mChipsAll.transform.parent.gameObject.SetActive(false);
			}
			mChips.text = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
			UpdateHeadChipLength(mChips);
			mNameText.text = roomMember.name;
			// Slides to anchor X 0 over 0.4 s after a 0.1 s delay.
			mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
				});
		}

		/// <summary>
		/// Unlike opening, this slide has no delay and takes 0.3 s. The page is popped only after
		/// the slide completes.
		/// </summary>
		public void Close()
		{
			float x = mRootImage.rectTransform.sizeDelta.x;
			mRootImage.rectTransform.DOAnchorPosX(x, 0.3f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE);
			});
		}

		/// <summary>
		/// Needs sibling objects named "bkg" and "Image" under the text's parent; if either is
		/// missing, Find returns null and GetComponent throws. When the text is wider than 66, the
		/// text rect becomes 44 + width + 1 and "bkg" becomes 44 + width, so a width of 80 gives
		/// 125 and 124. Otherwise they are fixed at 66 and 100. The "bkg" height is copied from
		/// "Image".
		/// </summary>
		private void UpdateHeadChipLength(Text mValueText)
		{
			if (mValueText.preferredWidth > 66f)
			{
				mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + mValueText.preferredWidth + 1f, mValueText.GetComponent<RectTransform>().sizeDelta.y);
				mValueText.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(44f + mValueText.preferredWidth, mValueText.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
			}
			else
			{
				mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66f, mValueText.GetComponent<RectTransform>().sizeDelta.y);
				mValueText.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(100f, mValueText.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
			}
		}

		private void HandleCloseEvent()
		{
			// The sound name is looked up through LocManager with the domino close key rather than
			// a fixed sound constant.
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
			Close();
		}
	}
}
