/*
 * Shows recent results as rows of three card images, along with percentage figures and bet limits,
 * in both a horizontal and a vertical layout. SetData clears both lists, fills each from the same
 * HistoryData, and scrolls both back to value 1. It does this through the UIGame12CustomizeSlide
 * two levels above each content object. ShowDataPage opens the page and routes both close buttons
 * to UIGame12Root.HandleDataPageShow with CloseAll, and Close removes those listeners.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Game12
{
    public class UIGame12DataTableHistory : MonoBehaviour
    {
        [SerializeField]
        private GameObject mContentH;

        [SerializeField]
        private GameObject mContentV;

        [SerializeField]
        private GameObject mItemPrefabH;        
        
        [SerializeField]
        private GameObject mItemPrefabV;
         
        [SerializeField]
        private Text m_MinLimitH;
        [SerializeField]
        private Text m_MaxLimitH;
        [SerializeField]
        private Text m_MinLimitV;
        [SerializeField]
        private Text m_MaxLimitV;

        [SerializeField]
        private Text[] m_PercentageTextH;
        [SerializeField]
        private Text[] m_PercentageTextV;

        [SerializeField]
        private Button m_HorizontalCloseButton;

        [SerializeField]
        private Button m_HorizontalCloseBkgBtn;

        private readonly string STR_FORMAT_WIN = "{WIN}";

        private readonly string STR_FORMAT_NUM = "{NUM}";

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void OnEnable()
        {
        }

        private void ClearAllChild()
        {
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Adds dt.count rows, each showing balls[i,0], balls[i,1] and balls[i,2] as sprites from
        /// UIGame12Root.GetCardTypeSpt in the row's first three Image components. It then writes
        /// one percentage per text. The count must not exceed the first dimension of balls, and
        /// percontage needs at least as many entries as the text array. Otherwise the exception is
        /// logged and the remaining work is skipped.
        /// </summary>
        private void WriteData(GameObject content,GameObject prefab,HistoryData dt, Text[] percontageText)
        {
            if (dt.balls != null)
            {
                try
                {
                    // Runs from the last entry down, so with count 3 the rows from top to bottom
                    // show entries 2, 1 and 0.
                    for (int i = dt.count - 1; i >= 0; i--)
                    {
                        GameObject item = GameObject.Instantiate(prefab, content.transform);
                        item.SetActive(true);
                        item.GetComponentsInChildren<Image>()[0].sprite = UIGame12Root.Instance.GetCardTypeSpt(dt.balls[i,0]);
                        item.GetComponentsInChildren<Image>()[1].sprite = UIGame12Root.Instance.GetCardTypeSpt(dt.balls[i, 1]);
                        item.GetComponentsInChildren<Image>()[2].sprite = UIGame12Root.Instance.GetCardTypeSpt(dt.balls[i, 2]);
                    }
                    for (int k = 0; k < percontageText.Length; k++)
                    {
                        // A value of 25 is shown as 25%.
                        percontageText[k].text = dt.percontage[k] + "%";

                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("history write data error" + e.Message);
                }
            }
        }

        internal void SetData(object data)
        {
            // This is a direct cast, so data of another type throws here, before either list has
            // been cleared.
            HistoryData dt = (HistoryData)data;
            ClearAllChild();
            WriteData(mContentH, mItemPrefabH, dt,m_PercentageTextH);
            WriteData(mContentV, mItemPrefabV, dt, m_PercentageTextV);
            mContentH.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollBarValue(1);
            mContentV.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollBarValue(1);
        }

        internal void ClearData()
        {
            ClearAllChild();
        }

        internal void Close()
        {
            m_HorizontalCloseButton.onClick.RemoveAllListeners();
            m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }

        internal bool ShowDataPage(bool isVertical)
        {
            // For the vertical layout, an open page stays open and the call returns false without
            // adding listeners or resetting the scroll.
            if (isVertical && gameObject.activeSelf)
            {
                 
                return false;
            }

            gameObject.SetActive(true);

            mContentH.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollBarValue(1);
            mContentV.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollBarValue(1);
            m_HorizontalCloseButton.onClick.AddListener(delegate ()
            {
                UIGame12Root.Instance.HandleDataPageShow(enButtonType.CloseAll);
            });
            m_HorizontalCloseBkgBtn.onClick.AddListener(delegate()
            {
                UIGame12Root.Instance.HandleDataPageShow(enButtonType.CloseAll);
            });
            return true;
        }

        /// <summary>
        /// Formats the min and max with UIGame12Config.GetKg and writes the same two strings to
        /// both layouts.
        /// </summary>
        internal void SetMinMax(long minVal, long maxVal, long minVal50, long maxVal50)
        {
            string min = UIGame12Config.GetKg(minVal);
            string max = UIGame12Config.GetKg(maxVal);
            m_MinLimitV.text = min;
            m_MaxLimitV.text = max;
            m_MinLimitH.text = min;
            m_MaxLimitH.text = max;
        }
    }
}
