/*
 * Holds the slot game's shared timing, threshold and colour constants together with extension
 * helpers built on them. The helpers animate number text and rotate icons with DOTween, open the
 * platform's bank page, shift particle sorting orders above a canvas, and format money. The
 * helpers keep no state of their own; each call reads only these readonly fields and its
 * arguments.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
    internal static class UIGame18Config
    {
        #region Config

        //jackpot
        internal static readonly float _TIME_JACKPOT_REQ_INTERVAL_ = 10;
        internal static readonly int _MAX_WHILE_COUNT_ = 100;

        //wild

        internal static readonly string[] _WILD_NAME_ = new string[] { "White", "Red", "Black", "Blue", "Yellow" };


        //network
        internal static readonly float _TIME_NETWORK_BUFFER_ = 2;

        //massice win

        internal static readonly int _MASSIVE_WIN_TRIGGER_VALUE_ = 10000;
        /// <summary>
        /// Only the declarations appear here, so the use of this value and the values beside it is
        /// not shown.
        /// </summary>
        internal static readonly int _MASSIVE_WIN_TRIGGER_MULTIPLE_ = 50;
        internal static readonly float _MASSIVE_WIN_TOTAL_TIME_ = 8;
        internal static readonly float _MASSIVE_WIN_PROMPT_SCALE_TIME_ = 1.5f;
        internal static readonly float _MASSIVE_WIN_JUMP_TIME_ = 4f;
        internal static readonly float _MASSIVE_WIN_VALUE_SCALE_TIME_ = 1f;
        internal static readonly float _MASSIVE_WIN_VALUE_BG_TURN_TIME_ = 1.5f;


        // free game trigger
        internal static readonly float _FREE_GAME_TRIGGER_SQUARE_ANI_TIME_ = 0.5f;
        internal static readonly float _FREE_GAME_TRIGGER_SQUARE_SHOW_TIME_ = 3;
        internal static readonly float _FREE_GAME_TRIGGER_BLACK_SCENE_TIME_ = 1.5f;

        //PayLine
        internal static readonly int _PAY_LINE_MAX_SHOW_ = 5;
        internal static readonly float _RED_BAG_ANI_PLAY_TIME_ = 3;


        // red bag ani
        internal static readonly float _3D_COIN_FLY_CATCH_TIME_ = 0.1f;
        internal static readonly float _3D_COIN_FLY_TIME_ = 1.5f;
        internal static readonly float _3D_COIN_TURN_TIME_ = 0.5f;
        internal static readonly float _3D_INGOST_TURN_TIME_ = 0.3f;

        internal static readonly float _3D_BIG_BAG_SHOW_TIME_ = 0.5f;


        internal static readonly int _3D_INGOST_TURN_TIMES_ = 10;


        internal static readonly float _3D_BIG_BAG_MOVE_TIME_ = 1;
        internal static readonly float _3D_BIG_BAG_TURN_TIME_ = 3;
        internal static readonly float _3D_BIG_BAG_SMALL_TIME_ = 0.2f;
        internal static readonly float _3D_BIG_BAG_PS_TIME_ = 0.2f;
        internal static readonly float _3D_BIG_BAG_TOTAL_TIME_ = 6.5f;

        internal static readonly float _3D_COIN_RECHARGE_CACHE_TIME_ = 0.3f;
        internal static readonly float _3D_COIN_RECHARGE_WAITE_TIME_ = 0.05f;
        internal static readonly float _3D_COIN_RECHARGE_FLY_TIME_ = 0.6f;

        internal static readonly float _SPIN_ICON_TURN_OVER_TIME_ = 1f;
        internal static readonly float _PLAYER_INFO_CHIPS_JUMP_TIME_ = 1;

        internal static readonly float _AUTO_SCROLL_CLIP_TIME_ = 1;

        internal static readonly float _ROOM_LIST_QUERY_CD_ = 20f;

        internal static readonly float _FREE_GAME_ANI_SHOW_CATCH_TIME_ = 1f;
        internal static readonly float _FREE_GAME_SHOW_BIG_BAG_TIME_ = 2f;
        internal static readonly float _FREE_GAME_SHOW_WIN_ROOT_TIME_ = 5f;
        internal static readonly float _FREE_GAME_SHOW_RESULT_CATHC_TIME_ = 1f;

        internal static readonly float _JACKPOT_ANI_SHOW_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_ANI_PRE_SHOW_TIME_ = 2f;
        internal static readonly float _JACKPOT_WIN_SHOW_CATCH_TIME_ = 2f;

        internal static readonly float _JACKPOT_WIN_TEXT_CATCH_TIME_ = 0.5f;

        internal static readonly float _JACKPOT_WIN_SHOW_TOTAL_TIME_ = 8;

        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_NORMAL = new float[] { 0, 60, 75, 60, 0 };

        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_FORBIG = new float[] { 0, 120, 150, 120, 0 };

        internal static readonly float _TIME_JACKPOT_CLICK_CLIP_ = 3f;


        internal static readonly float _GAMBLE_WIN_SHOW_CATCH_TIME_ = 1f;
        internal static readonly float _GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_ = 0.7f;
        internal static readonly float _GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_ = 600f;
        internal static readonly float _GAMBLE_LEAVE_WIN_TEXT_JUM_TIME_ = 2f;
        internal static readonly float _GAMBLE_WIN_SHOW_ANI_TIME_ = 4f;


        //text
        internal static readonly float _TEXT_JUMP_TIME_DEFALUT_ = 0.25f;
        internal static readonly float _TEXT_JUMP_TIME_LONG_ = 3f;
        internal static readonly float _TEXT_JUMP_TIME_WIN_ = 2f;

        internal static readonly float _TEXT_ZOOM_TIME_WIN_ = 1f;

        internal static readonly float _DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_ = 0.9f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM = 1.5f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_OVER_FREE_TIEM = 1.5f;


        // button
        internal static readonly float _SPIN_BUTTON_LONG_CLICK_TIME_ = 3f;



        /// <summary>
        /// Nine colours, with each 0-255 channel written as n/255f, so 255/255f is 1 and 0.5f is
        /// half intensity.
        /// </summary>
        internal static readonly Color[] _SCROLL_LIGHT_COLOR_ = new Color[] { new Color(255/255f,0,255/255f),
        new Color(255/255f,0.5f,255/255f), new Color(255/255f,255/255f,0), new Color(255/255f,255/255f,0.5f),
        new Color(0,0.5f,255/255f),new Color(0,255/255f,255/255f),new Color(0,255/255f,0),new Color(0,255/255f,0.5f),
        new Color(255/255f,0.5f,0.5f)};

        #endregion

        #region Extensions
        #region Tweener

        /// <summary>
        /// Interpolates a 0 to 1 progress value and floors each frame; the amount is worked out in
        /// double and long, so values beyond float precision stay exact.
        /// </summary>
        internal static Tweener DoTextJump(this Text target, long startValue, long endValue, bool needLongTime = false)
        {
            // These two constants are DOTween durations in seconds: 0.25 s normally, or 3 s when
            // needLongTime is set.
            float timeJump = needLongTime ? _TEXT_JUMP_TIME_LONG_ : _TEXT_JUMP_TIME_DEFALUT_;
            Tweener tw = DOTween.To((float value) =>
            {
                // Example: start 1000, end 1500 and progress 0.5 give 1000 + floor(250) = 1250.
                // Flooring keeps the shown value at or below the true one while it counts up.
                long lValue = startValue + (long)Math.Floor((endValue - startValue) * (double)value);
                target.text = MoneyConvert.GetThousandsSeparator(lValue);
            }, 0f, 1f, timeJump);
            return tw;
        }

        /// <summary>
        /// This overload tweens the long directly through DOTween's long getter/setter form and
        /// writes plain digits with no separators.
        /// </summary>
        internal static Tweener DoTextJump(this UIGame18ImageNumberText target, long startValue, long endValue, float jumpTime)
        {
            Tweener tw = DOTween.To(() => startValue, (long val) =>
            {
                target.text = val.ToString();
            }, endValue, jumpTime);
            return tw;
        }


        internal static Tweener DoTextJumpWillWin(this Text target, long startValue, long endValue)
        {
            Tweener tw = DOTween.To((float value) =>
            {
                long lValue = startValue + (long)Math.Floor((endValue - startValue) * (double)value);
                target.text = MoneyConvert.GetThousandsSeparator(lValue);
                try
                {
                    // Resizes the sibling background "image_text_bkg" on every frame to the text's
                    // preferred width plus 100, so it grows as digits are added. A missing object
                    // is logged rather than stopping the tween.
                    target.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(target.preferredWidth + 100, target.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }

            }, 0f, 1f, _TEXT_JUMP_TIME_WIN_);
            return tw;
        }

        internal static Tweener DoTextScealChangeWillWin(this Text target, float changeValue)
        {
            // With a single loop the yoyo never plays back, so the text ends at changeValue scale
            // after 1 s.
            Tweener tw = target.transform.DOScale(changeValue, _TEXT_ZOOM_TIME_WIN_).SetLoops(1, LoopType.Yoyo);
            return tw;
        }

        /// <summary>
        /// Spins the target one full turn on Z, from 0 to -360 degrees (clockwise on screen), over
        /// _SPIN_ICON_TURN_OVER_TIME_ seconds.
        /// </summary>
        internal static Tweener DoTransfromTurnATurnZ(this RectTransform target, Action callBack = null)
        {
            Tweener tw = DOTween.To((float x) =>
                     {
                         target.localRotation = Quaternion.Euler(new Vector3(0, 0, x));
                     }, 0, -360, _SPIN_ICON_TURN_OVER_TIME_)
                      .OnComplete(() =>
                      {
                          // Resets to exactly zero on completion so the icon rests upright,
                          // including when Kill(true) forces the tween to finish.
                          target.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                          if (callBack != null)
                              callBack();
                      });
            return tw;
        }
        #endregion

        #endregion

        #region 静态方法

        /// <summary>
        /// Picks between two bank page prefabs. The first is used when the app identifier differs
        /// from LoginManager.NORMAL_APP_LIVE_ID or the game runs as a Windows player; the other
        /// page is used otherwise. Both are pushed through UGUITools and opened with the same
        /// arguments.
        /// </summary>
        internal static void OpenBankPage(bool isInGame)
        {
            if(Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE,false);
                if (bankPage != null)
                {
                    UIBankPageForVertical bankPageComponent = bankPage.GetComponent<UIBankPageForVertical>();
                    if (bankPageComponent != null)
                    {
                        bankPageComponent.OpenBankPage(isInGame, true);
                    }
                }
            }
            else
            {
                GameObject bankPage = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
                if (bankPage != null)
                {
                    UIBankGartaroPage bankPageComponent = bankPage.GetComponent<UIBankGartaroPage>();
                    if (bankPageComponent != null)
                    {
                        bankPageComponent.OpenBankPage(isInGame, true);
                    }
                }
            }
        }


        #region 基础类型扩展

        /// <summary>
        /// The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
        /// </summary>
        internal static long FloatToLong(this double value)
        {
            long result = 0;
            result = (long)value;
            return result;
        }

        /// <summary>
        /// Moves the renderers under the particle system, inactive ones included, above the canvas
        /// while keeping their relative order. Element 0 is skipped and element 1 is the base. With
        /// canvas order 10 and child orders 3 and 5, they become 11 and 13.
        /// </summary>
        internal static void ChangeParticleRenderOrder(this ParticleSystem ps, Canvas targetCanvas)
        {
            if (targetCanvas != null)
            {
                Renderer[] renders = ps.GetComponentsInChildren<Renderer>(true);
                // Nothing changes unless there are at least two renderers, because element 0 is
                // never adjusted.
                if (renders != null && renders.Length > 1)
                {
                    int targetOrder = targetCanvas.sortingOrder;
                    int firstOrder = renders[1].sortingOrder;
                    for (int i = 1; i < renders.Length; ++i)
                    {
                        renders[i].sortingOrder = renders[i].sortingOrder - firstOrder + targetOrder + 1;
                    }
                }
            }

        }

        /// <summary>
        /// "N2" adds group separators and exactly two decimals, following the current culture. For
        /// example, 1234.5 gives "1,234.50" in English-style cultures.
        /// </summary>
        internal static string ToMoneyStringForShow(this double val)
        {
            return val.ToString("N2");
        }

        internal static string ToMoneyStringForShow(this float val)
        {
            return val.ToString("N2");
        }
        #endregion

        #endregion
    }
}
