/*
 * Static configuration for a number-table game: sorted color tables for 24-, 36- and 50-number
 * layouts, paired value tables, layout and tween constants, bet-start numbers and history type
 * labels. It also has two helpers, one for compact money text and one that shrinks a Text until it
 * fits. Every member is static and readonly, so nothing here carries state from one call to the
 * next.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
	internal class UIGame12Config
	{
		#region Number_Table                                    
		/// <summary>
		/// Each color pair is in ascending order, and the two arrays together cover 1 through 24
		/// once each. A number in neither array, such as 0, belongs to no color list.
		/// </summary>
		internal static readonly int[] NUM_TABLE_24_BLACK = new int[] { 2, 4, 6, 8, 10, 
                                                                11, 13, 15, 17, 20, 
                                                               22, 24 };
		internal static readonly int[] NUM_TABLE_24_RED = new int[]{  1, 3, 5, 7, 9, 
                                                                12, 14, 16, 18, 19, 
                                                                21, 23 };
		/// <summary>
		/// The two 36 tables each hold 18 ascending entries and together cover 1 through 36 with no
		/// overlap.
		/// </summary>
		internal static readonly int[] NUM_TABLE_36_BLACK = new int[] { 2, 4, 6, 8, 10, 
                                                               11, 13, 15, 17, 20, 
                                                               22, 24, 26, 28, 29,
                                                               31, 33, 35};
		internal static readonly int[] NUM_TABLE_36_RED = new int[]  {  1, 3, 5, 7, 9,
                                                                12, 14, 16, 18, 19, 
                                                                21, 23, 25 ,27 ,30,
                                                                32, 34 ,36 };
		/// <summary>
		/// The 50-number pair splits 0 through 49 into 25 entries each, so 0 is in this list and 50
		/// is in neither.
		/// </summary>
		internal static readonly int[] NUM_TABLE_50_BLUE = new int[]{ 0, 2, 4, 6, 8,
                                                                11 ,13 ,15 ,17 ,19 ,
                                                                20 ,22 ,24 ,26 ,28 , 
                                                                31 ,33 ,35 ,37 ,39,
                                                                40 , 42 ,44 ,46 , 48 };
		internal static readonly int[] NUM_TABLE_50_RED = new int[] { 1, 3, 5, 7, 9,
                                                                10, 12, 14, 16, 18,
                                                                21, 23, 25, 27, 29, 
                                                                30, 32, 34, 36, 38, 
                                                                41, 43, 45, 47, 49  };
		/// <summary>
		/// Holds four entries, the same count as VALUE_TABLE_THREEDIFF_FOR_SERVER, so an index into
		/// one has a partner at the same index in the other.
		/// </summary>
		internal static readonly int[] VALUE_TABLE_THREEDIFF = new int[]{ 123,
																	1345,
																	2345,
																	3124
								   };
		internal static readonly int[] VALUE_TABLE_THREEDIFF_FOR_SERVER = new int[]{ 1234,
																					 2456,
																					 3456,
																					 4235
																	};
        /// <summary>
        /// Has fifteen entries, the same count as VALUE_TABLE_DOUBLEDIFF_FOR_SERVER, so the two
        /// line up by index.
        /// </summary>
        internal static readonly int[] VALUE_TABLE_DOUBLEDIFF = new int[]{ 1,2,3,4,5,
                                                                    12,13,14,15,
                                                                    23,24,25,
                                                                    34,35,
                                                                    45  };
        internal static readonly int[] VALUE_TABLE_DOUBLEDIFF_FOR_SERVER = new int[]{ 12,13,14,15,16,
                                                                                23,24,25,26,
                                                                                34,35,36,
                                                                                45,46,
                                                                                56  };
        #endregion
        #region POS
        /// <summary>
        /// Layout offsets and 3D table transforms, mostly in pairs suffixed H and V. The scale
        /// vectors keep z fixed at 1, and no method in this class reads any of them.
        /// </summary>
        internal static readonly float MoveBgYH = -100f;
		internal static readonly float MoveBGYV = -100f;
		internal static readonly float MoveBtnBetYH = -100f;
		internal static readonly float MoveBtnBetXV = 150f;
		internal static readonly float MoveBtnChips = -100f;
		internal static readonly Vector2 Table3DPositionH = new Vector2(0, 17f);
		internal static readonly Vector2 Table3DPositionV = new Vector2(34f, -117f);
		internal static readonly Vector2 Table3DRotationH = new Vector2(16f, 0);
		internal static readonly Vector3 Table3DScaleH = new Vector3(0.95f, 0.95f, 1f);
		internal static readonly Vector3 Table3DScaleV = new Vector3(0.8f, 0.8f, 1f);
		#endregion
		#region Tween
		internal static readonly float TWEEN_TIME_TEXTJUMP = 0.5f;
		internal static readonly float TWEEN_CHIP_FLYTIME = 0.5f;
		#endregion

		#region Bet_Start
		/// <summary>
		/// Starting numbers keyed by bet name. Where a bet has both a _2436 and a _50 form the
		/// values differ by table size: BIG is 20 on the 24/36 tables and 49 on the 50 table.
		/// </summary>
		internal static readonly int BET_START_RED = 1;
		internal static readonly int BET_START_BLACK = 2;
		internal static readonly int BET_START_SMALL = 1;

		internal static readonly int BET_START_BIG_2436 = 20;

		internal static readonly int BET_START_BIG_50 = 49;
		internal static readonly int BET_START_EVEN = 2;
		internal static readonly int BET_START_ODD = 1;
		internal static readonly int BET_START_TWOTOONE1 = 1;
		internal static readonly int BET_START_TWOTOONE2 = 2;
		internal static readonly int BET_START_TWOTOONE3 = 3;
		internal static readonly int BET_START_BIGEVEN_2436 = 20;
		internal static readonly int BET_START_BIGEVEN_50 = 48;
		internal static readonly int BET_START_BIGODD_2436 = 19;
		internal static readonly int BET_START_BIGODD_50 = 49;
		internal static readonly int BET_START_SMALLEVEN = 2;
		internal static readonly int BET_START_SMALLODD = 1;
		internal static readonly int BET_START_HEAD0 = 1;
		internal static readonly int BET_START_HEAD1 = 11;
		internal static readonly int BET_START_HEAD2 = 21;
		internal static readonly int BET_START_HEAD3 = 31;
		internal static readonly int BET_START_HEAD4 = 41;
		internal static readonly int BET_START_FIRSTTWELVE = 1;
		internal static readonly int BET_START_SECONDTWELVE = 13;
		internal static readonly int BET_START_THIRDTWELVE = 31;
		#endregion

		/// <summary>
		/// Fixed uppercase labels for history entry types; any text matched against them must use
		/// the same spelling and case.
		/// </summary>
		internal static readonly string HISTORY_SPECIAL_TYEP_BET = "BET";
		internal static readonly string HISTORY_SPECIAL_TYEP_WIN = "WIN";
		internal static readonly string HISTORY_SPECIAL_TYEP_VOID = "VOID";
		internal static readonly string HISTORY_SPECIAL_TYEP_PENDING = "PENDING";
		internal static readonly float TweenTime = 0.5f;
		internal static readonly float TweenShanShuoTime = 0.5f;

		#region func

		/// <summary>
		/// Returns the fixed value 37 and takes no table parameter, so every caller gets the same
		/// bound whatever the layout.
		/// </summary>
		static internal int GetMaxIndex()
		{
			return 37;
		}
		/// <summary>
		/// Amounts below 1000 are printed as they are, negatives included. Larger amounts are
		/// divided by 1000 with integer division, which drops the remainder, then given separators
		/// and a "k" suffix. So 999 gives "999", and 2999 gives the formatted 2 followed by "k".
		/// </summary>
		static internal string GetKg(long iValue)
		{
			string str = string.Empty;

			if (iValue < 1000)
			{
				str = iValue.ToString();
			}
			else
			{
				iValue /= 1000;
				str = MoneyConvert.GetThousandsSeparator(iValue) + "k";
			}

			return str;
		}

		/// <summary>
		/// Resets the font to startSize, then lowers it by 2 while the preferred width is wider
		/// than the rect and the size is still above 10. From 18 it tries 16, 14, 12 and 10, and
		/// stops at 10 even if the text still overflows. From 11 a single step gives 9, and a
		/// startSize of 10 or less is applied without any fitting.
		/// </summary>
		static internal void AutoFixTextSize(Text target, int startSize)
		{
			target.fontSize = startSize;

			int size = startSize;

			while (size > 10)
			{
				if (target.preferredWidth > target.rectTransform.sizeDelta.x)
				{
					target.fontSize -= 2;
					size = target.fontSize;
				}
				else
					break;
			}
		}

		#endregion
	}
}
