/*
 * One slot of the pre-selection bar. It keeps its own selected flag and tints its mark, button
 * image and label with one colour when selected, and white when not. UIGame5UserBar reads IsSelect
 * to decide whether a tap selects or clears the slot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5UserBarItem : MonoBehaviour
    {
        [SerializeField]
        private Image mButtonImage;
        [SerializeField]
        private Text mButtonText;
        [SerializeField]
        private Image mMarkImage;
        [SerializeField]
        private Animator mAnimator;

        /// <summary>
        /// Set only by Selcet and UnSelcet; IsSelect returns it.
        /// </summary>
        private bool mIsSelected = false;

        // Use this for initialization
        void Start()
        {

        }
        void OnDestroy()
        {
            mButtonImage = null;
            mButtonText = null;
            mMarkImage = null;
            mAnimator = null;
        }

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }

        public void PlayAnimation()
        {
            if (mAnimator != null)
            {
                // Restarts the state named "ui_quan" on layer 0 from normalized time 0, so
                // repeated taps replay it from the start.
                mAnimator.Play("ui_quan", 0, 0);
            }
        }

        /// <summary>
        /// 选中标示
        /// </summary>
        public void Selcet()
        {
            mIsSelected = true;
            if (mMarkImage != null)
            {
                // All three graphics get the same colour, with each byte value divided by 255.
                mMarkImage.color = new Color(253.0f / 255.0f, 222.0f / 255.0f, 15.0f / 255.0f, 255.0f / 255.0f);
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = new Color(253.0f / 255.0f, 222.0f / 255.0f, 15.0f / 255.0f, 255.0f / 255.0f);
            }
            if (mButtonText != null)
            {
                mButtonText.color = new Color(253.0f / 255.0f, 222.0f / 255.0f, 15.0f / 255.0f, 255.0f / 255.0f);
            }
        }

        /// <summary>
        /// 取消选中
        /// </summary>
        public void UnSelcet()
        {
            mIsSelected = false;
            if (mMarkImage != null)
            {
                mMarkImage.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            }
            if (mButtonImage != null)
            {
                mButtonImage.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            }
            if (mButtonText != null)
            {
                mButtonText.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            }
            if (mAnimator != null)
            {
                // Also makes the first child of the animator's object fully transparent; this
                // requires that child to exist and to carry an Image component.
                mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0);
            }
        }
        public bool IsSelect()
        {
            return mIsSelected;
        }
    }
}
