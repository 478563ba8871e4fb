/*
 * Holds the chair number together with the ClientProto stand-up message body.
 */
using ClientProto;

public struct EventArgs_StandUp
{
    public int iChairID;    //椅子号
    public SC_CMD_ROOM_STANDUP_body standUpInfo;
}
