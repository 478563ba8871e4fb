/// <summary>
/// Packages that GameManager matches first when it picks the game scenes a package holds: row i
/// of skinShouldHaveScene belongs to packageName[i] or packageNameChangeId[i]. This build names no
/// such package.
/// </summary>
public static class Build10
{
    public static string[] packageName = new string[0];
    public static string[] packageNameChangeId = new string[0];
    public static string[][] skinShouldHaveScene = new string[0][];
}
