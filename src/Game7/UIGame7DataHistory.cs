/*
 * Fills the history page with one row per incoming history record, writing every record into both
 * a horizontal and a vertical list from their own prefabs. SetData replaces the lists unless the
 * record is flagged as an addition, in which case it appends. Each row becomes a button whose
 * click reads the row's period text and object name and asks UIGame7Root for that entry's details.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataHistory : UIGame7DataBase
    {
        [SerializeField]
        private GameObject mContentH;

        [SerializeField]
        private GameObject mContentV;

        [SerializeField]
        private GameObject mItemPrefabH;

        [SerializeField]
        private GameObject mItemPrefabV;

        private readonly string STR_FORMAT_WIN = "{WIN}";

        private readonly string STR_FORMAT_NUM = "{NUM}";

        private void Start()
        {
        }

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void OnEnable()
        {
            // Each time the page is enabled, both content panels return to their origin, so the
            // lists reopen at their start position.
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        private void HandleWinLoseClick(GameObject click)
        {
            try
            {
                int periode = 0;
                // Nothing is sent if the period text or the object name is not an integer; any
                // other failure, such as a missing child, is logged rather than thrown.
                if(int.TryParse(click.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    string typeText = click.transform.Find("text_type").GetComponent<Text>().text;
                    int bet_type_id = 0;
                    // WriteData set the row's object name to the record's roomId, so that value is
                    // what reaches SendHistoryDetail as bet_type_id.
                    if(int.TryParse(click.transform.name, out bet_type_id))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(periode, typeText, bet_type_id);
                    }
                }
            }
            catch(Exception ex)
            {
                Debug.LogError("win lose click error " + ex.Message);
            }
        }

        private void ClearAllChild()
        {
            // Object.Destroy only takes effect at the end of the frame, so childCount stays the
            // same during the loop and each child is reached by index.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int j = 0; j < mContentV.transform.childCount; j++)
            {
                UnityEngine.Object.Destroy(mContentV.transform.GetChild(j).gameObject);
            }
        }

        private void WriteData(GameObject content, GameObject prefab, HistoryData dt)
        {
            // Records with an empty period are skipped, so neither list gets a row for them.
            if (!string.IsNullOrEmpty(dt.periode))
            {
                try
                {
                    GameObject rowObj = UnityEngine.Object.Instantiate(prefab, content.transform) as GameObject;
                    rowObj.SetActive(true);
                    // The prefab's Text components are filled by hierarchy order (game, period,
                    // type, amount, balance), so reordering texts in either prefab changes which
                    // field lands where.
                    rowObj.GetComponentsInChildren<Text>()[0].text = dt.game;
                    rowObj.GetComponentsInChildren<Text>()[1].text = dt.periode;
                    rowObj.GetComponentsInChildren<Text>()[2].text = dt.type;
                    rowObj.GetComponentsInChildren<Text>()[3].text = MoneyConvert.GetThousandsSeparator(dt.amount);
                    rowObj.GetComponentsInChildren<Text>()[4].text = MoneyConvert.GetThousandsSeparator(dt.balance);
                    Game7.UIGame7Config.AutoFixTextSize(rowObj.GetComponentsInChildren<Text>()[3], 18);
                    Game7.UIGame7Config.AutoFixTextSize(rowObj.GetComponentsInChildren<Text>()[4], 18);
                    rowObj.name = dt.roomId.ToString();
                    // The ScrollRect is expected two levels above the content, and a position of 1
                    // scrolls the list to the top.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                    rowObj.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        HandleWinLoseClick(rowObj);
                    });
                    UIGame7Root.Instance.AddXiahuaxian(rowObj.GetComponentsInChildren<Text>()[2]);
                }
                catch(Exception ex)
                {
                    // Each call has its own try, so a failure in the horizontal list does not stop
                    // the vertical one from being written.
                    Debug.LogError("history write data error" + ex.Message);
                }
            }
        }

        public void SetData(object data)
        {
            HistoryData historyData = (HistoryData)data;
            // With isAdd false both lists are replaced; with isAdd true the new row is appended
            // after the existing ones.
            if (!historyData.isAdd)
            {
                ClearAllChild();
            }
            WriteData(mContentH, mItemPrefabH, historyData);
            WriteData(mContentV, mItemPrefabV, historyData);
        }

        public void ClearData()
        {
            ClearAllChild();
        }
    }
}
