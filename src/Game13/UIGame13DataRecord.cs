/*
 * Draws two 6×16 statistics grids, each with a horizontal and a vertical copy: one grid colors
 * numbers by parity, the other by whether they reach a threshold. Init must run first to bind each
 * grid cell to a child of its root. SetData then clears all four grids and lights the cells at the
 * row and column positions given in a StatisticData value. AddKuangKuangData and AddQuanQuanData
 * instead compute positions through AddNextData. That method stacks equal types into runs down a
 * column, turns right when blocked, and wipes the grid once it reaches the last column, using the
 * run lists as shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game13 {
    public class UIGame13DataRecord : MonoBehaviour {
        private enum enDataType {
            Odd,
            Even,
            Big,
            Small,
        }
        /// <summary>
        /// One placed cell. x is the column (0–15), y is the row (0–5) and val is the shown number.
        /// isRight marks a cell reached by moving right instead of down; after such a cell, its run
        /// keeps moving right.
        /// </summary>
        private struct Data {
            public int x;
            public int y;
            public int val;
            public enDataType type;
            public bool isRight;
        }
        [SerializeField]
        private Sprite mKuangKuangRed;
        [SerializeField]
        private Sprite mKuangKuangBlue;
        [SerializeField]
        private Sprite mQuanQuanRed;
        [SerializeField]
        private Sprite mQuanQuanBlue;

        [SerializeField]
        private GameObject mKuangkuangRoot;
        [SerializeField]
        private GameObject mKuangkuangRootV;
        [SerializeField]
        private GameObject mQuanQuanRoot;
        [SerializeField]
        private GameObject mQuanQuanRootV;

        [SerializeField]
        private Button m_close;

        /// <summary>
        /// Cell grids are indexed [row, column]. The V arrays mirror the horizontal ones cell for
        /// cell and are filled from separate roots in Init.
        /// </summary>
        private GameObject[,] mKuangKuang = new GameObject[6,16];
        private GameObject[,] mKuangKuangV = new GameObject[6,16];
        private GameObject[,] mQuanQuan = new GameObject[6,16];
        private GameObject[,] mQuanQuanV = new GameObject[6,16];
        /// <summary>
        /// These are the runs placed by AddNextData for the horizontal grids. Each inner list is
        /// one run of equal type, and its first entry is always on row 0.
        /// </summary>
        private List< List< Data > >  CurDataKuangKuangLst = new List< List< Data > >() ;
        private List< List< Data > >  CurDataQuanQuanLst = new List< List< Data > >() ;

        [SerializeField]
        private GameObject m_history;
        [SerializeField]
        private GameObject m_rule;
        [SerializeField]
        private GameObject m_payment;

        void Start() {
        }

        /// <summary>
        /// Clears every grid on each enable, because SetData returns right after clearing when it
        /// is given null.
        /// </summary>
        void OnEnable() {
            SetData( null );
        }

        private void OnDestroy() {
            mKuangKuangRed = null;
            mKuangKuangBlue = null;
            mQuanQuanRed = null;
            mQuanQuanBlue = null;

            mKuangkuangRoot = null;
            mQuanQuanRoot = null;
            mKuangkuangRootV = null;
            mQuanQuanRootV = null;

            mKuangKuang = null;
            mQuanQuan = null;
            mKuangKuangV = null;
            mQuanQuanV = null;

            CurDataKuangKuangLst = null;
            CurDataQuanQuanLst = null;
        }

        /// <summary>
        /// すべてのキノコのデータを削除
        /// </summary>
        private void ClearAllKuangKuang() {
            // Cells never bound by Init are skipped, so clearing also works before Init. If
            // mKuangKuangV is null, the method returns before the run list is cleared.
            if ( mKuangKuang == null || mKuangKuang.Length == 0 ) {
                return;
            }
            for ( int y = 0 ; y < 6 ; ++y ) {
                for ( int x = 0 ; x < 16 ; ++x ) {
                    if ( mKuangKuang[y, x] != null ) {
                        mKuangKuang[y,x].SetActive( false );
                    }
                }
            }
            if ( mKuangKuangV == null || mKuangKuangV.Length == 0 ) {
                return;
            }
            for ( int y = 0 ; y < 6 ; ++y ) {
                for ( int x = 0 ; x < 16 ; ++x ) {
                    if ( mKuangKuangV[y, x] != null ) {
                        mKuangKuangV[y,x].SetActive( false );
                    }
                }
            }
            CurDataKuangKuangLst.Clear();
        }

        /// <summary>
        /// すべてのクワンのデータを削除
        /// </summary>
        private void ClearAllQuanquan() {
            if ( mQuanQuan == null || mQuanQuan.Length == 0 ) {
                return;
            }
            for ( int y = 0 ; y < 6 ; ++y ) {
                for ( int x = 0 ; x < 16 ; ++x ) {
                    if ( mQuanQuan[y, x] != null ) {
                        mQuanQuan[y,x].SetActive( false );
                    }
                }
            }
            if ( mQuanQuanV == null || mQuanQuanV.Length == 0 ) {
                return;
            }
            for ( int y = 0 ; y < 6 ; ++y ) {
                for ( int x = 0 ; x < 16 ; ++x ) {
                    if ( mQuanQuanV[y, x] != null ) {
                        mQuanQuanV[y,x].SetActive( false );
                    }
                }
            }
            CurDataQuanQuanLst.Clear();
        }

        /// <summary>
        /// 指定オブジェクトへのデータを設定して表現させる
        /// </summary>
        private void SetTargetValue( GameObject[,] target, Data data ) {
            // The cell must already be bound by Init. The sprite is chosen by type: Big gets
            // mQuanQuanBlue, Small gets mQuanQuanRed, Odd gets mKuangKuangBlue and every other
            // type gets mKuangKuangRed.
            target[ data.y, data.x ].SetActive( true );
            target[ data.y, data.x ].GetComponentInChildren<Text>().text = data.val + string.Empty;
            if ( data.type == enDataType.Big ) {
                target[ data.y, data.x ].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
            } else if ( data.type == enDataType.Small ) {
                target[ data.y, data.x ].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
            } else if ( data.type == enDataType.Odd ) {
                target[ data.y, data.x ].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
            } else {
                target[ data.y, data.x ].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
            }
        }

        /// <summary>
        /// Computes the grid cell for newData from the runs so far, records it in dataLst, and
        /// returns it with x, y and isRight filled in for SetTargetValue to draw. Occupancy below a
        /// run is read from target's active cells, not from dataLst. When placement would move past
        /// column 15, every cell of target is hidden and dataLst restarts with newData at (0,0).
        /// </summary>
        private Data AddNextData( List< List < Data > > dataLst, Data newData, GameObject[,] target ) {

            // 何も存在しない状態
            if ( 0 == dataLst.Count ) {
                // The first value ever placed goes to the top-left cell.
                newData.x = 0;
                newData.y = 0;
                newData.isRight = false;
                dataLst.Add( new List< Data >(){ newData } );
                return newData;
            }

            // 前の要素が同じものの場合
            if ( newData.type.Equals( dataLst[ dataLst.Count - 1 ][0].type ) ) {
                // 下に入れられるかどうか
                bool isBreak = false;
                List< Data > smallLst = dataLst[ dataLst.Count - 1 ];
                Data lstLastData = smallLst[ smallLst.Count - 1 ];
                // For a value of the same type as the run, the cell below is tried first; for
                // example, a run at (x,y) (0,0),(0,1) puts the next equal value at (0,2).
                if ( lstLastData.x < 16 && lstLastData.y < 6 ) {
                    if ( !lstLastData.isRight && lstLastData.y < 5 ) {
                        newData.x = lstLastData.x;
                        newData.y = lstLastData.y + 1;
                        // The cell below already holds an earlier run's tail, so the run turns
                        // right along its current row instead.
                        if ( target[ newData.y, newData.x ].activeSelf ) {
                            if ( lstLastData.x == 15 ) {// データの終端に着た
                                isBreak = true;
                            } else {// 次のデータ
                                newData.x = lstLastData.x + 1;
                                newData.y = lstLastData.y;
                                newData.isRight = true;
                            }
                        }
                    } else {
                        // This branch is reached when the run has already turned right or sits on
                        // the bottom row y = 5. For example, a seventh equal value after
                        // (0,0)…(0,5) goes to (1,5) with isRight set, and each further one moves
                        // one column to the right.
                        if ( lstLastData.x == 15 ) {// データの終端に着た
                            isBreak = true;
                        } else {// 次のデータ
                            newData.x = lstLastData.x + 1;
                            newData.y = lstLastData.y;
                            newData.isRight = true;
                        }
                    }

                    if ( !isBreak ) {
                        smallLst.Add( newData );
                    } else {// 離す
                        // The run cannot move right from column 15. All cells of target are
                        // hidden, the runs are dropped, and newData becomes the only entry at
                        // (0,0).
                        smallLst = null;
                        foreach ( GameObject go in target ) {
                            go.gameObject.SetActive( false );
                        }
                        dataLst.Clear();
                        newData.x = 0;
                        newData.y = 0;
                        smallLst = new List< Data >(){ newData };
                        dataLst.Add( smallLst );
                    }
                }
            } else {
                // A different type starts a new run on row 0. If the previous run started in
                // column 15, no column is left, so the grid is wiped and the run starts at (0,0).
                if ( dataLst[ dataLst.Count - 1 ][0].x == 15 ) {
                    foreach ( GameObject go in target ) {
                        go.gameObject.SetActive( false );
                    }
                    dataLst.Clear();
                    newData.x = 0;
                    newData.y = 0;
                    dataLst.Add( new List< Data >(){ newData } );
                } else {
                    List< Data > lastList = dataLst[ dataLst.Count - 1 ];
                    Data lstLastData = lastList[ lastList.Count - 1 ];
                    // A run whose first and last entries share a row stayed on row 0, so the new
                    // run starts right after its last cell; for example, a run at (2,0),(3,0) puts
                    // the next one at (4,0).
                    if ( lastList[0].y == lstLastData.y ) {
                        if ( lstLastData.x == 15 ) {
                            lastList = null;
                            foreach ( GameObject go in target ) {
                                go.gameObject.SetActive( false );
                            }
                            dataLst.Clear();
                            // The last cell is at column 15, so the grid is wiped and the run
                            // restarts in column 0; y is set to 0 below.
                            newData.x = 0;
                        } else {
                            newData.x = lastList[ lastList.Count - 1 ].x + 1;
                        }
                    } else {
                        // Otherwise the run went down first, and the new run starts one column to
                        // the right of the run's first cell, even if its tail turned right past
                        // it. For example, a run (1,0)…(1,5),(2,5) starts the next run at (2,0);
                        // once that run reaches (2,4), it is blocked by (2,5) and turns right.
                        newData.x = dataLst[ dataLst.Count - 1 ][0].x + 1;
                    }
                    newData.y = 0;
                    dataLst.Add( new List< Data >(){ newData } );
                }
            }
            return newData;
        }

        /// <summary>
        /// キノコのデータ追加
        /// </summary>
        private void AddKuangKuangData( params int[] vals ) {
            int i = 0;
            Data newData;
            List< List< Data > > vLst = new List< List< Data > >();
            // Each inner list is copied and Data is a struct, so adding to or clearing vLst leaves
            // CurDataKuangKuangLst untouched.
            foreach ( List< Data > run in CurDataKuangKuangLst ) { vLst.Add( new List< Data >( run ) ); }
            for ( ; i < vals.Length ; ++i ) {
                // Even values get enDataType.Odd and therefore mKuangKuangBlue, while odd values
                // get enDataType.Even and mKuangKuangRed. These match the colors SetData gives by
                // ball parity; for example, 4 is blue and 7 is red.
                enDataType type = ( vals[i] % 2 == 0 ) ? enDataType.Odd : enDataType.Even;
                newData = new Data {
                    val = vals[i],
                    type = type,
                    isRight = false
                };
                newData = AddNextData( CurDataKuangKuangLst, newData, mKuangKuang );
                SetTargetValue( mKuangKuang, newData );
            }

            // The second pass works on a copy of the runs taken before the first pass, so it
            // places the same cells on the V grid.
            for ( i = 0 ; i < vals.Length ; ++i ) {
                enDataType type = ( vals[i] % 2 == 0 ) ? enDataType.Odd : enDataType.Even;
                newData = new Data {
                    val = vals[i],
                    type = type,
                    isRight = false
                };
                // The runs built on vLst are discarded when the method returns, so only
                // CurDataKuangKuangLst carries state into the next call.
                newData = AddNextData( vLst, newData, mKuangKuangV );
                SetTargetValue( mKuangKuangV, newData );
            }
            
        }

        /// <summary>
        /// クワンのデータを追加
        /// </summary>
        private void AddQuanQuanData( int bigVal, params int[] vals ) {
            int i = 0;
            Data newData;
            List< List< Data > > vLst = new List< List< Data > >();
            foreach ( List< Data > run in CurDataQuanQuanLst ) { vLst.Add( new List< Data >( run ) ); }
            for ( ; i < vals.Length ; ++i ) {
                // A value equal to bigVal already counts as Big; for example, with bigVal 11, a
                // value of 11 is Big (blue) and 10 is Small (red).
                enDataType type = ( vals[i] >= bigVal ) ? enDataType.Big : enDataType.Small;
                newData = new Data {
                    val = vals[i],
                    type = type,
                    isRight = false
                };
                newData = AddNextData( CurDataQuanQuanLst, newData, mQuanQuan );
                SetTargetValue( mQuanQuan, newData );
            }
            for ( i = 0 ; i < vals.Length ; ++i ) {
                enDataType type = ( vals[i] >= bigVal ) ? enDataType.Big : enDataType.Small;
                newData = new Data {
                    val = vals[i],
                    type = type,
                    isRight = false
                };
                newData = AddNextData( vLst, newData, mQuanQuanV );
                SetTargetValue( mQuanQuanV, newData );
            }
        }
        
        /// <summary>
        /// データが同じかどうか
        /// </summary>
        private bool JudgeValueSame( List< List< Data > > dt, int[] vals ) {
            // The length test compares vals with the number of runs, and an empty run list never
            // counts as the same.
            if ( vals.Length != dt.Count ) {
                return false;
            }
            if ( dt.Count == 0 ) {
                return false;
            }
            // Walks the runs and their entries from the end while stepping back through vals, and
            // fails on the first mismatch or when vals run out. For example, runs [[5],[8]] and
            // vals {5,8} compare 8 with 8, then 5 with 5, and return true.
            int i = vals.Length - 1;
            for ( int w = dt.Count - 1 ; w >= 0 ; --w ) {
            for ( int h = dt[w].Count - 1 ; h >= 0 ; --h ) {
                if ( i < 0 || dt[w][h].val != vals[i] ) {
                    return false;
                }
                --i;
            } }
            return true;
        }

        /// <summary>
        /// データの割り当て
        /// </summary>
        public void SetData( object data ) {
            // Both grids and both run lists are cleared before anything else, so a null argument
            // leaves an empty board.
            ClearAllKuangKuang();
            ClearAllQuanquan();
            StatisticData s;
            s = new StatisticData();
            if ( data == null ) {
               return; 
            }
            // Positions come from the data, not from AddNextData. row must be 0–5 and column 0–15,
            // or the array index throws. The horizontal and vertical grids receive identical
            // cells.
            s = (StatisticData)data;
            foreach (SICBOProto.historyBall evenBall in s.evenLst) {
                mKuangKuang[ evenBall.row, evenBall.column ].SetActive( true );
                mKuangKuangV[evenBall.row, evenBall.column].SetActive( true );
                if ( evenBall.ball % 2 == 0 ) {
                mKuangKuang[evenBall.row, evenBall.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                    mKuangKuangV[evenBall.row, evenBall.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                } else {
                    mKuangKuang[evenBall.row, evenBall.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                    mKuangKuangV[evenBall.row, evenBall.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                }
                mKuangKuang[evenBall.row, evenBall.column].GetComponentInChildren<Text>().text = evenBall.ball + string.Empty;
                mKuangKuangV[evenBall.row, evenBall.column].GetComponentInChildren<Text>().text = evenBall.ball + string.Empty;
            }

            int bigValue = 10;
            foreach ( SICBOProto.historyBall bigball in s.bigLst ) {
                mQuanQuan[bigball.row, bigball.column].SetActive( true );
                mQuanQuanV[bigball.row, bigball.column].SetActive( true );
                // Balls of 11 or more get mQuanQuanBlue and smaller ones get mQuanQuanRed; for
                // example, 11 is blue and 10 is red.
                if( bigball.ball >= 11 ) {
                    mQuanQuan[bigball.row, bigball.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                    mQuanQuanV[bigball.row, bigball.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                } else {
                    mQuanQuan[bigball.row, bigball.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                    mQuanQuanV[bigball.row, bigball.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                }
                mQuanQuan[bigball.row, bigball.column].GetComponentInChildren<Text>().text = bigball.ball + string.Empty;
                mQuanQuanV[bigball.row, bigball.column].GetComponentInChildren<Text>().text = bigball.ball + string.Empty;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init () {
            // Cells are bound column by column with child index = x * 6 + y, so child 7 becomes
            // row 1 of column 1. Each root needs at least 96 children, or GetChild throws.
            int childIdx = 0;
            for ( int x = 0 ; x < 16 ; ++x ) {
                for ( int y = 0 ; y < 6 ; ++y ) {
                    mKuangKuang[y, x] = mKuangkuangRoot.transform.GetChild( childIdx ).gameObject;
                    mKuangKuangV[y, x] = mKuangkuangRootV.transform.GetChild( childIdx ).gameObject;
                    mKuangKuang[y, x].SetActive( false );
                    mKuangKuangV[y, x].SetActive( false );
                    ++childIdx;
                }
            }

            childIdx = 0;
            for ( int x = 0 ; x < 16 ; ++x ) {
                for ( int y = 0 ; y < 6 ; ++y ) {
                    mQuanQuan[y, x] = mQuanQuanRoot.transform.GetChild( childIdx ).gameObject;
                    mQuanQuanV[y, x] = mQuanQuanRootV.transform.GetChild( childIdx ).gameObject;
                    mQuanQuan[y, x].SetActive( false );
                    mQuanQuanV[y, x].SetActive( false );
                    ++childIdx;
                }
            }
        }

        /// <summary>
        /// An open page is left untouched when the vertical layout asks again. Otherwise the
        /// sibling pages are hidden and a close listener is added, which Close removes.
        /// </summary>
        internal bool ShowDataPage(bool isVertical) {
            if (isVertical && gameObject.activeSelf) {
                return false;
            }
            m_history.SetActive( false );
            m_rule.SetActive( false );
            m_payment.SetActive( false );
            gameObject.SetActive( true );
            m_close.onClick.AddListener( () => {
                UIGame13Root.Instances.HandleDataPageShow( enButtonType.CloseAll );
            } );
            return true;
        }

        /// <summary>
        /// Removes every listener on m_close, including the one ShowDataPage added, before hiding
        /// the page.
        /// </summary>
        internal void Close() {
            m_close.onClick.RemoveAllListeners();
            gameObject.SetActive( false );
        }
    }
}
