/*
 * Turns server card ids into card images, suit icons and rank labels. Ids fall into four blocks of
 * 13: 1–13, 17–29, 33–45 and 49–61. Each block starts one past a multiple of 16, and the rank is
 * the id minus 0, 16, 32 or 48. The block picks the suffix or icon. Image paths are built as
 * folder + rank + suffix and loaded through Resources.Load.
 */
using UnityEngine;

namespace IxlaRio
{
	public class UIPointConfig
	{
		/// <summary>
		/// Example: id 20 is in the second block, so rank 20 − 16 = 4 and suffix "_red" give the
		/// path "Poker/4_red".
		/// </summary>
		public static Sprite GetPokerSprite(int iServerPokerID)
		{
			int rank = 0;
			string suitSuffix = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				rank = iServerPokerID;
				suitSuffix = "_square";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				rank = iServerPokerID - 16;
				suitSuffix = "_red";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				rank = iServerPokerID - 32;
				suitSuffix = "_blossom";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				rank = iServerPokerID - 48;
				suitSuffix = "_black";
			}
			// Gap ids such as 0, 14–16, 30–32, 46–48, 62 and above, or negatives, leave rank at 0
			// and return null without loading anything.
			if (rank == 0 || suitSuffix.Length == 0)
			{
				return null;
			}
			// Resources.Load gives null when no asset exists at the path, and the "as" cast also
			// yields null if the asset is not a Sprite.
			return Resources.Load("Poker/" + rank + suitSuffix, typeof(Sprite)) as Sprite;
		}

		/// <summary>
		/// Same id mapping as GetPokerSprite, but it loads the asset as a Texture.
		/// </summary>
		public static Texture GetPokerTexture(int iServerPokerID)
		{
			int rank = 0;
			string suitSuffix = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				rank = iServerPokerID;
				suitSuffix = "_square";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				rank = iServerPokerID - 16;
				suitSuffix = "_red";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				rank = iServerPokerID - 32;
				suitSuffix = "_blossom";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				rank = iServerPokerID - 48;
				suitSuffix = "_black";
			}
			if (rank == 0 || suitSuffix.Length == 0)
			{
				return null;
			}
			return Resources.Load("Poker/" + rank + suitSuffix, typeof(Texture)) as Texture;
		}

		/// <summary>
		/// Same mapping, loaded from the "PokerBig" folder; for example, id 61 gives rank 13 and
		/// "PokerBig/13_black".
		/// </summary>
		public static Texture GetPokerBigTexture(int iServerPokerID)
		{
			int rank = 0;
			string suitSuffix = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				rank = iServerPokerID;
				suitSuffix = "_square";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				rank = iServerPokerID - 16;
				suitSuffix = "_red";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				rank = iServerPokerID - 32;
				suitSuffix = "_blossom";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				rank = iServerPokerID - 48;
				suitSuffix = "_black";
			}
			if (rank == 0 || suitSuffix.Length == 0)
			{
				return null;
			}
			return Resources.Load("PokerBig/" + rank + suitSuffix, typeof(Texture)) as Texture;
		}

		/// <summary>
		/// Chooses the suit icon by block only, ignoring rank. An out-of-range id leaves the name
		/// empty, and the load path is just "Color/".
		/// </summary>
		public static Sprite GetPokerColor(int iServerPokerID)
		{
			string spriteName = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				spriteName = "tips_sign_flush3";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				spriteName = "tips_sign_flush";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				spriteName = "tips_sign_flush4";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				spriteName = "tips_sign_flush2";
			}
			return Resources.Load("Color/" + spriteName, typeof(Sprite)) as Sprite;
		}

		/// <summary>
		/// Rank 1 becomes "A", 2–10 their digits, and 11–13 become "J", "Q" and "K"; for example,
		/// id 43 gives rank 11, "J". Out-of-range ids give rank 0 and an empty string.
		/// </summary>
		public static string GetPokerString(int iServerPokerID)
		{
			string rankText = string.Empty;
			int rank = 0;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				rank = iServerPokerID;
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				rank = iServerPokerID - 16;
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				rank = iServerPokerID - 32;
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				rank = iServerPokerID - 48;
			}
			if (rank == 1)
			{
				rankText = "A";
			}
			else if (rank <= 10 && rank > 1)
			{
				rankText = rank.ToString();
			}
			else if (rank == 11)
			{
				rankText = "J";
			}
			else if (rank == 12)
			{
				rankText = "Q";
			}
			else if (rank == 13)
			{
				rankText = "K";
			}
			return rankText;
		}
	}
}
