/*
 * Shows the player's Game 5 hand history. OpenHistoryPage hides both panels, subscribes to the
 * history reply event and sends a query for this game's id. HandleQueryHistoryEvent stores the
 * returned JSON strings in reverse order, fills one list item per record and selects the first.
 * Selecting an entry, by click or by that first call, parses its GameHistory record and rebuilds
 * the right-hand table. InitTable lays out a five- or seven-seat table, SetChair maps chair
 * numbers to seat widgets so the player's own chair comes first, and each member is then drawn
 * into its seat.
 */
using TexaspokerProto;
using DominoProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5HistoryPage : MonoBehaviour
    {
        [SerializeField] GameObject mLeftRoot;
        [SerializeField] GameObject mRightRoot;
        [SerializeField] UIGame5HistoryPageItem[] mHistoryPageItemArray;
        [SerializeField] UIGame5Player[] mGame5PlayerArray;
        [SerializeField] GameObject mTable;
        [SerializeField] GameObject[] mTableNumGo;
        [SerializeField] Transform[] numFiveTrans;
        [SerializeField] Transform[] numSevenTrans;
        [SerializeField] Text[] mTableNum;
        [SerializeField] Text mUniqueIdText;
        [SerializeField] Text mTableType;
        [SerializeField] Text mTableChips;
        [SerializeField] Text mJackpotValue;
        [SerializeField] Button mCloseButton;

        private int mMaxTableNum = 7;
        /// <summary>
        /// History records as raw JSON strings, in the reverse of the order the server sent them;
        /// entry i feeds list item i and is parsed again each time it is selected.
        /// </summary>
        private List<string> mHistoryList = new List<string>();
        /// <summary>
        /// Seat widgets ordered by chair number for the selected record, rebuilt by SetChair and
        /// indexed directly by a member's iChairId.
        /// </summary>
        private List<UIGame5Player> playerList = new List<UIGame5Player>();
        /// <summary>
        /// One click handler per list item, kept so OnDisable can remove the same delegate
        /// instances OnEnable added; a newly built lambda would not match them.
        /// </summary>
        private UnityEngine.Events.UnityAction[] mItemClickActions;

        private void OnDestroy()
        {
            mLeftRoot = null;
            mRightRoot = null;

            // The reply handler stays subscribed after a reply arrives, so this is where it is
            // finally removed.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
                GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY,
                    new EventNotify(HandleQueryHistoryEvent));

            mHistoryPageItemArray = null;
            mGame5PlayerArray = null;
            mTable = null;
            mTableNumGo = null;
            numFiveTrans = null;
            numSevenTrans = null;
            mTableNum = null;
            mUniqueIdText = null;
            mJackpotValue = null;
            mCloseButton = null;
            mHistoryList = null;
            playerList = null;
            mTableType = null;
            mTableChips = null;
        }


        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            // Handlers are rebuilt on every enable; index is copied per iteration so each lambda
            // reports its own item rather than the final loop value.
            mItemClickActions = new UnityEngine.Events.UnityAction[mHistoryPageItemArray.Length];
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                int index = i;
                mItemClickActions[i] = () =>
                {
                    HandleHistoryItemEvent(mHistoryPageItemArray[index].gameObject);
                };
                mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.AddListener(mItemClickActions[i]);
            }
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            // Null when OnDisable runs without a matching OnEnable.
            if (mItemClickActions == null)
            {
                return;
            }
            for (int i = 0;i< mHistoryPageItemArray.Length && i < mItemClickActions.Length;i++)
            {
                mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(mItemClickActions[i]);
            }
            mItemClickActions = null;
        }

        public void OpenHistoryPage()
        {
            // Both panels stay hidden until a non-empty reply arrives; an empty history leaves
            // them hidden.
            mLeftRoot.SetActive(false);
            mRightRoot.SetActive(false);
            // Removing then adding keeps a single registration across repeated opens, since both
            // EventNotify instances wrap the same method on this object and compare equal as
            // delegates.
            GlobalEventNotify.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY,
                new EventNotify(HandleQueryHistoryEvent));
            GlobalEventNotify.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY,
                new EventNotify(HandleQueryHistoryEvent));

            // The network page is pushed here; the reply handler pops it.
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            ClientProto.CS_CMD_QUERY_GAMEHISTORY pak = new ClientProto.CS_CMD_QUERY_GAMEHISTORY();
            pak.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY;
            // The game id is sent as the enum's integer value written as a string.
            pak.gameid = ((int)EnGameNameType.NAME_TYPE_FIVE).ToString();
            string sendContent = JsonUtility.ToJson(pak);
            NetworkManager.Send(sendContent, false);
            print("history page send to server: "+ Time.realtimeSinceStartup);
        }

        void SetPageShow(int index)
        {
            // Exactly one item, the one at index, shows its selection mark.
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i != index)
                {
                    mHistoryPageItemArray[i].UnSelected();
                }
                else
                {
                    mHistoryPageItemArray[i].Selected();
                }
            }

            // Precondition: index < mHistoryList.Count; the record is re-parsed from JSON on every
            // selection.
            GameHistory historyItemData = JsonUtility.FromJson<GameHistory>(mHistoryList[index]);
            int iMaxPlayer = historyItemData.mxPlayer;
            int selfChair = historyItemData.selfChair;

            mUniqueIdText.text =LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_HISTORY_ROOMID_PRE) + historyItemData.uniqueId; 
            mTableType.text = GetRoomType((ClientProto.enRoomType)historyItemData.roomType)+" " +historyItemData.roomId;
            mTableChips.text = MoneyConvert.GetKg(historyItemData.smallBlindCount);
            // The jackpot line appears only for a positive JackPot value.
            if (historyItemData.JackPot > 0)
            {
                mJackpotValue.gameObject.SetActive(true);
                mJackpotValue.text = "Bought Jackpot : " + historyItemData.JackPot;
            }
            else
            {
                mJackpotValue.gameObject.SetActive(false);
            }
            // Any mxPlayer up to 5 uses the five-seat table, anything larger the seven-seat one.
            InitTable(iMaxPlayer <= 5 ? 5 : 7);
            // Must run before the member loop, because it rebuilds playerList, which that loop
            // indexes by chair.
            SetChair(iMaxPlayer, selfChair);
            hisMemberInfo[] memList = historyItemData.memList;
            if (memList != null)
            {
                for (int i = 0; i < memList.Length; i++)
                {
                    // Each member goes to the seat widget for its own chair; the flag is true for
                    // the member whose chair equals the record's Button field. An iChairId at or
                    // past playerList.Count throws.
                    playerList[memList[i].iChairId].SetHistoryItem(memList[i], memList[i].iChairId == historyItemData.Button, true);
                }
            }
        }

        string GetRoomType(ClientProto.enRoomType roomType)
        {
            // Room types not listed below yield an empty string, so the label shows only the room
            // id.
            string roomTypeStr = string.Empty;
            switch (roomType)
            {
                case ClientProto.enRoomType.enRoomType_Smallest:
                    roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                    break;
                case ClientProto.enRoomType.enRoomType_Small:
                    roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                    break;
                case ClientProto.enRoomType.enRoomType_Medium:
                    roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                    break;
                case ClientProto.enRoomType.enRoomType_Large:
                    roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                    break;
                case ClientProto.enRoomType.enRoomType_VIP:
                    roomTypeStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                    break;                    
            }
            return roomTypeStr;
        }

        /// <summary>
        /// Switches the table art and seat-number positions between the five- and seven-seat
        /// layouts, then shows the table numbers and initialises the seat positions for the first
        /// roomCount slots. Counts outside 1 to 7 are logged and drawn with the seven-seat layout,
        /// with res left at the raw count; SetPageShow passes only 5 or 7.
        /// </summary>
        void InitTable(int roomCount)
        {
            mMaxTableNum = 0;
            int res = roomCount;
            Transform[] numTrans;
            switch (roomCount)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    numTrans = numFiveTrans;
                    mTable.GetComponent<UnityEngine.UI.Image>().enabled = false;
                    mTable.transform.Find("TableImage5").GetComponent<UnityEngine.UI.Image>().enabled = true;
                    res = 5;
                    break;
                case 6:
                case 7:
                    numTrans = numSevenTrans;
                    mTable.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    mTable.transform.Find("TableImage5").GetComponent<UnityEngine.UI.Image>().enabled = false;
                    res = 7;
                    break;
                default:
                    numTrans = numSevenTrans;
                    mTable.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    mTable.transform.Find("TableImage5").GetComponent<UnityEngine.UI.Image>().enabled = false;
                    UnityEngine.Debug.LogError("error player count form server : " + roomCount);
                    break;
            }

            // Preconditions: mTableNumGo, mGame5PlayerArray and the chosen position array each
            // have at least roomCount entries.
            for (int i = 0; i < roomCount; i++)
            {
                if (mTableNumGo[i] != null)
                {
                    mTableNumGo[i].transform.position = numTrans[i].position;
                    mTableNumGo[i].SetActive(true);
                }
                else
                {
                    UnityEngine.Debug.LogError("error table num counts ." + i);
                }

                if (mGame5PlayerArray[i] != null)
                {
                    // Every seat is placed with -1 and the layout size res.
                    mGame5PlayerArray[i].InitLocalPosition(-1, res);
                }
                else
                {
                    UnityEngine.Debug.LogError("error player array : " + i);
                }
            }

            // Table numbers beyond the layout are hidden, e.g. slots 5 and 6 on a five-seat table
            // with seven number objects.
            for (int i = roomCount; i < mTableNumGo.Length; i++)
            {
                mTableNumGo[i].SetActive(false);
            }
        }

        /// <summary>
        /// Shows only the seat widgets that UIGame5Root.mSetOpenSet marks with 1 for this table
        /// size, then builds playerList as a rotation of those open seats so the own chair maps to
        /// the first open seat. Example: iMaxPlayer 5 and selfChair 2 give loopCount 3, so
        /// playerList holds open seats 3, 4, 0, 1, 2 in that order; chair 2 then lands on open seat
        /// 0, and any chair c on open seat (c + 3) % 5.
        /// </summary>
        private void SetChair(int iMaxPlayer, int selfChair)
        {
            // selfChair 0 needs no rotation.
            int loopCount = selfChair == 0 ? 0 : iMaxPlayer - selfChair;
            for (int i = 0;  i < mGame5PlayerArray.Length; i++)
            {
                if (UIGame5Root.mSetOpenSet[iMaxPlayer, i] == 1)
                {
                    mGame5PlayerArray[i].gameObject.SetActive(true);
                }
                else
                {
                    mGame5PlayerArray[i].gameObject.SetActive(false);
                }
            }

            playerList.Clear();
            for (int i = loopCount; i < iMaxPlayer; i++)
            {
                playerList.Add(GetUIGamePlayerByChair(i, iMaxPlayer));
            }
            for (int i = 0; i < loopCount; i++)
            {
                playerList.Add(GetUIGamePlayerByChair(i, iMaxPlayer));
            }

            // All seat numbers are hidden first; each seat in playerList is then labelled with its
            // chair number plus one, at the position that seat has in mGame5PlayerArray.
            for (int i = 0; i < mTableNum.Length; i++)
            {
                mTableNum[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < playerList.Count; i++)
            {
                int index = -1;
                for (int j = 0; j < mGame5PlayerArray.Length; j++)
                {
                    if (playerList[i] == mGame5PlayerArray[j])
                    {
                        index = j;
                        break;
                    }
                }

                // A null entry from GetUIGamePlayerByChair matches no widget, leaves index at -1
                // and gets no label.
                if (index >= 0)
                {
                    mTableNum[index].gameObject.SetActive(true);
                    mTableNum[index].text = (i + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Returns the widget for the iChair-th open seat, counting only slots marked 1 in
        /// mSetOpenSet for this table size; e.g. with slots 0, 2 and 4 open, chair 1 returns widget
        /// 2. A chair past the last open seat logs an error and returns null.
        /// </summary>
        public UIGame5Player GetUIGamePlayerByChair(int iChair, int iMaxPlayer)
        {
            int UIGamePlayerIndex = 0;//一个循环结束加一  
            for (int i = 0; i < mGame5PlayerArray.Length; i++)
            {
                if (UIGame5Root.mSetOpenSet[iMaxPlayer, i] == 1)
                {
                    if (iChair == UIGamePlayerIndex)
                    {
                        return mGame5PlayerArray[i];
                    }
                    UIGamePlayerIndex++;

                }
            }
            UnityEngine.Debug.LogError("收到比实际大的iChairId:" + iChair + " MaxPlayer:" + iMaxPlayer);
            return null;
        }

        private void HandleCloseEvent()
        {
            print("关闭历史");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            UGUITools.Pop(UGUITools.S_GAME5_HISTORYPAGE);
        }

        void HandleQueryHistoryEvent(int iEventID, object args)
        {
            // Closes the network page pushed by OpenHistoryPage.
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            print("history page get from server time : " + Time.realtimeSinceStartup);
            // The cast throws if args is not an EventArgs_GameHistory.
            EventArgs_GameHistory tempArgs = (EventArgs_GameHistory)args;
            mHistoryList.Clear();
            if (tempArgs.historyList != null)
            {
                // Copies in reverse, so the server's last entry becomes item 0 and is shown first;
                // a null list counts as empty.
                for (int i = tempArgs.historyList.Count - 1; i >= 0; i--)
                {
                    mHistoryList.Add(tempArgs.historyList[i]);
                }
            }

            if (mHistoryList.Count > 0)
            {
                // Items beyond the record count are hidden; records beyond the item count get no
                // item.
                for (int i = 0; i < mHistoryPageItemArray.Length; i++)
                {
                    if (i < mHistoryList.Count)
                    {
                        mHistoryPageItemArray[i].gameObject.SetActive(true);
                        mHistoryPageItemArray[i].SetDisplay(mHistoryList[i]);
                    }
                    else
                    {
                        mHistoryPageItemArray[i].gameObject.SetActive(false);
                    }
                }
                // Page 0 is drawn before the panels are made visible.
                SetPageShow(0);
                mLeftRoot.SetActive(true);
                mRightRoot.SetActive(true);
            }
            print("history page open over time : " + Time.realtimeSinceStartup);
        }

        void HandleHistoryItemEvent(GameObject obj)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // Item GameObjects must be named with their array index, e.g. "3"; any other name
            // makes int.Parse throw.
            int index = int.Parse(obj.name);
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                mHistoryPageItemArray[i].UnSelected();
            }
            mHistoryPageItemArray[index].Selected();
            SetPageShow(index);
        }
    }
}
