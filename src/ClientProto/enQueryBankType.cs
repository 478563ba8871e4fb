/*
 * Bank query kinds 1 to 3: deposit, withdraw, then status.
 */
namespace ClientProto
{
	public enum enQueryBankType
	{
		enQueryBankType_DEPOSIT = 1,
		enQueryBankType_WITHDRAW,
		enQueryBankType_STATUS
	}
}
