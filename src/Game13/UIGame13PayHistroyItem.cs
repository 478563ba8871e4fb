/*
 * Fills and closes a detail popup for one past round. OpenHistroyItem must run first: it decides
 * from the record type whether win amounts are shown, clears the title, hooks the close buttons
 * and stores the period number. SetData then reads that state to build the title and to add one
 * row per bet under mValueContent from a prefab. Bet cells are built per game id: games 12 and 13
 * show sprite icons picked through GetCardTypeSpt and GetCardTypeSpt13, and game 7 uses text from
 * another class. CloseHistoryItem unhooks the buttons and destroys the rows.
 */
namespace Game13
{
    using UnityEngine;
    using UnityEngine.UI;
    using System;

    public class UIGame13PayHistroyItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject mTextWinGo;
        [SerializeField]
        private GameObject mOneTiaoPrefab;
        [SerializeField]
        private GameObject mValueContent;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mBkgCloseButton;
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Sprite[] m_CardTypeSpt;

        [SerializeField] private Sprite[] m_CardTypeSpt13;

        /// <summary>
        /// Period number saved by OpenHistroyItem and written into every row's period cell by
        /// AddData.
        /// </summary>
        private int CurProide = 0;
        /// <summary>
        /// Set by OpenHistroyItem. When true, SetData builds a win title, and AddData skips rows
        /// with no win and shows the win time instead of the bet time.
        /// </summary>
        private bool IsShowWinValue = true;

        private void Start()
        {
        }

        void OnDestroy()
        {
            mOneTiaoPrefab = null;
            mValueContent = null;
            mCloseButton = null;
            mBkgCloseButton = null;
            mTitleText = null;
        }

        /// <summary>
        /// 打开数据详情
        /// </summary>
        /// <param name="proide"></param>
        /// <param name="type"></param>
        public void OpenHistroyItem(int proide, string type)
        {
            // Bet and pending records have no win yet, so the win column is hidden. Win and void
            // records show it, and any other type is treated like a bet.
            if (type.CompareTo(UIGame13Config.HISTORY_SPECIAL_TYEP_BET) == 0 || type.CompareTo(UIGame13Config.HISTORY_SPECIAL_TYEP_PENDING) == 0)
            {//bet id win为空
                IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }
            else if (type.CompareTo(UIGame13Config.HISTORY_SPECIAL_TYEP_WIN) == 0 || type.CompareTo(UIGame13Config.HISTORY_SPECIAL_TYEP_VOID) == 0)
            {//win id 存在
                IsShowWinValue = true;
                mTextWinGo.SetActive(true); 
            }
            else
            {
                IsShowWinValue = false;
                mTextWinGo.SetActive(false); 
            }
            // The title is reset to empty text with its first three child images hidden; this
            // needs at least three Image components under mTitleText.
            if (mTitleText)
            {
                mTitleText.text = string.Empty;
                mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
            }
            // Listeners are added on each open and removed in CloseHistoryItem, so each open must
            // be paired with a close to keep one handler per button.
            mCloseButton.onClick.AddListener(CloseHistoryItem);
            mBkgCloseButton.onClick.AddListener(CloseHistoryItem);
            CurProide = proide;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 设置此期的数据
        /// </summary>
        /// <param name="datas"></param>
        public void SetData(RouletteProto.HistoryBet[] datas, int[] ball, string gameId)
        {
            // Old rows are destroyed first, but Destroy takes effect at frame end, so they sit
            // beside the new rows until then.
            ClearAllData();
            if (mTitleText)
            {
                if (IsShowWinValue)
                {//如果是中奖数据，则添加球信息
                    // With no ball data the method returns before the loop below, so no rows are
                    // added at all.
                    if (ball == null)
                    {
                        return;
                    }
                    // A title is built only when the ball count matches the game: one number for
                    // game 7, three for games 12 and 13. Otherwise the title stays as
                    // OpenHistroyItem left it.
                    if (gameId.Equals("7") && ball.Length == 1)
                    {
                        mTitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_WINTITLE), ball[0]);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
                    }
                    else if (gameId.Equals("12") && ball.Length == 3)
                    {
                        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        // Game 12 values go straight to GetCardTypeSpt, which takes a 1-based
                        // index.
                        mTitleText.GetComponentsInChildren<Image>()[0].sprite = GetCardTypeSpt(ball[0]);
                        mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetCardTypeSpt(ball[1]);
                        mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetCardTypeSpt(ball[2]);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
                    }
                    else if (gameId.Equals("13") && ball.Length == 3)
                    {
                        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        // Game 13 values are shifted to 0-based for GetCardTypeSpt13: a ball of 4
                        // selects m_CardTypeSpt13[3].
                        mTitleText.GetComponentsInChildren<Image>()[0].sprite = GetCardTypeSpt13(ball[0] - 1);
                        mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetCardTypeSpt13(ball[1] - 1);
                        mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetCardTypeSpt13(ball[2] - 1);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
                    }
                }
                else
                {
                    // Records without a shown win get the bet title and no images.
                    mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
                    mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                    mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                    mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
                }
            }
            //添加数据
            for (int index = 0; index < datas.Length; index++)
            {
                // Each bet goes through AddData, which may skip it; an exception there ends this
                // loop early.
                AddData(datas[index], gameId);
            }
        }

        /// <summary>
        /// 关闭数据详情
        /// </summary>
        public void CloseHistoryItem()
        {
            // Removes only the handlers added by OpenHistroyItem, then destroys the rows and hides
            // the popup.
            mCloseButton.onClick.RemoveListener(CloseHistoryItem);
            mBkgCloseButton.onClick.RemoveListener(CloseHistoryItem);
            ClearAllData();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 清除所有数据
        /// </summary>
        private void ClearAllData()
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same during the
            // loop and every child is visited.
            for (int childIndex = 0; childIndex < mValueContent.transform.childCount; childIndex++)
            {
                Destroy(mValueContent.transform.GetChild(childIndex).gameObject);
            }
        }
        /// <summary>
        /// 添加一个数据
        /// </summary>
        /// <param name="data"></param>
        private void AddData(RouletteProto.HistoryBet data, string gameId)
        {//游戏id
            if (mValueContent == null || mOneTiaoPrefab == null)
            {
                Debug.LogError("misssing gameObject perfab at history detail page.");
                return;
            }
            // In win mode, a bet with a win of zero or less gets no row.
            if(data.win <= 0 && IsShowWinValue)
            {
                return;
            }
            GameObject newItem = GameObject.Instantiate(mOneTiaoPrefab) as GameObject;
            if (newItem == null) { return; }
            //初始化一个item
            newItem.transform.parent = mValueContent.transform;
            // The item is parented first, then its local scale, position and rotation are reset so
            // it sits at the origin of mValueContent.
            newItem.transform.localScale = Vector3.one;
            newItem.transform.localPosition = Vector3.zero;
            newItem.transform.localRotation = Quaternion.Euler(Vector3.zero);

            try
            {
                // Times are milliseconds since 1970-01-01. Dividing by 1000 truncates to whole
                // seconds, and 7 hours are added before formatting; for example, 86400000 gives
                // 02/01/1970  07:00:00.
                long displayTime = IsShowWinValue ? data.winTime : data.time;
                WriteTextValue(newItem.transform.Find("text_time").GetComponent<Text>(), new DateTime(1970, 1, 1).AddSeconds(displayTime / 1000).AddHours(7).ToString("dd/MM/yyyy  HH:mm:ss"));
                // Every row shows the same period, taken from CurProide.
                WriteTextValue(newItem.transform.Find("text_periode").GetComponent<Text>(), CurProide + string.Empty);
                WriteTextValue(newItem.transform.Find("text_odds").GetComponent<Text>(), data.odds + string.Empty);
                //处理显示的金额数量
                WriteTextValue(newItem.transform.Find("text_amount").GetComponent<Text>(), MoneyConvert.GetThousandsSeparator(data.bet.betCount));

                // Only games 12, 13 and 7 fill the bet cell; for any other id the prefab's
                // text_bet stays as it was.
                if (gameId.Equals("12"))
                {
                    SetOnebetTypeImg(newItem.transform.Find("text_bet"), newItem.transform.Find("image_bet_prefab").gameObject, data.bet);
                }
                
                if (gameId.Equals("13"))
                {
                    SetOnebetTypeImg13(newItem.transform.Find("text_bet"), newItem.transform.Find("image_bet_prefab").gameObject, data.bet);
                }
                else if (gameId.Equals("7"))
                {
                    newItem.transform.Find("text_bet").GetComponent<Text>().text = Game7.UIGame7DataHistroyItem.GetBetTypeNameByOneBet(data.bet);
                }

                //处理输赢金额
                WriteTextValue(newItem.transform.Find("text_winlose").GetComponent<Text>(), GetWinLoseStr(data.win));
                // The win/lose text is always written but only shown in win mode.
                newItem.transform.Find("text_winlose").GetComponent<Text>().gameObject.SetActive(IsShowWinValue);
                newItem.SetActive(true);
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so it reaches SetData's loop and no later bets
                // are added.
                Debug.LogError("<color=09FF00FF>" + ex.Message + "</color>");
                throw;
            }
        }
        /// <summary>
        /// 文字赋值，并且做缩放
        /// </summary>
        /// <param name="targetText"></param>
        /// <param name="str"></param>
        private void WriteTextValue(Text targetText, string str)
        {
            // A null target is logged and skipped instead of throwing.
            if (targetText == null){ Debug.LogError("<color=09FF00>no text now</color>"); return; }
            targetText.text = str;
            UIGame13Config.AutoFixTextSize(targetText, 16);
        }

        /// <summary>
        /// 获取输赢金额的文字
        /// </summary>
        /// <param name="win"></param>
        /// <returns></returns>
        private string GetWinLoseStr(long win)
        {
            // A win below zero uses the lose text, and zero or more uses the win text. In both,
            // the {WIN} placeholder gets the thousands-separated amount and the coloured ({NUM})
            // segment is removed.
            string winLoseText = null;
            if (win < 0)
            {//输
                winLoseText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_STR_LOSE).Replace("{WIN}", MoneyConvert.GetThousandsSeparator(win)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            else
            {//赢
                winLoseText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_STR_WIN).Replace("{WIN}", MoneyConvert.GetThousandsSeparator(win)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            return winLoseText;
        }

        /// <summary>
        /// 根据一注信息设置图片
        /// </summary>
        /// <param name="betRoot"></param>
        /// <param name="oneBet"></param>
        private void SetOnebetTypeImg(Transform betRoot, GameObject imgGO, RouletteProto.oneBet oneBet)
        {
            // Clears the bet text, then adds one icon per shown value or repeat; each
            // InitializedImage call adds a new child under betRoot.
            if (oneBet == null){ return; }
            betRoot.GetComponent<Text>().text = string.Empty;
            switch ((UIGame13Config.enBetType)oneBet.betType)
            {
                case UIGame13Config.enBetType.single:
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                    break;
                // Any triple is shown as text only, with no icons.
                case UIGame13Config.enBetType.AnyTriple:
                    betRoot.GetComponent<Text>().text = "any triple";
                    break;
                // Triple and Double repeat the single betStart icon three or two times.
                case UIGame13Config.enBetType.Triple:
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                    break;
                case UIGame13Config.enBetType.Double:
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                    break;
                case UIGame13Config.enBetType.FourNumber:
                    // betStart holds four digits: 1234 yields the icons for 1, 2, 3 and 4, each
                    // passed through GetCardTypeSpt's 1-based clamp.
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart / 1000));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt((oneBet.betStart / 100) % 10));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt((oneBet.betStart / 10) % 10));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart % 10));
                    break;
                case UIGame13Config.enBetType.DoubleNumber:
                    // Two digits packed the same way: 56 yields the icons for 5 and 6.
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart / 10));
                    InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart % 10));
                    break;
                // Other bet types keep the cleared text and get no icons.
                default:
                    break;
            }
        }
        /// <summary>
        /// Game 13 variant: values are 1-based and shifted down by one for GetCardTypeSpt13, and
        /// several bet types are shown as words or numbers instead of icons.
        /// </summary>
        private void SetOnebetTypeImg13(Transform betRoot, GameObject imgGO, RouletteProto.oneBet oneBet)
        {
            if (oneBet == null)
            {
                return;
            }
            betRoot.GetComponent<Text>().text = string.Empty;
            if (oneBet.betType == (int)UIGame13Config.enBetType.single)
            {
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart - 1));
            }
            else if (oneBet.betType == (int)UIGame13Config.enBetType.AnyTriple)
            {
                betRoot.GetComponent<Text>().text = "Any triple";
            }
            else if (oneBet.betType == (int)UIGame13Config.enBetType.Triple)
            {
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart - 1));
            }
            else if (oneBet.betType == (int)UIGame13Config.enBetType.Double)
            {
                // Double packs two values into betStart: 25 gives GetCardTypeSpt13(1) and
                // GetCardTypeSpt13(4), the sprites for 2 and 5.
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart / 10 - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart % 10 - 1));
            }
            else if (oneBet.betType == (int)UIGame13Config.enBetType.BigSmall)
            {
                // A betStart matching neither value leaves the bet text empty.
                if (oneBet.betStart == (int)UIGame13Config.enBetType13.small)
                {
                    betRoot.GetComponent<Text>().text = "Small";
                }
                else if (oneBet.betStart == (int)UIGame13Config.enBetType13.big)
                {
                    betRoot.GetComponent<Text>().text = "Big";
                }
            }
            else if (oneBet.betType == (int)UIGame13Config.enBetType.oddEven)
            {
                if (oneBet.betStart == (int)UIGame13Config.enBetType13.odd)
                {
                    betRoot.GetComponent<Text>().text = "Odd";
                }
                else if (oneBet.betStart == (int)UIGame13Config.enBetType13.even)
                {
                    betRoot.GetComponent<Text>().text = "Even";
                }
            }
            else if (oneBet.betType == (int)UIGame13Config.enBetType.total)
            {
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13(oneBet.betStart - 1));
            }
            else if ((int)UIGame13Config.enBetType.Sum4 <= oneBet.betType &&
                     oneBet.betType <= (int)UIGame13Config.enBetType.Sum17)
            {
                // Sum4 to Sum17 form a range of bet types, checked by their int values; the sum
                // itself is shown as plain text from betStart.
                betRoot.GetComponent<Text>().text = oneBet.betStart.ToString();
            }
        }

        private void InitializedImage(Transform root, GameObject prefab, Sprite img)
        {
            // Instantiating with a parent places the copy under root; SetActive(true) makes it
            // visible even when the prefab itself is inactive.
            GameObject newImg = GameObject.Instantiate(prefab, root) as GameObject;
            newImg.GetComponent<Image>().sprite = img;
            newImg.SetActive(true);
        }
        #region 图片获取
        /// <summary>
        /// 根据数值获取应该显示的图片
        /// </summary>
        /// <param name="index">[1, 52]</param>
        /// <returns></returns>
        internal Sprite GetCardTypeSpt(int index)
        {
            // Out-of-range values are clamped, not rejected: with a 52-sprite array, 0 gives the
            // first sprite and 60 gives the last.
            index = Mathf.Clamp(index, 1, m_CardTypeSpt.Length);
            return m_CardTypeSpt[index - 1];
        }
        internal Sprite GetCardTypeSpt13(int index)
        {
            // Takes a 0-based index clamped to the array bounds; callers pass their 1-based value
            // minus one.
            index = Mathf.Clamp(index, 0, m_CardTypeSpt13.Length - 1);

            return m_CardTypeSpt13[index];
        }
        #endregion
    }
}
