/*
 * Runs a rules screen that has a horizontal and a vertical layout, each with a close button, a
 * paged rule view and a gamble page. On enable it wires both close buttons, removes the gamble
 * pages when the root says the game cannot be opened, resets both views to page 0 and subscribes
 * to layout changes. On a layout switch, the newly shown view takes the page the other view was
 * on.
 */
using UnityEngine;
using UnityEngine.UI;
using Game17;
namespace Game17New
{
    public sealed class UIGame17NewRulePage : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField]
        Button m_RuleCloseButton;
        [SerializeField]
        ViewForDragons m_ViewForDragon;
        [SerializeField]
        GameObject m_GamblePage;
        [SerializeField]
        [Header("Vertical")]
        Button m_RuleCloseButtonV;
        [SerializeField]
        ViewForDragons m_ViewForDragonV;
        [SerializeField]
        GameObject m_GamblePageV;


        [SerializeField]
        [Header("Special")]
        UIWhirlScp m_whirlScp;

        void OnEnable()
        {
            if (m_RuleCloseButton != null)
                m_RuleCloseButton.onClick.AddListener(HandleRuleCloseButtonClick);
            if (m_RuleCloseButtonV != null)
                m_RuleCloseButtonV.onClick.AddListener(HandleRuleCloseButtonClick);
            // This is checked on every enable, but destroyed gamble pages are never rebuilt, so a
            // later true value does not bring them back.
            var canOpenGamble = UIGame17NewRoot.Instance.CanOpenGame;
            if (!canOpenGamble)
            {
                if (m_GamblePage != null)
                    GameObject.DestroyImmediate(m_GamblePage);
                if (m_GamblePageV != null)
                    GameObject.DestroyImmediate(m_GamblePageV);
                // Clearing the fields makes the null checks on later enables skip the pages that
                // were already removed.
                m_GamblePage = null;
                m_GamblePageV = null;
            }


            if (m_ViewForDragon != null)
            {
                // MyStart runs before SetPageAtStart(0) on every enable, so reopening the rules
                // shows the first page again.
                m_ViewForDragon.MyStart();
                m_ViewForDragon.SetPageAtStart(0);
            }
            if (m_ViewForDragonV != null)
            {
                m_ViewForDragonV.MyStart();
                m_ViewForDragonV.SetPageAtStart(0);
            }
            if (m_whirlScp != null)
            {
                // This subscription is removed in OnDisable, so each enable keeps one handler.
                m_whirlScp.onWhirlChange += OnWhirlChange;
            }
        }

        void OnWhirlChange(UIWhirlScp.enForwardType tp)
        {
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                // For example, if the vertical view is on page 2 when the layout turns horizontal,
                // the horizontal view opens at page 2 and the reader keeps their place.
                m_ViewForDragon.SetPageAtStart(m_ViewForDragonV.GetCurPageIndex());
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                m_ViewForDragonV.SetPageAtStart(m_ViewForDragon.GetCurPageIndex());
            }
        }

        void OnDisable()
        {
            // RemoveAllListeners clears every handler on these buttons, not only the close
            // handler, so each OnEnable starts again from a single listener.
            if (m_RuleCloseButton != null)
                m_RuleCloseButton.onClick.RemoveAllListeners();
            if (m_RuleCloseButtonV != null)
                m_RuleCloseButtonV.onClick.RemoveAllListeners();
            if (m_whirlScp != null)
                m_whirlScp.onWhirlChange -= OnWhirlChange;
        }

        void HandleRuleCloseButtonClick()
        {
            // The click sound plays before the root closes the page.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.CloseRulePage();
        }
    }
}
