/*
 * Command codes: BET is 1, then 11 to 14, with QUERY_ROOMLIST following as 15.
 */
namespace LotteryProto
{
	public enum command
	{
		SUBS_BET = 1,
		SUBS_QUERY_COUNTRYLISTS = 11,
		SUBS_LEAVE = 12,
		SUBS_QUERY_HISTORY = 13,
		SUBS_REFRESH_BALANCE = 14,
		SUBS_QUERY_ROOMLIST
	}
}
