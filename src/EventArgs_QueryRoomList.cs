/*
 * Carries one ClientProto SC_CMD_QUERY_ROOMLIST reply in a single field.
 */
using ClientProto;

public struct EventArgs_QueryRoomList
{
    public SC_CMD_QUERY_ROOMLIST mQueryRoomListRes;
}
