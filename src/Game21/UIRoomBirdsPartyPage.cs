/*
 * Fills this game's room list page from the server's room list reply and sends this game's room
 * requests, reusing the base page for drawing, sorting and searching. HandleQueryRoomListEvent
 * resets the sort arrow, room type, tab buttons and search field, and rebuilds the room data
 * through InitData. It then shows the player's chips and raises the query-finished event. If the
 * reply carries a message, it opens a tips page with that message and 2f. The three send overrides
 * identify the game by the numeric BirdsParty enum value as a string.
 */
using System.Collections.Generic;
using UnityEngine;
using Game20;
using UIRoomBirdsParPageItem = Game20.UIRoomSDDeluxePageItem;

namespace Game21
{
    internal sealed class UIRoomBirdsPartyPage : Game20.UIRoomSDDeluxePage
    {
        protected override void HandleQueryRoomListEvent(int iEventID, object args)
        {
            // The args must be an EventArgs_QueryRoomList_Game21; any other type makes this cast
            // throw.
            EventArgs_QueryRoomList_Game21 queryRoomListEventArgs = (EventArgs_QueryRoomList_Game21) args;
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST queryRoomListRes = queryRoomListEventArgs.mQueryRoomListRes;

            this.SetSortArrowToDefault();

            // The reply's room type becomes the index later reused by SendQueryRoomListBySeletTab.
            this._iRoomTypeIndex = (int) queryRoomListRes.roomType;

            if (queryRoomListRes.roomTypeList != null)
            {
                this.SetRoomtypeButtonShow(queryRoomListRes.roomTypeList);
            }

            this.SetTabButtonStatusByIndex();
            this.SetTableSearchInputFieldShow(string.Empty);

            // The empty refreshes above already took the sort state, so mark it as not applied.
            this._curSortStatus = enButtonSort.None;
            this.InitData(queryRoomListRes.roomList);

            this.SetPlayerChipsShow(queryRoomListEventArgs.mQueryRoomListRes.showJetton);

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(
                GlobalEventDef.EVENT_CMD_QUERY_ROOMLIST_FINISH, null);

            if (!string.IsNullOrEmpty(queryRoomListRes.willShowMessage))
            {
                GameObject uitip = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (uitip != null)
                {
                    UITipsPage uipage = uitip.GetComponent<UITipsPage>();
                    if (uipage)
                    {
                        uipage.OpenTipsPage(queryRoomListRes.willShowMessage, 2f);
                    }
                }
            }
        }

        private void InitData(SuperDragonProto.RoomUnit[] roomLst)
        {
            // The lists are created on the first reply and reused afterwards, and the two item
            // lists are filled from the serialized arrays only once. m_DataItems must be set.
            // m_DataItemsV may be null, which leaves the vertical list empty.
            if (this._roomInfoShowLst == null)
            {
                this._roomInfoShowLst = new List<RoomInfo>();
            }

            if (this._roomInfobothLst == null)
            {
                this._roomInfobothLst = new List<RoomInfo>();
            }

            if (this._roomInfoItemLst == null)
            {
                this._roomInfoItemLst = new List<UIRoomBirdsParPageItem>();

                for (int i = 0; i < this.m_DataItems.Length; i++)
                {
                    this._roomInfoItemLst.Add(this.m_DataItems[i]);
                }
            }

            if (this._roomInfoItemLstV == null)
            {
                this._roomInfoItemLstV = new List<UIRoomBirdsParPageItem>();

                if (this.m_DataItemsV != null)
                {
                    for (int i = 0; i < this.m_DataItemsV.Length; i++)
                    {
                        this._roomInfoItemLstV.Add(this.m_DataItemsV[i]);
                    }
                }
            }

            // Each reply replaces the data entirely; a null roomLst leaves both lists empty, and
            // the scroll refresh then runs on empty data.
            this._roomInfoShowLst.Clear();
            this._roomInfobothLst.Clear();
            if (roomLst != null)
            {
                for (int i = 0; i < roomLst.Length; i++)
                {
                    RoomInfo info = new RoomInfo();
                    info.roomId = roomLst[i].roomId;
                    info.nickname = roomLst[i].playerName;
                    info.isCanPlay = roomLst[i].bIsCanPlay;
                    this._roomInfobothLst.Add(info);
                }
            }

            // The show list holds the same RoomInfo objects as the full list, in server order, so
            // a change to an entry is seen through both.
            this._roomInfobothLst.ForEach((RoomInfo x) =>
            {
                this._roomInfoShowLst.Add(x);
            });

            this.RefreshScrollShow();
        }

        protected override void SendQueryRoomListBySeletTab()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomList(
                ((int) GameConfig.enGameName.BirdsParty).ToString(), this._iRoomTypeIndex);
        }

        protected override void SendRoomEnter(int roomIndex)
        {
            LMMonoSingleton<LobbyManager>.GetInstance()
                .SendRoomEnter(((int) GameConfig.enGameName.BirdsParty).ToString(), roomIndex.ToString(), -1L);
        }

        protected override void SendLobbyWordRequest()
        {
            ClientProto.CS_CMD_LOBBY_WORD_GAME data = new ClientProto.CS_CMD_LOBBY_WORD_GAME();
            data.cmd = (int) ClientProto.command.CMD_LOBBY_WORD_GAME;
            data.body = new ClientProto.CS_CMD_LOBBY_WORD_GAME_body();
            data.body.gameId = ((int) GameConfig.enGameName.BirdsParty).ToString();

            // The request goes out as JSON text built by JsonUtility, which writes the object's
            // serializable public fields.
            string sendStr = JsonUtility.ToJson(data);
            NetworkManager.Send(sendStr, false);
        }
    }
}
