/*
 * Maps server card ids to card images, a color marker sprite and a rank label. Ids come in four
 * blocks of 16 (1–13, 17–29, 33–45 and 49–61); the rank is the id minus the block base (0, 16, 32
 * or 48), and the block selects the file suffix. The image methods load from Resources under
 * "Poker/" or "PokerBig/" as rank plus suffix, and return null for ids outside the blocks.
 */
using UnityEngine;

/// <summary>
/// 第四部遊戲相關資料
/// </summary>
public class UIGame4Config {

    /// <summary>
    /// 根據牌型ID取得牌型圖
    /// </summary>
    public static Sprite GetPokerSprite(int iServerPokerID)
    {
        Sprite sPoker = null;
        int iPokerNo = 0;
        string sSuitLetter = string.Empty;
        // Example: id 27 falls in 17–29, giving rank 11 and the path "Poker/11_red".
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            iPokerNo = iServerPokerID;
            sSuitLetter = "_square";
        }
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            iPokerNo = iServerPokerID - 16;
            sSuitLetter = "_red";
        }
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            iPokerNo = iServerPokerID - 32;
            sSuitLetter = "_blossom";
        }
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            iPokerNo = iServerPokerID - 48;
            sSuitLetter = "_black";
        }
        // Ids in the gaps (0, 14–16, 30–32 and so on) leave the rank at 0 and return null without
        // loading.
        if (iPokerNo == 0 || sSuitLetter.Length == 0)
            return null;

        // Resources.Load returns null when no asset exists at the path, and the as cast gives null
        // if the asset is not a Sprite.
        sPoker = Resources.Load("Poker/" + iPokerNo + sSuitLetter, typeof(Sprite)) as Sprite;
        return sPoker;
    }

    /// <summary>
    /// 根據牌型ID取得牌型圖
    /// </summary>
    public static Texture GetPokerTexture(int iServerPokerID)
    {
        Texture sPoker = null;
        int iPokerNo = 0;
        string sSuitLetter = string.Empty;
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            iPokerNo = iServerPokerID;
            sSuitLetter = "_square";
        }
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            iPokerNo = iServerPokerID - 16;
            sSuitLetter = "_red";
        }
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            iPokerNo = iServerPokerID - 32;
            sSuitLetter = "_blossom";
        }
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            iPokerNo = iServerPokerID - 48;
            sSuitLetter = "_black";
        }
        if (iPokerNo == 0 || sSuitLetter.Length == 0)
            return null;

        // Same path as GetPokerSprite, but loaded as a Texture.
        sPoker = Resources.Load("Poker/" + iPokerNo + sSuitLetter, typeof(Texture)) as Texture;
        return sPoker;
    }

    /// <summary>
    /// 根據牌型ID取得大張牌型圖
    /// </summary>
    public static Texture GetPokerBigTexture(int iServerPokerID)
    {
        Texture sPoker = null;
        int iPokerNo = 0;
        string sSuitLetter = string.Empty;
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            iPokerNo = iServerPokerID;
            sSuitLetter = "_square";
        }
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            iPokerNo = iServerPokerID - 16;
            sSuitLetter = "_red";
        }
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            iPokerNo = iServerPokerID - 32;
            sSuitLetter = "_blossom";
        }
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            iPokerNo = iServerPokerID - 48;
            sSuitLetter = "_black";
        }
        if (iPokerNo == 0 || sSuitLetter.Length == 0)
            return null;

        // Same id mapping as GetPokerTexture, but loaded from the "PokerBig/" folder.
        sPoker = Resources.Load("PokerBig/" + iPokerNo + sSuitLetter, typeof(Texture)) as Texture;
        return sPoker;
    }

    /// <summary>
    /// 根據牌型ID取得牌型顏色圖
    /// </summary>
    public static Sprite GetPokerColor(int iServerPokerID)
    {
        string strPicName = string.Empty;
        // Only the block matters here, not the rank; each block has its own picture name.
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            strPicName = "tips_sign_flush3";
        }
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            strPicName = "tips_sign_flush";
        }
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            strPicName = "tips_sign_flush4";
        }
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            strPicName = "tips_sign_flush2";
        }
        Sprite sPokerColor = Resources.Load("Color/" + strPicName, typeof(Sprite)) as Sprite;
        return sPokerColor;
    }

    /// <summary>
    /// 根據牌型ID取得牌面字串
    /// </summary>
    public static string GetPokerString(int iServerPokerID)
    {
        string strPokerString = string.Empty;
        int iPokerNumber = 0;
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            iPokerNumber = iServerPokerID;
        }
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            iPokerNumber = iServerPokerID - 16;
        }
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            iPokerNumber = iServerPokerID - 32;
        }
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            iPokerNumber = iServerPokerID - 48;
        }

        // Example: id 27 gives rank 11 and "J", id 42 gives 10 and "10", and an id outside the
        // blocks leaves rank 0 and returns an empty string.
        if (iPokerNumber == 1)
        {
            strPokerString = "A";
        }
        else if (iPokerNumber <= 10 && iPokerNumber > 1)
        {
            strPokerString = iPokerNumber.ToString();
        }
        else if (iPokerNumber == 11)
        {
            strPokerString = "J";
        }
        else if (iPokerNumber == 12)
        {
            strPokerString = "Q";
        }
        else if (iPokerNumber == 13)
        {
            strPokerString = "K";
        }

        return strPokerString;
    }
}
