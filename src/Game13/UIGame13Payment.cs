/*
 * Shows the bet history list in a horizontal and a vertical layout at once. SetData clears both
 * content containers, and WriteData builds one row per history entry in each, naming each row with
 * its unique history id. Clicking a row reads its period, type and name back out of the row and
 * asks UIGame13Root for that record's detail. ShowDataPage opens the page, hiding the history,
 * record and rule panels, and hooks both close buttons to close everything; Close removes those
 * hooks.
 */
namespace Game13
{
    using UnityEngine;
    using UnityEngine.UI;
    using System;

    public class UIGame13Payment : MonoBehaviour
    {
        [SerializeField] private GameObject mContentH;
        [SerializeField] private GameObject mContentV;
        [SerializeField] private GameObject mItemPrefabH;
        [SerializeField] private GameObject mItemPrefabV;
        [SerializeField] private Button m_HorizontalCloseButton;
        [SerializeField] private Button m_HorizontalCloseBkgBtn;
        [SerializeField]
        private GameObject m_record;
        [SerializeField]
        private GameObject m_rule;
        [SerializeField] private GameObject m_history;

        private readonly string STR_FORMAT_WIN = "{WIN}";
        private readonly string STR_FORMAT_NUM = "{NUM}";
        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        void OnEnable()
        {

        }

        /// <summary>
        /// 点击了输赢结果
        /// </summary>
        /// <param name="click"></param>
        void HandleWinLoseClick(GameObject click)
        {
            try
            {
                int proide = 0;
                // Period and id must both parse as integers, or the click does nothing; the id
                // comes from the row name set in WriteData.
                if (int.TryParse(click.transform.Find("text_periode").GetComponent<Text>().text,out proide))
                {
                    string type = click.transform.Find("text_type").GetComponent<Text>().text;
                    int id = 0;
                    if(int.TryParse(click.transform.name,out id))
                    {
                        UIGame13Root.Instances.SendHistoryDetail(proide, type, id);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing child, is logged and swallowed.
                Debug.LogError("win lose click error " + ex.Message);
            }
        }


        #region 数据模块
        /// <summary>
        /// 清除所有数据
        /// </summary>
        private void ClearAllChild()
        {
            // Destroy is deferred to frame end, so the child count stays fixed and every child in
            // both containers is removed.
            for (int childIndex = 0; childIndex < mContentH.transform.childCount; childIndex++)
            {
                Destroy(mContentH.transform.GetChild(childIndex).gameObject);
            }
            for (int childIndex = 0; childIndex < mContentV.transform.childCount; childIndex++)
            {
                Destroy(mContentV.transform.GetChild(childIndex).gameObject);
            }
        }

        /// <summary>
        /// 将数据写在指定的载体上
        /// </summary>
        /// <param name="content"></param>
        /// <param name="prefab"></param>
        /// <param name="dt"></param>
        private void WriteData(GameObject content, GameObject prefab, RouletteProto.GameHistory[] dt)
        {
            if (dt != null)
            {
                // Walks the array backwards, so the last entry becomes the first row. A null entry
                // stops the walk, and every entry before it is left out.
                for (int index = dt.Length - 1; index > -1; index--)
                {
                    if(dt[index] == null)
                    {
                        break;
                    }
                    //periode
                    GameObject item = Instantiate(prefab, content.transform) as GameObject;
                    item.SetActive(true);
                    // Text slots are used by position in the prefab: 0 period, 1 type, 2 amount, 3
                    // final result, 4 table or game title.
                    item.GetComponentsInChildren<Text>()[0].text = dt[index].periode.ToString();
                    item.GetComponentsInChildren<Text>()[1].text = dt[index].type;
                    //下注金额
                    item.GetComponentsInChildren<Text>()[2].text = MoneyConvert.GetThousandsSeparator(dt[index].amount);
                    //最终收益
                    item.GetComponentsInChildren<Text>()[3].text = MoneyConvert.GetThousandsSeparator(dt[index].finalJetton);
                    if (dt[index].gameId.Equals("7"))
                    {
                        // Game 7 picks its title from roomType 2, 3 or 4, and any other roomType
                        // empties slot 4. Game ids other than 7, 12 and 13 keep the prefab's text.
                        switch (dt[index].roomType)
                        {
                            case 2:
                                item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                                break;
                            case 3:
                                item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                                break;
                            case 4:
                                item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                                break;
                            default:
                                item.GetComponentsInChildren<Text>()[4].text = "";
                                break;
                        }
                    }
                    else if (dt[index].gameId.Equals("12"))
                    {
                        item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE);
                    }
                    else if (dt[index].gameId.Equals("13"))
                    {
                        item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_TITLE);
                    }
                    //dt[index].historyUniqueId：这是每一个数据的唯一id，查看详情需要
                    item.name = dt[index].historyUniqueId.ToString();

                    // The ScrollRect is expected two levels above content; setting 1 scrolls the
                    // list to its top.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
                    // Horizontal rows react to a click anywhere on the row; vertical rows react
                    // only to the button under text_type.
                    if (content == mContentH)
                    {
                        item.transform.GetComponent<Button>().onClick.AddListener(() => { HandleWinLoseClick(item.gameObject); });
                    }
                    else if (content == mContentV)
                    {
                        item.transform.Find("text_type/button_type").GetComponent<Button>().onClick.AddListener(() => { HandleWinLoseClick(item.gameObject); });
                    }

                    // Passes the type text in slot 1 to UIGame13Root.
                    UIGame13Root.Instances.AddXiahuaxian(item.GetComponentsInChildren<Text>()[1]);
                }
            }
        }
        internal void SetData(object data)
        {
            // A value that is not a GameHistory array becomes null, so both lists are only
            // cleared.
            RouletteProto.GameHistory[] gameHis = data as RouletteProto.GameHistory[];
            ClearAllChild();
            WriteData(mContentH, mItemPrefabH, gameHis);
            WriteData(mContentV, mItemPrefabV, gameHis);
        }

        internal void ClearData()
        {
            ClearAllChild();
        }
        #endregion

        internal void Close()
        {
            m_HorizontalCloseButton.onClick.RemoveAllListeners();
            m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// In vertical mode an open page is toggled closed and false is returned. In horizontal
        /// mode it always opens and returns true.
        /// </summary>
        internal bool ShowDataPage(bool isVertical)
        {
            if (isVertical && gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                return false;
            }

            m_history.SetActive(false);
            m_record.SetActive(false);
            m_rule.SetActive(false);

            gameObject.SetActive(true);
            // Handlers are added on every open and cleared only in Close.
            m_HorizontalCloseButton.onClick.AddListener(delegate
            {
                UIGame13Root.Instances.HandleDataPageShow(enButtonType.CloseAll);
            });
            m_HorizontalCloseBkgBtn.onClick.AddListener(delegate
            {
                UIGame13Root.Instances.HandleDataPageShow(enButtonType.CloseAll);
            });
            return true;
        }
    }
}
