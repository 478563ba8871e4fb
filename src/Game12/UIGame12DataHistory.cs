/*
 * Builds matching horizontal and vertical lists of rows from an array of RouletteProto.GameHistory
 * records, and makes each row a button that asks UIGame12Root for that record's details. SetData
 * clears both lists and writes the same array into each. Each row keeps its record's
 * historyUniqueId as its GameObject name, and the click handler reads that name back along with
 * the row's period and type texts. ShowDataPage opens the page and routes both close buttons to
 * UIGame12Root.HandleDataPageShow with CloseAll, and Close removes those listeners and hides the
 * page.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Game12
{
    public class UIGame12DataHistory : MonoBehaviour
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
         
        /// <summary>
        /// Rebuilds the request from the clicked row itself: the period comes from its text_periode
        /// child, the type from text_type and the id from the row's name. If the period or the name
        /// does not parse as an int, nothing is sent. A missing child or Text component throws, and
        /// the exception is only logged.
        /// </summary>
        private void HandleWinLoseClick(GameObject click)
        {
            try
            {

                int periode = 0;
                if (int.TryParse(click.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    string gameType = click.transform.Find("text_type").GetComponent<Text>().text;
                    int id = 0;
                    if (int.TryParse(click.transform.name, out id))
                    {
                        UIGame12Root.Instance.SendHistoryDetail(periode, gameType, id);
                    }
                }

            }
            catch (Exception e)
            {
                Debug .LogError("win lose click error " + e.Message);
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount stays the same during the
        /// loop and every child present at the start is removed. Rows that WriteData adds after
        /// this call are not touched.
        /// </summary>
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
        /// Text components are filled by their position in GetComponentsInChildren order: 0 is the
        /// period, 1 the type, 2 the amount, 3 finalJetton and 4 the title. The prefab must keep
        /// that child order and hold at least five Text components. Any exception is logged and
        /// stops the remaining rows, and rows already added stay in place.
        /// </summary>
        private void WriteData(GameObject content,GameObject prefab,RouletteProto.GameHistory[] dt)
        {  
            if (dt != null)
            {
                try
                {  
                    // Runs from the end of the array, and each new row is appended as the last
                    // child. With three records the list shows dt[2], dt[1], dt[0] from top to
                    // bottom.
                    for (int i = dt.Length - 1; i > -1; i--)
                    {
                        // The first null met from the end stops the loop, so no record at a lower
                        // index is shown.
                        if (dt[i] == null) break;
                        GameObject item = GameObject.Instantiate(prefab, content.transform);
                        item.SetActive(true);
                        item.GetComponentsInChildren<Text>()[0].text = dt[i].periode.ToString();
                        item.GetComponentsInChildren<Text>()[1].text = dt[i].type;
                        item.GetComponentsInChildren<Text>()[2].text = MoneyConvert.GetThousandsSeparator(dt[i].amount);
                        item.GetComponentsInChildren<Text>()[3].text = MoneyConvert.GetThousandsSeparator(dt[i].finalJetton);
                        // The title depends on gameId. For 7 it follows roomType, and 12 and 13
                        // get their game titles. Any other id leaves the prefab's own text in slot
                        // 4.
                        if (dt[i].gameId.Equals("7"))
                        {
                            // Room types 2, 3 and 4 pick the keys ending in _24, _36 and _50. Any
                            // other room type blanks the title.
                            switch (dt[i].roomType)
                            {
                                case 2:
                                    item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().
                                                                                                        GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                                    break;
                                case 3:
                                    item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().
                                                                                                        GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                                    break;
                                case 4:
                                    item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().
                                                                                                        GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                                    break;
                                default:
                                    item.GetComponentsInChildren<Text>()[4].text = string.Empty;
                                    break;
                            }
                        } 
                        else if (dt[i].gameId.Equals("12")) item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE);
                        else if (dt[i].gameId.Equals("13")) item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_TITLE);
                        // HandleWinLoseClick parses this name as the id, so it must stay the
                        // record's historyUniqueId.
                        item.name = dt[i].historyUniqueId.ToString();

 

                        // The ScrollRect sits two levels above the content transform. A normalized
                        // position of 1 is its top.
                        content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                        // In the horizontal prefab the whole row is clickable. In the vertical
                        // prefab only the nested text_type/button_type button opens the detail.
                        if (content == mContentH)
                        {
                            item.transform.GetComponent<Button>().onClick.AddListener(delegate ()
                            {
                                HandleWinLoseClick(item.gameObject);
                            });
                        }
                        else if (content == mContentV)
                        {
                            item.transform.Find("text_type/button_type").GetComponent<Button>().onClick.AddListener(delegate ()
                            {
                                HandleWinLoseClick(item.gameObject);
                            });
                        }
                        UIGame12Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[1]);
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
            // The as cast gives null for anything that is not a GameHistory array, so WriteData
            // adds nothing and the call only empties both lists.
            RouletteProto.GameHistory[] dt = data as RouletteProto.GameHistory[];
            ClearAllChild();
            WriteData(mContentH, mItemPrefabH, dt);
            WriteData(mContentV, mItemPrefabV, dt);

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

        /// <summary>
        /// Returns whether the page ends up shown. A call for the vertical layout while the page is
        /// already active hides it and returns false. Any other call activates the page.
        /// </summary>
        internal bool ShowDataPage(bool isVertical)
        {
            if (isVertical && gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                return false;
            }

            gameObject.SetActive(true);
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
    }
}
