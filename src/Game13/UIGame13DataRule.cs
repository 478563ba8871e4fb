/*
 * Shows and hides the rule page. ShowDataPage toggles it and wires the background and both close
 * buttons to ask UIGame13Root to handle the rule button. Close hides it and drops those handlers.
 */
namespace Game13
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame13DataRule : MonoBehaviour
    {
        [SerializeField] private Button m_BkgButton;
        [SerializeField] private Button m_CloseButtonH;
        [SerializeField] private Button m_CloseButtonV;
        [SerializeField] private UIGame13CustomizeSlide m_CustomizeSlideH;
        [SerializeField] private UIGame13CustomizeSlide m_CustomizeSlideV;

        internal void Close()
        {
            m_BkgButton.onClick.RemoveAllListeners();
            m_CloseButtonH.onClick.RemoveAllListeners();
            m_CloseButtonV.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Acts as a toggle whatever isVertical holds. An active page is hidden and false is
        /// returned; otherwise the page opens, gets fresh click handlers and returns true.
        /// </summary>
        internal bool ShowDataPage(bool isVertical)
        {
            if (gameObject.activeSelf)
            {
                // Handlers are removed on every hide so the next show does not stack a second one
                // per button.
                m_BkgButton.onClick.RemoveAllListeners();
                m_CloseButtonH.onClick.RemoveAllListeners();
                m_CloseButtonV.onClick.RemoveAllListeners();
                gameObject.SetActive(false);
                return false;
            }
            gameObject.SetActive(true);
            m_BkgButton.onClick.AddListener(delegate
            {
                UIGame13Root.Instances.HandleDataPageShow(enButtonType.Rule);
            });
            m_CloseButtonH.onClick.AddListener(delegate
            {
                UIGame13Root.Instances.HandleDataPageShow(enButtonType.Rule);
            });
            m_CloseButtonV.onClick.AddListener(delegate
            {
                UIGame13Root.Instances.HandleDataPageShow(enButtonType.Rule);
            });

            // Scroll position is reset on every open, for the horizontal and vertical layouts
            // alike.
            m_CustomizeSlideH.SetScrollBarValue(1);
            m_CustomizeSlideV.SetScrollBarValue(1);
            return true;
        }
    }
}
