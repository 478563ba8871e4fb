/*
 * Holds shared, read-only settings for the game: pay line patterns, the wild name list whose order
 * the dragon page uses as button and sprite indices, animation durations, jackpot and light colour
 * tables, and other numeric tuning. Its extension methods wrap DOTween and hand back a Tweener
 * that callers can chain or kill. They cover counters that count a long value up into text, plus
 * scale and rotation helpers. The remaining helpers open the bank page that matches the platform,
 * truncate a double to a long, and shift particle renderers' sorting order onto a canvas.
 */
using DG.Tweening;
using Game17;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    internal static class UIGame17NewConfig
    {
        /// <summary>
        /// Each row is one pattern of five values, one per column. Rows after the first use only 0,
        /// 1 and 2, and the trailing markers give row indices.
        /// </summary>
        internal static readonly int[][] _PAY_LINE_30_ = new int[][] {
            new int[] {7, 7, 7, 7, 7},//0
            new int[] {1, 1, 1, 1, 1},
            new int[] {2, 2, 2, 2, 2},
            new int[] {0, 0, 0, 0, 0},
            new int[] {2, 1, 0, 1, 2},//4
            new int[] {0, 1, 2, 1, 0},
            new int[] {2, 2, 1, 0, 0},
            new int[] {0, 0, 1, 2, 2},
            new int[] {1, 2, 1, 0, 1},//8
            new int[] {1, 0, 1, 2, 1},
            new int[] {2, 1, 1, 1, 0},
            new int[] {0, 1, 1, 1, 2},
            new int[] {1, 2, 2, 1, 0},//12
            new int[] {1, 0, 0, 1, 2},
            new int[] {1, 1, 2, 1, 0},
            new int[] {1, 1, 0, 1, 2},
            new int[] {2, 2, 1, 0, 1},//16
            new int[] {0, 0, 1, 2, 1},
            new int[] {1, 2, 1, 0, 0},
            new int[] {1, 0, 1, 2, 2},
            new int[] {2, 2, 2, 1, 0},//20
            new int[] {0, 0, 0, 1, 2},
            new int[] {2, 1, 0, 0, 0},
            new int[] {0, 1, 2, 2, 2},
            new int[] {2, 1, 2, 1, 2},//24
            new int[] {0, 1, 0, 1, 0},
            new int[] {2, 1, 1, 1, 2},
            new int[] {0, 1, 1, 1, 0},
            new int[] {1, 2, 2, 2, 1},//28
            new int[] {1, 0, 0, 0, 1},
            new int[] {2, 1, 2, 1, 0},
        };

        internal static readonly float _TIME_JACKPOT_REQ_INTERVAL_ = 10;//正常请求jackpot的间隔

        /// <summary>
        /// The dragon page sends these strings back as the selection and uses their positions as
        /// button and sprite indices. Reordering them changes which button picks which dragon.
        /// </summary>
        internal static readonly string[] _WILD_NAME_ = { "White", "Red", "Black", "Blue", "Yellow" };//wild的样式

        internal static readonly float _TIME_NETWORK_BUFFER_ = 2;//网络缓冲时间

        internal static readonly int _PAY_LINE_MAX_SHOW_ = 5;//transition时候pl显示的时候
                                                             
        internal static readonly float _RED_BAG_ANI_PLAY_TIME_ = 3;//红包动画播放剩余时间

        //coin动画
        internal static readonly float _3D_COIN_FLY_CATCH_TIME_ = 0.1f;//飞的时候抖动的时间
        internal static readonly float _3D_COIN_FLY_TIME_ = 1.5f;//飞的时间，飞行结束之后会播放ps
        internal static readonly float _3D_COIN_TURN_TIME_ = 0.5f;//3d旋转回来的时间
        internal static readonly float _3D_INGOST_TURN_TIME_ = 0.3f;//到达大奖的时候 coin的转圈速度
        internal static readonly float _3D_BIG_BAG_SHOW_TIME_ = 0.5f;//显示bouns图标停顿的时间
        internal static readonly int _3D_INGOST_TURN_TIMES_ = 10;//大奖动画转圈的次数
        internal static readonly float _3D_BIG_BAG_MOVE_TIME_ = 1f;//显示的奖励图标移动的动画时长
        internal static readonly float _3D_BIG_BAG_TURN_TIME_ = 3f;//红包图标转动变大的动画时长
        internal static readonly float _3D_BIG_BAG_SMALL_TIME_ = 0.2f;//红包变小的动画时长
        internal static readonly float _3D_BIG_BAG_PS_TIME_ = 0.2f;//播放爆炸ps的时长 播放完成并隐藏图标 
        internal static readonly float _3D_BIG_BAG_TOTAL_TIME_ = 6.5f;//大奖动画总时长

        internal static readonly float _3D_COIN_RECHARGE_CACHE_TIME_ = 0.3f;//缓存时长，多少时间内多次充值一起飞
        internal static readonly float _3D_COIN_RECHARGE_WAITE_TIME_ = 0.05f;//创建的下一个coin之间的等待间距
        internal static readonly float _3D_COIN_RECHARGE_FLY_TIME_ = 0.6f;//飞行的时间

        internal static readonly int _win_big_odds_ = 10;//大奖 win / bet

        /// <summary>
        /// DoTransfromTurnATurnZ uses this for each leg of its turn.
        /// </summary>
        internal static readonly float _SPIN_ICON_TURN_OVER_TIME_ = 0.25f;//icon变形的时间

        internal static readonly float _PLAYER_INFO_CHIPS_JUMP_TIME_ = 1.0f;

        internal static readonly float _AUTO_SCROLL_CLIP_TIME_ = 1.0f;//自动播放的时候scroll循环的时间

        internal static readonly float _ROOM_LIST_QUERY_CD_ = 20f;//房间列表的查询cd时间

        //freeGame显示动画
        internal static readonly float _FREE_GAME_ANI_SHOW_CATCH_TIME_ = 1;//显示ani时候的停顿时长
        internal static readonly float _FREE_GAME_SHOW_BIG_BAG_TIME_ = 2f;//ani show的时候，2秒后显示Bag
        internal static readonly float _FREE_GAME_SHOW_WIN_ROOT_TIME_ = 3f;//显示全屏的时候会，3秒后，显示完成奖励数字跳动
        internal static readonly float _FREE_GAME_SHOW_LIAN_HUA_TIME_ = .5f;//连花等待时间
        internal static readonly float _FREE_GAME_SHOW_RESULT_CATHC_TIME_ = 1;//显示完成数字跳动后，停顿1秒

        //jackpot动画显示
        internal static readonly float _JACKPOT_ANI_SHOW_CATCH_TIME_ = 0.5f;//显示ani时候的停顿时长
        internal static readonly float _JACKPOT_ANI_PRE_SHOW_TIME_ = 2;//jackpot tran 的时候，轮播过程中，停滞 图片展示通知 数字显示
        internal static readonly float _JACKPOT_WIN_SHOW_CATCH_TIME_ = 2;//win动画停顿的时间
        internal static readonly float _JACKPOT_WIN_TEXT_CATCH_TIME_ = 0.5f;//win动画数字跳动后停顿的时间
        internal static readonly float _JACKPOT_WIN_SHOW_TOTAL_TIME_ = 4;//jackpot winShow enter --> exit总时间

        //jackpot 触发干扰
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_NORMAL = new float[] { 0, 60, 75, 60, 0 };
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_FORBIG = new float[] { 0, 120, 150, 120, 0 };

        //jackpot 点击光圈clip播放
        internal static readonly float _TIME_JACKPOT_CLICK_CLIP_ = 3f;//光圈clip的刷新倒计时差

        /// <summary>
        /// Index 0 is fully transparent. Index 3 uses the three-argument Color constructor, whose
        /// alpha defaults to 1, so it matches index 5 exactly.
        /// </summary>
        internal static readonly Color[] _JACKPOT_BG_COL_ = new Color[] {
            new Color(1f, 1f, 1f, 0f),///backGround transPartent
            new Color(255f/255, 228f/255, 44f/255, 1f),
            new Color(220f/255, 44f/255, 1f, 1f),
            new Color(44f/255, 201f/255, 1f),
            new Color(134f/255,1,44f/255, 1f),
            new Color(44f/255, 201f/255, 1f, 1f)
        };//按顺序分别为空 金 紫 蓝 绿 蓝

        //goodChoice
        internal static readonly float _GAMBLE_WIN_SHOW_CATCH_TIME_ = 1;//结束的动画clip长度
        internal static readonly float _GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_ = 0.7f;// last -- 翻牌消除之后 跳动结算数字计数器时长
        internal static readonly float _GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_ = 600;//goodChoice打开后，没有任何操作的情况
        internal static readonly float _GAMBLE_LEAVE_WIN_TEXT_JUM_TIME_ = 2;//离开页面底部赢钱跳动时间
        internal static readonly float _GAMBLE_WIN_SHOW_ANI_TIME_ = 4;//GoodChoice胜利之后，大页显示中的动画时长长度


        //UI计数Text跳动相关速度设置
        internal static readonly float _TEXT_JUMP_TIME_DEFALUT_ = 0.25f;//默认赢钱jackpot显示时间
        internal static readonly float _TEXT_JUMP_TIME_LONG_ = 3f;//其他时间较长计数时间
        internal static readonly float _TEXT_JUMP_TIME_WIN_ = 2f;//小游戏结束赢钱计数时间
        internal static readonly float _TEXT_ZOOM_TIME_WIN_ = 1;//小游戏结束赢钱计数缩放动画

        //龙动画的飞行的时间
        internal static readonly float _DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_ = 0.9f;//等待fire动画ani播放
        /// <summary>
        /// 3f / 2 evaluates to 1.5, the same as the next field.
        /// </summary>
        internal static readonly float _DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM = 3f / 2;//free状态的飞行时间
        internal static readonly float _DRAGON_FIRE_WAITE_PS_OVER_FREE_TIEM = 3f / 2;//free结束状态的飞行时间

        internal static readonly float _SPIN_BUTTON_LONG_CLICK_TIME_ = 3;//按钮长按连续点击的生效时长

        //每条线下的光圈颜色
        internal static readonly Color[] _SCROLL_LIGHT_COLOR_ = new Color[] {
            new Color(0, 255f/255, 255f/255, 1f),
            new Color(170f/255, 1f, 22f/255, 1f),
            new Color(223/255f, 92/255f, 26/255f, 1f),
            new Color(1f, 27f/255, 26f/255, 1f),
            new Color(1f, 227f/255, 30f/255, 1f)
        };


        #region 扩展方法

        /********************** DOTween 过度动画相关 ***********************/
        internal static Tweener DoTextJump(this UIGame17ImageNumberText target, long startValue, long endValue, float jumpTime)
        {
            // The getter always returns the captured startValue, so DOTween interpolates the long
            // from there toward endValue with its default ease. Each step writes the plain digits.
            return DOTween.To(() => startValue, val => {
                target.text = val.ToString();
            }, endValue, jumpTime);
        }

        internal static Tweener DoTextJump(this Text target, long startValue, long endValue, bool needLongTime = false)
        {
            float jumpTime = needLongTime ? _TEXT_JUMP_TIME_LONG_ : _TEXT_JUMP_TIME_DEFALUT_;//默认时间跟长时间计数
            // Each intermediate value is formatted by MoneyConvert.GetThousandsSeparator before it
            // is written.
            return DOTween.To(() => startValue, val => {
                target.text = MoneyConvert.GetThousandsSeparator(val);
            }, endValue, jumpTime);
        }

        /// <summary>
        /// The same counter with the fixed small-game win duration of 2 s.
        /// </summary>
        internal static Tweener DoTextJumpWillWin(this Text target, long startValue, long endValue)
        {
            return DOTween.To(() => startValue, val => {
                target.text = MoneyConvert.GetThousandsSeparator(val);
            }, endValue, _TEXT_JUMP_TIME_WIN_);
        }
        internal static Tweener DoTextScealChangeWillWin(this Text target, float changeValue)
        {
            // A loop count of 1 plays the tween once, so the text scales to changeValue over 1 s
            // and stays there; Yoyo only takes effect with more loops.
            return target.transform.DOScale(changeValue, _TEXT_ZOOM_TIME_WIN_).SetLoops(1, LoopType.Yoyo);
        }
        /********************** DOTween 过度动画相关 ***********************/

        internal static Tweener DoTransfromTurnATurnZ(this RectTransform target, Action callBack = null)
        {
            // Two Yoyo loops rotate to 90° on Z and back, 0.25 s per leg, so the turn takes 0.5 s.
            // The local rotation is then set to zero explicitly before callBack runs.
            return target.DORotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 90)), UIGame17NewConfig._SPIN_ICON_TURN_OVER_TIME_).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                target.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                if (callBack != null)
                {
                    callBack();
                }

            });
        }

        internal static Tweener DoScaleChange(this RectTransform target, Vector3 from, Vector3 to, float time)
        {
            // The scale is set to from before the tween is created, so the animation always starts
            // there even if an earlier tween left the object elsewhere.
            target.transform.localScale = from;
            return target.transform.DOScale(to, time);
        }

        /// <summary>
        /// 打开银行车页面-根据不同类型机器
        /// check isIngame
        /// </summary>
        /// <param name="isInGame"></param>
        internal static void OpenBankPage(bool isInGame)
        {
            // The vertical bank page is used for any app id other than NORMAL_APP_LIVE_ID and for
            // every Windows player. Only that id on other platforms gets the Gartaro page.
            if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID ||
                    Application.platform == RuntimePlatform.WindowsPlayer)
            {

                // Push may return null and the page may lack its script; either case makes the
                // call do nothing.
                GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE);//不普通打开，指定脚本路径
                if (go != null)
                {
                    UIBankPageForVertical script = go.GetComponent<UIBankPageForVertical>();
                    if (script != null) { script.OpenBankPage(isInGame); }
                }
            }
            else
            {
                // The alternative page gets the same null handling.
                GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);//不普通打开，指定脚本路径
                if (go != null)
                {
                    UIBankGartaroPage script = go.GetComponent<UIBankGartaroPage>();
                    if (script != null) { script.OpenBankPage(isInGame); }
                }
            }
        }

        /// <summary>
        /// 实施去掉小数部分
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static long FloatToLong(this double value)
        {
            long result = 0L;

            // The cast truncates toward zero: 3.9 gives 3 and -3.9 gives -3. NaN, or a value
            // beyond long's range, gives an unspecified result in C#'s default unchecked context.
            result = (long)value;

            return result;
        }

        /// <summary>
        /// 改变particle的渲染顺序
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="targetCanvas"></param>
        internal static void ChangeParticleRenderOrder(this ParticleSystem ps, Canvas targetCanvas)
        {
            // A null canvas leaves all sorting orders unchanged.
            if (targetCanvas != null)
            {
                // The true argument also collects renderers on inactive children, and the result
                // includes the particle system's own object.
                Renderer[] renders = ps.GetComponentsInChildren<Renderer>(true);
                if (renders != null && renders.Length > 1)
                {
                    int targetSortingOrder = targetCanvas.sortingOrder;
                    // Index 0 is skipped and index 1 is the baseline, so with fewer than two
                    // renderers nothing changes.
                    int currSortingOrder = renders[1].sortingOrder;//因为scale = 0 所以第一个是不显示的mat球，为了去掉偏差了；
                    for (int i = 1, length = renders.Length; i < length; i++)
                    {
                        // Each renderer keeps its offset from the baseline and lands just above
                        // the canvas. With canvas order 10 and renderers at 5 and 7 (baseline 5),
                        // they become 11 and 13, while renders[0] keeps its order.
                        renders[i].sortingOrder = renders[i].sortingOrder - currSortingOrder + targetSortingOrder + 1;
                    }
                }
            }
        }


        #endregion ////

    }
}
