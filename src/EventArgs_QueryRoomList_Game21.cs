/*
 * The field is fully qualified as SuperDragonProto's room-list reply, the same type as Game19's.
 */
using BirdsPartyProto;

public struct EventArgs_QueryRoomList_Game21
{
    public SuperDragonProto.SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
