/*
 * Runs a 3D card table scene. It maps server chair ids onto a fixed set of scene seats, then
 * deals, collects and reveals cards, moves chip piles between each seat's hand, its bet pile and
 * the central pool stacks, and places the D marker. Init, or SetHistoryTableType for replay, must
 * run first, because it chooses the open scene seats and builds the per-seat arrays that every
 * other method indexes. Public calls pass chair ids through CheckForChairID, which bounds-checks
 * them and translates them through _chair2ItemMap, a map that SetByChair rotates.
 * GetChipsLstAndMesh splits a chip amount into heaps of denomination meshes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;

namespace IxlaRio
{
    /// <summary>
    /// Per-seat state lives in private arrays indexed by item index, from 0 to _tableMaxCapacity-1.
    /// The serialized m_* seat arrays are indexed by scene slot instead. Init reads
    /// m_PlayerInfoItems, m_PlayerChipsItems and m_SendChipsItems at the same slot index as
    /// m_CardItems, so each of them needs at least as many entries.
    /// </summary>
    internal sealed class Point3DController : MonoBehaviour
    {
        [Header("Card")]
        [SerializeField]
        private Mesh[] m_CardMesh = new Mesh[1];

        /// <summary>
        /// Slot 0 is treated specially when dealing. It is the only item that receives ConfuseCard
        /// with the card list, and the only one whose deal can carry the card-list flag.
        /// </summary>
        [SerializeField]
        private Point3DCard[] m_CardItems;

        [SerializeField]
        private Transform m_MidCardTF;

        [Header("Chips")]
        [SerializeField]
        private Mesh[] m_ChipsMesh = new Mesh[1];

        [SerializeField]
        private Point3DChips[] m_PlayerChipsItems;

        [SerializeField]
        private Point3DChips[] m_SendChipsItems;

        [SerializeField]
        private Point3DChips[] m_PoolChipsItems;

        [Header("Chair")]
        [SerializeField]
        private Point3DPlayerInfo[] m_PlayerInfoItems;

        [Header("Text In Table")]
        [SerializeField]
        private TextMesh m_TableChipPoolCountText;

        [Header("D in table")]
        [SerializeField]
        private GameObject m_DGo;

        //Gameobect only for show the fly card, just a fake show.
        [SerializeField]
        private GameObject[] m_FakeCardInMid;

        [Header("Card point in table")]
        [SerializeField]
        private Material m_RedMaterial;

        [SerializeField]
        private Material m_GreenMaterial;

        /// <summary>
        /// Filled in scene-slot order, with open slots only, so item index i is the i-th open slot
        /// rather than scene slot i.
        /// </summary>
        private Point3DCard[] _playerCardByChairId;
        private PlayerChips[] _playerChips;

        private Point3DChips[] _tableChips;

        private Point3DPlayerInfo[] _playerInfo;

        /// <summary>
        /// Number of fake middle cards currently counted as shown. ShowFakeCard raises it and
        /// HideFakeCard lowers it, and ShowFakeCard caps it at _curFakeCardInMidMaxCount, which
        /// Init sets to four per seat.
        /// </summary>
        private int _curFakeCardInMidShowCount;
        private int _curFakeCardInMidMaxCount = 0;
        /// <summary>
        /// Mapped item index of the last SetDShow call.
        /// </summary>
        private int _curDIndex;
        /// <summary>
        /// Set straight from tableType. It is both the seat count and the upper bound checked in
        /// CheckForChairID.
        /// </summary>
        private int _tableMaxCapacity;

        //The index of the player's clockwise order, first is the player, then follows in order.
        private int[] _chair2ItemMap;

        /// <summary>
        /// Denominations in ascending order. Index j of this array also selects m_ChipsMesh[j], so
        /// the two arrays run in parallel.
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000,
                                       2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000,
                                       5000000, 10000000, 20000000, 50000000, 100000000, 200000000, 500000000, 1000000000, 2000000000, 5000000000,
                                       10000000000, 20000000000, 50000000000 };
        /// <summary>
        /// Heap i of a chip amount holds at most clip i. The array's length, 3, is also passed as
        /// the height to GetTopWorldPst when aiming chips that fly onto a pile.
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = { 100000, 100000000, 100000000000 };
        /// <summary>
        /// Seconds of delay between consecutive seats when dealing with animation.
        /// </summary>
        private float _CARD_INTERVALS_ = 0.25f;

        /// <summary>
        /// Item indexes whose cards sit in the middle pile, in order of arrival. An item's position
        /// in this list is its slot in that pile.
        /// </summary>
        private List<int> _midCardIndexLst = new List<int>();
        /// <summary>
        /// The running D-marker move. SetDShow kills it before starting a new one.
        /// </summary>
        private Tweener _dFlyTw;

        /// <summary>
        /// Pairs a seat's hand pile with its bet pile. Init hands the controller to both of them.
        /// </summary>
        private struct PlayerChips
        {
            internal Point3DChips handChips;
            internal Point3DChips tableChips;
            internal void Init(Point3DController ctr)
            {
                handChips.Init(ctr);
                tableChips.Init(ctr);
            }
        }

        private void Update()
        {
        }

        /// <summary>
        /// Returns without change for a tableType outside 0–7, when no card items are set, or once
        /// _playerChips exists, so only the first successful call builds the seats. For each scene
        /// slot i, mSetOpenSet[tableType, i] == 1 marks it open. Open slots get consecutive item
        /// indexes and an identity chair map, and the rest are closed. For example, a row starting
        /// 1,0,1 makes slots 0 and 2 become items 0 and 1.
        /// </summary>
        internal void Init(int tableType)
        {
            if (tableType < 0 || tableType >= 8)
            {
                return;
            }
            if (m_CardItems == null)
            {
                return;
            }
            if (_playerChips != null)
            {
                return;
            }
            Debug.Log("-----------------init now-------------" + tableType + " " + Time.time);

            _tableMaxCapacity = tableType;

            // Four fake middle cards per seat: capacity 6 keeps indexes 0–23 and deactivates index
            // 24 onward.
            _curFakeCardInMidMaxCount = _tableMaxCapacity * 4;
            for (int i = _curFakeCardInMidMaxCount; i < m_FakeCardInMid.Length; i++)
            {
                m_FakeCardInMid[i].SetActive(false);
            }

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChips[_tableMaxCapacity];

            int itemIndex = 0;
            int indexInSetOpen = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                indexInSetOpen = RootForIxlaRio.mSetOpenSet[tableType, i];
                if (indexInSetOpen == 1)
                {
                    _playerCardByChairId[itemIndex] = m_CardItems[i];
                    _playerCardByChairId[itemIndex].Init(itemIndex, this);
                    _playerCardByChairId[itemIndex].Open();
                    _chair2ItemMap[itemIndex] = itemIndex;

                    _playerInfo[itemIndex] = m_PlayerInfoItems[i];

                    _playerChips[itemIndex].handChips = m_PlayerChipsItems[i];
                    _playerChips[itemIndex].tableChips = m_SendChipsItems[i];
                    _playerChips[itemIndex].Init(this);

                    itemIndex++;
                }
                else
                {
                    m_CardItems[i].Close();
                    m_PlayerInfoItems[i].Close();
                    m_PlayerChipsItems[i].Close();
                    m_SendChipsItems[i].Close();
                }
            }

            // The pool stacks are set up regardless of table type.
            _tableChips = new Point3DChips[m_PoolChipsItems.Length];
            for (int i = 0; i < m_PoolChipsItems.Length; i++)
            {
                _tableChips[i] = m_PoolChipsItems[i];
                _tableChips[i].Init(this);
            }

            // Collecting without animation registers every item in _midCardIndexLst, giving the
            // middle pile its initial slot order.
            CollectBothCard(false);
        }

        /// <summary>
        /// Picks open seats the same way as Init, but has no run-once guard and does not trim fake
        /// cards or set up pool stacks. It explicitly opens the info, hand pile and bet pile of
        /// each open seat and gives each card item its history index. The per-seat arrays are
        /// replaced on every call.
        /// </summary>
        internal void SetHistoryTableType(int tableType)
        {
            if (tableType < 0 || tableType >= 8)
            {
                return;
            }
            if (m_CardItems == null)
            {
                return;
            }

            _tableMaxCapacity = tableType;

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChips[_tableMaxCapacity];

            int itemIndex = 0;
            int indexInSetOpen = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                indexInSetOpen = RootForIxlaRio.mSetOpenSet[tableType, i];
                if (indexInSetOpen == 1)
                {
                    _playerCardByChairId[itemIndex] = m_CardItems[i];
                    _playerCardByChairId[itemIndex].Init(itemIndex, this);
                    _playerCardByChairId[itemIndex].SetIndexByHistory(itemIndex);
                    _playerCardByChairId[itemIndex].Open();
                    _chair2ItemMap[itemIndex] = itemIndex;

                    _playerInfo[itemIndex] = m_PlayerInfoItems[i];
                    _playerInfo[itemIndex].Open();

                    _playerChips[itemIndex].handChips = m_PlayerChipsItems[i];
                    _playerChips[itemIndex].handChips.Open();
                    _playerChips[itemIndex].tableChips = m_SendChipsItems[i];
                    _playerChips[itemIndex].tableChips.Open();
                    _playerChips[itemIndex].Init(this);

                    itemIndex++;
                }
                else
                {
                    m_CardItems[i].Close();
                    m_PlayerInfoItems[i].Close();
                    m_PlayerChipsItems[i].Close();
                    m_SendChipsItems[i].Close();
                }
            }
            CollectBothCard(false);
        }

        /// <summary>
        /// Clears only the bet piles, keeping the hands. It then lifts the head back mask that
        /// FoldCard sets on every seat.
        /// </summary>
        internal void ResetStatus(bool needCollectCard = true)
        {
            if (needCollectCard)
            {
                CollectBothCard(false);
            }
            ClearChips();
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].SetHeadBackMaskStatus(false);
            }
        }

        /// <summary>
        /// Empties both the hand pile and the bet pile for every seat. Cards are not touched.
        /// </summary>
        internal void ClearCardAndChips()
        {
            for (int i = 0; i < _tableMaxCapacity; i++)
            {
                _playerChips[i].handChips.ClearChips();
                _playerChips[i].tableChips.ClearChips();
            }
        }

        /// <summary>
        /// Walks the whole scene array, closed slots included.
        /// </summary>
        internal void ClearResultForHis()
        {
            for (int i = 0; i < m_PlayerInfoItems.Length; i++)
            {
                m_PlayerInfoItems[i].ClearSpecialWinForHis();
            }
        }

        //-----------Tools For Shurf--------

        //Move the index to the start with [startIndex], meanwhile the start index is player.
        internal void SetByChair(int startIndex)
        {
            // Fills the map by rotation: first positions startIndex to the end, then 0 to
            // startIndex-1. With capacity 5 and startIndex 2 the map is [2,3,4,0,1], so chair 0
            // resolves to item 2. startIndex must lie between 0 and _tableMaxCapacity for the
            // writes to stay inside the map.
            int itemIndex = 0;
            for (int i = startIndex; i < _tableMaxCapacity; i++)
            {
                _chair2ItemMap[itemIndex] = i;
                itemIndex++;
            }

            for (int i = 0; i < startIndex; i++)
            {
                _chair2ItemMap[itemIndex] = i;
                itemIndex++;
            }

            // Logs the resulting map as "2 - 3 - 4 - 0 - 1 - ".
            string iInfoStr = string.Empty;
            for (int i = 0; i < _chair2ItemMap.Length; i++)
            {
                iInfoStr += _chair2ItemMap[i].ToString() + " - ";
            }
            Debug.Log(iInfoStr);
        }

        internal void SetChairStatus(int chairId, TexaspokerProto.ChairStatus chairStatus)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            _playerInfo[chairId].SetChairStatus(chairStatus);
        }

        /// <summary>
        /// effectiveArray is rewritten in place from chair ids to item indexes, so the caller's
        /// array changes too, and invalid chair ids become item 0. isMeNeedShow compares each raw
        /// chair id with the master's real chair id before that entry is mapped, and stops
        /// comparing once it matches.
        /// </summary>
        internal void SendCardWithAni(int[] effectiveArray, int[] cardList, int cardStartIndex, int cardCount,
            int havenSendCard, bool isFirstSend)
        {
            if (effectiveArray == null)
            {
                return;
            }

            bool isMeNeedShow = false;
            for (int i = 0; i < effectiveArray.Length; i++)
            {
                if (!isMeNeedShow)
                {
                    isMeNeedShow = (effectiveArray[i] == LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal());
                }
                if (!CheckForChairID(ref effectiveArray[i]))
                {
                    effectiveArray[i] = 0;
                }
            }

            int sendPlayerCount = effectiveArray.Length;
            float sendInterval = 0;

            // Cards already dealt are laid down without animation, split evenly and rounded up.
            // For example, havenSendCard 5 over 3 seats gives ceil(1.67) = 2 cards each. Those
            // cards are then dropped from the start index and the count.
            if (havenSendCard > 0)
            {
                int preSendCount = Mathf.CeilToInt((float)havenSendCard / (float)effectiveArray.Length);
                for (int i = 0; i < sendPlayerCount; i++)
                {
                    _playerCardByChairId[effectiveArray[i]].SendCard(isFirstSend, cardStartIndex, preSendCount, false, 0, 0, false, false);
                }
                cardStartIndex += preSendCount;
                cardCount -= preSendCount;
            }

            if (cardCount > 0)
            {
                // Each seat starts after the previous one with a fixed delay. With 4 seats the
                // delays are 0, 0.25, 0.5 and 0.75 seconds, and aniTime is 1.0.
                float aniTime = _CARD_INTERVALS_ * effectiveArray.Length;
                for (int i = 0; i < effectiveArray.Length; i++)
                {
                    sendInterval = _CARD_INTERVALS_ * i;
                    // The seventh argument is true only for the item that is scene slot 0, and
                    // only when a non-empty card list was passed.
                    _playerCardByChairId[effectiveArray[i]].SendCard(isFirstSend, cardStartIndex, cardCount, true, sendInterval,
                        aniTime, _playerCardByChairId[effectiveArray[i]] == m_CardItems[0] && cardList != null && cardList.Length > 0,
                        isMeNeedShow);
                }
            }

            // Dealt items leave the middle pile list, which shifts every later item down one slot.
            for (int i = 0; i < effectiveArray.Length; i++)
            {
                RemoveMidCardIndex(effectiveArray[i]);
            }

            if (cardList != null)
            {
                m_CardItems[0].ConfuseCard(cardList);
            }
        }

        internal void SendCardWithoutAni(int chairId, int[] cardList, int cardCount)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            _playerCardByChairId[chairId].SendCardWithoutAni(cardList, cardCount);
        }

        /// <summary>
        /// Each item is given its middle slot (appended if it had none) and the pile position. Only
        /// when the item reports true is its slot released again.
        /// </summary>
        internal void StopSendCard()
        {
            for (int i = 0; i < _playerCardByChairId.Length; i++)
            {
                int cardId = GetMidCardIndex(i);
                if (_playerCardByChairId[i].StopSendCard(cardId, m_MidCardTF.position))
                {
                    RemoveMidCardIndex(i);
                }
            }
        }

        internal void StartXiPai()
        {
            // Hides up to the maximum count of fake cards below the current show count before each
            // item starts its own shuffle.
            HideFakeCard(_curFakeCardInMidMaxCount);
            for (int i = 0; i < _playerCardByChairId.Length; i++)
            {
                _playerCardByChairId[i].StartXipai();
            }
        }

        internal void StopXiPai()
        {
            // Re-activates every fake card up to the per-seat maximum, then gathers all hand cards
            // back into the middle.
            for (int i = 0; i < _curFakeCardInMidMaxCount; i++)
            {
                m_FakeCardInMid[i].SetActive(true);
            }
            CollectBothCard(false);
        }

        internal void OpenCard(int chairId, int[] cardList, bool needAni = false)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            // Closes as many cards as the list holds before opening them, so cardList must not be
            // null.
            _playerCardByChairId[chairId].CloseCard(0, cardList.Length, false);
            _playerCardByChairId[chairId].OpenCard(cardList, needAni);
        }

        internal void OpenLastCard(int chairId, int lastCard, bool needAni = false, bool needFlyLastCard = false, bool isMe = false)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            _playerCardByChairId[chairId].OpenLastCard(lastCard, needAni, needFlyLastCard, isMe);
        }

        internal void FoldCard(int chairID, bool needAni = false)
        {
            if (!CheckForChairID(ref chairID))
            {
                return;
            }
            // Folding sends the cards to the middle pile and darkens the head, which ResetStatus
            // undoes.
            int cardId = GetMidCardIndex(chairID);
            _playerCardByChairId[chairID].CollectCard(cardId, m_MidCardTF.position, needAni);
            _playerInfo[chairID].SetHeadBackMaskStatus(true);
        }

        internal void CollectBothCard(bool needAni)
        {
            // The null check lets this run before any seats exist. Items already in the middle
            // list keep their slot, and new ones are appended in item order.
            if (_playerCardByChairId != null)
            {
                int cardId;
                for (int i = 0; i < _playerCardByChairId.Length; i++)
                {
                    cardId = GetMidCardIndex(i);
                    _playerCardByChairId[i].CollectCard(cardId, m_MidCardTF.position, needAni);
                }
            }
        }

        private int GetMidCardIndex(int itemIndex)
        {
            // Returns the item's existing slot, or appends the item and returns the new last slot.
            // Starting from an empty list, items 2 then 0 get slots 0 and 1.
            int retIndex = _midCardIndexLst.IndexOf(itemIndex);
            if (retIndex == -1)
            {
                retIndex = _midCardIndexLst.Count;
                _midCardIndexLst.Add(itemIndex);
            }
            return retIndex;
        }

        private void RemoveMidCardIndex(int itemIndex)
        {
            if (_midCardIndexLst.Contains(itemIndex))
            {
                _midCardIndexLst.Remove(itemIndex);
            }
        }

        /// <summary>
        /// Example trace: with show count 0, addCount 4 and maximum 16, maxIndex is 4 and minIndex
        /// clamps from -1 to 0. The loop activates indexes 0–2, and the count becomes 4.
        /// </summary>
        internal void ShowFakeCard(int addCount)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }

            int maxIndex = _curFakeCardInMidShowCount + addCount;
            if (maxIndex > _curFakeCardInMidMaxCount)
            {
                maxIndex = _curFakeCardInMidMaxCount;
            }

            int minIndex = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = minIndex; i < maxIndex - 1; i++)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                m_FakeCardInMid[i].SetActive(true);
            }
            _curFakeCardInMidShowCount = maxIndex;
        }

        internal void HideFakeCard(int hideCount)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }
            // Example trace: with show count 4 and hideCount 2, minFake is 2. The loop deactivates
            // indexes 3 and 2, and the count becomes 2. A hideCount above the count stops at 0.
            int minFake = _curFakeCardInMidShowCount - hideCount;
            if (minFake < 0)
            {
                minFake = 0;
            }
            for (int i = _curFakeCardInMidShowCount - 1; i >= minFake; i--)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(false);
            }
            _curFakeCardInMidShowCount = minFake;
        }

        internal void SendFourthCardClick()
        {
            // Sends an empty last-card request as JSON inside a generic game message for the
            // current game id.
            string iJsonStr = JsonUtility.ToJson(new DominoProto.CS_SUBS_SHOW_LAST_CARD());
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, RootForIxlaRio.GetInstance().mGameID, (int)DominoProto.command.SUBS_SHOW_LAST_CARD, iJsonStr);
        }

        //-----------Chips API------------
        internal void ClearChips()
        {
            // Stops every chip animation before emptying the bet piles. Hand piles are kept.
            StopBothChipsTween();
            //---table
            for (int i = 0; i < _playerChips.Length; i++)
            {
                _playerChips[i].tableChips.ClearChips();
            }
        }

        internal void SetPlayerChips(int chairId, long chipsCount)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            // The hand pile is cleared and rebuilt to the exact amount, and the same amount is
            // shown in the player info.
            StopTableTween(chairId);
            _playerChips[chairId].handChips.ClearChips();
            _playerChips[chairId].handChips.SetChips(enChipType.NONE, chipsCount);
            _playerInfo[chairId].SetPlayerChips(chipsCount);
        }

        internal void SetPlayerBet(enChipType chipType, int chairId, long chipsCount)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            StopTableTween(chairId);
            _playerChips[chairId].tableChips.SetChips(chipType, chipsCount);
        }

        internal void SetPlayerBet(DominoProto.enTPBetState chipType, int chairId, long chipsCount)
        {
            // Converts the server bet state with TransformServerType2LocalType and forwards the
            // result to the chip-type overload.
            SetPlayerBet(TransformServerType2LocalType(chipType), chairId, chipsCount);
        }

        internal void PlayerBet(DominoProto.enTPBetState chipType, int chairId, long totalCount, long betCount, bool needAni)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            // chairId is already the mapped item index here, and the completion lambda captures
            // that mapped value.
            StopTableTween(chairId);

            if (betCount > 0)
            {
                // totalCount is the hand total left after the bet. The hand shrinks toward it
                // while chips fly to the top of the seat's bet pile. When the flight completes,
                // the info shows totalCount and betCount is added to the bet pile.
                _playerChips[chairId].handChips.ReduceChips(totalCount, needAni, _playerChips[chairId].tableChips.GetTopWorldPst(_CHIPS_HEAP_CLIP_.Length),
                     (bool back) =>
                     {
                         _playerInfo[chairId].SetPlayerChips(totalCount);
                         _playerChips[chairId].tableChips.AddChips(betCount);
                     });
            }
            else
            {
                // With no positive bet, the bet pile is set directly to betCount under the
                // converted chip type, with no flight.
                _playerChips[chairId].tableChips.SetChips(TransformServerType2LocalType(chipType), betCount);
                _playerInfo[chairId].SetPlayerChips(totalCount);
            }
        }

        internal void SetTableBet(int stackNumber, long chipsCount)
        {
            if (!CheckForStackNumber(stackNumber))
            {
                return;
            }
            _tableChips[stackNumber].StopBothAni();
            _tableChips[stackNumber].SetChips(enChipType.NONE, chipsCount);
        }

        internal void SetTableBetCount(long totalChipsCount)
        {
            if (m_TableChipPoolCountText != null)
            {
                // Pads to nine digits and places commas at fixed positions. For example, 1234567
                // becomes "001234567" and then "001,234,567".
                StringBuilder iTextBuilder = new StringBuilder(totalChipsCount.ToString().PadLeft(9, '0'));
                iTextBuilder.Insert(3, ',');
                iTextBuilder.Insert(7, ',');
                m_TableChipPoolCountText.text = iTextBuilder.ToString();
            }
        }

        internal void CollectBet(int stackNumber, long betCount, bool needAni, Action callBack)
        {
            if (!CheckForStackNumber(stackNumber))
            {
                return;
            }
            // Every seat's bet pile flies to the top of the chosen pool stack.
            StopBothChipsTween();
            bool isHavenCallBack = false;

            // i is fixed at the last index while j walks 0..i, so every seat is covered.
            for (int i = _playerChips.Length - 1, j = 0; j <= i; j++)
            {
                _playerChips[j].tableChips.FoldChips(needAni, _tableChips[stackNumber].GetTopWorldPst(_CHIPS_HEAP_CLIP_.Length), (bool back) =>
                 {
                     // Only the first callback reporting true adds betCount to the stack and
                     // invokes callBack. Later callbacks do nothing.
                     if (back && !isHavenCallBack)
                     {
                         _tableChips[stackNumber].AddChips(betCount);
                         isHavenCallBack = true;
                         if (callBack != null)
                         {
                             callBack();
                         }
                     }
                 });
            }
        }

        internal void PlayerWinChips(int chairId, long winCount, long totalCount, long freeCount, bool needAni)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            // The seat piles are cleared before the pool stacks fly to the winner's hand. The
            // winner's hand and info update once, in the first stack fold callback that runs.
            ClearChips();
            bool isHavenCallBack = false;

            // Every pool stack flies toward the winner's hand. Unlike CollectBet, the first
            // callback applies whatever its argument is.
            for (int i = 0; i < _tableChips.Length; i++)
            {
                _tableChips[i].FoldChips(needAni, _playerChips[chairId].handChips.GetTopWorldPst(_CHIPS_HEAP_CLIP_.Length), (bool back) =>
                 {
                     if (isHavenCallBack)
                     {
                         return;
                     }
                     isHavenCallBack = true;
                     _playerChips[chairId].handChips.AddChips(totalCount);
                     _playerInfo[chairId].SetPlayerWinInfo(totalCount, winCount, freeCount);
                     // Resets the pool counter text to "000,000,000".
                     SetTableBetCount(0);
                 });
            }
        }

        private void StopBothChipsTween()
        {
            for (int i = 0; i < _tableChips.Length; i++)
            {
                _tableChips[i].StopBothAni();
            }
            for (int i = 0; i < _playerChips.Length; i++)
            {
                StopTableTween(i);
            }
        }

        private void StopTableTween(int chairId)
        {
            _playerChips[chairId].handChips.StopBothAni();
            _playerChips[chairId].tableChips.StopBothAni();
        }

        private enChipType TransformServerType2LocalType(DominoProto.enTPBetState type)
        {
            // Server states not listed below, if any, fall back to BIG_BLIND.
            enChipType iRetType = enChipType.BIG_BLIND;
            switch (type)
            {
                case DominoProto.enTPBetState.enTPBetState_ALLIN:
                case DominoProto.enTPBetState.enTPBetState_BET:
                case DominoProto.enTPBetState.enTPBetState_RAISE:
                    iRetType = enChipType.RIASE;
                    break;
                case DominoProto.enTPBetState.enTPBetState_BIGBLIND:
                    iRetType = enChipType.BIG_BLIND;
                    break;
                case DominoProto.enTPBetState.enTPBetState_SMALLBLIND:
                    iRetType = enChipType.MIN_BLIND;
                    break;
                case DominoProto.enTPBetState.enTPBetState_CHECK:
                    iRetType = enChipType.CHECK;
                    break;
                case DominoProto.enTPBetState.enTPBetState_CALL:
                    iRetType = enChipType.CALL;
                    break;
                case DominoProto.enTPBetState.enTPBetState_FOLD:
                    iRetType = enChipType.FOLD;
                    break;
            }
            return iRetType;
        }

        //----------player info.---------
        internal void ClearPlayerInfo(int chairId)
        {
            // CheckForChairID overwrites chairId with the item index, so the original chair id is
            // kept for the info's Init.
            int sourceChairId = chairId;
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            _playerInfo[chairId].Init(sourceChairId);

            _playerChips[chairId].handChips.ClearChips();
            _playerChips[chairId].tableChips.ClearChips();
            int cardId = GetMidCardIndex(chairId);
            // Clears this seat's hand and bet piles and returns its cards to the middle pile
            // without animation.
            _playerCardByChairId[chairId].CollectCard(cardId, m_MidCardTF.position, false);
        }

        internal void InitMode(enPlayerMode playerMode)
        {
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].InitMode(playerMode);
            }
        }

        internal void SetChairInfo(ClientProto.RoomMember playerInfo)
        {
            if (playerInfo == null)
            {
                return;
            }
            // The member's chair and jetton set the seat, and jetton rebuilds the hand pile.
            int chairId = playerInfo.chair;

            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            StopTableTween(chairId);
            _playerChips[chairId].handChips.ClearChips();
            _playerChips[chairId].handChips.SetChips(enChipType.NONE, playerInfo.jetton);
            _playerInfo[chairId].SetPlayerInfo(playerInfo);
        }

        internal void SetChairHistoryInfo(TexaspokerProto.hisMemberInfo hisInfo)
        {
            if (hisInfo == null)
            {
                return;
            }
            int chairID = hisInfo.iChairId;

            if (!CheckForChairID(ref chairID))
            {
                return;
            }
            _playerInfo[chairID].SetHistoryInfo(hisInfo);

            // With no hand cards, or with betState 1, the seat's cards go to the middle pile.
            // Otherwise the recorded cards are laid out without animation.
            if (hisInfo.handCards == null || hisInfo.handCards.Length == 0 || hisInfo.betState == 1)
            {
                _playerCardByChairId[chairID].CollectCard(GetMidCardIndex(chairID), m_MidCardTF.position, false);
            }
            else
            {
                _playerCardByChairId[chairID].SendCardWithoutAni(hisInfo.handCards, hisInfo.handCards.Length);
            }
        }

        //time --> ms
        internal void PlayTimeCutDown(int chairId, int iCurTime, int iTotalTime)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            // Both times are in milliseconds, and iCurTime is the time remaining, as the head mask
            // treats it.
            _playerInfo[chairId].PlayTimeCutDown(iCurTime, iTotalTime);
        }

        internal void CloseTimeCutDownAnimation(int chairId)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            _playerInfo[chairId].CloseTimeCutDownAnimation();
        }

        internal void InitStandUp(int chairId, long jetton)
        {
            int sourceChairId = chairId;
            // SetPlayerBet maps the raw chair id on its own, so it runs before the local mapping.
            // It sets the bet pile to jetton with type NONE.
            SetPlayerBet(enChipType.NONE, chairId, jetton);
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            _playerCardByChairId[chairId].CollectCard(GetMidCardIndex(chairId), m_MidCardTF.position, false);
            _playerChips[chairId].handChips.ClearChips();
            // Re-initialised with the original chair id, then switched to the standing state.
            _playerInfo[chairId].Init(sourceChairId);
            _playerInfo[chairId].PlayerStandUp();
        }

        //---other
        internal void SetDShow(int chairId, bool needAni)
        {
            if (!CheckForChairID(ref chairId))
            {
                return;
            }
            if (m_DGo == null)
            {
                return;
            }

            // Kill(false) stops the previous move without completing it, so its OnComplete never
            // runs and cannot clear the new tween.
            if (_dFlyTw != null)
            {
                _dFlyTw.Kill(false);
            }

            // The target comes from the seat's info. With animation the marker moves there in 0.5
            // s and is snapped there on completion.
            Vector3 willShowPst = _playerInfo[chairId].GetDPosition();
            if (needAni)
            {
                _dFlyTw = m_DGo.transform.DOMove(willShowPst, 0.5f).OnComplete(() =>
                {
                    SetDPosition(willShowPst);
                    _dFlyTw = null;
                });
            }
            else
            {
                SetDPosition(willShowPst);
            }
            _curDIndex = chairId;
        }

        private void SetDPosition(Vector3 willShowPst)
        {
            if (m_DGo != null)
            {
                m_DGo.transform.position = willShowPst;
            }
        }

        private bool CheckForChairID(ref int chairId)
        {
            // Accepts chair ids from 0 to _tableMaxCapacity-1 and replaces them with the mapped
            // item index. Callers then index every per-seat array with the result.
            if (chairId < 0 || chairId >= _tableMaxCapacity)
            {
                return false;
            }

            chairId = _chair2ItemMap[chairId];
            return true;
        }

        private bool CheckForStackNumber(int index)
        {
            // Accepts pool stack indexes 0, 1 and 2.
            if (index < 0 || index >= 3)
            {
                return false;
            }
            return true;
        }

        private void StartShuffle()
        {
        }

        internal Mesh GetCardMesh(int cardIndex)
        {
            // Mesh index grows triangularly with the tens digit. For example, cardIndex 23 gives
            // qua 2 and index 7+6 = 13, plus 3-2 = 1, for a final index of 14.
            int index = 0;
            int qua = cardIndex / 10;
            for (int i = 0; i < qua; i++)
            {
                index += (7 - i);
            }
            index += (cardIndex % 10 - qua);

            index = Mathf.Clamp(index, 0, m_CardMesh.Length);
            return m_CardMesh[index];
        }

        /// <summary>
        /// Returns the number of chip meshes. heapAry gets one value per clip, and meshAry gets one
        /// mesh array per filled heap, in the same order. A chips value of 0 or less returns empty
        /// arrays and 0.
        /// </summary>
        internal int GetChipsLstAndMesh(long chips, out long[] heapAry, out Mesh[][] meshAry)
        {
            if (chips <= 0)
            {
                heapAry = new long[0];
                meshAry = new Mesh[0][];
                return 0;
            }

            heapAry = new long[_CHIPS_HEAP_CLIP_.Length];
            meshAry = null;
            //count is the just the number of slice
            int count = -1;
            long lastChips = chips;

            //just let it to be the a high-level bit, as 100100 to 100000 and 100
            for (int i = 0; i < _CHIPS_HEAP_CLIP_.Length; i++)
            {
                // Example trace for 100100: heap 0 is 100100 % 100000 = 100, leaving 100000. Heap
                // 1 is 100000 % 100000000 = 100000, leaving 0, so the loop stops with count 2.
                if (lastChips > 0)
                {
                    heapAry[i] = lastChips % _CHIPS_HEAP_CLIP_[i];
                    if (heapAry[i] <= 0)
                    {
                        // A zero remainder means the amount fills the whole heap. For example,
                        // 100000 puts 100000 in heap 0 and leaves nothing.
                        heapAry[i] = _CHIPS_HEAP_CLIP_[i];
                        count = i + 1;
                    }
                    else
                    {
                        count = i + 1;
                    }
                }
                else
                {
                    break;
                }
                lastChips -= heapAry[i];
            }

            // count stays -1 when no heap is filled.
            if (count == -1)
            {
                Debug.LogError("error at calc heap array: " + chips);
                heapAry = new long[0];
                meshAry = new Mesh[0][];
                return 0;
            }

            meshAry = new Mesh[count][];
            int denomCount = 0;
            long value = 0;

            //count show how many chips used.
            count = 0;
            List<Mesh> meshLst = new List<Mesh>();
            // Continuing the 100100 trace: heap 1 (100000) stops counting at the 100000
            // denomination, giving 16, which is decremented to 15. The greedy fill starts at 20000
            // and yields five chips, so the method returns ten chips in total.
            for (int i = 0; i < heapAry.Length; i++)
            {
                denomCount = 0;
                value = heapAry[i];
                // denomCount counts the denominations below both the clip and the heap value. After the
                // decrement, the greedy fill uses only indexes below denomCount-1. For example, heap 100
                // reaches 20 at most and becomes five 20-chips.
                for (int j = 0; j < _CHIPS_FIXED_VALUE_.Length; j++)
                {
                    if (_CHIPS_HEAP_CLIP_[i] > _CHIPS_FIXED_VALUE_[j]
                        && value > _CHIPS_FIXED_VALUE_[j])
                    {
                        denomCount++;   //get the max number.
                    }
                    else
                    {
                        break;
                    }
                }
                // Heaps of 0 or 1 have no denomination below them. Their meshAry slot stays null,
                // or is never reached, and adds no chips.
                if (denomCount != 0)
                {
                    if (denomCount > 0)
                    {
                        denomCount--;  //let denomCount sub -1, for adapt the NUMS interval.
                    }
                    meshLst.Clear();
                    for (int j = denomCount - 1; j >= 0;)
                    {
                        if (value >= _CHIPS_FIXED_VALUE_[j])
                        {
                            value -= _CHIPS_FIXED_VALUE_[j];
                            // The mesh is taken at the same index as the denomination just
                            // subtracted.
                            meshLst.Add(m_ChipsMesh[j]);
                            count++;
                        }
                        else
                        {
                            j--;
                        }
                    }
                    meshAry[i] = meshLst.ToArray();
                }
            }
            return count;
        }

        internal Material GetCardPointCircleMaterial(int pointValue)
        {
            // A point value of 9 gets the red material, and every other value gets the green one.
            if (pointValue == 9)
            {
                return m_RedMaterial;
            }
            return m_GreenMaterial;
        }
    }
}
