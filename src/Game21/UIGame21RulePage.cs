/*
 * Drives the rules popup, which has a horizontal and a vertical paged view, each with its own
 * close button. Enabling it hooks both close buttons, starts both views at page 0 and subscribes
 * to the whirl script's orientation change; disabling it removes those hooks. When the orientation
 * flips, the view being switched to opens at the page the other view was showing, so the reader
 * keeps their place. Closing plays the button click sound and pops the rule page through
 * UGUITools.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game21
{
    internal sealed class UIGame21RulePage : MonoBehaviour
    {
        [SerializeField] private Button m_RuleCloseButton;
        [SerializeField] private Game17.ViewForDragons m_ViewForDragon;

        [SerializeField] private Button m_RuleCloseButtonV;
        [SerializeField] private Game17.ViewForDragons m_ViewForDragonV;
        [SerializeField] private UIWhirlScp m_whirlScp;
        private void OnEnable()
        {
            if (this.m_RuleCloseButton != null)
            {
                this.m_RuleCloseButton.onClick.AddListener(
                    new UnityEngine.Events.UnityAction(this.HandleRuleCloseButtonClick));
            }
            if (this.m_RuleCloseButtonV != null)
            {
                this.m_RuleCloseButtonV.onClick.AddListener(
                    new UnityEngine.Events.UnityAction(this.HandleRuleCloseButtonClick));
            }
            if (m_ViewForDragon != null)
            {
                m_ViewForDragon.MyStart();

                m_ViewForDragon.SetPageAtStart(0);
            }
            if (this.m_ViewForDragonV != null)
            {
                m_ViewForDragonV.MyStart();

                m_ViewForDragonV.SetPageAtStart(0);
            }

            if(this.m_whirlScp != null)
            {
                this.m_whirlScp.onWhirlChange += this.OnWhirlChange;
            }
        }

        private void OnWhirlChange(UIWhirlScp.enForwardType tp)
        {
            if(tp == UIWhirlScp.enForwardType.Horizontal)
            {
                // Switching to horizontal copies the vertical view's current page. Both views must
                // be assigned for this handler to work, since neither is checked here.
                this.m_ViewForDragon.SetPageAtStart(this.m_ViewForDragonV.GetCurPageIndex());
            }
            else if(tp == UIWhirlScp.enForwardType.Vertical)
            {
                this.m_ViewForDragonV.SetPageAtStart(this.m_ViewForDragon.GetCurPageIndex());
            }
        }

        private void OnDisable()
        {
            if (this.m_RuleCloseButton != null)
            {
                // RemoveAllListeners clears every listener on the button, not only the one added
                // in OnEnable, so the next enable leaves exactly one again.
                this.m_RuleCloseButton.onClick.RemoveAllListeners();
            }
            if (this.m_RuleCloseButtonV != null)
            {
                this.m_RuleCloseButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_whirlScp != null)
            {
                this.m_whirlScp.onWhirlChange -= this.OnWhirlChange;
            }
        }

        private void HandleRuleCloseButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BUTTON_CLICL));
            UGUITools.Pop(UGUITools.S_GAME21_RULEPAGE);
        }
    }
}
