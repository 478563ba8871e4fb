/*
 * Holds two long amounts, the added money and the balance, with no proto message.
 */
using ClientProto;

public struct EventArgs_StoreAddChips
{
    public long addMoney;
    public long balance;
}
