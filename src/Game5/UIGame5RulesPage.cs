/*
 * Shows a four-page rules panel: the page buttons are wired in Start and unwired in OnDestroy, and
 * each handler plays the click sound and then switches the visible page through SetPgAct. The same
 * page change is copied to an optional second instance of this class, so two copies of the panel
 * stay on the same page. The close button plays the same sound and pops the rules page through
 * UGUITools.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Game5
{
    public class UIGame5RulesPage : MonoBehaviour
    {
        /// <summary>
        /// Page 1 has only a right button and page 4 only a left one, so paging runs in a straight
        /// line from 1 to 4 with no wrap-around.
        /// </summary>
        [SerializeField] Button mPage1RightBtn;

        [SerializeField] Button mPage2LeftBtn;
        [SerializeField] Button mPage2RightBtn;

        [SerializeField] Button mPage3LeftBtn;
        [SerializeField] Button mPage3RightBtn;

        [SerializeField] Button mPage4LeftBtn;

        [SerializeField] Button mCloseButton;

        [SerializeField] GameObject mPg1;
        [SerializeField] GameObject mPg2;
        [SerializeField] GameObject mPg3;
        [SerializeField] GameObject mPg4;

        /// <summary>
        /// Optional second panel kept in step with this one: every page change here is repeated on
        /// it through SetPgAct. If it is null, only this panel changes.
        /// </summary>
        [SerializeField] UIGame5RulesPage mAnotherRulePageForVertical;

        // Use this for initialization
        void Start()
        {
            // The listeners added here are removed in OnDestroy using the same method groups, so
            // the two lists must be edited together when buttons are added or changed.
            mPage1RightBtn.onClick.AddListener(P1ToP2);

            mPage2LeftBtn.onClick.AddListener(P2ToP1);
            mPage2RightBtn.onClick.AddListener(P2ToP3);

            mPage3LeftBtn.onClick.AddListener(P3ToP2);
            mPage3RightBtn.onClick.AddListener(P3ToP4);

            mPage4LeftBtn.onClick.AddListener(P4ToP3);

            mCloseButton.onClick.AddListener(Close);
        }

        void OnDestroy()
        {
            mPage1RightBtn.onClick.RemoveListener(P1ToP2);

            mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
            mPage2RightBtn.onClick.RemoveListener(P2ToP3);

            mPage3LeftBtn.onClick.RemoveListener(P3ToP2);
            mPage3RightBtn.onClick.RemoveListener(P3ToP4);

            mPage4LeftBtn.onClick.RemoveListener(P4ToP3);

            mCloseButton.onClick.RemoveListener(Close);
        }


        private void P1ToP2()
        {
            // Every page handler follows the same steps: play the click sound, set the flags on
            // this panel so only the target page is active, then copy the same flags to the mirror
            // panel if there is one.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            SetPgAct(false, true, false, false);
            // The mirror's SetPgAct is called, not one of its handlers, so the mirror does not
            // play a second sound or pass the change back. This stays true even when the two
            // panels point at each other.
            if( mAnotherRulePageForVertical != null )
            {
                mAnotherRulePageForVertical.SetPgAct(false, true, false, false);
            }
        }

        private void P2ToP3()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            SetPgAct(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(false, false, true, false);
            }
        }

        private void P3ToP4()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            SetPgAct(false, false, false, true);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(false, false, false, true);
            }
        }

        private void P4ToP3()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            SetPgAct(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(false, false, true, false);
            }
        }

        private void P3ToP2()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            SetPgAct(false, true, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(false, true, false, false);
            }
        }

        private void P2ToP1()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            SetPgAct(true, false, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(true, false, false, false);
            }
        }

        /// <summary>
        /// Applies each flag straight to its page object and checks nothing. Callers pass exactly
        /// one true, so only one page is shown. It is internal so the paired panel can call it, and
        /// it never forwards to the mirror.
        /// </summary>
        internal void SetPgAct(bool isPg1, bool isPg2, bool isPg3, bool isPg4)
        {
            mPg1.SetActive(isPg1);
            mPg2.SetActive(isPg2);
            mPg3.SetActive(isPg3);
            mPg4.SetActive(isPg4);
        }
        private void Close()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            // The current page is not reset on close, so the panel keeps whichever page was last
            // shown.
            UGUITools.Pop(UGUITools.S_GAME5_RULESPAGE);
        }
    }
}
