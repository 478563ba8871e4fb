/*
 * Drives a four-page rules panel: six arrow buttons step between adjacent pages and a close button
 * pops the panel. Listeners are attached in Start and detached in OnDestroy with the same method
 * groups, so both lists must change together when a button is added. Every page change plays the
 * localized click sound and shows one page through SetPgAct. When a second rules panel is linked
 * for the vertical layout, the handler also calls SetPgAct on it with only its second page shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxlaRio
{
    public class UIPointRulesPage : MonoBehaviour
    {
        [SerializeField]
        private Button mPage1RightBtn;
        [SerializeField]
        private Button mPage2LeftBtn;
        [SerializeField]
        private Button mPage2RightBtn;
        [SerializeField]
        private Button mPage3LeftBtn;
        [SerializeField]
        private Button mPage3RightBtn;
        [SerializeField]
        private Button mPage4LeftBtn;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private GameObject mPg1;
        [SerializeField]
        private GameObject mPg2;
        [SerializeField]
        private GameObject mPg3;
        [SerializeField]
        private GameObject mPg4;
        /// <summary>
        /// Optional second instance of this class; every navigation handler null-checks it before
        /// switching its pages, so leaving it unassigned is allowed.
        /// </summary>
        [SerializeField]
        private UIPointRulesPage mAnotherRulePageForVertical;

        private void Start()
        {
            mPage1RightBtn.onClick.AddListener(P1ToP2);
            mPage2LeftBtn.onClick.AddListener(P2ToP1);
            mPage2RightBtn.onClick.AddListener(P2ToP3);
            mPage3LeftBtn.onClick.AddListener(P3ToP2);
            mPage3RightBtn.onClick.AddListener(P3ToP4);
            mPage4LeftBtn.onClick.AddListener(P4ToP3);
            mCloseButton.onClick.AddListener(Close);
        }
        /// <summary>
        /// Passes the same method groups as Start, so each RemoveListener matches the delegate its
        /// AddListener registered.
        /// </summary>
        private void OnDestroy()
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
            // LocManager resolves the DOMINO_CLICK key to a sound name before SoundManager plays
            // it; every handler here opens with this same line.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // Only mPg2 stays active; the other three pages are hidden in the same call.
            SetPgAct(false, true, false, false);
            if (mAnotherRulePageForVertical != null)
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
                mAnotherRulePageForVertical.SetPgAct(false, true, false, false);
            }
        }

        private void P3ToP4()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            SetPgAct(false, false, false, true);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(false, true, false, false);
            }
        }
        private void P4ToP3()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            SetPgAct(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.SetPgAct(false, true, false, false);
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
                mAnotherRulePageForVertical.SetPgAct(false, true, false, false);
            }
        }

        /// <summary>
        /// Sets each page's active state straight from its flag, so the flags are independent.
        /// Every caller in this class passes exactly one true, which keeps one page visible. It is
        /// internal so one instance can drive the linked one.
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
            // The panel is removed through UGUIHelper by the S_IXLARIO_RULESPAGE key read from its
            // singleton, after the click sound has started.
            UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_RULESPAGE);
        }
    }
}
