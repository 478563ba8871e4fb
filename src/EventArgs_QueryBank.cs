/*
 * Groups six bank query replies, each labelled by its field comment. An instance can fill only the
 * replies it needs; the other fields keep their default values.
 */
using ClientProto;

public struct EventArgs_QueryBank
{
    public SC_CMD_QUERY_BANK           mQueryBank;          //查询银行卡列表应答
    public SC_CMD_QUERY_BANK_DEPOSIT   mBankDesposit;       //银行卡存款记录
    public SC_CMD_QUERY_BANK_WITHDRAW  mBankWithDraw;       //银行卡出款记录
    public SC_CMD_QUERY_BANK_STATUS    mBankHistory;        //银行卡历史
    public SC_CMD_QUERY_BANK_BONUS     mBankBonus;          //银行卡奖励
    public SC_CMD_QUERY_BANK_NAME_LENGTH mBankNameLength;   //查询银行卡户名长度
}
