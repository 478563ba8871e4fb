/*
 * Holds three bank replies; any field not assigned keeps its default value.
 */
using ClientProto;

public struct EventArgs_DoingBank
{
    public SC_CMD_INSERT_BANK mInsertBank;
    public SC_CMD_DOING_BANK_DEPOSIT mBankDesposit;
    public SC_CMD_DOING_BANK_WITHDRAW mBankWithDraw;
}
