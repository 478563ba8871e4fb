/*
 * Drives one preset short-message button. SetDisplay stores the item and shows its localized text,
 * resolved by casting mLocID to enLanguage. A click sends the displayed, already localized text,
 * not the id, to the owning UIPointChatPage.
 */
using FenbeNex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointChatShortMsgItem : MonoBehaviour
	{
		[SerializeField]
		private Text mItemText;

		[SerializeField]
		private Button mItemButton;

		private ChatCommonItem mChatCommonItem;

		public UIPointChatPage mFather;

		private void Start()
		{
		}

		private void OnDestroy()
		{
		}

		private void OnEnable()
		{
			mItemButton.onClick.AddListener(HandleItemEvent);
		}

		private void OnDisable()
		{
			mItemButton.onClick.RemoveListener(HandleItemEvent);
		}

		public void SetDisplay(ChatCommonItem chatCommonItem)
		{
			mChatCommonItem = chatCommonItem;
			mItemText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)mChatCommonItem.mLocID);
		}

		private void HandleItemEvent()
		{
			// Clicks are ignored until SetDisplay has run and mFather has been assigned.
			if (mChatCommonItem != null && mFather != null)
			{
				mFather.HandleShortMsgEvent(base.gameObject, mItemText.text);
			}
		}
	}
}
