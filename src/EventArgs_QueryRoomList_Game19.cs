/*
 * Carries SuperDragonProto's room-list reply, the type Game20, 21 and 25 also use.
 */
using SuperDragonProto;

public struct EventArgs_QueryRoomList_Game19
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
