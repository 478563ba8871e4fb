/// <summary>
/// Colour indices for GameConfig.GetColorContent used by the room pages' logs. ENTER_QUICK tints
/// the errors of mirroring a tap to the other layout red, like LMColor.RED_COLOR.
/// </summary>
public enum enTextColorType
{
    ENTER_QUICK = LMColor.RED_COLOR
}
