/*
 * Shows a rule page that works as a toggle. ShowDataPage hides an open page; on a closed page it
 * shows the page, routes its background and both close buttons to UIGame12Root.HandleDataPageShow
 * with Rule, and resets both scroll views. Close and the hiding branch both clear the button
 * listeners before deactivating.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Game12
{
    public class UIGame12DataRule : MonoBehaviour
    {
        [SerializeField]
        private Button m_BkgButton;
        [SerializeField]
        private Button m_CloseButtonH;
        [SerializeField]
        private Button m_CloseButtonV;

        [SerializeField]
        private UIGame12CustomizeSlide m_CustomizeSlideH;
        [SerializeField]
        private UIGame12CustomizeSlide m_CustomizeSlideV;


        // Use this for initialization
        void Start()
        {

        }

        private void OnEnable()
        {
        }

        private void OnDestroy()
        {
            m_BkgButton = null;
            m_CloseButtonH = null;
            m_CloseButtonV = null;
        }

        internal void Close()
        {
            m_BkgButton.onClick.RemoveAllListeners();
            m_CloseButtonH.onClick.RemoveAllListeners();
            m_CloseButtonV.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns true when the page is now shown and false when this call has just hidden it.
        /// </summary>
        internal bool ShowDataPage(bool isVertical)
        {
            if (gameObject.activeSelf)
            {
                m_BkgButton.onClick.RemoveAllListeners();
                m_CloseButtonH.onClick.RemoveAllListeners();
                m_CloseButtonV.onClick.RemoveAllListeners();
                gameObject.SetActive(false);
                return false;
            }

            gameObject.SetActive(true);
            m_BkgButton.onClick.AddListener(delegate ()
            {
                UIGame12Root.Instance.HandleDataPageShow(enButtonType.Rule);
            });

            m_CloseButtonH.onClick.AddListener(delegate ()
            {
                UIGame12Root.Instance.HandleDataPageShow(enButtonType.Rule);
            });
            m_CloseButtonV.onClick.AddListener(delegate ()
            {
                UIGame12Root.Instance.HandleDataPageShow(enButtonType.Rule);
            });

            // Value 1 is the top of a vertical scroll or the right end of a horizontal one.
            m_CustomizeSlideH.SetScrollBarValue(1);
            m_CustomizeSlideV.SetScrollBarValue(1);
            return true;
        }
    }
}
