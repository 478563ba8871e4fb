/*
 * Flies a chip-gain label from a target point back to its resting position, then writes the
 * player's new chip total. Play reparents the object under mFather if needed and captures the
 * resting world position on first use. It then jumps the label to the target and tweens it back
 * over 1.5 s. On completion it hides the label, restores its position and updates the seat's
 * chips.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointGetChipsAnimation : MonoBehaviour
	{
		[SerializeField]
		private Transform mFather;

		[SerializeField]
		private Transform mTargetTrans;

		[SerializeField]
		private Image mRootImage;

		[SerializeField]
		private Text mChipsText;

		[SerializeField]
		private Text mRealChipsText;

		private string mPlayerId = string.Empty;

		private Vector3 mInitPos = Vector3.zero;

		private void Start()
		{
		}

		private void OnDestroy()
		{
			mTargetTrans = null;
			mRootImage = null;
			mChipsText = null;
		}

		public void Play(long iAddChips, long iRealChips, UIPointPlayerPoker gamePoker)
		{
			mPlayerId = gamePoker.GetPlayerId();
			string playerId = mPlayerId;
			if (!base.transform.IsChildOf(mFather))
			{
				base.GetComponent<RectTransform>().SetParent(mFather);
			}
			// Vector3.zero means the position has not been captured yet. Later calls reuse the
			// first captured position, so a restart that begins mid-flight still returns to the
			// original spot.
			if (mInitPos == Vector3.zero)
			{
				mInitPos = mRootImage.transform.position;
			}
			mRootImage.transform.position = mTargetTrans.position;
			mChipsText.text = MoneyConvert.GetThousandsSeparator(iAddChips);
			UpdateChipLength();
			mRootImage.gameObject.SetActive(true);
			mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				mRootImage.gameObject.SetActive(false);
				mRootImage.transform.position = mInitPos;
				// playerId was captured when Play started. If the seat now belongs to someone else
				// after the 1.5 s flight, the new occupant's chips are not overwritten.
				if (gamePoker.GetPlayerId() == playerId)
				{
					gamePoker.SetChips(iRealChips, false);
				}
			});
		}

		private void UpdateChipLength()
		{
			// Widens the text rect to its preferred width plus 1 so the number is not clipped; the
			// height is kept.
			mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1f, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
		}
	}
}
