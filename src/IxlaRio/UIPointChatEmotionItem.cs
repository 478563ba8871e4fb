/*
 * Drives one emoji button in the point chat panel. SetDisplay picks the sprite whose name matches
 * the item's emoji name and remembers that name. A click passes this GameObject and the name to
 * the owning UIPointChatPage. The click listener exists only while the object is enabled.
 */
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointChatEmotionItem : MonoBehaviour
	{
		[SerializeField]
		private Image mIconImage;

		[SerializeField]
		private Button mItemButton;

		public UIPointChatPage mFather;

		private string mSpriteName;

		private List<Sprite> mEmotionLists = new List<Sprite>();

		private void Start()
		{
		}

		private void OnDestroy()
		{
			mIconImage = null;
			mItemButton = null;
		}

		private void OnEnable()
		{
			mItemButton.onClick.AddListener(HandleItemEvent);
		}

		private void OnDisable()
		{
			mItemButton.onClick.RemoveListener(HandleItemEvent);
		}

		public void SetDisplay(ChatEmojItem chatEmojItem, Sprite[] spriteLists)
		{
			string mEmojName = chatEmojItem.mEmojName;
			Sprite sprite = null;
			// Linear search that keeps the first sprite with a matching name. With no match the
			// old sprite stays visible, but mSpriteName is still updated, so a click sends the new
			// name.
			for (int i = 0; i < spriteLists.Length; i++)
			{
				if (spriteLists[i].name == mEmojName)
				{
					sprite = spriteLists[i];
					break;
				}
			}
			mSpriteName = mEmojName;
			if (sprite != null)
			{
				mIconImage.sprite = sprite;
			}
		}

		private void HandleItemEvent()
		{
			// mFather is public and set from outside; until it is assigned, clicks do nothing.
			if (mFather != null)
			{
				mFather.HandleEmotionEvent(base.gameObject, mSpriteName);
			}
		}
	}
}
