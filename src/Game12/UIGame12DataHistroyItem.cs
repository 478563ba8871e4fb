/*
 * Fills a popup with the bet records of one period. OpenHistroyItem must run first. It turns the
 * history type string into IsShowWinValue, resets the title and its three images, hooks the close
 * buttons and stores the period number. SetData then clears earlier rows, builds the title from
 * the result numbers for game id "7", "12" or "13", and passes each bet to AddData. AddData
 * instantiates a row prefab under mValueContent and fills in its time, period, odds, amount, bet
 * description and win/lose text. For games 12 and 13, bet descriptions are drawn as sprites picked
 * by clamped index; CloseHistoryItem undoes the hooks, destroys the rows and hides the popup.
 */
namespace Game12
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame12DataHistroyItem : MonoBehaviour
    {
        /// <summary>
        /// Win-column header, shown or hidden together with IsShowWinValue.
        /// </summary>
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

        /// <summary>
        /// Sprites for game 12 values, indexed directly by the value.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardTypeSpt;

        /// <summary>
        /// Sprites for game 13 values. Callers subtract 1 because those values start at 1.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardSICBOSpt;

        /// <summary>
        /// Period number saved by OpenHistroyItem and written into every row's text_periode.
        /// </summary>
        private int CurProide;

        /// <summary>
        /// Set by OpenHistroyItem. When true, SetData needs result numbers, AddData keeps only bets
        /// with a positive win and uses winTime, and the win/lose column is shown.
        /// </summary>
        private bool IsShowWinValue = true;

        private void Start()
        {
        }

        private void OnDestroy()
        {
            this.mOneTiaoPrefab = null;
            this.mValueContent = null;
            this.mCloseButton = null;
            this.mBkgCloseButton = null;
            this.mTitleText = null;
        }

        /// <summary>
        /// 打开历史详细的弹出框
        /// 像父节点传递数据进来
        /// </summary>
        public void OpenHistroyItem(int proide, string type)
        {
            // Bet and pending types hide the win column, and win and void types show it. Any other
            // string also hides it.
            if ((type.CompareTo(UIGame12Config.HISTORY_SPECIAL_TYEP_BET) == 0) || (type.CompareTo(UIGame12Config.HISTORY_SPECIAL_TYEP_PENDING) == 0))
            {
                this.IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }
            else if ((type.CompareTo(UIGame12Config.HISTORY_SPECIAL_TYEP_WIN) == 0) || (type.CompareTo(UIGame12Config.HISTORY_SPECIAL_TYEP_VOID) == 0))
            {
                this.IsShowWinValue = true;
                mTextWinGo.SetActive(true);
            }
            else
            {
                this.IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }
            // The title text and the first three Image components found under it are reset, so
            // results from a previous open do not show. At least three Images must exist, or the
            // indexing throws.
            if (this.mTitleText)
            {
                this.mTitleText.text = string.Empty;
                this.mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                this.mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                this.mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
            }
            // Each open adds these listeners and CloseHistoryItem removes them. Keeping the pair
            // matched stops repeated opens from stacking several CloseHistoryItem calls on one
            // click.
            this.mCloseButton.onClick.AddListener(CloseHistoryItem);
            this.mBkgCloseButton.onClick.AddListener(CloseHistoryItem);
            this.CurProide = proide;
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// 数据注入的接口
        /// </summary>
        public void SetData(RouletteProto.HistoryBet[] datas, int[] ball, string gameId)
        {
            // Rows from an earlier SetData are removed first, so a second call does not append to
            // them.
            ClearAllData();
            if (this.mTitleText)
            {
                // In win mode the title is built from the result, so a null ball returns before
                // any row is added.
                if (IsShowWinValue && ball == null)
                {
                    return;
                }                
                if (IsShowWinValue)
                {
                    // Game 7 shows one number in the formatted title and no images. If the id
                    // matches but the length does not, the title stays as OpenHistroyItem left it.
                    if (gameId.Equals("7")&& ball.Length == 1)
                    {
                        this.mTitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_WINTITLE), ball[0]);
                        this.mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                        this.mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                        this.mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
                    }else if (gameId.Equals("12")&& ball.Length == 3)
                    {
                        // Game 12 uses each of the three values directly as a sprite index. For
                        // example, ball {0,2,5} picks m_CardTypeSpt[0], [2] and [5].
                        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        mTitleText.GetComponentsInChildren<Image>()[0].sprite = GetCardTypeSpt(ball[0]);
                        mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetCardTypeSpt(ball[1]);
                        mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetCardTypeSpt(ball[2]);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
                    }
                    else if (gameId.Equals("13") && ball.Length == 3)
                    {
                        // Game 13 values start at 1. For example, ball {1,4,6} picks
                        // m_CardSICBOSpt[0], [3] and [5].
                        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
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
                    // Outside win mode, the title is the bet title and the result images stay
                    // hidden.
                    this.mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
                    this.mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                    this.mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                    this.mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
                }
            }

            // datas must be non-null. AddData may still skip some entries.
            for (int i = 0; i < datas.Length; i++)
            {
                AddData(datas[i], gameId, ball);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void CloseHistoryItem()
        {
            // Removing exactly the listeners added in OpenHistroyItem keeps them from accumulating
            // across opens.
            this.mCloseButton.onClick.RemoveListener(CloseHistoryItem);
            this.mBkgCloseButton.onClick.RemoveListener(CloseHistoryItem);
            ClearAllData();

            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 清除所有数据的
        /// </summary>
        private void ClearAllData()
        {
            // Object.Destroy takes effect after the current frame, so childCount and the child
            // order stay fixed while this loop runs.
            for (int i = 0; i < mValueContent.transform.childCount; i++)
            {
                GameObject.Destroy(mValueContent.transform.GetChild(i).gameObject);
            }
        }

        private void AddData(RouletteProto.HistoryBet data, string gameId, int[] ball)
        {
            // Without the container or the row prefab, nothing can be shown, so the error is
            // logged and the bet is skipped.
            if (this.mValueContent == null || this.mOneTiaoPrefab == null)
            {
                Debug.LogError("misssing gameObject perfab at history detail page.");
                return;
            }

            // 输赢结果只至少下了一注
            if (data.win <= 0 && IsShowWinValue)
            {
                // In win mode, a bet with zero or negative win gets no row.
                return;
            }

            GameObject go = GameObject.Instantiate(this.mOneTiaoPrefab);

            if (go == null)
            {
                return;
            }

            // After re-parenting, the local placement is reset so the row sits at the container's
            // origin with unit scale and no rotation.
            go.transform.parent = this.mValueContent.transform;

            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);

            try
            {
                // The stored time is in milliseconds. Integer division drops the remainder, the
                // seconds are added to the Unix epoch and 7 hours are added. For example, 3600000
                // becomes 3600 s and is shown with the time 08:00:00.
                long time = IsShowWinValue ? data.winTime : data.time;
                WriteTextValue(go.transform.Find("text_time").GetComponent<Text>(), new System.DateTime(1970, 1, 1).AddSeconds(time / 1000).AddHours(7).ToString("dd/MM/yyyy  HH:mm:ss"));

                WriteTextValue(go.transform.Find("text_periode").GetComponent<Text>(), CurProide + string.Empty);
                WriteTextValue(go.transform.Find("text_odds").GetComponent<Text>(), data.odds + string.Empty);
                WriteTextValue(go.transform.Find("text_amount").GetComponent<Text>(), MoneyConvert.GetThousandsSeparator(data.bet.betCount));
                // Games 12 and 13 draw the bet as images cloned from the row's image_bet_prefab
                // child. Game 7 uses Game7's text, and any other id leaves text_bet as the prefab
                // has it.
                if (gameId.Equals("12"))
                {
                    SetOnebetTypeImg(go.transform.Find("text_bet"), go.transform.Find("image_bet_prefab").gameObject, data.bet);
                }
                else if (gameId.Equals("7"))
                {
                    go.transform.Find("text_bet").GetComponent<Text>().text = Game7.UIGame7DataHistroyItem.GetBetTypeNameByOneBet(data.bet);
                }
                else if (gameId.Equals("13"))
                {
                    SetOnebetTypeImg13(go.transform.Find("text_bet"), go.transform.Find("image_bet_prefab").gameObject, data.bet);
                }

                WriteTextValue(go.transform.Find("text_winlose").GetComponent<Text>(), GetWinLoseStr(data.win));
                // In bet mode, the win/lose text is filled but hidden.
                go.transform.Find("text_winlose").GetComponent<Text>().gameObject.SetActive(IsShowWinValue);

                go.SetActive(true);
            }
            catch (System.Exception ex)
            {
                // The error is logged and rethrown, so SetData's loop stops at the first failing
                // row and later bets are not added.
                Debug.LogError("<color=09FF00FF>" + ex.Message + "</color>");
                throw;
            }

        }

        /// <summary>
        /// A missing Text is logged and skipped rather than throwing, so the remaining cells of the
        /// row are still filled.
        /// </summary>
        private void WriteTextValue(Text targetText, string str)
        {
            if (targetText == null)
            {
                Debug.LogError("<color=09FF00>no text now</color>");
                return;
            }

            targetText.text = str;
            Game7.UIGame7Config.AutoFixTextSize(targetText, 16);
        }

        /// <summary>
        /// Negative amounts use the lose text, and zero or positive amounts use the win text. In
        /// both, "{WIN}" becomes the thousands-separated amount and the coloured "({NUM})" part is
        /// removed.
        /// </summary>
        private string GetWinLoseStr(long win)
        {
            string ret = null;

            if (win < 0)
            {
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_STR_LOSE).Replace("{WIN}", MoneyConvert.GetThousandsSeparator(win)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            else
            {
                ret = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_HISTORY_STR_WIN).Replace("{WIN}", MoneyConvert.GetThousandsSeparator(win)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }

            return ret;
        }

        /// <summary>
        /// 设置下下注区域的类型，暂时文本生成,预制体生成
        /// </summary>
        private void SetOnebetTypeImg(Transform betRoot, GameObject imgGO, RouletteProto.oneBet oneBet)
        {
            // The text is cleared so only the images or the label set below describe the bet.
            if (oneBet == null)
            {
                return;
            }
            betRoot.GetComponent<Text>().text = string.Empty;

            switch ((enBetType)oneBet.betType)
            {
                case enBetType.CHANGE:
                    {
                        // Each InitializedImage call adds one sprite under betRoot. A bet with
                        // several values therefore shows a row of sprites.
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                        break;
                    }
                case enBetType.TRIPE:
                    {
                        betRoot.GetComponent<Text>().text = "any triple";
                        break;
                    }
                case enBetType.TRIPE_N:
                    {
                        // A specific triple shows the same sprite three times, and a double shows
                        // it twice.
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                        break;
                    }
                case enBetType.DOUBLE:
                    {
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart));
                        break;
                    }
                case enBetType.COMBO:
                    {
                        // COMBO packs four digits into betStart. For example, 1234 gives sprites
                        // 1, 2, 3 and 4.
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart / 1000));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt((oneBet.betStart / 100) % 10));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt((oneBet.betStart / 10) % 10));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart % 10));
                        break;
                    }
                case enBetType.COMBO_N:
                    {
                        // COMBO_N packs two digits. For example, 35 gives sprites 3 and 5.
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart / 10));
                        InitializedImage(betRoot, imgGO, GetCardTypeSpt(oneBet.betStart % 10));
                        break;
                    }
                // Unknown types leave the bet cell empty.
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置下下注区域的类型，暂时文本生成,预制体生成
        /// </summary>
        private void SetOnebetTypeImg13(Transform betRoot, GameObject imgGO, RouletteProto.oneBet oneBet)
        {
            // A null bet leaves the prefab's text as it is.
            if (oneBet == null)
            {
                return;
            }
            betRoot.GetComponent<Text>().text = string.Empty;
            if ((enBetType13)oneBet.betType == enBetType13.one)
            {
                // Game 13 values start at 1, so each one is shifted down before the sprite lookup.
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart) - 1));
            }
            else if ((enBetType13)oneBet.betType == enBetType13.three)
            {
                betRoot.GetComponent<Text>().text = "Any triple";
            }
            else if ((enBetType13)oneBet.betType == enBetType13.threePoint)
            {
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart) - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart) - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart) - 1));
            }
            else if ((enBetType13)oneBet.betType == enBetType13.two)
            {
                // A pair is packed as two digits. For example, 36 shows sprites at indexes 2 and
                // 5.
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart / 10) - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart % 10) - 1));
            }
            else if ((enBetType13)oneBet.betType == enBetType13.BigAndSmall)
            {
                // Big/small and odd/even bets are written as words chosen by betStart. An
                // unmatched value leaves the cell empty.
                if ((enBetType13_4)oneBet.betStart == enBetType13_4.small)
                {
                    betRoot.GetComponent<Text>().text = "Small";
                }
                else if ((enBetType13_4)oneBet.betStart == enBetType13_4.big)
                {
                    betRoot.GetComponent<Text>().text = "Big";
                }
            }
            else if ((enBetType13)oneBet.betType == enBetType13.OddAndEven)
            {
                if ((enBetType13_5)oneBet.betStart == enBetType13_5.odd)
                {
                    betRoot.GetComponent<Text>().text = "Odd";
                }
                else if ((enBetType13_5)oneBet.betStart == enBetType13_5.even)
                {
                    betRoot.GetComponent<Text>().text = "Even";
                }
            }
            else if ((enBetType13)oneBet.betType == enBetType13.same)
            {
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart) - 1));
                InitializedImage(betRoot, imgGO, GetCardTypeSpt13((oneBet.betStart) - 1));
            }
            //点数 7 点 到 20 点 总和
            else if((int)enBetType13.sumPoints7 <= oneBet.betType && oneBet.betType <= (int)enBetType13.sumPoints20)
            {
                // The check relies on the sum types having consecutive values from sumPoints7 to
                // sumPoints20. The bet is shown as the number in betStart.
                betRoot.GetComponent<Text>().text = oneBet.betStart + string.Empty;
            }
        }


        /// <summary>
        /// The copy is parented under root at creation and then switched on, so several calls stack
        /// their images as children of the same cell.
        /// </summary>
        private void InitializedImage(Transform root, GameObject prefab, Sprite img)
        {
            GameObject imgGo = GameObject.Instantiate(prefab, root);
            imgGo.GetComponent<Image>().sprite = img;
            imgGo.SetActive(true);
        }

        internal Sprite GetCardTypeSpt(int index)
        {
            // Out-of-range indexes are clamped to the nearest valid one. For example, with 6
            // sprites, 9 becomes 5 and -1 becomes 0. The array must not be empty.
            index = Mathf.Clamp(index, 0, m_CardTypeSpt.Length - 1);
            return m_CardTypeSpt[index];
        }

        internal Sprite GetCardTypeSpt13(int index)
        {
            // Uses the same clamping as GetCardTypeSpt, applied to the game 13 sprites.
            index = Mathf.Clamp(index, 0, m_CardSICBOSpt.Length - 1);
            return m_CardSICBOSpt[index];
        }
    }
}
