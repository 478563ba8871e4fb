/*
 * Holds the Game20 timing, count and color constants, and a set of static helpers that work on
 * them. Several helpers are extension methods that build DOTween tweens: rolling money text,
 * scaling text, and spinning a RectTransform through one full turn. Others open a bank page, shift
 * particle sorting orders above a canvas, format money, and read or write the background music
 * flag in PlayerPrefs. The tween helpers only build and return a Tweener, and the caller keeps it
 * and decides when to kill it. The music pair shares one PlayerPrefs key, with 1 stored for muted
 * and 0 for playing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game20
{
    /// <summary>
    /// Static so that the helper methods below can be extension methods; the readonly fields are
    /// read from anywhere in the namespace, including the frame animation component.
    /// </summary>
    internal static class UIGame20Config
    {
        //通用
        internal static readonly float _TIME_JACKPOT_REQ_INTERVAL_ = 10f;
        internal static readonly int _MAX_WHILE_COUNT_ = 100;

        //WildName
        internal static readonly string[] _WILD_NAME_ = new string[] { "White", "Red", "Black", "Blue", "Yellow" };

        //网络缓冲
        internal static readonly float _TIME_NETWORK_BUFFER_ = 2f;

        // 大额赢钱
        internal static readonly int _MASSIVE_WIN_TRIGGER_VALUE_ = 5000;
        internal static readonly int _MASSIVE_WIN_TRIGGER_MULTIPLE_ = 10;
        internal static readonly float _MASSIVE_WIN_TOTAL_TIME_ = 8f;
        internal static readonly float _MASSIVE_WIN_PROMPT_SCALE_TIME_ = 1.5f;
        internal static readonly float _MASSIVE_WIN_JUMP_TIME_ = 4f;
        internal static readonly float _MASSIVE_WIN_VALUE_SCALE_TIME_ = 1f;
        internal static readonly float _MASSIVE_WIN_VALUE_BG_TURN_TIME_ = 1.5f;

        // FreeGame 转场
        internal static readonly float _FREE_GAME_TRIGGER_SQUARE_ANI_TIME_ = 0.5F;
        internal static readonly float _FREE_GAME_TRIGGER_SQUARE_SHOW_TIME_ = 2f;
        internal static readonly float _FREE_GAME_TRIGGER_BLACK_SCENE_TIME_ = 1.5f;

        //PayLine
        internal static readonly int _PAY_LINE_MAX_SHOW_ = 5;

        // FreeGame 红包
        internal static readonly float _RED_BAG_ANI_PLAY_TIME_ = 3f;
        internal static readonly float _3D_COIN_FLY_CATCH_TIME_ = 0.1f;
        internal static readonly float _3D_COIN_FLY_TIME_ = 1.5f;
        internal static readonly float _3D_COIN_TURN_TIME_ = 0.5f;
        internal static readonly float _3D_INGOST_TURN_TIME_ = 0.3f;
        internal static readonly float _3D_BIG_BAG_SHOW_TIME_ = 0.5f;
        internal static readonly int _3D_INGOST_TURN_TIMES_ = 10;
        internal static readonly float _3D_BIG_BAG_MOVE_TIME_ = 1f;
        internal static readonly float _3D_BIG_BAG_TURN_TIME_ = 3f;
        internal static readonly float _3D_BIG_BAG_SMALL_TIME_ = 0.2f;
        internal static readonly float _3D_BIG_BAG_PS_TIME_ = 0.2f;
        internal static readonly float _3D_BIG_BAG_TOTAL_TIME_ = 6.5f;
        internal static readonly float _3D_COIN_RECHARGE_CACHE_TIME_ = 0.3f;
        internal static readonly float _3D_COIN_RECHARGE_WAITE_TIME_ = 0.05f;
        internal static readonly float _3D_COIN_RECHARGE_FLY_TIME_ = 0.6f;

        //旋转结果表
        internal static readonly float _SPIN_ICON_TURN_OVER_TIME_ = 1f;

        //筹码增加
        internal static readonly float _PLAYER_INFO_CHIPS_JUMP_TIME_ = 1f;

        //大额
        internal static readonly float _AUTO_SCROLL_CLIP_TIME_ = 1f;

        //房间列表请求CD
        internal static readonly float _ROOM_LIST_QUERY_CD_ = 20;

        //转场 FreeGame
        internal static readonly float _FREE_GAME_ANI_SHOW_CATCH_TIME_ = 1f;
        internal static readonly float _FREE_GAME_SHOW_BIG_BAG_TIME_ = 2f;
        internal static readonly float _FREE_GAME_SHOW_WIN_ROOT_TIME_ = 5f;
        internal static readonly float _FREE_GAME_SHOW_RESULT_CATHC_TIME_ = 1f;

        //转场 Jackpot
        internal static readonly float _JACKPOT_ANI_SHOW_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_ANI_PRE_SHOW_TIME_ = 2f;
        internal static readonly float _JACKPOT_WIN_SHOW_CATCH_TIME_ = 2f;
        internal static readonly float _JACKPOT_WIN_TEXT_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_WIN_SHOW_TOTAL_TIME_ = 8f;
        /// <summary>
        /// Both arrays have five entries, and each FORBIG entry is double the NORMAL entry at the
        /// same position (60 becomes 120, 75 becomes 150); the ends are 0 in both.
        /// </summary>
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_NORMAL = new float[] { 0, 60, 75, 60, 0 };
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_FORBIG = new float[] { 0, 120, 150, 120, 0 };

        internal static readonly float _TIME_JACKPOT_CLICK_CLIP_ = 3f;

        // Gamble
        internal static readonly float _GAMBLE_WIN_SHOW_CATCH_TIME_ = 1f;
        internal static readonly float _GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_ = 0.7f;
        internal static readonly float _GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_ = 600;
        internal static readonly float _GAMBLE_LEAVE_WIN_TEXT_JUM_TIME_ = 2f;
        internal static readonly float _GAMBLE_WIN_SHOW_ANI_TIME_ = 4f;

        // 数值跳动时间
        internal static readonly float _TEXT_JUMP_TIME_DEFALUT_ = 0.25f;
        /// <summary>
        /// DoTextJump uses this 3 s roll only when needLongTime is true, and the 0.25 s default
        /// otherwise; the 2 s WIN value drives DoTextJumpWillWin.
        /// </summary>
        internal static readonly float _TEXT_JUMP_TIME_LONG_ = 3f;
        internal static readonly float _TEXT_JUMP_TIME_WIN_ = 2f;
        internal static readonly float _TEXT_ZOOM_TIME_WIN_ = 1f;
        /// <summary>
        /// The dragon coroutine waits 0.9 s after starting the flame before it starts the fire
        /// particles, then waits the 1.5 s SHOW value before it invokes its callback.
        /// </summary>
        internal static readonly float _DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_ = 0.9f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM = 1.5f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_OVER_FREE_TIEM = 1.5f;

        internal static readonly float _SPIN_BUTTON_LONG_CLICK_TIME_ = 3f;

        /// <summary>
        /// Nine colors in total; each one is built from RGB components in the 0 to 1 range, so
        /// alpha is left at 1.
        /// </summary>
        internal static readonly Color[] _SCROLL_LIGHT_COLOR_ = new Color[] { new Color(1f, 0, 1f), new Color(1f, 0.5f, 1f), new Color(1f, 1f, 0), new Color(1f, 1f, 0.5f), new Color(0, 0.5f, 1f), new Color(0, 1f, 1f), new Color(0, 1f, 0), new Color(0, 1f, 0.5f), new Color(1f, 0.5f, 0.5f) };

        #region 捕鱼机文本跳动

        /// <summary>
        /// Rolls a money Text from startValue to endValue over 0.25 s, or over 3 s when
        /// needLongTime is true. For 1000 to 1500 at progress 0.5, the text shows 1000 + floor(500
        /// * 0.5) = 1250, formatted with thousands separators. Counting down works too: for 1500 to
        /// 1000 at progress 0.001, floor(-0.5) is -1, so the text shows 1499.
        /// </summary>
        internal static Tweener DoTextJump(this Text target, long startValue, long endValue, bool needLongTime = false)
        {
            float time = needLongTime ? _TEXT_JUMP_TIME_LONG_ : _TEXT_JUMP_TIME_DEFALUT_;

            Tweener tweener = DOTween.To(text =>
            {
                // The tween runs a 0 to 1 progress value, and the shown amount is worked out in
                // double and long so large totals stay exact.
                long endFormatRealMoney = startValue + (long)Math.Floor((endValue - startValue) * (double)text);
                target.text = MoneyConvert.GetThousandsSeparator(endFormatRealMoney);
            }, 0f, 1f, time);

            return tweener;
        }

        /// <summary>
        /// Game18 image-number overload: the getter always returns startValue, so DOTween
        /// interpolates the long value itself from startValue to endValue over jumpTime; the setter
        /// writes plain ToString digits with no thousands separators.
        /// </summary>
        internal static Tweener DoTextJump(this Game18.UIGame18ImageNumberText target, long startValue, long endValue, float jumpTime)
        {
            Tweener tweener = DOTween.To(() =>
            {
                return startValue;
            }, value =>
            {
                target.text = value.ToString();
            }, endValue, jumpTime);

            return tweener;
        }

        /// <summary>
        /// Same rolling formula as DoTextJump, fixed at 2 s. On each step it also resizes the
        /// sibling "image_text_bkg" to the text's preferred width plus 100 and its preferred
        /// height, so the background grows with the digits.
        /// </summary>
        internal static Tweener DoTextJumpWillWin(this Text target, long startValue, long endValue)
        {
            Tweener tweener = DOTween.To(text =>
            {
                long endFormatRealMoney = startValue + (long)Math.Floor((endValue - startValue) * (double)text);
                target.text = MoneyConvert.GetThousandsSeparator(endFormatRealMoney);
                // The text is set before this block runs, so a missing sibling only logs an error
                // on every tween step; the number still rolls.
                try
                {
                    target.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(target.preferredWidth + 100, target.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }, 0f, 1f, _TEXT_JUMP_TIME_WIN_);

            return tweener;
        }

        /// <summary>
        /// Scales the text's transform uniformly to changeValue over 1 s and hands the tween back
        /// to the caller.
        /// </summary>
        internal static Tweener DoTextScealChangeWillWin(this Text target, float changeValue)
        {
            Tweener tweener = target.transform.DOScale(changeValue, _TEXT_ZOOM_TIME_WIN_).SetLoops(1, LoopType.Yoyo);

            return tweener;
        }

        #endregion

        #region 捕鱼机大背景翻转

        /// <summary>
        /// Turns the target from 0 to -360 degrees on z over 1 s. When the tween completes, it
        /// snaps the rotation back to exactly zero and then calls callBack. Killing the tween
        /// before the end skips both the reset and the callback.
        /// </summary>
        internal static Tweener DoTransfromTurnATurnZ(this RectTransform target, Action callBack = null)
        {
            Tweener tweener = DOTween.To(x =>
            {
                target.localRotation = Quaternion.Euler(new Vector3(0, 0, x));
            }, 0, -360, _SPIN_ICON_TURN_OVER_TIME_)
            .OnComplete(() =>
            {
                target.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                if (callBack != null)
                {
                    callBack();
                }
            });

            return tweener;
        }

        #endregion

        /// <summary>
        /// Uses the vertical bank page (S_BANKPAGE with UIBankPageForVertical) whenever the app
        /// identifier differs from LoginManager.NORMAL_APP_LIVE_ID or the game runs as a Windows
        /// player. Otherwise it uses S_BANKPAGE_GARTARO with UIBankGartaroPage. A null push result
        /// or a missing component leaves the page unopened, with no error.
        /// </summary>
        internal static void OpenBankPage(bool isInGame)
        {
            if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID ||
                Application.platform == RuntimePlatform.WindowsPlayer)
            {
                var bankPageObj = UGUITools.Push(UGUITools.S_BANKPAGE);
                if (bankPageObj != null)
                {
                    var bankPage = bankPageObj.GetComponent<UIBankPageForVertical>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(isInGame, true);
                    }
                }
            }
            else
            {
                var bankPageObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO);
                if (bankPageObj != null)
                {
                    var bankPage = bankPageObj.GetComponent<UIBankGartaroPage>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(isInGame, true);
                    }
                }
            }
        }
        
        /// <summary>
        /// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        internal static long FloatToLong(this double value)
        {
            long tmp = 0;
            tmp = (long)value;
            return tmp;
        }

        /// <summary>
        /// Moves the particle renderers just above targetCanvas while keeping their spacing. Index
        /// 1 is the base, and index 0 (the root's own renderer when it has one) is left unchanged.
        /// Example: canvas order 10 with child orders 3 and 5 gives 10 - 3 + 1 = 8 as the shift, so
        /// the children become 11 and 13. Nothing changes when the canvas is null or there is at
        /// most one renderer.
        /// </summary>
        internal static void ChangeParticleRenderOrder(this ParticleSystem ps, Canvas targetCanvas)
        {
            if (targetCanvas != null)
            {
                Renderer[] rdsArr = ps.GetComponentsInChildren<Renderer>(true);

                if (rdsArr != null && rdsArr.Length > 1)
                {
                    //目标层级
                    int tarLayer = targetCanvas.sortingOrder;
                    int originLayer = rdsArr[1].sortingOrder;

                    for (int i = 1; i < rdsArr.Length; i++)
                    {
                        rdsArr[i].sortingOrder = rdsArr[i].sortingOrder - originLayer + tarLayer + 1;
                    }
                }
            }
        }

        /// <summary>
        /// double转string显示
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        internal static string ToMoneyStringForShow(this double val)
        {
            // "N2" formats with group separators and two decimals in the current culture, so
            // 1234.5 shows as 1,234.50 under en-US.
            return val.ToString("N2");
        }

        /// <summary>
        /// float转string显示
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        internal static string ToMoneyStringForShow(this float val)
        {
            return val.ToString("N2");
        }

        /// <summary>
        /// 背景声音状况获取
        /// true--->播放，false--->静音
        /// </summary>
        /// <returns></returns>
        internal static bool GetBGSoundStatus()
        {
            // The default is 0, so a player who never changed the setting gets true (playing); any
            // positive stored value reads as muted.
            int iVal = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);

            return iVal <= 0 ? true : false;
        }

        /// <summary>
        /// 背景声音状况设置
        /// true--->静音，false--->播放
        /// </summary>
        /// <returns></returns>
        internal static void SetBGSoundStatus(bool isMute)
        {
            // Stores 1 for muted and 0 for playing, the inverse of what GetBGSoundStatus returns.
            // The key is written before BGMude is called on the SoundManager singleton.
            int tarVal = isMute ? 1 : 0;

            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, tarVal);
            LMMonoSingleton<SoundManager>.GetInstance().BGMude();
        }
    }
}
