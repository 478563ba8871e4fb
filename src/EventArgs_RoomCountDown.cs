/// <summary>
/// Holds a cancel flag, a time, a logic sequence and a DominoProto CountDownInfo.
/// </summary>
public struct EventArgs_RoomCountDown
{
    public bool bIsCancel;
    public int iTime;
    public int iLogicSeq;
    public DominoProto.CountDownInfo countdownInfo;
}
