using ClientProto;

/// <summary>
/// 推送jackpot
/// </summary>
public struct EventArgs_JackpotPush
{
    public SC_CMD_JACKPOT_PUSH mJackpotPushRes;
}
