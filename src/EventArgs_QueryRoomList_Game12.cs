/*
 * Carries one OGLOKProto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using OGLOKProto;

public struct EventArgs_QueryRoomList_Game12
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
