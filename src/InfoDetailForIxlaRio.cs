/*
 * Fills a room member's profile panel with their head icon, name and table chips. For the
 * signed-in account it also shows the account coin minus the table chips. The panel slides in when
 * opened; closing slides it out and only then pops the profile page through UGUIHelper. The slide
 * runs along Y when the GameObject name ends with "v" (any case), otherwise along X. The close
 * button and the mask both route to the same handler, which is attached on enable and detached on
 * disable so re-enabling does not stack listeners.
 */
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InfoDetailForIxlaRio : MonoBehaviour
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

	public void OpenPage(RoomMember roomMember)
	{
		int iconId = 0;
		// A null or empty icon string falls back to id 0; any other text goes through int.Parse,
		// which throws FormatException if it is not a whole number.
		iconId = ((roomMember.icon != null && (roomMember.icon == null || roomMember.icon.Length != 0)) ? int.Parse(roomMember.icon) : 0);
		mHeadIconImage.sprite = UGUITools.GetHeadSprite(iconId);
		// Only the local player sees the off-table balance, for example coin 5000 with jetton 1200
		// shows the prefix text followed by 3,800 under the thousands-separator format.
		if (roomMember.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
		{
			mChipsAll.gameObject.SetActive(true);
			mChipsAll.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_PROFILE_ALLMONEY_PRE) + MoneyConvert.GetThousandsSeparator(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - roomMember.jetton);
		}
		else
		{
			mChipsAll.gameObject.SetActive(false);
		}
		mChips.text = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
		mNameText.text = roomMember.name;
		// A name such as "ProfileV" makes the panel slide vertically to anchor Y 0; other names
		// slide to anchor X 0, both after a 0.1 s delay over 0.4 s.
		if (base.gameObject.name.ToLower().EndsWith("v"))
		{
			mRootImage.rectTransform.DOAnchorPosY(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
				});
		}
		else
		{
			mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
				});
		}
	}

	public void Close()
	{
		// The panel moves off by its own size: down to minus its height when vertical, right by
		// its width otherwise. The page is popped in OnComplete, so it stays on screen until the
		// slide finishes.
		float x = mRootImage.rectTransform.sizeDelta.x;
		float y = mRootImage.rectTransform.sizeDelta.y;
		if (base.gameObject.name.ToLower().EndsWith("v"))
		{
			mRootImage.rectTransform.DOAnchorPosY(0f - y, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
					IxlaRio.UGUIHelper.Pop(LMMonoSingleton<IxlaRio.UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE);
				});
		}
		else
		{
			mRootImage.rectTransform.DOAnchorPosX(x, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
					IxlaRio.UGUIHelper.Pop(LMMonoSingleton<IxlaRio.UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE);
				});
		}
	}

	/// <summary>
	/// The close sound plays immediately, before the 0.1 s delayed slide-out starts.
	/// </summary>
	private void HandleCloseEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		Close();
	}
}
