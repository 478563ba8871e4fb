/*
 * Plays a chip-gain effect: the chip label starts at a target transform, flies back to its own
 * resting position over 1.5 seconds and then hides, after which the player's chip total is
 * updated. Play reparents the object under mFather when needed and captures the resting position
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game5
{
    public class UIGame5GetChipsAnimation : MonoBehaviour
    {
        [SerializeField] Transform mFather;
        [SerializeField] Transform mTargetTrans;
        [SerializeField] Image mRootImage;
        [SerializeField] Text mChipsText;
        [SerializeField] Text mRealChipsText;

        /// <summary>
        /// Overwritten by each Play call; the completion callback compares against it.
        /// </summary>
        string mPlayerId = string.Empty;
        Vector3 mInitPos = Vector3.zero;
        void Start()
        {

        }
        private void OnDestroy()
        {
            mTargetTrans = null;
            mRootImage = null;
            mChipsText = null;
        }
        /// <summary>
        /// 显示
        /// </summary>
        public void Play(long iAddChips, long iRealChips, UIGame5PlayerPoker gamePoker)
        {
            mPlayerId = gamePoker.GetPlayerId();
            if (!transform.IsChildOf(mFather))
            {
                GetComponent<RectTransform>().SetParent(mFather);
            }

            // A zero vector counts as not yet captured, so the resting position is normally read
            // on the first Play only.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mRootImage.transform.position;
            }
            mRootImage.transform.position = mTargetTrans.position;

            mChipsText.text = MoneyConvert.GetThousandsSeparator(iAddChips);
            UpdateChipLength();
            mRootImage.gameObject.SetActive(true);
            mRootImage.rectTransform.DOMove(mInitPos, 1.5f, false).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mRootImage.gameObject.SetActive(false);
                mRootImage.transform.position = mInitPos;
                // The real total is applied only if gamePoker still reports the id last stored in
                // mPlayerId.
                if (gamePoker.GetPlayerId() == mPlayerId)
                {
                    gamePoker.SetChips(iRealChips, false);
                }
            });
        }

        private void UpdateChipLength()
        {
            // Widens the text box to its preferred width plus one so the formatted number is not
            // cut off.
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
        }


    }
}
