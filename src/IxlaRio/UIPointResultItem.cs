/*
 * Shows one result row. It writes rank labels for the key cards, sets the suit icon from the first
 * card, plays an optional particle effect and then activates itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointResultItem : MonoBehaviour
	{
		[SerializeField]
		private Text[] mPokerArray;

		[SerializeField]
		private Image mFlushImage;

		[SerializeField]
		private GameObject mPaticObj;

		private void Start()
		{
		}

		private void OnDestroy()
		{
			mPokerArray = null;
			mFlushImage = null;
			mPaticObj = null;
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		public void SetDisplay(int[] keyCardList, int winNoticeType)
		{
			// Labels are filled by index. If there are fewer cards than labels, the extra labels
			// keep their old text and each one logs an error; extra cards are ignored.
			for (int i = 0; i < mPokerArray.Length; i++)
			{
				if (i < keyCardList.Length)
				{
					mPokerArray[i].text = UIPointConfig.GetPokerString(keyCardList[i]);
				}
				else
				{
					Debug.LogError("数据不一致 ！！！");
				}
			}
			if (mPaticObj != null)
			{
				mPaticObj.SetActive(true);
				// The particle object may have no ParticleSystem; it is still activated but
				// nothing is played.
				ParticleSystem particle = mPaticObj.GetComponent<ParticleSystem>();
				if (particle != null)
				{
					particle.Play();
				}
			}
			if (mFlushImage != null)
			{
				// The suit icon comes from the first card only, so an empty keyCardList throws
				// IndexOutOfRangeException here when mFlushImage is set.
				mFlushImage.sprite = UIPointConfig.GetPokerColor(keyCardList[0]);
			}
			base.gameObject.SetActive(true);
		}
	}
}
