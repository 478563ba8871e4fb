/*
 * Drives a rules page that exists in a horizontal and a vertical layout. On enable it hooks both
 * close buttons to one handler and resets each dragon view to page 0. When the root says the game
 * cannot be opened, it also removes the gamble pages. It listens for orientation changes from the
 * whirl component so the newly shown layout opens on the page the other layout was showing. On
 * disable it undoes these hookups, and closing plays a click sound before asking the root to close
 * the page.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace Game17
{
    //五龙规则页
    public sealed class UIGame17RulePage : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField] Button m_RuleCloseButton;
        [SerializeField] ViewForDragons m_ViewForDragon;
        [SerializeField] GameObject m_GamblePage;

        [Header("Vertical")]
        [SerializeField] Button m_RuleCloseButtonV;
        [SerializeField] ViewForDragons m_ViewForDragonV;
        [SerializeField] GameObject m_GamblePageV;

        [Header("Special")]
        [SerializeField] UIWhirlScp m_whirlScp;

        void OnEnable()
        {
            if(m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.AddListener(HandleRuleCloseButtonClick);
            }
            if(m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.AddListener(HandleRuleCloseButtonClick);
            }
            //if tryGame,not open gamble button
            if (!UIGame17Root.Instance.CanOpenGame)
            {
                if(m_GamblePage != null)
                {
                    GameObject.DestroyImmediate(m_GamblePage);
                }
                if(m_GamblePageV != null)
                {
                    GameObject.DestroyImmediate(m_GamblePageV);
                }
                // The fields are set to null after destruction, so later enables skip both destroy
                // calls.
                m_GamblePage = null;
                m_GamblePageV = null;
            }

            if (m_ViewForDragon != null)
            {
                
                // MyStart runs before SetPageAtStart(0) on every enable, so each opening of the
                // page starts both layouts at the first page.
                m_ViewForDragon.MyStart();
                m_ViewForDragon.SetPageAtStart(0);
            }
            if (m_ViewForDragonV!=null)
            {

                m_ViewForDragonV.MyStart();
                m_ViewForDragonV.SetPageAtStart(0);
            }
            if(m_whirlScp != null)
            {
                // This handler is added on every enable and removed on disable, so each reopen
                // keeps one call per turn.
                m_whirlScp.onWhirlChange += OnWhirlChange;
            }
        }

        /// <summary>
        /// Carries the page index across an orientation switch, reading from the layout being left
        /// and writing to the one being shown. For example, if the vertical view is on page 2 and
        /// the type is Horizontal, the horizontal view starts at page 2. Any other type changes
        /// nothing.
        /// </summary>
        void OnWhirlChange(UIWhirlScp.enForwardType tp)
        {
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                m_ViewForDragon.SetPageAtStart(m_ViewForDragonV.GetCurPageIndex());
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                m_ViewForDragonV.SetPageAtStart(m_ViewForDragon.GetCurPageIndex());
            }
        }
        void OnDisable()
        {
            if(m_RuleCloseButton != null)
            {
                // Both buttons are cleared here, so neither keeps its listener across enables.
                m_RuleCloseButton.onClick.RemoveAllListeners();
            }
            if(m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.RemoveAllListeners();
            }
            if(m_whirlScp != null)
            {
                m_whirlScp.onWhirlChange -= OnWhirlChange;
            }
        }
        /// <summary>
        /// Both the horizontal and vertical close buttons share this handler.
        /// </summary>
        void HandleRuleCloseButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
            UIGame17Root.Instance.CloseRulePage();
        }
    }
}
