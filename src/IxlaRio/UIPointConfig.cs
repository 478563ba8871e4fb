using UnityEngine;

namespace IxlaRio
{
	/// <summary>
	/// Server card ids are laid out in blocks of 16 per suit: 1-13, 17-29, 33-45 and 49-61, each
	/// holding ranks 1 to 13.
	/// </summary>
	public class UIPointConfig
	{
		public static Sprite GetPokerSprite(int iServerPokerID)
		{
			int num = 0;
			string text = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				num = iServerPokerID;
				text = "_square";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				// Rank is the id minus the block start, e.g. id 27 gives 27 - 16 = 11 with suffix
				// "_red", loading "Poker/11_red".
				num = iServerPokerID - 16;
				text = "_red";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				num = iServerPokerID - 32;
				text = "_blossom";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				num = iServerPokerID - 48;
				text = "_black";
			}
			// Ids in the gaps (0, 14-16, 30-32, 46-48, 62 and up) return null instead of loading a
			// resource.
			if (num == 0 || text.Length == 0)
			{
				return null;
			}
			return Resources.Load("Poker/" + num + text, typeof(Sprite)) as Sprite;
		}

		public static Texture GetPokerTexture(int iServerPokerID)
		{
			int num = 0;
			string text = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				num = iServerPokerID;
				text = "_square";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				num = iServerPokerID - 16;
				text = "_red";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				num = iServerPokerID - 32;
				text = "_blossom";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				num = iServerPokerID - 48;
				text = "_black";
			}
			if (num == 0 || text.Length == 0)
			{
				return null;
			}
			return Resources.Load("Poker/" + num + text, typeof(Texture)) as Texture;
		}

		public static Texture GetPokerBigTexture(int iServerPokerID)
		{
			int num = 0;
			string text = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				num = iServerPokerID;
				text = "_square";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				num = iServerPokerID - 16;
				text = "_red";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				num = iServerPokerID - 32;
				text = "_blossom";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				num = iServerPokerID - 48;
				text = "_black";
			}
			if (num == 0 || text.Length == 0)
			{
				return null;
			}
			// Uses the same id layout as GetPokerTexture but loads from the PokerBig folder.
			return Resources.Load("PokerBig/" + num + text, typeof(Texture)) as Texture;
		}

		public static Sprite GetPokerColor(int iServerPokerID)
		{
			// An id outside every block leaves the name empty and still calls Resources.Load with
			// "Color/".
			string empty = string.Empty;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				empty = "tips_sign_flush3";
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				empty = "tips_sign_flush";
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				empty = "tips_sign_flush4";
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				empty = "tips_sign_flush2";
			}
			return Resources.Load("Color/" + empty, typeof(Sprite)) as Sprite;
		}

		public static string GetPokerString(int iServerPokerID)
		{
			string empty = string.Empty;
			int num = 0;
			if (iServerPokerID >= 1 && iServerPokerID <= 13)
			{
				num = iServerPokerID;
			}
			else if (iServerPokerID >= 17 && iServerPokerID <= 29)
			{
				num = iServerPokerID - 16;
			}
			else if (iServerPokerID >= 33 && iServerPokerID <= 45)
			{
				num = iServerPokerID - 32;
			}
			else if (iServerPokerID >= 49 && iServerPokerID <= 61)
			{
				num = iServerPokerID - 48;
			}
			// Rank 1 shows as "A", 2-10 as digits, 11-13 as J, Q, K; ids that match no block
			// return an empty string.
			if (num == 1)
			{
				empty = "A";
			}
			else if (num <= 10 && num > 1)
			{
				empty = num.ToString();
			}
			else if (num == 11)
			{
				empty = "J";
			}
			else if (num == 12)
			{
				empty = "Q";
			}
			else if (num == 13)
			{
				empty = "K";
			}
			return empty;
		}
	}
}
