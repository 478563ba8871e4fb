/*
 * Fills two history lists, one in the horizontal layout and one in the vertical, with a row per
 * entry showing three card sprites and a period number. It also opens this page while hiding the
 * record, rule and payment objects. SetData empties both content containers and then builds the
 * same rows into each from one HistoryDatas value. ShowDataPage attaches close handlers that route
 * through UIGame13Root, and Close removes them again, so the two are used as a pair.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13 {
    public class UIGame13DataHistory : MonoBehaviour {
        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;
        [SerializeField]
        private GameObject m_record;
        [SerializeField]
        private GameObject m_rule;
        [SerializeField]
        private GameObject m_payment;
        [SerializeField]
        private Text m_MinLimitH;
        [SerializeField]
        private Text m_MaxLimitH;
        [SerializeField]
        private Button m_HorizontalCloseButton;
        [SerializeField]
        private Button m_HorizontalCloseBkgBtn;
        [SerializeField]
        private Sprite[] m_Card;

        readonly string STR_FORMAT_WIN = "{WIN}";
        readonly string STR_FORMAT_NUM = "{NUM}";

        /// <summary>
        /// すべての子供を削除
        /// </summary>
        private void ClearAllChild () {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop runs and index i always reaches the next child; the old rows still exist for
            // the rest of the frame.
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
        private void WriteData ( GameObject content, GameObject prefab, HistoryDatas dt ) {
            int total = 0;
            // A null ball table builds nothing, but SetData has already emptied the containers by
            // this point, so the lists stay blank.
            if ( dt.balls == null ) {
                return;
            }
            for ( int i = 0 ; i < dt.count ; ++i ) {
                GameObject item = Instantiate<GameObject>( prefab, content.transform );
                item.SetActive ( true );
                // Ball values are 1-based: a value of 1 picks m_Card[0] and a value of 6 picks
                // m_Card[5]. Each row of dt.balls holds three values, one for each of the item's
                // first three child images.
                item.transform.GetChild (0).gameObject.GetComponent<Image>().sprite = m_Card [ dt.balls[i,0] - 1 ];
                item.transform.GetChild (1).gameObject.GetComponent<Image>().sprite = m_Card [ dt.balls[i,1] - 1 ];
                item.transform.GetChild (2).gameObject.GetComponent<Image>().sprite = m_Card [ dt.balls[i,2] - 1 ];
                total = dt.balls[i,0] + dt.balls[i,1] + dt.balls[i,2] ;
                // The first Text found in the item's hierarchy receives the period number for row
                // i.
                item.GetComponentInChildren<Text>().text = dt.periodes[i].ToString();
            }
        }

        /// <summary>
        /// データの表示
        /// </summary>
        internal void SetData( object data ) {
            HistoryDatas getData = (HistoryDatas)data;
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
            // In the vertical layout, an already open page is left as it is and false is returned;
            // in every other case the page is opened and true is returned.
            if (isVertical && gameObject.activeSelf) {
                return false;
            }
            m_record.SetActive( false );
            m_rule.SetActive( false );
            m_payment.SetActive( false );
            gameObject.SetActive( true );
            m_HorizontalCloseButton.onClick.AddListener( () => {
                UIGame13Root.Instances.HandleDataPageShow( enButtonType.CloseAll );
            } );
            m_HorizontalCloseBkgBtn.onClick.AddListener( () => {
                UIGame13Root.Instances.HandleDataPageShow( enButtonType.CloseAll );
            } );
            return true;

        }

        /// <summary>
        /// 各方法の最小値と最大値を設定
        /// </summary>
        internal void SetMinMax( long minVal, long maxVal, long minVal50, long maxVal50 ) {
            // Only minVal and maxVal reach the labels, each formatted by UIGame13Config.GetKg.
            m_MinLimitH.text = UIGame13Config.GetKg( minVal );
            m_MaxLimitH.text = UIGame13Config.GetKg( maxVal );
        }
    }
}
