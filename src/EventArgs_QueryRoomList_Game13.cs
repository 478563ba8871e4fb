/*
 * Carries one SICBOProto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using SICBOProto;

public struct EventArgs_QueryRoomList_Game13
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
