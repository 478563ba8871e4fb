/*
 * Carries one CashCoveProto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using CashCoveProto;

public struct EventArgs_QueryRoomList_Game18
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
