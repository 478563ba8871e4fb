/*
 * Lists game history records in a horizontal and a vertical layout and forwards a tapped record to
 * UIGame13Root as a detail request. SetData takes an array of SICBOProto.GameHistory, empties both
 * containers and builds one row per record into each, walking the array from its end. Each row
 * keeps the record's historyUniqueId as its object name, which HandleWinLoseClick later parses
 * back together with the shown period and type text. ShowDataPage hides the sibling record, rule
 * and history objects and wires close buttons whose listeners Close removes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13 {
    public class UIGame13DataHistorys : MonoBehaviour {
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

        readonly string STR_FORMAT_WIN = "{WIN}";
        readonly string STR_FORMAT_NUM = "{NUM}";

        [SerializeField]
        private GameObject m_record;
        [SerializeField]
        private GameObject m_rule;
        [SerializeField]
        private GameObject m_history;

        private void OnDestroy () {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }
        
        private void OnEnable () {
        }

        /// <summary>
        /// The request is sent only when both the period text and the object name parse as
        /// integers. Any exception inside, such as one from a missing text_periode or text_type
        /// child, is caught and logged.
        /// </summary>
        private void HandleWinLoseClick( GameObject click ) {

            try {
                int periode = 0;
                int type = 0;
                if ( int.TryParse ( click.transform.Find( "text_periode" ).GetComponent<Text>().text, out periode ) == true ) {
                    string typeStr = click.transform.Find( "text_type" ).GetComponent<Text>().text;
                    // WriteData sets the object name from historyUniqueId, so this parse yields
                    // that id, which is passed on as the third argument.
                    if ( int.TryParse ( click.transform.name, out type ) == true ) {
                        UIGame13Root.Instances.SendHistoryDetail( periode, typeStr, type );
                    }
                }
            } catch ( System.Exception ex ) {
                Debug.LogError ( "win lose click error " + 
                    ex.Message );
            }
        }

        /// <summary>
        /// すべての子供を削除
        /// </summary>
        private void ClearAllChild () {
            for ( int i = 0 ; i < mContentH.transform.childCount ; ++i ) {
                Destroy( mContentH.transform.GetChild( i ).gameObject );
            }
            for ( int i = 0 ; i < mContentV.transform.childCount ; ++i ) {
                Destroy( mContentV.transform.GetChild( i ).gameObject );
            }
        }

        /// <summary>
        /// 渡されたオブジェクトに対してデータを入力
        /// </summary>
        private void WriteData ( GameObject content, GameObject prefab, SICBOProto.GameHistory[] dt ) {
            if ( dt == null ) {
                return;
            }
            try {
                // The loop walks from the last element to the first and stops at the first null it
                // meets from the end; for example, with [a, null, c] only c gets a row.
                int i = dt.Length - 1;
                for (  ; i >= 0 ; --i ) {
                    if ( dt[i] == null ) {
                        break;
                    }
                    GameObject item = Instantiate<GameObject>( prefab, content.transform );
                    item.SetActive( true );
                    // Texts are addressed by their order in GetComponentsInChildren, so the prefab
                    // needs at least five Text components in this order: period, label, amount,
                    // final jetton and title.
                    item.GetComponentsInChildren<Text>()[0].text = dt[i].periode.ToString();
                    item.GetComponentsInChildren<Text>()[1].text = "6ball";
                    item.GetComponentsInChildren<Text>()[2].text = MoneyConvert.GetThousandsSeparator (dt[i].amount);
                    item.GetComponentsInChildren<Text>()[3].text = MoneyConvert.GetThousandsSeparator (dt[i].finalJetton);
                    item.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText( enLanguage_SICBO.KEY_GAME13_TITLE );
                    item.name = dt[i].historyUniqueId.ToString();

                    // The ScrollRect two levels above the container is reset to the top after each
                    // row, because 1 is the top in Unity's normalized position.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
                    // Horizontal rows are clicked as a whole, while vertical rows respond only
                    // through the nested text_type/button_type button. Because item is declared
                    // inside the loop, each listener captures its own row.
                    if ( content == mContentH ) {
                        item.transform.GetComponent<Button>().onClick.AddListener(() => {
                            HandleWinLoseClick( item.gameObject );
                        } );
                    } else if ( content == mContentV ) {
                        item.transform.Find( "text_type/button_type" ).GetComponent<Button>().onClick.AddListener(() => {
                            HandleWinLoseClick( item.gameObject );
                        } );
                    }
                    // The second Text, which holds the label just set, is handed to
                    // UIGame13Root.AddXiahuaxian.
                    UIGame13Root.Instances.AddXiahuaxian( item.GetComponentsInChildren<Text>()[1] );
                }
            } catch ( System.Exception ex ) {
                Debug.LogError ( "history write data error" + ex.Message ) ;
            }
        }

        /// <summary>
        /// データの表示
        /// </summary>
        internal void SetData( object data ) {
            // The as cast turns any other type into null, which WriteData treats as no data, so
            // both lists are left empty.
            SICBOProto.GameHistory[] getData = data as SICBOProto.GameHistory[];
            ClearAllChild();
            WriteData( mContentH, mItemPrefabH, getData );
            WriteData( mContentV, mItemPrefabV, getData );
        }

        /// <summary>
        /// データを削除
        /// </summary>
        internal void ClearData () {
            ClearAllChild();
        }

        /// <summary>
        /// クローズ
        /// </summary>
        internal void Close () {
            m_HorizontalCloseButton.onClick.RemoveAllListeners();
            m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            gameObject.SetActive( false );
        }

        /// <summary>
        /// データページの表示
        /// </summary>
        internal bool ShowDataPage(bool isVertical) {
            // Unlike the record and payment-style pages, this page closes itself when the vertical
            // layout asks while it is already open, so the vertical call works as a toggle.
            if (isVertical && gameObject.activeSelf) {
                gameObject.SetActive(false);
                return false;
            }
            m_record.SetActive( false );
            m_rule.SetActive( false );
            m_history.SetActive( false );
            gameObject.SetActive( true );
            m_HorizontalCloseButton.onClick.AddListener( () => {
                UIGame13Root.Instances.HandleDataPageShow( enButtonType.CloseAll );
            } );
            m_HorizontalCloseBkgBtn.onClick.AddListener( () => {
                UIGame13Root.Instances.HandleDataPageShow( enButtonType.CloseAll );
            } );
            return true;

        }
    }
}
