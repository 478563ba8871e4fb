/// <summary>
/// The other packages and their game scenes: row i of skinShouldHaveScene belongs to
/// packageName[i] or packageName2[i], and row 0 serves any package not named. Each scene is named
/// by its game id; row 0 holds every game the client has pages for.
/// </summary>
public static class BuildNormal
{
    public static string[] packageName = new string[0];
    public static string[] packageName2 = new string[0];
    public static string[][] skinShouldHaveScene = new string[][]
    {
        new string[] { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "17", "18", "19", "20", "21", "25", "30", "40" },
    };
}
