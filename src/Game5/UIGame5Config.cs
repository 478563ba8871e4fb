/*
 * Maps server card IDs to card images, suit icons and rank labels. Each suit occupies a block of
 * 16 IDs of which only the first 13 are used: 1–13, 17–29, 33–45 and 49–61. The rank is the ID
 * minus the block start, 1 meaning ace and 13 king. The image methods build a Resources path from
 * rank and suit suffix, load it, and return null for IDs outside the four blocks.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game5
{
    /// <summary>
    /// Holds only static helpers, so it needs no instance or scene object.
    /// </summary>
    public class UIGame5Config
    {
        /// <summary>
        ///     获取扑克牌图片。 牌枚举为 从A开始 方块、红心、梅花、黑桃
        /// </summary>
        /// <param name="iServerPokerID"></param>
        /// <returns></returns>
        public static Sprite GetPokerSprite(int iServerPokerID)
        {
            Sprite mSprite = null;
            // Stays 0 for IDs outside the blocks, such as 0, 14–16 or 62 and above, which makes
            // the method return null before any load.
            int iPoker = 0;
            string strType = string.Empty;
            if (iServerPokerID >= 1 && iServerPokerID <= 13)
            {
                iPoker = iServerPokerID;
                strType = "_square";
            }
            else if (iServerPokerID >= 17 && iServerPokerID <= 29)
            {
                // Example: ID 20 gives rank 20 - 16 = 4 and suffix "_red", so the path is
                // "Poker/4_red".
                iPoker = iServerPokerID - 16;
                strType = "_red";
            }
            else if (iServerPokerID >= 33 && iServerPokerID <= 45)
            {
                iPoker = iServerPokerID - 32;
                strType = "_blossom";
            }
            else if (iServerPokerID >= 49 && iServerPokerID <= 61)
            {
                iPoker = iServerPokerID - 48;
                strType = "_black";
            }
            if (iPoker == 0 || strType.Length == 0)
            {
                return null;
            }
            // Resources.Load returns null when no asset of that type exists at the path, and the
            // as cast keeps null, so callers must handle null.
            mSprite = Resources.Load("Poker/" + iPoker + strType, typeof(Sprite)) as Sprite;

            return mSprite;
        }

        /// <summary>
        /// Same ID decoding as GetPokerSprite, but loads the asset at the same path as a Texture.
        /// </summary>
        public static Texture GetPokerTexture(int iServerPokerID)
        {
            Texture mTexture = null;
            int iPoker = 0;
            string strType = string.Empty;
            if (iServerPokerID >= 1 && iServerPokerID <= 13)
            {
                iPoker = iServerPokerID;
                strType = "_square";
            }
            else if (iServerPokerID >= 17 && iServerPokerID <= 29)
            {
                iPoker = iServerPokerID - 16;
                strType = "_red";
            }
            else if (iServerPokerID >= 33 && iServerPokerID <= 45)
            {
                iPoker = iServerPokerID - 32;
                strType = "_blossom";
            }
            else if (iServerPokerID >= 49 && iServerPokerID <= 61)
            {
                iPoker = iServerPokerID - 48;
                strType = "_black";
            }
            if (iPoker == 0 || strType.Length == 0)
            {
                return null;
            }
            mTexture = Resources.Load("Poker/" + iPoker + strType, typeof(Texture)) as Texture;

            return mTexture;
        }

        /// <summary>
        /// Same decoding again, loading from the "PokerBig/" folder instead; ID 49 loads
        /// "PokerBig/1_black".
        /// </summary>
        public static Texture GetPokerBigTexture(int iServerPokerID)
        {
            Texture mTexture = null;
            int iPoker = 0;
            string strType = string.Empty;
            if (iServerPokerID >= 1 && iServerPokerID <= 13)
            {
                iPoker = iServerPokerID;
                strType = "_square";
            }
            else if (iServerPokerID >= 17 && iServerPokerID <= 29)
            {
                iPoker = iServerPokerID - 16;
                strType = "_red";
            }
            else if (iServerPokerID >= 33 && iServerPokerID <= 45)
            {
                iPoker = iServerPokerID - 32;
                strType = "_blossom";
            }
            else if (iServerPokerID >= 49 && iServerPokerID <= 61)
            {
                iPoker = iServerPokerID - 48;
                strType = "_black";
            }
            if (iPoker == 0 || strType.Length == 0)
            {
                return null;
            }
            mTexture = Resources.Load("PokerBig/" + iPoker + strType, typeof(Texture)) as Texture;

            return mTexture;
        }

        /// <summary>
        ///    获取花色
        /// </summary>
        /// <param name="iServerPokerID"></param>
        /// <returns></returns>
        public static Sprite GetPokerColor(int iServerPokerID)
        {
            // Only the suit block matters here; the rank is ignored, so every card of one suit
            // gets the same icon.
            string strType = string.Empty;
            if (iServerPokerID >= 1 && iServerPokerID <= 13)
            {
                strType = "tips_sign_flush3";
            }
            else if (iServerPokerID >= 17 && iServerPokerID <= 29)
            {
                strType = "tips_sign_flush";
            }
            else if (iServerPokerID >= 33 && iServerPokerID <= 45)
            {
                strType = "tips_sign_flush4";
            }
            else if (iServerPokerID >= 49 && iServerPokerID <= 61)
            {
                strType = "tips_sign_flush2";
            }

            // Unlike the image methods there is no early return, so an unmatched ID still reaches
            // Resources.Load.
            return Resources.Load("Color/" + strType, typeof(Sprite)) as Sprite;
        }

        /// <summary>
        ///    获取点数
        /// </summary>
        /// <param name="iServerPokerID"></param>
        /// <returns></returns>
        public static string GetPokerString(int iServerPokerID)
        {
            // Returned unchanged, as an empty string, when the ID is outside the four blocks and
            // the rank stays 0.
            string strType = string.Empty;
            int iPoker = 0;
            if (iServerPokerID >= 1 && iServerPokerID <= 13)
            {
                iPoker = iServerPokerID;
            }
            else if (iServerPokerID >= 17 && iServerPokerID <= 29)
            {
                iPoker = iServerPokerID - 16;
            }
            else if (iServerPokerID >= 33 && iServerPokerID <= 45)
            {
                iPoker = iServerPokerID - 32;
            }
            else if (iServerPokerID >= 49 && iServerPokerID <= 61)
            {
                iPoker = iServerPokerID - 48;
            }
            // Example: ID 59 gives rank 59 - 48 = 11, which becomes "J"; ID 33 gives rank 1 and
            // "A".
            if (iPoker == 1)
            {
                strType = "A";
            }
            else if (iPoker <= 10 && iPoker > 1)
            {
                // Ranks 2 to 10 are shown as their digits.
                strType = iPoker.ToString();
            }
            else if (iPoker == 11)
            {
                strType = "J";
            }
            else if (iPoker == 12)
            {
                strType = "Q";
            }
            else if (iPoker == 13)
            {
                strType = "K";
            }
            return strType;
        }
    }
}
