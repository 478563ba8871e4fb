/*
 * Fills and shows the roll-history page. SetData casts its argument to HistoryDatas and clears
 * every spawned entry. For each recorded roll it then spawns one marker in an odd/even strip and
 * one in a small/big strip, once for the vertical layout and once for the horizontal one.
 * ShowDataPage opens the page with its history, rule and payment panels hidden and wires the close
 * button to the root's close handler. Close removes that wiring and hides the page.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    public class UIGame13Record : MonoBehaviour
    {
        #region Inspector designated variable

        [SerializeField]
        private Sprite m_ODD;
        [SerializeField]
        private Sprite m_EVEN;
        [SerializeField]
        private Sprite m_SMALL;
        [SerializeField]
        private Sprite m_BIG;
        [SerializeField]
        private GameObject m_ODDandEVEN_v;
        [SerializeField]
        private GameObject m_SMALLandBIG_v;

        [SerializeField]
        private GameObject m_ODDandEVEN_h;
        [SerializeField]
        private GameObject m_SMALLandBIG_h;

        [SerializeField]
        private Button m_close;
        [SerializeField]
        private GameObject m_history;
        [SerializeField]
        private GameObject m_rule;
        [SerializeField]
        private GameObject m_payment;
        [SerializeField]
        private GameObject m_Oneturn;

        #endregion

        #region Public Methods



        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount does not change during each
        /// loop and every child of the four strips is reached.
        /// </summary>
        private void ClearAllChild()
        {
            for (int i = 0; i < m_ODDandEVEN_v.transform.childCount; i++)
            {
                Destroy(m_ODDandEVEN_v.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < m_ODDandEVEN_h.transform.childCount; i++)
            {
                Destroy(m_ODDandEVEN_h.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < m_SMALLandBIG_v.transform.childCount; i++)
            {
                Destroy(m_SMALLandBIG_v.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < m_SMALLandBIG_h.transform.childCount; i++)
            {
                Destroy(m_SMALLandBIG_h.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Sums the three values in each of the first rd.count rows. Odd totals get m_ODD and even
        /// totals get m_EVEN in content_o; totals under 11 get m_SMALL and the rest get m_BIG in
        /// content_d, and both show the total. For example, 1,2,4 gives 7: odd and small. 5,5,6
        /// gives 16: even and big.
        /// </summary>
        private void WriteData(GameObject content_o, GameObject content_d, GameObject prefab, HistoryDatas rd)
        {
            // Without a balls array nothing is spawned, so the strips stay empty after the clear.
            if (rd.balls != null)
            {
                for (int i = 0; i < rd.count; i++)
                {
                    GameObject g_o = GameObject.Instantiate(prefab, content_o.transform);
                    GameObject g_d = GameObject.Instantiate(prefab, content_d.transform);

                    // active true
                    g_o.SetActive(true);
                    g_d.SetActive(true);

                    //  max:18 min:3
                    int total = rd.balls[i, 0] + rd.balls[i, 1] + rd.balls[i, 2];

                    if (total % 2 != 0)
                        g_o.GetComponent<Image>().sprite = m_ODD;
                    else
                        g_o.GetComponent<Image>().sprite = m_EVEN;

                    if (total < 11)
                        g_d.GetComponent<Image>().sprite = m_SMALL;
                    else
                        g_d.GetComponent<Image>().sprite = m_BIG;

                    g_d.GetComponentInChildren<Text>().text = total.ToString();
                    g_o.GetComponentInChildren<Text>().text = total.ToString();

                    total = 0;
                }
            }
        }

        internal void SetData(object data)
        {
            HistoryDatas rd = (HistoryDatas)data;

            // Clearing first keeps markers from earlier calls from piling up beside the new ones.
            ClearAllChild();

            /// 綁定資料
            WriteData(m_ODDandEVEN_v, m_SMALLandBIG_v, m_Oneturn, rd);
            // The same rows fill both orientations, so the vertical and horizontal strips show the
            // same history.
            WriteData(m_ODDandEVEN_h, m_SMALLandBIG_h, m_Oneturn, rd);

        }

        internal void ClearData()
        {
            ClearAllChild();

        }

        internal void Close()
        {
            // Drops the listener added by ShowDataPage, so the next show starts with a single
            // handler.
            m_close.onClick.RemoveAllListeners();
            this.gameObject.SetActive(false);
        }

        internal bool ShowDataPage(bool isVertical)
        {

            if (isVertical)
            {
                // In vertical mode an already open page is left untouched and false is returned,
                // which also avoids adding a second close listener.
                if (this.gameObject.activeSelf) return false;
            }

            // 初始化，強制關閉NoteItem
            m_history.SetActive(false);
            m_rule.SetActive(false);
            m_payment.SetActive(false);

            // 打開DataPage
            this.gameObject.SetActive(true);

            m_close.onClick.AddListener(() => UIGame13Root.Instances.HandleDataPageShow(enButtonType.CloseAll));

            return true;
        }

        #endregion



    }
}
