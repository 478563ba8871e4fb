/*
 * Symbol codes: five normal symbols 1 to 5, three stage specials 6 to 8, and FreeSpin at 9.
 */
namespace BirdsPartyProto
{
	public enum enSymbolType
	{
		enSymbolType_Normal_1 = 1,
		enSymbolType_Normal_2,
		enSymbolType_Normal_3,
		enSymbolType_Normal_4,
		enSymbolType_Normal_5,
		enSymbolType_Spcial_Stage1,
		enSymbolType_Spcial_Stage2,
		enSymbolType_Spcial_Stage3,
		enSymbolType_Spcial_FreeSpin
	}
}
