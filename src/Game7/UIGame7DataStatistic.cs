/*
 * Draws two 6-row by 16-column result boards and two history label strips from the live results
 * held by UIGame7Root.Instance. Init binds each board cell to a child of its root object. SetData,
 * which also runs on every OnEnable, hides every cell and reads the even, big and history lists
 * while holding the lock on BigballList. It then shows and colours each cell an entry names by row
 * and column. AddNextData with SetTargetValue lays entries out one at a time as streaks instead:
 * equal types go down a column and then right, and a new type starts the next column at row 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game7 {

    public class UIGame7DataStatistic : UIGame7DataBase {

        /// <summary>
        /// Blue and red sprite pairs for the cells of each board, chosen in SetTargetValue and
        /// SetData from an entry's type or ball value.
        /// </summary>
        [SerializeField]
        private Sprite mKuangKuangRed;
        [SerializeField]
        private Sprite mKuangKuangBlue;
        [SerializeField]
        private Sprite mQuanQuanRed;
        [SerializeField]
        private Sprite mQuanQuanBlue;
        /// <summary>
        /// Background sprites put behind a vertical history number according to the colour
        /// GetNumberColor returns for it.
        /// </summary>
        [SerializeField]
        private Sprite mTextBgBlack;
        [SerializeField]
        private Sprite mTextBgRed;
        [SerializeField]
        private Sprite mTextBgBlue;

        /// <summary>
        /// Each root holds the 96 cell objects of its board as children, read by Init in column
        /// order.
        /// </summary>
        [SerializeField]
        private GameObject mKuangkuangRoot;
        [SerializeField]
        private GameObject mQuanQuanRoot;
        /// <summary>
        /// History number labels; SetHistoryData fills them with the newest values.
        /// </summary>
        [SerializeField]
        private Text[] mHistoryTestsH;
        [SerializeField]
        private Text[] mHistoryTextsV;

        /// <summary>
        /// Boards indexed [row, column], rows 0 to 5 and columns 0 to 15; entries stay null until
        /// Init runs.
        /// </summary>
        private GameObject[,] mKuangKuang = new GameObject[6, 16];
        private GameObject[,] mQuanQuan = new GameObject[6, 16];
        /// <summary>
        /// Streaks placed by AddNextData: each inner list is one run of entries of the same type in
        /// placement order, and the first entry of every run sits in row 0 of its column.
        /// </summary>
        private List<List<Data>> CurDataKuangKuangLst = new List<List<Data>>();
        private List<List<Data>> CurDataQuanQuanLst = new List<List<Data>>();

        void Start() {
        }

        /// <summary>
        /// Refreshes both boards from the current results every time the object is enabled.
        /// </summary>
        private void OnEnable() {
            SetData(null);
        }

        /// <summary>
        /// After this the boards are null, so the clear methods return at their first check.
        /// </summary>
        void OnDestroy() {
            mKuangKuangRed = null;
            mKuangKuangBlue = null;
            mQuanQuanRed = null;
            mQuanQuanBlue = null;
            mKuangkuangRoot = null;
            mQuanQuanRoot = null;
            mHistoryTestsH = null;
            mHistoryTextsV = null;
            mKuangKuang = null;
            mQuanQuan = null;
            CurDataKuangKuangLst = null;
            CurDataQuanQuanLst = null;
        }

        /// <summary>
        /// Hides every bound cell of the first board and forgets its streaks; cells not yet bound
        /// by Init are skipped, and a null board returns before the streak list is touched.
        /// </summary>
        private void ClearAllKuangKuang() {
            if (mKuangKuang == null || mKuangKuang.Length == 0) {
                return;
            }
            for (int x = 0; x < 6; x++) {
                for (int y = 0; y < 16; y++) {
                    if (mKuangKuang[x, y] != null) {
                        mKuangKuang[x, y].SetActive(false);
                    }
                }
            }
            CurDataKuangKuangLst.Clear();
        }

        /// <summary>
        /// Same as ClearAllKuangKuang, for the second board.
        /// </summary>
        private void ClearAllQuanquan() {
            if (mQuanQuan == null || mQuanQuan.Length == 0) {
                return;
            }
            for (int x = 0; x < 6; x++) {
                for (int y = 0; y < 16; y++) {
                    if (mQuanQuan[x, y] != null) {
                        mQuanQuan[x, y].SetActive(false);
                    }
                }
            }
            CurDataQuanQuanLst.Clear();
        }

        /// <summary>
        /// Shows the cell at [data.y, data.x], with y as the row and x as the column, and writes
        /// the value into its first child Text. The sprite follows the type: Big gets the blue
        /// circle, Small the red circle, Odd the blue box, and any other type the red box.
        /// </summary>
        private void SetTargetValue(GameObject[,] target, Data data) {
            target[data.y, data.x].SetActive(true);
            target[data.y, data.x].GetComponentInChildren<Text>().text = data.val + string.Empty;
            if (data.type == enDataType.Big) {
                target[data.y, data.x].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
            } else if (data.type == enDataType.Small) {
                target[data.y, data.x].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
            } else if (data.type == enDataType.Odd) {
                target[data.y, data.x].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
            } else {
                target[data.y, data.x].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
            }

        }

        /// <summary>
        /// Places one entry on the streak grid and returns it with x, y and isRight set. Data is a
        /// struct, so the caller gets the position only from the returned copy. When the grid has
        /// no room, the board is cleared: all cells are hidden, the streak list is emptied and the
        /// entry restarts at (0,0).
        /// </summary>
        private Data AddNextData(
            List<List<Data>> dataLst, Data newData, GameObject[,] target) {

            // First entry: top-left cell, as a new streak.
            if (dataLst.Count == 0) {
                newData.x = 0;
                newData.y = 0;
                newData.isRight = false;
                dataLst.Add(new List<Data> { newData });
            } else {
                // A streak's type is the type of its first entry.
                enDataType dtTypeOld = dataLst[dataLst.Count - 1][0].type;
                if (newData.type.Equals(dtTypeOld)) {
                    bool isClear = false;
                    var d = dataLst[dataLst.Count - 1];
                    Data self = d[d.Count - 1];

                    // Same type: extend the current streak from its last cell.
                    if (self.x < 16 && self.y < 6) {
                        // While the streak has not turned, it tries the cell below. If that cell
                        // is already shown, the streak turns right on the same row and stays on
                        // that row for the rest of the streak. Example: last cell (x 3, y 2) with
                        // (3, 3) shown gives (4, 2) with isRight set.
                        if (self.isRight == false && self.y < 5) {
                            newData.x = self.x;
                            newData.y = self.y + 1;
                            if (target[newData.y, newData.x].activeSelf) {
                                if (self.x == 15) {
                                    isClear = true;
                                } else {
                                    newData.x = self.x + 1;
                                    newData.y = self.y;
                                    newData.isRight = true;
                                }
                            }
                        } else {

                            // Already turned or on the bottom row (y 5): step right; column 15 has
                            // no room to the right, so the board is cleared.
                            if (self.x == 15) {
                                isClear = true;
                            } else {
                                newData.x = self.x + 1;
                                newData.y = self.y;
                                newData.isRight = true;
                            }
                        }

                        if (isClear == false) {
                            d.Add(newData);
                        } else {
                            // No room left: hide every cell, drop all streaks and restart this
                            // entry at (0,0) as the only streak.
                            d = null;
                            foreach (GameObject go in target) {
                                go.gameObject.SetActive(false);
                            }
                            dataLst.Clear();
                            newData.x = 0;
                            newData.y = 0;
                            d = new List<Data> { newData };
                            dataLst.Add(d);
                        }
                    }
                } else {

                    // Type changed, so a new streak opens in row 0. If the current streak began in
                    // the last column, there is no column left, so the board is cleared and the
                    // entry goes to (0,0).
                    if (dataLst[dataLst.Count - 1][0].x == 15) {

                        foreach (GameObject go in target) {
                            go.gameObject.SetActive(false);
                        }
                        dataLst.Clear();
                        newData.x = 0;
                        newData.y = 0;
                        dataLst.Add(new List<Data> { newData });

                    } else {

                        var d = dataLst[dataLst.Count - 1];
                        Data self = d[d.Count - 1];
                        // A streak that never left row 0 may have run right, so the new one starts
                        // one column past its last cell; a streak that went down starts one column
                        // past its first cell. Example: a streak in column 3 on rows 0 to 2 puts
                        // the next at column 4, while one running along row 0 from column 3 to 6
                        // puts it at column 7.
                        if (d[0].y == self.y) {
                            if (self.x == 15) {

                                // The row-0 streak already reached column 15: clear the board and
                                // restart at column 0.
                                d = null;
                                foreach (GameObject go in target) {
                                    go.gameObject.SetActive(false);
                                }
                                dataLst.Clear();
                                newData.x = 0;

                            } else {
                                newData.x = d[d.Count - 1].x + 1;
                            }
                        } else {
                            newData.x = dataLst[dataLst.Count - 1][0].x + 1;
                        }

                        // Every new streak starts in the top row.
                        newData.y = 0;
                        dataLst.Add(new List<Data> { newData });


                    }
                }
            }

            return newData;
        }

        /// <summary>
        /// Classifies each value by parity, so an even value gets Odd and an odd one gets Even,
        /// then places it on the first board in order.
        /// </summary>
        private void AddKuangKuangData(params int[] vals) {
            for (int i = 0; i < vals.Length; i++) {
                enDataType type = (vals[i] % 2 == 0) ? enDataType.Odd : enDataType.Even;
                Data data = new Data { val = vals[i], type = type, isRight = false };
                data = AddNextData(CurDataKuangKuangLst, data, this.mKuangKuang);
                SetTargetValue(this.mKuangKuang, data);
            }
        }

        /// <summary>
        /// Classifies each value against bigVal (equal or above is Big, below is Small) and places
        /// it on the second board in order.
        /// </summary>
        private void AddQuanQuanData(int bigVal, params int[] vals) {
            for (int i = 0; i < vals.Length; i++) {
                enDataType type = (vals[i] >= bigVal) ? enDataType.Big : enDataType.Small;
                Data data = new Data { val = vals[i], type = type, isRight = false };
                data = AddNextData(CurDataQuanQuanLst, data, this.mQuanQuan);
                SetTargetValue(this.mQuanQuan, data);
            }
        }

        private enum enDataType {
            Odd,
            Even,
            Big,
            Small,
        }

        /// <summary>
        /// A placed entry: x is the column, y the row, and isRight marks that its streak has turned
        /// right and keeps moving along the row.
        /// </summary>
        private struct Data {
            public int x;
            public int y;
            public int val;
            public enDataType type;
            public bool isRight;
        }

        /// <summary>
        /// 判断连开开奖个数
        /// </summary>
        private bool JudgeValueSame(List<List<Data>> dt, int[] vals) {

            // True only when vals has exactly one entry per streak. With that length check, any
            // streak holding more than one entry runs valIndex below zero and gives false.
            if (vals.Length != dt.Count) {
                return false;
            }

            // Both lengths are equal here, so an empty vals with no streaks gives false.
            if (dt.Count == 0) {
                return false;
            }

            // Walks streaks and their entries from newest to oldest, matching vals from its end
            // backwards.
            int valIndex = vals.Length - 1;
            for (int i = dt.Count - 1; i >= 0; i--) {
                for (int j = dt[i].Count - 1; j >= 0; j--) {
                    if (valIndex < 0 || dt[i][j].val != vals[valIndex]) {
                        return false;
                    }
                    valIndex--;
                }
            }

            return true;
        }

        /// <summary>
        /// Label i gets val[start + i], and labels past the end of val are blanked. Example: 10
        /// values and 6 labels show val[4] to val[9]; 3 values and 6 labels fill labels 0 to 2 and
        /// blank 3 to 5. Any exception is logged, and the labels not yet reached keep their old
        /// content.
        /// </summary>
        private void SetHistoryData(Text[] target, int[] val, bool isVertical) {

            try {

                // The start index is never below zero, so a val shorter than target starts at its
                // first entry.
                int ValIndex = Mathf.Max(val.Length - target.Length, 0);
                for (int i = 0; i < target.Length; i++) {
                    if (i < val.Length) {
                        Color HistoryColor = UIGame7Root.Instance.GetNumberColor(val[ValIndex]);
                        target[i].text = val[ValIndex] + string.Empty;
                        UIGame7Config.AutoFixTextSize(target[i], 18);
                        // Vertical style keeps the text white and shows the colour through the
                        // parent Image sprite; a colour other than black, red or blue leaves the
                        // sprite unchanged.
                        if (isVertical) {
                            target[i].color = Color.white;
                            if (HistoryColor == Color.black) {

                                target[i].transform.parent.GetComponent<Image>().sprite = mTextBgBlack;
                            } else if (HistoryColor == Color.red) {
                                target[i].transform.parent.GetComponent<Image>().sprite = mTextBgRed;
                            } else if (HistoryColor == Color.blue) {

                                target[i].transform.parent.GetComponent<Image>().sprite = mTextBgBlue;
                            }
                        } else {
                            // Horizontal style colours the text itself.
                            target[i].color = HistoryColor;
                        }
                    } else {

                        // Vertical labels past the data also lose their background sprite.
                        target[i].text = string.Empty;
                        if (isVertical) {
                            target[i].transform.parent.GetComponent<Image>().sprite = null;
                        }
                    }

                    // Advances with i so the source index stays start + i.
                    ValIndex++;
                }
            } catch (Exception e) {
                Debug.LogError("报错了 ::: " + e.Message);
            }
        }

        /// <summary>
        /// Rebuilds both boards and the history strips from UIGame7Root.Instance. The boards are
        /// hidden first, so a missing root or BigballList leaves them empty.
        /// </summary>
        public void SetData(object data) {
            ClearAllKuangKuang();
            ClearAllQuanquan();
            if (UIGame7Root.Instance == null) {
                return;
            }

            StatisticData statis;
            statis = new StatisticData();

            if (UIGame7Root.Instance.BigballList == null) return;
            // The lock is held only while the three lists are read from BigballList.
            lock (UIGame7Root.Instance.BigballList) {
                if (UIGame7Root.Instance.BigballList.evenLists != null)
                    statis.evenLst = UIGame7Root.Instance.BigballList.evenLists;
                if (UIGame7Root.Instance.BigballList.bigLists != null)
                    statis.bigLst = UIGame7Root.Instance.BigballList.bigLists;
                statis.historys = UIGame7Root.Instance.BigballList.balls;
            }

            // Without history, the labels are blanked by passing an empty array. Both strips are
            // filled in vertical style.
            if (statis.historys != null) {
                SetHistoryData(mHistoryTestsH, statis.historys, true);
                Debug.Log("mHistoryTestsH over Have data");
                SetHistoryData(mHistoryTextsV, statis.historys, true);
                Debug.Log("mHistoryTestsV over Have data");
            } else {
                SetHistoryData(mHistoryTestsH, new Int32[0] { }, true);
                Debug.Log("mHistoryTestsH over No data");
                SetHistoryData(mHistoryTextsV, new Int32[0] { }, true);
                Debug.Log("mHistoryTestsV over No data");
            }
            // Each even-list entry lights cell [row, column]: an even ball gets the blue box and
            // an odd ball the red box, with the number as text.
            foreach (var item in statis.evenLst) {
                mKuangKuang[item.row, item.column].SetActive(true);
                if (item.ball % 2 == 0) {
                    mKuangKuang[item.row, item.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                } else {
                    mKuangKuang[item.row, item.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                }

                mKuangKuang[item.row, item.column].GetComponentInChildren<UnityEngine.UI.Text>().text = item.ball + string.Empty;
            }

            // Balls up to the table's mid number get the red circle and larger ones the blue
            // circle. Example: with a mid number of 18, ball 18 is red and ball 19 is blue.
            int MidNum = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType);
            foreach (var item in statis.bigLst) {
                mQuanQuan[item.row, item.column].SetActive(true);
                if (item.ball <= MidNum) {
                    mQuanQuan[item.row, item.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                } else {
                    mQuanQuan[item.row, item.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                }

                mQuanQuan[item.row, item.column].GetComponentInChildren<UnityEngine.UI.Text>().text = item.ball + string.Empty;
            }
        }

        /// <summary>
        /// Binds board cells to root children in column-major order: the child index is column * 6
        /// + row, so child 7 is row 1 of column 1. Every cell starts hidden, and each root needs at
        /// least 96 children.
        /// </summary>
        public void Init() {
            int i = 0;
            for (int col = 0; col < 16; col++) {
                for (int row = 0; row < 6; row++) {
                    this.mKuangKuang[row, col] = mKuangkuangRoot.transform.GetChild(i).gameObject;
                    this.mQuanQuan[row, col] = mQuanQuanRoot.transform.GetChild(i).gameObject;
                    mKuangKuang[row, col].SetActive(false);
                    mQuanQuan[row, col].SetActive(false);
                    i++;
                }
            }
        }


    }
}
