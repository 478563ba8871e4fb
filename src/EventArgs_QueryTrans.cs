/*
 * Pairs the transaction history reply with the win-loss statistics reply.
 */
using ClientProto;

public struct EventArgs_QueryTrans
{
    public SC_CMD_QUERY_TRANS_ALL      mQueryTrans;        //查询交易历史应答
    public SC_CMD_QUERY_TRANS_WINLOSE  mTransWinlos;       //查询交易盈亏统计应答
}
