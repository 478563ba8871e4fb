/*
 * Shows a detail popup that lists one round's bet records, one row per record, each built from a
 * prefab. OpenHistroyItem must run first: it picks win or bet mode from the type string, stores
 * the round number and hooks up both close buttons. SetData then removes old rows, sets the title
 * and adds one row per record through AddData. In win mode, records without a positive win are
 * skipped and each row's time comes from winTime; in bet mode it comes from time. CloseHistoryItem
 * unhooks the buttons, destroys the rows and hides the object. GetBetTypeNameByOneBet is static
 * and turns a bet's type and start value into a localized label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7 {
    public class UIGame7DataHistroyItem : MonoBehaviour {
        /// <summary>
        /// Turned on in win mode and off in bet mode by OpenHistroyItem.
        /// </summary>
        [SerializeField] private GameObject mTextWinGo;
        [SerializeField] private GameObject mOneTiaoPrefab;
        [SerializeField] private GameObject mValueContent;
        [SerializeField] private Button mCloseButton;
        [SerializeField] private Button mBkgCloseButton;
        [SerializeField] private Text mTitleText;

        /// <summary>
        /// Round number set by OpenHistroyItem and written unchanged into every row's text_periode
        /// column.
        /// </summary>
        private int CurProide;
        /// <summary>
        /// Starts true and changes only when OpenHistroyItem gets one of the two known type
        /// strings. Any other string keeps the mode from the previous open.
        /// </summary>
        private bool IsShowWinValue = true;

        void Start() {

        }

        void OnDestroy() {
            mOneTiaoPrefab = null;
            mValueContent = null;
            mCloseButton = null;
            mBkgCloseButton = null;
            mTitleText = null;
        }

        public void OpenHistroyItem(int proide, string type) {
            // CompareTo returning 0 means the strings are equal. A type matching neither constant
            // leaves both the flag and mTextWinGo as they were.
            if (type.CompareTo(UIGame7Config.HISTORY_SPECIAL_TYEP_BET) == 0) {
                IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            } else if (type.CompareTo(UIGame7Config.HISTORY_SPECIAL_TYEP_WIN) == 0) {
                IsShowWinValue = true;
                mTextWinGo.SetActive(true);
            }

            // The title is blanked here and filled in by SetData.
            if (mTitleText) {
                mTitleText.text = string.Empty;
            }

            // Listeners are added on every open and removed in CloseHistoryItem, so each open is
            // expected to be followed by a close.
            mCloseButton.onClick.AddListener(CloseHistoryItem);
            mBkgCloseButton.onClick.AddListener(CloseHistoryItem);
            CurProide = proide;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Must come after OpenHistroyItem, because IsShowWinValue, which picks the title and
        /// filters rows, is set there. A null datas array throws at datas.Length.
        /// </summary>
        public void SetData(RouletteProto.HistoryBet[] datas, int[] ball) {
            ClearAllData();
            if (mTitleText) {
                if (IsShowWinValue) {
                    // Each ball int is boxed so string.Format gets them as separate arguments. For
                    // example, ball {3, 17} fills {0} with 3 and {1} with 17 in the localized win
                    // title.
                    mTitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_WINTITLE), Array.ConvertAll(ball, b => (object)b));
                } else {
                    mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
                }
            }

            for (int i = 0; i < datas.Length; i++) {
                AddData(datas[i]);
            }
        }

        public void CloseHistoryItem() {
            mCloseButton.onClick.RemoveListener(CloseHistoryItem);
            mBkgCloseButton.onClick.RemoveListener(CloseHistoryItem);
            ClearAllData();
            gameObject.SetActive(false);
        }

        private void ClearAllData() {
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay fixed while this loop runs. Rows added in the same frame sit beside the old
            // ones until the frame ends.
            for (int i = 0; i < mValueContent.transform.childCount; i++) {
                Destroy(mValueContent.transform.GetChild(i).gameObject);
            }
        }

        private void AddData(RouletteProto.HistoryBet data) {
            if (mValueContent == null || mOneTiaoPrefab == null) {
                Debug.LogError("misssing gameObject perfab at history detail page.");
                return;
            }

            // In win mode only winning records get a row; zero or negative wins are dropped. In
            // bet mode every record is shown.
            if (data.win <= 0 && IsShowWinValue) return;

            var go = Instantiate(mOneTiaoPrefab);
            if (go == null) return;
            // After reparenting, scale, position and rotation are reset so the row sits at the
            // container's origin with unit scale, whatever the prefab held.
            go.transform.parent = mValueContent.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);

            try {
                // The timestamp is read as milliseconds; the next line divides it by 1000 with
                // integer division.
                long timeStampValue = (IsShowWinValue) ? data.winTime : data.time;

                // Example: 1,700,000,000,123 ms becomes 1,700,000,000 s (the 123 ms are dropped).
                // That is added to 1970-01-01, shifted by seven hours and formatted day/month/year
                // with two spaces before the time.
                WriteTextValue(go.transform.Find("text_time").GetComponent<Text>(), new DateTime(1970, 1, 1).AddSeconds(timeStampValue / 1000).AddHours(7).ToString("dd/MM/yyyy  HH:mm:ss"));
                // If a child named here is missing, Find returns null and GetComponent throws
                // NullReferenceException, which the catch below logs and rethrows.
                WriteTextValue(go.transform.Find("text_periode").GetComponent<Text>(), CurProide + string.Empty);
                WriteTextValue(go.transform.Find("text_bet").GetComponent<Text>(), GetBetTypeNameByOneBet(data.bet));
                WriteTextValue(go.transform.Find("text_odds").GetComponent<Text>(), data.odds + string.Empty);
                WriteTextValue(go.transform.Find("text_amount").GetComponent<Text>(), MoneyConvert.GetThousandsSeparator(data.bet.betCount));
                WriteTextValue(go.transform.Find("text_winlose").GetComponent<Text>(), GetWinLoseStr(data.win));
                // The win/lose column is hidden in bet mode, even though its text was written
                // above.
                go.transform.Find("text_winlose").GetComponent<Text>().gameObject.SetActive(IsShowWinValue);
                go.SetActive(true);
            } catch (Exception e) {
                // The error is logged and then rethrown, so the caller, and the SetData loop, stop
                // at the first bad row.
                Debug.LogError("<color=09FF00FF>" + e.Message + "</color>");
                throw;
            }
        }

        /// <summary>
        /// A missing Text is logged and skipped instead of throwing. Otherwise the text is set and
        /// then passed to UIGame7Config.AutoFixTextSize with 16.
        /// </summary>
        private void WriteTextValue(Text targetText, string str) {
            if (targetText == null) {
                Debug.LogError("<color=09FF00>no text now</color>");
                return;
            }

            targetText.text = str;
            UIGame7Config.AutoFixTextSize(targetText, 16);
        }

        /// <summary>
        /// Negative values use the lose template, and zero or positive values use the win template.
        /// Both put the thousands-separated amount in place of {WIN} and remove the exact colored
        /// ({NUM}) fragment, so a template whose markup differs keeps it.
        /// </summary>
        private string GetWinLoseStr(long win) {
            string value = null;
            if (win < 0) {
                value = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_STR_LOSE)
                    .Replace("{WIN}", MoneyConvert.GetThousandsSeparator(win))
                    .Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            } else {
                value = LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_STR_WIN)
                    .Replace("{WIN}", MoneyConvert.GetThousandsSeparator(win))
                    .Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }

            return value;
        }

        /// <summary>
        /// Returns "error" when the bet is null, its type is not a listed case, or its start value
        /// matches none of that case's constants. The order of the cases does not matter, since
        /// each type maps to one case.
        /// </summary>
        public static string GetBetTypeNameByOneBet(RouletteProto.oneBet oneBet) {
            string value = "error";
            if (oneBet == null) return value;

            switch (oneBet.betType) {
                // A straight bet shows its start value as the number itself, e.g. betStart 17
                // gives "17".
                case 0: //some number.
                    value = oneBet.betStart + string.Empty;
                    break;
                case 1: //red or black
                    if (oneBet.betStart == UIGame7Config.BET_START_RED) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_RED);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_BLACK) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BLACK);
                    }

                    break;
                case 2: //big or small
                    if (oneBet.betStart == UIGame7Config.BET_START_SMALL) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALL);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_BIG_50 ||
                               oneBet.betStart == UIGame7Config.BET_START_BIG_2436) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIG);
                    }

                    break;
                case 3: //odd or even.
                    if (oneBet.betStart == UIGame7Config.BET_START_ODD) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_ODD);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_EVEN) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_EVEN);
                    }

                    break;
                case 5:
                    if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE1) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE1);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE2) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE2);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_TWOTOONE3) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_TWOTOONE3);
                    }

                    break;
                case 7:
                    // As with case 2, each label accepts either of two start constants.
                    if (oneBet.betStart == UIGame7Config.BET_START_BIGEVEN_2436 ||
                        oneBet.betStart == UIGame7Config.BET_START_BIGEVEN_50) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIGEVEN);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_BIGODD_2436 ||
                               oneBet.betStart == UIGame7Config.BET_START_BIGODD_50) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_BIGODD);
                    }

                    break;
                case 8:
                    if (oneBet.betStart == UIGame7Config.BET_START_SMALLODD) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALLODD);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_SMALLEVEN) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SMALLEVEN);
                    }

                    break;
                case 6: //head number row.
                    if (oneBet.betStart == UIGame7Config.BET_START_HEAD0) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD0);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_HEAD1) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD1);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_HEAD2) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD2);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_HEAD3) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD3);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_HEAD4) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_HEAD4);
                    }

                    break;
                case 4:
                    if (oneBet.betStart == UIGame7Config.BET_START_FIRSTTWELVE) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_FIRSTTWELVE);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_SECONDTWELVE) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_SECONDTWELVE);
                    } else if (oneBet.betStart == UIGame7Config.BET_START_THIRDTWELVE) {
                        value = LMMonoSingleton<LocManager>.GetInstance()
                            .GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BET_TYPE_THIRDTWELVE);
                    }

                    break;
            }

            return value;
        }
    }
}
