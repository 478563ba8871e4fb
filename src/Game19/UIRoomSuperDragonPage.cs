/*
 * Room-list page for this game, built on the shared UIRoomSDDeluxePage base. The room-list reply
 * arrives through HandleQueryRoomListEvent, which resets the sort and search state, records the
 * room type, rebuilds the room lists in InitData and refreshes the scroll view. The Send overrides
 * issue the lobby requests with this game's ID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game20;

namespace Game19
{
    internal sealed class UIRoomSuperDragonPage : Game20.UIRoomSDDeluxePage
    {
        protected override void HandleQueryRoomListEvent(int iEventID, object args)
        {
            // This is a direct cast, which throws if the event carries a different argument type.
            EventArgs_QueryRoomList_Game19 param = (EventArgs_QueryRoomList_Game19)args;
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST resp = param.mQueryRoomListRes;
            
            SetSortArrowToDefault();
            _iRoomTypeIndex = resp.roomType;
            int roomTypeIndex = 0;
            if (resp.roomTypeList != null)
            {
                // The tab buttons follow the room types in the reply; with a null list this call
                // is skipped.
                SetRoomtypeButtonShow(resp.roomTypeList);
                for (int i = 0; i < resp.roomTypeList.Length; ++i)
                {
                    if (resp.roomTypeList[i] == _iRoomTypeIndex)
                    {
                        roomTypeIndex = i;
                        break;
                    }
                }
            }
            SetTabButtonStatusByIndex();
            SetTableSearchInputFieldShow(string.Empty);
            // The empty refreshes above already took the sort state, so mark it as not applied.
            _curSortStatus = enButtonSort.None;
            InitData(resp.roomList);
            SetPlayerChipsShow(param.mQueryRoomListRes.showJetton);

            // tell music to play bgm
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);

            // show message need
            if (!string.IsNullOrEmpty(resp.willShowMessage))
            {
                // The tip page receives the reply's message along with a value of 2f. A missing
                // page or component skips it.
                GameObject goPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (goPage != null)
                {
                    UITipsPage page = goPage.GetComponent<UITipsPage>();
                    if (page)
                        page.OpenTipsPage(resp.willShowMessage, 2f);
                }
            }
        }

        /// <summary>
        /// The item lists are filled from the serialized m_DataItems and m_DataItemsV only the
        /// first time, while the two room lists are cleared and rebuilt on every reply. Each
        /// RoomUnit becomes a RoomInfo with its ID, player name and playable flag. A null room list
        /// leaves both lists empty.
        /// </summary>
        private void InitData(SuperDragonProto.RoomUnit[] roomLst)
        {
            if (_roomInfoShowLst == null)
                _roomInfoShowLst = new List<UIRoomSDDeluxePage.RoomInfo>();
            if (_roomInfobothLst == null)
                _roomInfobothLst = new List<UIRoomSDDeluxePage.RoomInfo>();
            if (_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomSDDeluxePageItem>();
                for (int i = 0; i < m_DataItems.Length; ++i)
                {
                    _roomInfoItemLst.Add(m_DataItems[i]);
                }
            }

            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomSDDeluxePageItem>();
                if (m_DataItemsV != null)
                {
                    for (int i = 0; i < m_DataItemsV.Length; ++i)
                    {
                        _roomInfoItemLstV.Add(m_DataItemsV[i]);
                    }
                }
            }

            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (roomLst != null)
            {
                for (int i = 0; i < roomLst.Length; ++i)
                {
                    UIRoomSDDeluxePage.RoomInfo info = new UIRoomSDDeluxePage.RoomInfo();
                    info.roomId = roomLst[i].roomId;
                    info.nickname = roomLst[i].playerName;
                    info.isCanPlay = roomLst[i].bIsCanPlay;

                    _roomInfobothLst.Add(info);
                }
            }

            // The shown list starts as a full copy of the combined list, holding the same RoomInfo
            // objects, before the scroll view is refreshed.
            _roomInfobothLst.ForEach(x => { _roomInfoShowLst.Add(x); });
            RefreshScrollShow();
        }

        protected override void SendQueryRoomListBySeletTab()
        {
            // _iRoomTypeIndex, which the reply handler sets from resp.roomType, selects the room
            // type to query.
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(UIRoomSlotMachine.GameSuperDragonId, _iRoomTypeIndex);
        }

        protected override void SendRoomEnter(int roomIndex)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(UIRoomSlotMachine.GameSuperDragonId, roomIndex.ToString(), -1);
        }

        protected override void SendLobbyWordRequest()
        {
            // send lobby word request
            ClientProto.CS_CMD_LOBBY_WORD_GAME cmdReq = new ClientProto.CS_CMD_LOBBY_WORD_GAME()
            {
                cmd = (int)ClientProto.command.CMD_LOBBY_WORD_GAME,
                body = new ClientProto.CS_CMD_LOBBY_WORD_GAME_body()
                {
                    gameId = UIRoomSlotMachine.GameSuperDragonId,
                }
            };

            string strReq = JsonUtility.ToJson(cmdReq);
            NetworkManager.Send(strReq);
        }
    }
}
