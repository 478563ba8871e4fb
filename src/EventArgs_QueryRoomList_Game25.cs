/*
 * The field is fully qualified as SuperDragonProto's room-list reply, the same type as Game19's.
 */
using NostrumProto;

public struct EventArgs_QueryRoomList_Game25
{
    public SuperDragonProto.SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
