/// <summary>
/// Text keys of the Language_fivedragonnew table, read through Game17NewLocManager by number. The
/// code names none of them.
/// </summary>
public enum enLanguage_FIVEDRAGONNEW
{
}
