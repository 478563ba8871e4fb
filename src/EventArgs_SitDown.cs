/*
 * Holds the chair number together with the ClientProto sit-down message body.
 */
using ClientProto;

public struct EventArgs_SitDown
{
    public int iChairID;    //椅子号
    public SC_CMD_ROOM_SITDOWN_body sitdownInfo;
}
