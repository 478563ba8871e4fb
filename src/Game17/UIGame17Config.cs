/*
 * Holds the shared constants for game 17 (pay-line rows, wild names, animation and network
 * timings, scroll light colours) along with tween extension methods and small helpers. The dragon
 * page reads _WILD_NAME_ and the dragon fire timings from here and calls
 * ChangeParticleRenderOrder. The text tweens drive a 0–1 DOTween value and map it onto a number
 * range. OpenBankPage picks one of two bank pages, depending on the app identifier and the
 * platform.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace Game17
{
    internal static class UIGame17Config
    {

        /// <summary>
        /// Holds 31 rows of five integers each. The first row is all 7s, and every other row uses
        /// only 0, 1 and 2.
        /// </summary>
        internal static readonly int[][] _PAY_LINE_30_ = new int[][] 
        {
            new int[] { 7, 7, 7, 7, 7 },
            new int[] { 1, 1, 1, 1, 1 },
            new int[] { 2, 2, 2, 2, 2 },
            new int[] { 0, 0, 0, 0, 0 },
            new int[] { 2, 1, 0, 1, 2 },
            new int[] { 0, 1, 2, 1, 0 },
            new int[] { 2, 2, 1, 0, 0 },
            new int[] { 0, 0, 1, 2, 2 },
            new int[] { 1, 2, 1, 0, 1 },
            new int[] { 1, 0, 1, 2, 1 },
            new int[] { 2, 1, 1, 1, 0 },
            new int[] { 0, 1, 1, 1, 2 },
            new int[] { 1, 2, 2, 1, 0 },
            new int[] { 1, 0, 0, 1, 2 },
            new int[] { 1, 1, 2, 1, 0 },
            new int[] { 1, 1, 0, 1, 2 },
            new int[] { 2, 2, 1, 0, 1 },
            new int[] { 0, 0, 1, 2, 1 },
            new int[] { 1, 2, 1, 0, 0 },
            new int[] { 1, 0, 1, 2, 2 },
            new int[] { 2, 2, 2, 1, 0 },
            new int[] { 0, 0, 0, 1, 2 },
            new int[] { 2, 1, 0, 0, 0 },
            new int[] { 0, 1, 2, 2, 2 },
            new int[] { 2, 1, 2, 1, 2 },
            new int[] { 0, 1, 0, 1, 0 },
            new int[] { 2, 1, 1, 1, 2 },
            new int[] { 0, 1, 1, 1, 0 },
            new int[] { 1, 2, 2, 2, 1 },
            new int[] { 1, 0, 0, 0, 1 },
            new int[] { 2, 1, 2, 1, 0 }
        };

        #region Global scope

        #region Const and readonly Values

        internal static readonly float _TIME_JACKPOT_REQ_INTERVAL_ = 10;
        /// <summary>
        /// The order matters: the choice buttons and PlayDragon both address dragons by position in
        /// this array, with White at 0 and Yellow at 4.
        /// </summary>
        internal static readonly string[] _WILD_NAME_ = new string[] { "White", "Red", "Black", "Blue", "Yellow" };

        internal static readonly float _TIME_NETWORK_BUFFER_ = 2;

        internal static readonly int _PAY_LINE_MAX_SHOW_ = 5;
        // 运行时间(sec)
        internal static readonly float _RED_BAG_ANI_PLAY_TIME_ = 3;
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

        internal static readonly float _SPIN_ICON_TURN_OVER_TIME_ = 1;
        internal static readonly float _PLAYER_INFO_CHIPS_JUMP_TIME_ = 1;

        internal static readonly float _AUTO_SCROLL_CLIP_TIME_ = 1.0f;
        internal static readonly float _ROOM_LIST_QUERY_CD_ = 20f;

        internal static readonly float _FREE_GAME_ANI_SHOW_CATCH_TIME_ = 1.0f;
        internal static readonly float _FREE_GAME_SHOW_BIG_BAG_TIME_ = 2.0f;
        internal static readonly float _FREE_GAME_SHOW_WIN_ROOT_TIME_ = 5f;
        internal static readonly float _FREE_GAME_SHOW_LIAN_HUA_TIME_ = 0.5f;
        internal static readonly float _FREE_GAME_SHOW_RESULT_CATHC_TIME_ = 1.0f;
        internal static readonly float _JACKPOT_ANI_SHOW_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_ANI_PRE_SHOW_TIME_ = 2.0f;
        internal static readonly float _JACKPOT_WIN_SHOW_CATCH_TIME_ = 2f;
        internal static readonly float _JACKPOT_WIN_TEXT_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_WIN_SHOW_TOTAL_TIME_ = 8f;

        /// <summary>
        /// Two five-element arrays with the same pattern, zero at both ends, where the FORBIG
        /// values are exactly twice the NORMAL values.
        /// </summary>
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_NORMAL = new float[] { 0, 60, 75, 60, 0 };
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_FORBIG = new float[] { 0, 120, 150, 120, 0 };
        internal static readonly float _TIME_JACKPOT_CLICK_CLIP_ = 3f;

        internal static readonly float _GAMBLE_WIN_SHOW_CATCH_TIME_ = 1.0f;
        internal static readonly float _GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_ = 0.7f;
        internal static readonly float _GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_ = 600f;
		internal static readonly float _GAMBLE_LEAVE_WIN_TEXT_JUM_TIME_ = 2.0f;
        internal static readonly float _GAMBLE_WIN_SHOW_ANI_TIME_ = 4.0f;

        internal static readonly float _TEXT_JUMP_TIME_DEFALUT_ = 0.25f;
        internal static readonly float _TEXT_JUMP_TIME_LONG_ = 3f;
        internal static readonly float _TEXT_JUMP_TIME_WIN_ = 2f;
        internal static readonly float _TEXT_ZOOM_TIME_WIN_ = 1.0f;

        /// <summary>
        /// Used by IEPlayDragonAni as the delay between starting the dragon flame animation and
        /// starting the fire particles.
        /// </summary>
        internal static readonly float _DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_ = 0.9f;
        /// <summary>
        /// Waited twice in IEPlayDragonAni, once before the dragon canvases are hidden and once
        /// before the fire is turned off.
        /// </summary>
        internal static readonly float _DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM = 1.5f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_OVER_FREE_TIEM = 1.5f;

        internal static readonly float _SPIN_BUTTON_LONG_CLICK_TIME_ = 3;

        /// <summary>
        /// Nine fixed RGB colours, with alpha left at the Color constructor default of 1.
        /// </summary>
        internal static readonly Color[] _SCROLL_LIGHT_COLOR_ = new Color[]
        {
            new Color(1f, 0f, 1f),
            new Color(1f, 0.5f, 1f),
            new Color(1f, 1f, 0f),
            new Color(1f, 1f, 0.5f),
            new Color(0f, 0.5f, 1f),
            new Color(0f, 1f, 1f),
            new Color(0f, 1f, 0f),
            new Color(0f, 1f, 0.5f),
            new Color(1f, 0.5f, 0.5f)
        };
        #endregion

        #endregion

        #region Tween methods

        /// <summary>
        /// Tweens a 0–1 value over 0.25 s, or 3 s when needLongTime is set, and writes the
        /// interpolated amount with thousands separators on each update. Going from 100 to 1100,
        /// the value 0.5 writes 600. Floor rounds toward negative infinity, so a falling count from
        /// 10 to 0 at 0.25 gives 10 + floor(-2.5) = 7. At value 1 the text equals endValue.
        /// </summary>
        internal static Tweener DoTextJump(this Text target, long startValue, long endValue, bool needLongTime = false)
        {
            float jumpTime = needLongTime ? _TEXT_JUMP_TIME_LONG_ : _TEXT_JUMP_TIME_DEFALUT_;
            Tweener myTweener = DOTween.To(value =>
            {
                long intValue = startValue + (long)Math.Floor((endValue - startValue) * (double)value);// 文本变化
                target.text = MoneyConvert.GetThousandsSeparator(intValue);// 逗号相连的数据
            }, 0f, 1f, jumpTime);
            return myTweener;
        }

        /// <summary>
        /// Uses the same interpolation as DoTextJump over a fixed 2 s. On every update it also
        /// resizes a sibling named image_text_bkg to the text's preferred width plus 100 and its
        /// preferred height. If the parent or sibling is missing, the exception is caught and
        /// logged on each update, and the number still advances.
        /// </summary>
        internal static Tweener DoTextJumpWillWin(this Text target, long startValue, long endValue)
        {
            Tweener myTweener = DOTween.To(value =>
            {
                long intValue = startValue + (long)Math.Floor((endValue - startValue) * (double)value);// 文本变化
                target.text = MoneyConvert.GetThousandsSeparator(intValue);// 逗号相连的数据

                try {
                	target.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(target.preferredWidth + 100, target.preferredHeight);
                }
                catch (System.Exception e) {
                	Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }, 0f, 1f, _TEXT_JUMP_TIME_WIN_);
            return myTweener;
        }

        internal static Tweener DoTextScealChangeWillWin(this Text target, float changeValue)
        {
            // With a loop count of 1 the tween plays once, so the scale ends at changeValue and
            // does not yoyo back.
            Tweener myTweener = target.transform.DOScale(changeValue, _TEXT_ZOOM_TIME_WIN_).SetLoops(1, LoopType.Yoyo);
            return myTweener;
        }

        /// <summary>
        /// Spins the target once clockwise around Z, 0 to -360 degrees in 1 s. On completion it
        /// sets the rotation to exactly zero, so any rounding or interruption on the last frame
        /// leaves no tilt, and then calls the optional callback.
        /// </summary>
        internal static Tweener DoTransfromTurnATurnZ(this RectTransform target, Action callBack=null)
        {
            Tweener myTweener = DOTween.To(x =>
                {
                    target.localRotation = Quaternion.Euler(new Vector3(0, 0, x));
                }, 0, -360, _SPIN_ICON_TURN_OVER_TIME_)
                .OnComplete(()=>
                    {
                        target.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        if (callBack != null)
                        {
                            callBack.Invoke();
                        }
                    });
            return myTweener;
        }

        #endregion

        #region Methods

        internal static void OpenBankPage(bool isInGame)
        {
            // The vertical bank page opens unless the app identifier equals NORMAL_APP_LIVE_ID on
            // a non-Windows player. In that case the Gartaro page opens instead.
            if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // Push can return null, and the page may lack the expected component. Each step is
                // checked, so a failure opens nothing and raises no error.
                GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE, false);
                if (go != null)
                {
                    UIBankPageForVertical bkpage = go.GetComponent<UIBankPageForVertical>();
                    if (bkpage != null)
                    {
                        bkpage.OpenBankPage(isInGame, true, string.Empty, false);
                    }
                }
            }
            else
            {
                GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
                if (go != null)
                {
                    UIBankGartaroPage bkpage = go.GetComponent<UIBankGartaroPage>();
                    if (bkpage != null)
                    {
                        bkpage.OpenBankPage(isInGame, true, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The cast truncates toward zero: 2.9 gives 2, and -2.9 gives -2. Values outside the long
        /// range or NaN yield an unspecified result, because the cast is unchecked.
        /// </summary>
        internal static long FloatToLong(this double value)
        {
            long loginTimeValue = 0;
            loginTimeValue = (long)value;
            return loginTimeValue;
        }

        /// <summary>
        /// Shifts the sorting order of every renderer under the particle system except index 0,
        /// which is normally the root's own renderer. The shifted renderers sit just above the
        /// canvas and keep their spacing relative to one another. With canvas order 10 and
        /// renderers at 5 and 7 past index 0, the new orders are 11 and 13. Inactive children are
        /// included, and nothing changes with fewer than two renderers or a null canvas.
        /// </summary>
        internal static void ChangeParticleRenderOrder(this ParticleSystem ps, Canvas targetCanvas)
        {
            if (targetCanvas != null)
            {
                var renders = ps.GetComponentsInChildren<Renderer>(true);
                if (renders != null && renders.Length > 1)
                {
                    int sortLayer = targetCanvas.sortingOrder;
                    int firstOrder = renders[1].sortingOrder;
                    for (int i = 1; i < renders.Length; i++)
                    {
                        renders[i].sortingOrder = renders[i].sortingOrder - firstOrder + sortLayer + 1;
                    }
                }
            }
        }
        #endregion
    }
}
