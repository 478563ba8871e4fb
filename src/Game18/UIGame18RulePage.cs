/*
 * Shows a rules page in a horizontal and a vertical layout, each with its own close button and
 * paged dragon view. On each enable, both close buttons are wired to one handler, both views are
 * started and reset to page 0, and the page subscribes to the whirl's orientation change. When the
 * orientation flips, the newly shown view takes its page from the other view so the reader stays
 * on the same page. OnDisable undoes the button and event wiring.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game18 {
    public sealed class UIGame18RulePage : MonoBehaviour {
        [Header ("Horizontal")]
        [SerializeField] private Button m_RuleCloseButton = null;
        [SerializeField] private Game17.ViewForDragons m_ViewForDragon = null;

        [Header ("Vertical")]
        [SerializeField] private Button m_RuleCloseButtonV = null;
        [SerializeField] private Game17.ViewForDragons m_ViewForDragonV = null;

        [Header ("Special")]
        [SerializeField] private UIWhirlScp m_whirlScp = null;

        /// <summary>
        /// Runs every time the page is shown, so both views always reopen at the first page rather
        /// than where the reader left off.
        /// </summary>
        private void OnEnable () {
            if (m_RuleCloseButton != null) {
                m_RuleCloseButton.onClick.AddListener (HandleRuleCloseButtonClick);
            }

            if (m_RuleCloseButtonV != null) {
                m_RuleCloseButtonV.onClick.AddListener (HandleRuleCloseButtonClick);
            }

            if (m_ViewForDragon != null) {
                m_ViewForDragon.MyStart ();
                m_ViewForDragon.SetPageAtStart (0);
            }

            if (m_ViewForDragonV != null) {
                m_ViewForDragonV.MyStart ();
                m_ViewForDragonV.SetPageAtStart (0);
            }

            if (m_whirlScp != null) {
                m_whirlScp.onWhirlChange += OnWhirlChange;
            }
        }

        /// <summary>
        /// Copies the page from the view being left, e.g. reading page 2 in vertical and turning to
        /// horizontal opens the horizontal view at page 2.
        /// </summary>
        private void OnWhirlChange (UIWhirlScp.enForwardType tp) {
            if (tp == UIWhirlScp.enForwardType.Horizontal) {
                m_ViewForDragon.SetPageAtStart (m_ViewForDragonV.GetCurPageIndex ());
            } else if (tp == UIWhirlScp.enForwardType.Vertical) {
                m_ViewForDragonV.SetPageAtStart (m_ViewForDragon.GetCurPageIndex ());
            }
        }

        /// <summary>
        /// RemoveAllListeners clears every handler on these buttons, not only the one added in
        /// OnEnable; the -= pairs with the += so re-enabling does not subscribe twice.
        /// </summary>
        private void OnDisable () {
            if (m_RuleCloseButton != null) {
                m_RuleCloseButton.onClick.RemoveAllListeners ();
            }

            if (m_RuleCloseButtonV != null) {
                m_RuleCloseButtonV.onClick.RemoveAllListeners ();
            }

            if (m_whirlScp != null) {
                m_whirlScp.onWhirlChange -= OnWhirlChange;
            }
        }

        /// <summary>
        /// Both close buttons land here: the click sound plays first, then the root closes the
        /// page.
        /// </summary>
        private void HandleRuleCloseButtonClick () {
            SoundManager.GetInstance ().PlaySound (LocManager.GetInstance ().GetSoundName (enSound_CashCove.CASHCOVE_CLICK));
            UIGame18Root.Instance.CloseRulePage ();
        }
    }
}
