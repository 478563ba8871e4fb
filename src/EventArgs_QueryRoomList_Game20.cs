/*
 * The field is fully qualified as SuperDragonProto's room-list reply, the same type as Game19's.
 */
using SuperDragonDeluxeProto;

public struct EventArgs_QueryRoomList_Game20
{
    public SuperDragonProto.SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
