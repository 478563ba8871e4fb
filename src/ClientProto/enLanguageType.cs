/*
 * Language codes 1 to 3 for EN, TH and IN; zero matches none.
 */
namespace ClientProto
{
	public enum enLanguageType
	{
		enLanguage_EN = 1,
		enLanguage_TH,
		enLanguage_IN
	}
}
