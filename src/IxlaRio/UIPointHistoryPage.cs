/*
 * Shows the player's past hands for one game. OpenHistoryPage hides both panels, subscribes to the
 * history-query event and sends the query. HandleQueryHistoryEvent stores the returned JSON
 * records in reverse order, fills one list item per record and selects the first. A selection,
 * made there or by clicking a list item, runs SetPageShow, which parses that record and draws its
 * table. It uses the 3D controller when one is assigned and otherwise the 2D seat layout built by
 * InitTable and SetChair. mHistoryList holds the raw records by list position, and playerList maps
 * a chair id to its seat widget.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using ClientProto;
using DominoProto;

namespace IxlaRio
{
    /// <summary>
    /// 历史
    /// </summary>
    public class UIPointHistoryPage : MonoBehaviour
    {
        /// <summary>
        /// Optional 3D table; when it is null, SetPageShow falls back to the 2D seats in
        /// mGame5PlayerArray.
        /// </summary>
        [SerializeField]
        private Point3DController m_3DCtr;
        /// <summary>
        /// Both panels stay hidden from OpenHistoryPage until at least one history record arrives.
        /// </summary>
        [SerializeField]
        private GameObject mLeftRoot;
        [SerializeField]
        private GameObject mRightRoot;
        [SerializeField]
        private UIPointHistoryPageItem[] mHistoryPageItemArray;
        [SerializeField]
        private UIPointPlayer[] mGame5PlayerArray;

        [SerializeField]
        private GameObject mTable;
        /// <summary>
        /// InitTable moves each of these objects onto the five- or seven-seat anchor transforms and
        /// shows the first roomCount of them.
        /// </summary>
        [SerializeField]
        private GameObject[] mTableNumGo;
        [SerializeField]
        private Transform[] numFiveTrans;
        [SerializeField]
        private Transform[] numSevenTrans;

        /// <summary>
        /// Seat labels, indexed like mGame5PlayerArray; SetChair writes each occupied slot's
        /// 1-based chair number.
        /// </summary>
        [SerializeField]
        private Text[] mTableNum;
        [SerializeField]
        private Text mUniqueIdText;
        [SerializeField]
        private Text mTableType;
        [SerializeField]
        private Text mTableChips;
        [SerializeField]
        private Text mJackpotValue;

        [SerializeField]
        private Button mCloseButton;

        private int mMaxTableNum = 7;
        /// <summary>
        /// Raw JSON records, index-aligned with mHistoryPageItemArray after HandleQueryHistoryEvent
        /// fills them.
        /// </summary>
        private List<string> mHistoryList = new List<string>();
        /// <summary>
        /// Seat widgets indexed by chair id, rebuilt by SetChair for each shown record.
        /// </summary>
        private List<UIPointPlayer> playerList = new List<UIPointPlayer>();
        /// <summary>
        /// The click delegates are kept so OnDisable can remove exactly the instances that OnEnable
        /// added.
        /// </summary>
        private UnityAction[] mHistoryItemActions;

        void OnDestroy()
        {
            mLeftRoot = null;
            mRightRoot = null;
            // The unsubscribe is skipped when no notifier instance is returned.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
            }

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

        void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mHistoryItemActions = new UnityAction[mHistoryPageItemArray.Length];
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                // Copies the loop variable so each closure keeps its own index; capturing i
                // directly would give every handler the final value of the loop.
                int index = i;
                mHistoryItemActions[i] = () => { HandleHistoryItemEvent(mHistoryPageItemArray[index].gameObject); };
                mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.AddListener(mHistoryItemActions[i]);
            }
        }

        void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            if (mHistoryItemActions != null)
            {
                // Bounded by both arrays, so a change in the item count between enable and disable
                // cannot index past either one.
                for (int i = 0; i < mHistoryPageItemArray.Length && i < mHistoryItemActions.Length; i++)
                {
                    mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(mHistoryItemActions[i]);
                }
                mHistoryItemActions = null;
            }
        }

        #region Public methods
        /// <summary>
        /// 打开主界面
        /// </summary>
        public void OpenHistoryPage()
        {
            mLeftRoot.SetActive(false);
            mRightRoot.SetActive(false);
            // Removing the handler before adding it keeps a single subscription when the page is
            // opened more than once.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_HISTORY, HandleQueryHistoryEvent);

            // The matching pop happens when the reply arrives: HandleQueryHistoryEvent pops
            // S_WAITPAGE.
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

            ClientProto.CS_CMD_QUERY_GAMEHISTORY cmd = new ClientProto.CS_CMD_QUERY_GAMEHISTORY();
            cmd.cmd = (int)ClientProto.command.CMD_QUERY_GAMEHISTORY;
            // The query always asks for game id "5", given as a fixed string.
            cmd.gameid = "5";
            string stringData = JsonUtility.ToJson(cmd);
            NetworkManager.Send(stringData, false);

            print("history page send to server: " + Time.realtimeSinceStartup);
        }

        #endregion

        #region Private methods
        /// <summary>
        /// 设置页面的信息
        /// </summary>
        private void SetPageShow(int index)
        {
            // Leaves exactly one item highlighted, the one at index.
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

            // index must be valid in mHistoryList; the record is parsed again on every selection
            // rather than cached.
            TexaspokerProto.GameHistory gameHistory = JsonUtility.FromJson<TexaspokerProto.GameHistory>(mHistoryList[index]);
            int iMaxPlayer = gameHistory.mxPlayer;
            int selfChair = gameHistory.selfChair;

            // The header shows a localized prefix plus uniqueId, the room type name plus roomId,
            // and the small blind formatted by MoneyConvert.GetKg.
            mUniqueIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_HISTORY_ROOMID_PRE) + gameHistory.uniqueId;
            mTableType.text = GetRoomType((ClientProto.enRoomType)gameHistory.roomType) + " " + gameHistory.roomId;
            mTableChips.text = MoneyConvert.GetKg(gameHistory.smallBlindCount);
            // The jackpot line is visible only when JackPot is positive.
            if (gameHistory.JackPot > 0)
            {
                mJackpotValue.gameObject.SetActive(true);
                mJackpotValue.text = "Bought Jackpot : " + gameHistory.JackPot;
            }
            else
            {
                mJackpotValue.gameObject.SetActive(false);
            }

            if (m_3DCtr != null)
            {
                m_3DCtr.Init(iMaxPlayer);

                m_3DCtr.SetHistoryTableType(iMaxPlayer);
                m_3DCtr.ClearResultForHis();

                // Rotates the chairs so the viewer's own chair comes first. For example, with
                // iMaxPlayer 5 and selfChair 2, iRealIndex is 3; selfChair 0 needs no rotation.
                int iRealIndex = 0;
                if (selfChair == 0)
                    iRealIndex = 0;
                else
                    iRealIndex = iMaxPlayer - selfChair;
                m_3DCtr.SetByChair(iRealIndex);
                for (int i = 0; i < gameHistory.memList.Length; i++)
                {
                    m_3DCtr.SetChairHistoryInfo(gameHistory.memList[i]);
                }
                m_3DCtr.SetDShow(gameHistory.Button, false);
            }
            else
            {
                // The 2D layout has only five- and seven-seat tables, so a count up to 5 uses five
                // seats and anything larger uses seven.
                InitTable(iMaxPlayer <= 5 ? 5 : 7);
                SetChair(iMaxPlayer, selfChair);
                if (gameHistory.memList != null)
                {
                    for (int i = 0; i < gameHistory.memList.Length; i++)
                    {
                        // playerList is indexed by chair id, so each member lands on its rotated
                        // seat, and iChairId must be below playerList.Count. The second argument
                        // is true only for the member in the Button chair.
                        playerList[gameHistory.memList[i].iChairId].SetHistoryItem(gameHistory.memList[i], gameHistory.memList[i].iChairId == gameHistory.Button, true);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a room type to its localized tab name; a value not listed in the switch returns an
        /// empty string.
        /// </summary>
        string GetRoomType(ClientProto.enRoomType roomType)
        {
            string roomtypeString = string.Empty;
            switch (roomType)
            {
                case ClientProto.enRoomType.enRoomType_Smallest:
                    roomtypeString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                    break;
                case ClientProto.enRoomType.enRoomType_Small:
                    roomtypeString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                    break;
                case ClientProto.enRoomType.enRoomType_Medium:
                    roomtypeString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                    break;
                case ClientProto.enRoomType.enRoomType_Large:
                    roomtypeString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                    break;
                case ClientProto.enRoomType.enRoomType_VIP:
                    roomtypeString = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                    break;
            }
            return roomtypeString;
        }

        /// <summary>
        /// Switches the table art and the seat anchors between the five- and seven-seat layouts.
        /// This page passes only 5 or 7. Other counts fall to the seven-seat layout with an error
        /// log, and both loops still run to roomCount. The seat and anchor arrays therefore need at
        /// least roomCount entries.
        /// </summary>
        private void InitTable(int roomCount)
        {
            mMaxTableNum = 0;
            int len = roomCount;
            Transform[] tableNumTrans;
            switch (roomCount)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    tableNumTrans = numFiveTrans;
                    // The Image on mTable is the seven-seat art and the child "TableImage5" is the
                    // five-seat art; each case enables exactly one of them.
                    mTable.GetComponent<Image>().enabled = false;
                    mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = true;
                    len = 5;
                    break;
                case 6:
                case 7:
                    tableNumTrans = numSevenTrans;
                    mTable.GetComponent<Image>().enabled = true;
                    mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                    len = 7;
                    break;
                default:
                    tableNumTrans = numSevenTrans;
                    mTable.GetComponent<Image>().enabled = true;
                    mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                    Debug.LogError("error player count form server : " + roomCount);
                    break;
            }

            // InitLocalPosition receives len, which is 5 or 7 for the listed cases; in the default
            // case it stays equal to roomCount.
            for (int i = 0; i < roomCount; i++)
            {
                if (mTableNumGo[i] != null)
                {
                    mTableNumGo[i].transform.position = tableNumTrans[i].position;
                    mTableNumGo[i].SetActive(true);
                }
                else
                {
                    Debug.LogError("error table num counts ." + i);
                }

                if (mGame5PlayerArray[i] != null)
                {
                    mGame5PlayerArray[i].InitLocalPosition(-1, len);
                }
                else
                {
                    Debug.LogError("error player array : " + i);
                }
            }
            // Labels past roomCount are hidden, so a switch from seven seats to five leaves no
            // stale markers.
            for (int i = roomCount; i < mTableNumGo.Length; i++)
            {
                mTableNumGo[i].SetActive(false);
            }
        }

        /// <summary>
        /// Builds playerList so that playerList[chair] is open slot (chair − selfChair) mod
        /// iMaxPlayer. For example, with iMaxPlayer 5 and selfChair 2, chairs 2, 3, 4, 0 and 1 take
        /// open slots 0 to 4, which puts the viewer's chair in slot 0.
        /// </summary>
        private void SetChair(int iMaxPlayer, int selfChair)
        {
            int iRealIndex = 0;
            if (selfChair == 0)
                iRealIndex = 0;
            else
                iRealIndex = iMaxPlayer - selfChair;
            for (int i = 0; i < mGame5PlayerArray.Length; i++)
            {
                if (RootForIxlaRio.mSetOpenSet[iMaxPlayer, i] == 1)
                    mGame5PlayerArray[i].gameObject.SetActive(true);
                else
                    mGame5PlayerArray[i].gameObject.SetActive(false);
            }

            playerList.Clear();
            for (int i = iRealIndex; i < iMaxPlayer; i++)
            {
                playerList.Add(GetUIGamePlayerByChair(i, iMaxPlayer));
            }
            for (int i = 0; i < iRealIndex; i++)
            {
                playerList.Add(GetUIGamePlayerByChair(i, iMaxPlayer));
            }
            // All labels are cleared first. Each widget in playerList is then found in
            // mGame5PlayerArray and labelled with its chair id + 1; in the example above, open
            // slot 0 shows "3".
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
                if (index >= 0)
                {
                    mTableNum[index].gameObject.SetActive(true);
                    mTableNum[index].text = (i + 1).ToString();
                }
            }

        }
        /// <summary>
        /// Returns the iChair-th slot, counted from 0, among the slots that mSetOpenSet marks open
        /// for iMaxPlayer. For example, if slots 0, 2 and 3 are open, chair 1 returns slot 2. A
        /// chair beyond the open count logs an error and returns null.
        /// </summary>
        public UIPointPlayer GetUIGamePlayerByChair(int iChair, int iMaxPlayer)
        {
            int iIndex = 0;

            for (int i = 0; i < mGame5PlayerArray.Length; i++)
            {
                if (RootForIxlaRio.mSetOpenSet[iMaxPlayer, i] == 1)
                {
                    if (iChair == iIndex)
                    {
                        return mGame5PlayerArray[i];
                    }

                    ++iIndex;
                }
            }
            Debug.LogError("收到比实际大的iChairId:" + iChair + " MaxPlayer:" + iMaxPlayer);
            return null;
            
        }
        #endregion

        #region Event handle
        private void HandleCloseEvent()
        {
            Debug.Log("关闭历史");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_HISTORYPAGE);
        }
        private void HandleQueryHistoryEvent(int iEventID, System.Object args)
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
            print("history page get from server time : " + Time.realtimeSinceStartup);
            // args must be an EventArgs_GameHistory; the cast throws otherwise.
            EventArgs_GameHistory gameHistoy = (EventArgs_GameHistory)args;
            mHistoryList.Clear();
            if (gameHistoy.historyList != null)
            {
                // Copies the server list back to front, so its last record goes to list position 0
                // and is the one selected first.
                for (int i = gameHistoy.historyList.Count - 1; i >= 0; i--)
                {
                    mHistoryList.Add(gameHistoy.historyList[i]);
                }
            }
            // With no records, both panels stay hidden and the list items keep whatever they
            // showed before.
            if (mHistoryList.Count > 0)
            {
                for (int i = 0; i < mHistoryPageItemArray.Length; i++)
                {
                    // Records beyond the item count stay in mHistoryList but get no list item.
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
                SetPageShow(0);
                mLeftRoot.SetActive(true);
                mRightRoot.SetActive(true);
            }

            print("history page open over time : " + Time.realtimeSinceStartup);
        }
        private void HandleHistoryItemEvent(GameObject obj)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // The clicked item's name must parse as an int, since int.Parse throws otherwise. It
            // must also match the item's position in both mHistoryPageItemArray and mHistoryList.
            int index = int.Parse(obj.name);
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                mHistoryPageItemArray[i].UnSelected();
            }
            mHistoryPageItemArray[index].Selected();
            SetPageShow(index);
        }

        #endregion
    }
}
