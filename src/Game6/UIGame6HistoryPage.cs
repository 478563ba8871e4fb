/*
 * Shows the history of poker rounds for one room. OpenHistoryPage hides both panels, shows the
 * room id, subscribes HandleQueryHistoryEvent and sends a JSON query. The reply is parsed into
 * HistoryItem entries, with the newest input entry first. CreateItemButton then labels the left
 * buttons, and the first entry is shown in the right panel. Clicking a left button highlights it
 * and calls SetHistoryItem to fill the card images and text fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6HistoryPage : MonoBehaviour
    {
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mMaskButton;
        [SerializeField]
        private Button[] mLeftButtonArray;
        [SerializeField]
        private GameObject mItemButtonObj;
        [SerializeField]
        private GameObject mLeftRootObj;
        [SerializeField]
        private GameObject mRightRootObj;
        [SerializeField]
        private RectTransform mContenRect;
        [SerializeField]
        private Image[] mCardImage;
        [SerializeField]
        private Text mPlayerText;
        [SerializeField]
        private Text mTypeText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mScoreText;
        [SerializeField]
        private Text mDateText;
        [SerializeField]
        private Text mHistoryIdText;
        [SerializeField]
        private Text mPeriodeText;

        /// <summary>
        /// One round as shown in the page, built in HandleQueryHistoryEvent. Card holds card codes
        /// for UIGame6Config.GetPokerSprite, and KeyCard holds the codes drawn at full brightness.
        /// </summary>
        public struct HistoryItem
        {
            public int Periode;
            public string PlayerName;
            public string Tipe;
            public long Bet;
            public long Score;
            public string Date;
            public int[] Card;
            public int[] KeyCard;
        }

        /// <summary>
        /// Null until the first reply, then replaced by a new list on every reply.
        /// </summary>
        List<HistoryItem> historyItemsLst;

        private void Start()
        {
            AddButtonListener();
        }

        private void OnDestroy()
        {
            RemoveButtonListener();

            mMaskButton = null;
            mHistoryIdText = null;
            mCardImage = null;
            mItemButtonObj = null;
            mLeftRootObj = null;
            mRightRootObj = null;
            mPlayerText = null;
            mTypeText = null;
            mBetText = null;
            mScoreText = null;
            mDateText = null;
            mPeriodeText = null;

            // The non-creating getter is used to check that the notifier already exists before
            // unsubscribing.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
            }
        }

        public void OpenHistoryPage(int gameId, int roomId)
        {
            // Both panels stay hidden until a reply with at least one entry arrives.
            mLeftRootObj.SetActive(false);
            mRightRootObj.SetActive(false);

            // Pads the room id to three digits: 7 becomes "007", while 1234 stays "1234".
            mHistoryIdText.text = roomId.ToString().PadLeft(3, '0');

            // Removing before adding keeps repeated opens from leaving more than one subscription
            // behind.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);

            ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7 cs_query = new ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7();
            cs_query.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY_POKER7;
            cs_query.gameid = gameId.ToString();
            cs_query.roomid = roomId;
            string strJson = JsonUtility.ToJson(cs_query);
            // The answer comes back as EVENT_CMD_QUERY_HISTORY and is handled by
            // HandleQueryHistoryEvent.
            NetworkManager.Send(strJson, false);
        }

        void SetHistoryItem(HistoryItem item)
        {
            // This text field is optional; Unity's implicit bool check skips it when it is
            // unassigned.
            if (mPeriodeText)
            {
                mPeriodeText.text = UIGame6Config.GetPeriodeStr(item.Periode);
            }

            mPlayerText.text = item.PlayerName;
            mBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_BET) + MoneyConvert.GetThousandsSeparator(item.Bet);
            mScoreText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_SCORE) + MoneyConvert.GetThousandsSeparator(item.Score);
            mDateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_DATE) + item.Date;
            // Resizes the player name box to the text's preferred width and keeps its height.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);

            // The seven listed type codes are shown plainly. Every other code is wrapped in a red
            // rich-text color tag.
            if (item.Tipe.CompareTo("m4K") != 0 && item.Tipe.CompareTo("m4Kf") != 0
                && item.Tipe.CompareTo("4K") != 0 && item.Tipe.CompareTo("4Kf") != 0
                && item.Tipe.CompareTo("FUL") != 0 && item.Tipe.CompareTo("JP4K") != 0
                && item.Tipe.CompareTo("JP4Kf") != 0)
            {
                mTypeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_TIPE) + "<color=#FF0000FF>" + item.Tipe + "</color>";
            }
            else
            {
                mTypeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_TIPE) + item.Tipe;
            }

            // Sorts KeyCard in place, because SelectIndex uses binary search and needs ascending
            // order.
            Array.Sort(item.KeyCard);

            if (item.Card != null)
            {
                for (int i = 0; i < mCardImage.Length; i++)
                {
                    if (i < item.Card.Length)
                    {
                        mCardImage[i].gameObject.SetActive(true);
                        mCardImage[i].sprite = UIGame6Config.GetPokerSprite(item.Card[i]);
                        // A card whose code is not found in KeyCard is tinted gray; key cards stay
                        // white.
                        mCardImage[i].color = (SelectIndex(item.KeyCard, item.Card[i]) == -1 ? Color.gray : Color.white);
                    }
                    else
                    {
                        // Image slots beyond the number of cards are hidden.
                        mCardImage[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mCardImage.Length; i++)
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Binary search over an ascending array that returns the index of val, or -1 if it is
        /// absent. For {3,8,12} with val 8, the middle index 1 matches. With val 5, 8&gt;5 sets end
        /// to 0, then 3&lt;5 sets begin to 1, so the loop ends and returns -1. An empty array
        /// returns -1 at once.
        /// </summary>
        int SelectIndex(int[] card, int val)
        {
            int beginIndex = 0;
            int endIndex = card.Length - 1;
            int i = card.Length / 2;
            while (beginIndex <= endIndex)
            {
                i = (beginIndex + endIndex) / 2;
                if (card[i] < val)
                {
                    beginIndex = i + 1;
                }
                else if (card[i] > val)
                {
                    endIndex = i - 1;
                }
                else
                {
                    return i;
                }
            }
            return -1;
        }

        void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);

            mMaskButton.onClick.AddListener(HandleCloseEvent);

            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                int index = i;
                // Copies the loop index so each button's lambda passes its own position.
                mLeftButtonArray[index].onClick.AddListener(() => HandleHitstoryItemShowEvent(index));
            }
        }

        void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);

            mCloseButton = null;

            mMaskButton.onClick.RemoveListener(HandleCloseEvent);

            mMaskButton = null;

            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                int index = i;

                // The lambdas were not stored, so every listener is cleared instead of removing
                // them one by one.
                mLeftButtonArray[index].onClick.RemoveAllListeners();
                mLeftButtonArray[index] = null;
            }

            mLeftButtonArray = null;
        }

        /// <summary>
        /// Shows one left button per entry, up to the array's length, and hides the rest. The
        /// scroll content is sized to button height times the larger of the entry count and 10. For
        /// example, with a 60-unit button and 14 entries the height is 840 and the y position is
        /// -420; with 10 or fewer entries the height is fixed at 600.
        /// </summary>
        void CreateItemButton()
        {
            if (historyItemsLst != null && historyItemsLst.Count > 0)
            {
                for (int i = 0; i < mLeftButtonArray.Length; i++)
                {
                    if (i < historyItemsLst.Count)
                    {
                        mLeftButtonArray[i].gameObject.SetActive(true);
                        mLeftButtonArray[i].GetComponentInChildren<Text>().text = historyItemsLst[i].Tipe;
                    }
                    else
                    {
                        mLeftButtonArray[i].gameObject.SetActive(false);
                    }
                }

                if (historyItemsLst.Count > 10)
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * historyItemsLst.Count);
                    mContenRect.anchoredPosition = new Vector2(0, -mContenRect.sizeDelta.y / 2);
                }
                else
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * 10);
                    mContenRect.anchoredPosition = new Vector2(0, -mContenRect.sizeDelta.y / 2);
                }
            }
        }

        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
            UGUITools.Pop(UIGame6Config.S_GAME6_HISTORYPAGE);
        }

        void HandleHitstoryItemShowEvent(int i)
        {
            // Guards clicks after a reply with no usable entries.
            if (historyItemsLst.Count == 0)
            {
                return;
            }

            for (int mm = 0; mm < mLeftButtonArray.Length; mm++)
            {
                // Only the clicked button's first child Image is enabled, which marks it as the
                // current entry.
                if (mm == i)
                {
                    mLeftButtonArray[mm].transform.GetChild(0).GetComponent<Image>().enabled = true;
                }
                else
                {
                    mLeftButtonArray[mm].transform.GetChild(0).GetComponent<Image>().enabled = false;
                }
            }

            SetHistoryItem(historyItemsLst[Mathf.Clamp(i, 0, historyItemsLst.Count)]);
        }

        void HandleQueryHistoryEvent(int iEventID, System.Object args)
        {
            // The wait page is closed for every reply, including empty ones.
            UGUITools.Pop(UGUITools.S_WAITPAGE);

            EventArgs_GameHistory historyArgs = (EventArgs_GameHistory)args;
            // The list is replaced before the null check, so a null historyList leaves it empty
            // and later clicks return early.
            historyItemsLst = new List<HistoryItem>();

            if (historyArgs.historyList == null)
            {
                Debug.LogError("empty history");
                return;
            }

            int roomId = 0;
            // Walks the reply backwards, so for input [a,b,c] the items are [c,b,a] and c is shown
            // first.
            for (int i = historyArgs.historyList.Count - 1; i >= 0; i--)
            {
                Poker7Proto.GameHistory gh = JsonUtility.FromJson<Poker7Proto.GameHistory>(historyArgs.historyList[i]);
                // After the loop this holds the room id of historyList[0].
                roomId = gh.roomId;
                // The date treats gh.time as seconds after 1970-01-01, adds a fixed seven hours
                // and formats it as day-month-year and hour:minute. For example, time 0 gives
                // "01-01-1970    07:00".
                historyItemsLst.Add(new HistoryItem()
                {
                    Periode = gh.uniqueId,
                    Tipe = gh.tipe,
                    PlayerName = gh.name,
                    Bet = gh.bet,
                    Score = gh.score,
                    Card = gh.cardList,
                    KeyCard = gh.ShowKeyCard,
                    Date = new DateTime(1970, 1, 1).AddSeconds(gh.time).AddHours(7).ToString("dd-MM-yyyy    HH:mm"),
                });
            }

            if (historyItemsLst.Count == 0)
            {
                return;
            }

            // Replaces the id set in OpenHistoryPage with the one from the reply.
            mHistoryIdText.text = roomId.ToString().PadLeft(3, '0');

            CreateItemButton();
            HandleHitstoryItemShowEvent(0);

            // Panels are shown only after the buttons and the first entry have been filled.
            mLeftRootObj.SetActive(true);
            mRightRootObj.SetActive(true);
        }
    }
}
