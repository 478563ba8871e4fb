/*
 * Holds shared static values and lookups for the Game6 UI: prefab paths used to push and pop
 * pages, tween timings, fixed tip strings, and helpers that turn server card ids into sprites,
 * sport-mode parts or display text. Everything is static, so callers need no instance. The history
 * page path is a property that picks a vertical or a default prefab from
 * LoginManager.IsVerticalMode on every read. S_GAME6_PREFABS instead captures all the paths once,
 * when the static fields are initialised.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game6
{
    /// <summary>
    /// UIManager中管理  => UI名字及相关prefabs
    /// UILobbyManager中管理  => 对应的下载 staticlist
    /// </summary>
    public class UIGame6Config : MonoBehaviour
    {
        /// <summary>
        /// Evaluated on each read, so the mode in effect at that moment decides which prefab is
        /// used.
        /// </summary>
        public static string S_GAME6_HISTORYPAGE
        {
            get
            {
                if(LoginManager.IsVerticalMode)
                    return "Prefabs/Special/Game6HistoryPageVertical";
                return "Prefabs/Game6/Game6HistoryPage";
            }
        }
        //单个状态进入的动画时间
        public static readonly float TWEEN_JPTEXT_TIME = 0.5f;
        //Jackpot时间
        public static readonly float TWEEN_JAPPY_TIME_ALL = 9.0f;
        //开局延迟时间
        public static readonly float TWEEN_PLAY_TIME = 0.5f;//开局到发牌间的时间
                                                            //转分数时间
        public static readonly float TWEEN_COUNT_JUMP_TIME = 0.5f;
        //闪烁时间间隔
        public static readonly float TWEEN_FLASHING_TIME_IMG = 0.1f;
        public static readonly float TWEEN_FLASHING_TIME_TEXT = 0.2f;
        //翻牌时间
        public static readonly float TWEEN_SHOWCARD_TIME = 0.15f; // 翻牌时间
                                                                  //jp
        public static readonly float TWEEN_JAPPY_COUNT = 2.0f;

        public static readonly float TWEEN_BUTTON_FLY_TIME = 1.0f;

        public delegate void CountJumpDelegate();
        //选中花色变白时间
        public static readonly float TWEEN_SELECT_WITE_TIME = 0.4f;



        //没离开时弹出的提示
        public static readonly string TIPS_NO_LEAVE_CHIPS = "The game is not over yet or There are still chips not taken out";
        //第一次点击开始 提示 
        public static readonly string TIPS_DAY_FIRST_IN_ROOM = "Cash/Chips: 10/1 in this room";

        //tips
        public static readonly string S_GAME6_TIPSPAGE = "Prefabs/Game6/Game6TipsPage";
        public static readonly string S_GAME6_EDITFULPAGE = "Prefabs/Game6/Game6EditFULPage";
        public static readonly string S_GAME6_CHIPSPAGE = "Prefabs/Game6/Game6BuyChipsPage";
        //公告提示
        public static readonly string S_GAME6_TISHIPAGE = "Prefabs/Game6/Game6TishiPage";
        //玩法
        public static readonly string S_GAME6_RULERPAGE = "Prefabs/Game6/Game6RulesPage";

        /// <summary>
        /// Static initialisers run in order of declaration, so the path fields this array reads
        /// must stay above it; the history path is read once at that point.
        /// </summary>
        public static string[] S_GAME6_PREFABS = new string[]
        {
            S_GAME6_TIPSPAGE,
            S_GAME6_EDITFULPAGE,
            S_GAME6_CHIPSPAGE,
            S_GAME6_HISTORYPAGE,
            S_GAME6_TISHIPAGE,
            S_GAME6_RULERPAGE,
        };

        /// <summary>
        /// 当前牌型对应的类型
        /// </summary>
        public static Sprite GetPokerSprite(int iServerPokerID)
        {
            // Ids 0–13 are diamonds, 17–29 hearts, 33–45 clubs and 49–61 spades, and rank is the
            // id minus the suit base (0, 16, 32 or 48). Ids 65 and 66 give "14S" and "14H". For
            // example, id 20 gives the name "4H". Id 0 and ids in the gaps leave rank 0, so the
            // method returns null.
            int rank = 0;
            int man = 0;
            string type = string.Empty;
            if (0 <= iServerPokerID && iServerPokerID <= 13)  //方片
            {
                rank = iServerPokerID;
                man = 1;
                type = "D";
            }
            else if (16 < iServerPokerID && iServerPokerID <= 29)  //红桃
            {
                rank = iServerPokerID - 16;
                man = 2;
                type = "H";
            }
            else if (32 < iServerPokerID && iServerPokerID <= 45) //梅花
            {
                rank = iServerPokerID - 32;
                type = "C";
                man = 0;
            }
            else if (48 < iServerPokerID && iServerPokerID <= 61)  //黑桃
            {
                rank = iServerPokerID - 48;
                man = 3;
                type = "S";
            }
            else if (iServerPokerID == 65)//小王
            {
                rank = 14;
                man = 1;
                type = "S";
            }
            else if (iServerPokerID == 66)
            {
                rank = 14;
                type = "H";
            }

            if (rank == 0 || type.Length == 0)
                return null;

            // The asset is looked up by the rank-and-letter name in the seven-poker bundle; the
            // `as` cast yields null if the returned object is not a Sprite.
            Sprite jSprite = AssetBundleManager.GetAssetObject(enResType.enResType_Texture, rank.ToString() + type, GameConfig.GAME_NAME_SEVENPOKER) as Sprite;

            return jSprite;
        }

        //体育模式设置用
        public static void GetSportModeImage(int iServerPokerID, out int num, out int man, out Color numCol)
        {
            // Uses the same suit ranges as GetPokerSprite, except that id 0 falls to the last
            // branch here. num is the rank, and numCol is red for diamonds and hearts and blue for
            // clubs and spades. Ids 65, 66 and unknown ids give num -1 and white; unknown ids also
            // give man -1.
            if (0 < iServerPokerID && iServerPokerID <= 13)  //方片
            {
                num = iServerPokerID;
                man = 2;
                numCol = Color.red;
            }
            else if (16 < iServerPokerID && iServerPokerID <= 29)  //红桃
            {
                num = iServerPokerID - 16;
                man = 4;
                numCol = Color.red;
            }
            else if (32 < iServerPokerID && iServerPokerID <= 45) //梅花
            {
                num = iServerPokerID - 32;
                man = 1;
                numCol = Color.blue;
            }
            else if (48 < iServerPokerID && iServerPokerID <= 61)  //黑桃
            {
                num = iServerPokerID - 48;
                man = 3;
                numCol = Color.blue;
            }
            else if (iServerPokerID == 65)//小王
            {
                num = -1;
                man = 6;
                numCol = Color.white;
            }
            else if (iServerPokerID == 66)
            {
                num = -1;
                man = 5;
                numCol = Color.white;
            }
            else
            {
                num = -1;
                man = -1;//设置为-1不变
                numCol = Color.white;
            }
        }

        /// <summary>
        /// 得到字符串并返回
        /// </summary>
        /// <param name="cardStr"></param>
        /// <returns></returns>
        public static string GetPokerString(string[] cardStr)
        {
            // Each entry becomes a suit symbol from CARD_TYPE_SHOW followed by the entry's first
            // character, and the entries are joined with dashes. Null or empty entries are
            // skipped, and entries without a suit letter are kept whole. For example, {"AH", "0S"}
            // gives "♥A-♠10", because the final Replace turns every '0' in the result into "10".
            string cardStrResult = string.Empty;
            if (cardStr == null)
                return string.Empty;

            for (int i = 0; i < cardStr.Length; i++)
            {
                if (string.IsNullOrEmpty(cardStr[i]))
                    continue;

                if (cardStr[i].EndsWith("H"))
                {
                    cardStrResult += CARD_TYPE_SHOW[1] + cardStr[i].Remove(1) + "-";
                }
                else if (cardStr[i].EndsWith("C"))
                {
                    cardStrResult += CARD_TYPE_SHOW[2] + cardStr[i].Remove(1) + "-";
                }
                else if (cardStr[i].EndsWith("D"))
                {
                    cardStrResult += CARD_TYPE_SHOW[0] + cardStr[i].Remove(1) + "-";
                }
                else if (cardStr[i].EndsWith("S"))
                {
                    cardStrResult += CARD_TYPE_SHOW[3] + cardStr[i].Remove(1) + "-";
                }
                else
                {
                    cardStrResult += cardStr[i] + "-";
                }
            }
            cardStrResult = cardStrResult.Replace("0", "10");
            cardStrResult = cardStrResult.TrimEnd('-');
            return cardStrResult;
        }

        //台标用
        public static string[] CARD_TYPE_SHOW = { "♦", "♥", "♣", "♠" };

        /// <summary>
        /// Zero gives an empty string; 12 gives "P :12".
        /// </summary>
        internal static string GetPeriodeStr(int periode)
        {
            return periode == 0 ? string.Empty : ("P :" + periode);
        }
    }
}
