/// <summary>
/// Colour indices for GameConfig.GetColorContent, which tints log and rich text.
/// </summary>
public static class LMColor
{
    /// <summary>#d8231e.</summary>
    public const int RED_COLOR = 8;
    /// <summary>#ffb852, the pinkest of GameConfig's colours.</summary>
    public const int PINK_COLOR = 12;
}
