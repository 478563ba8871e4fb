/*
 * One button on the turn bar. It can replay its tap animation and show an amount formatted by
 * MoneyConvert.GetKgMostLength4. Each method does nothing when its serialized reference is
 * unassigned.
 */
using DominoProto;
using UnityEngine;
using UnityEngine.UI;
namespace Game5
{
    public class UIGame5TurnBarItem : MonoBehaviour
    {
        [SerializeField]
        private Text mValueText;
        [SerializeField]
        private Animator mAnimator;
        void Start()
        {

        }

        void OnDestroy()
        {
            mValueText = null;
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
                // Restarts the "ui_quan" state on layer 0 from normalized time 0, so every tap
                // replays it from the start.
                mAnimator.Play("ui_quan", 0, 0);
            }
        }
        public void SetValue(long iValue)
        {
            if (mValueText != null)
            {
                mValueText.text = MoneyConvert.GetKgMostLength4(iValue);
            }
        }
    }
}
