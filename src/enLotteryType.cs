/// <summary>
/// Room types as the bet history groups them for its title rows: 1 and 2, 3, 4 to 9 and 13, and
/// 10 to 12 (UILotteryDetailsPage.JudgeGameType groups the same numbers).
/// </summary>
public enum enLotteryType
{
    lottery2D = 1,
    lottery2DNm = 2,
    lottery3D = 3,
    lottery6D = 4,
    lottery6DCol = 5,
    lottery6DRow = 6,
    lottery6DTwoMissile = 7,
    lottery6DThreeMissile = 8,
    lottery6DFourMissile = 9,
    lottery3DIgnoreShape = 10,
    lottery3DCombination = 11,
    lottery3DBlend = 12,
    lotteryD6NM = 13
}
