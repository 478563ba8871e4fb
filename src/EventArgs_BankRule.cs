/*
 * Carries one ClientProto SC_CMD_BANK_RULE message in a single field.
 */
using ClientProto;

public struct EventArgs_BankRule
{
    public SC_CMD_BANK_RULE m_BankRule;
}
