/*
 * Drives a paged rules panel of three page objects: arrow buttons move between neighbouring pages
 * and a close button removes the panel. Every page switch goes through SetPgAct, which plays the
 * click sound and then sets each page's active state from its flags. Button listeners are attached
 * in Start and detached in OnDestroy with the same method references, so the two lists must stay
 * in step.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game6
{

    public class UIGame6RulesPage : MonoBehaviour
    {

        [SerializeField]
        Button mPage1RightBtn;
        [SerializeField]
        Button mPage2LeftBtn;
        [SerializeField]
        Button mPage2RightBtn;

        [SerializeField]            
        Button mPage3LeftBtn;
        
        [SerializeField]            
        Button mCloseButton;
        
        [SerializeField]
        GameObject mPg1;
        [SerializeField]            
        GameObject mPg2;
        [SerializeField]            
        GameObject mPg3;


        /// <summary>
        /// Only forward and back arrows between neighbouring pages are wired, so going from page 1
        /// to page 3 takes two clicks.
        /// </summary>
        void Start()
        {
            mPage1RightBtn.onClick.AddListener(P1ToP2);
            mPage2LeftBtn.onClick.AddListener(P2ToP1);
            mPage2RightBtn.onClick.AddListener(P2ToP3);
            mPage3LeftBtn.onClick.AddListener(P3ToP2);
            mCloseButton.onClick.AddListener(Close);

        }

        void OnDestroy()
        {
            mPage1RightBtn.onClick.RemoveListener(P1ToP2);
            mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
            mPage2RightBtn.onClick.RemoveListener(P2ToP3);            
            mPage3LeftBtn.onClick.RemoveListener(P3ToP2);
            mCloseButton.onClick.RemoveListener(Close);
        }

        void P1ToP2()
        {

            SetPgAct(false, true, false,false);
        }


        void P2ToP3()
        {

            SetPgAct(false, false, true,false);
        }

        void P3ToP4()
        {
            SetPgAct(false, false, false,true);
        }

        

        void P4ToP3()
        {

            SetPgAct(false, false, true,false);
        }
        

        void P3ToP2()
        {

            SetPgAct(false, true, false,false);
        }


        void P2ToP1()
        {

            SetPgAct(true, false, false,false);
        }


        /// <summary>
        /// Pages are shown by toggling their GameObjects rather than moving them. The page passed
        /// true becomes visible and the others are hidden; for example, P2ToP3 passes (false,
        /// false, true, false), so only mPg3 stays active.
        /// </summary>
        void SetPgAct(bool isPg1,bool isPg2, bool isPg3,bool isPg4)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            mPg1.SetActive(isPg1);
            mPg2.SetActive(isPg2);            
            mPg3.SetActive(isPg3);            
        }

        void Close()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            // Closing goes through UGUITools.Pop with this panel's config key rather than
            // deactivating the object here.
            UGUITools.Pop(UIGame6Config.S_GAME6_RULERPAGE);
            
        }

    }
}
