/// <summary>
/// Colour indexes of GameConfig.GetColorContent for log text; ENTER_QUICK marks the failures of
/// the quick-enter path in red.
/// </summary>
public enum enTextColorType
{
    ENTER_QUICK = 8,
}
