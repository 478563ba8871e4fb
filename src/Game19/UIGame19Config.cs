/*
 * Holds the timing, count and colour constants for this game's UI, plus extension helpers that
 * tween numbers into text labels, spin or scale UI elements, move particle renderers into a
 * canvas's sorting range, format money, open a bank page and read or write the music and effect
 * mute flags in PlayerPrefs. The number tweens either drive a 0 to 1 progress value or interpolate
 * a long directly, and write each step into the label. Each tween helper returns its DOTween
 * Tweener so the caller can chain, pause or kill it. The sound setters write the stored flag
 * before they call the SoundManager singleton.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Game19
{
    internal static class UIGame19Config
    {
        internal static readonly float _TIME_JACKPOT_REQ_INTERVAL_ = 10f;
        internal static readonly int _MAX_WHILE_COUNT_ = 100;
        /// <summary>
        /// Five entries, one per colour name.
        /// </summary>
        internal static readonly string[] _WILD_NAME_ = new string[]
        {
            "White",
            "Red",
            "Black",
            "Blue",
            "Yellow"
        };

        internal static readonly float _TIME_NETWORK_BUFFER_ = 2f;

        internal static readonly int _MASSIVE_WIN_TRIGGER_VALUE_ = 5000;
        internal static readonly int _MASSIVE_WIN_TRIGGER_MULTIPLE_ = 10;
        internal static readonly float _MASSIVE_WIN_TOTAL_TIME_ = 8f;
        internal static readonly float _MASSIVE_WIN_PROMPT_SCALE_TIME_ = 1.5f;
        internal static readonly float _MASSIVE_WIN_JUMP_TIME_ = 4f;
        internal static readonly float _MASSIVE_WIN_VALUE_SCALE_TIME_ = 1f;
        internal static readonly float _MASSIVE_WIN_VALUE_BG_TURN_TIME_ = 1.5f;

        internal static readonly float _FREE_GAME_TRIGGER_SQUARE_ANI_TIME_ = .5f;
        internal static readonly float _FREE_GAME_TRIGGER_SQUARE_SHOW_TIME_ = 2f;
        internal static readonly float _FREE_GAME_TRIGGER_BLACK_SCENE_TIME_ = 1.5f;

        internal static readonly int _PAY_LINE_MAX_SHOW_ = 5;


        internal static readonly float _RED_BAG_ANI_PLAY_TIME_ = 3f;
        internal static readonly float _3D_COIN_FLY_CATCH_TIME_ = .1f;
        internal static readonly float _3D_COIN_FLY_TIME_ = 1.5f;
        internal static readonly float _3D_COIN_TURN_TIME_ = .5f;
        internal static readonly float _3D_INGOST_TURN_TIME_ = 0.3f;
        internal static readonly float _3D_BIG_BAG_SHOW_TIME_ = .5f;
        internal static readonly int _3D_INGOST_TURN_TIMES_ = 10;
        internal static readonly float _3D_BIG_BAG_MOVE_TIME_ = 1f;
        internal static readonly float _3D_BIG_BAG_TURN_TIME_ = 3f;
        internal static readonly float _3D_BIG_BAG_SMALL_TIME_ = 0.2f;
        internal static readonly float _3D_BIG_BAG_PS_TIME_ = 0.2f;
        internal static readonly float _3D_BIG_BAG_TOTAL_TIME_ = 6.5f;

        internal static readonly float _3D_COIN_RECHARGE_CACHE_TIME_ = .3f;
        internal static readonly float _3D_COIN_RECHARGE_WAITE_TIME_ = .05f;
        internal static readonly float _3D_COIN_RECHARGE_FLY_TIME_ = .6f;

        internal static readonly float _SPIN_ICON_TURN_OVER_TIME_ = 1f;

        internal static readonly float _PLAYER_INFO_CHIPS_JUMP_TIME_ = 1f;


        internal static readonly float _AUTO_SCROLL_CLIP_TIME_ = 3f;
        internal static readonly float _ROOM_LIST_QUERY_CD_ = 20f;

        internal static readonly float _FREE_GAME_ANI_SHOW_CATCH_TIME_ = 1f;
        internal static readonly float _FREE_GAME_SHOW_BIG_BAG_TIME_ = 2f;
        internal static readonly float _FREE_GAME_SHOW_WIN_ROOT_TIME_ = 5f;
        internal static readonly float _FREE_GAME_SHOW_RESULT_CATHC_TIME_ = 1f;

        internal static readonly float _JACKPOT_ANI_SHOW_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_ANI_PRE_SHOW_TIME_ = 2f;
        internal static readonly float _JACKPOT_WIN_SHOW_CATCH_TIME_ = 2f;
        internal static readonly float _JACKPOT_WIN_TEXT_CATCH_TIME_ = 0.5f;
        internal static readonly float _JACKPOT_WIN_SHOW_TOTAL_TIME_ = 8f;
        /// <summary>
        /// Five values mirrored around the middle entry, with zero at both ends; the FORBIG array
        /// below doubles each NORMAL value, so 60 becomes 120 and 75 becomes 150.
        /// </summary>
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_NORMAL = new float[] { 0, 60f, 75f, 60f, 0 };
        internal static readonly float[] _JACKPOT_TRIGGER_IGONST_FORBIG = new float[] { 0, 120f, 150f, 120f, 0 };
        internal static readonly float _TIME_JACKPOT_CLICK_CLIP_ = 3f;

        internal static readonly float _GAMBLE_WIN_SHOW_CATCH_TIME_ = 1f;
        internal static readonly float _GAMBLE_TEXT_JUMP_AFTER_CARD_TURNED_TIME_ = .7f;
        internal static readonly float _GAMBLE_CLOSE_WITHOUT_PLAYER_DO_TIME_ = 600f;
        internal static readonly float _GAMBLE_LEAVE_WIN_TEXT_JUM_TIME_ = 2f;
        internal static readonly float _GAMBLE_WIN_SHOW_ANI_TIME_ = 4f;

        /// <summary>
        /// DoTextJump picks the default or the long duration, in seconds; DoTextJumpWillWin uses
        /// the win jump time, and DoTextScealChangeWillWin uses the zoom time.
        /// </summary>
        internal static readonly float _TEXT_JUMP_TIME_DEFALUT_ = .25f;
        internal static readonly float _TEXT_JUMP_TIME_LONG_ = 3f;
        internal static readonly float _TEXT_JUMP_TIME_WIN_ = 2f;
        internal static readonly float _TEXT_ZOOM_TIME_WIN_ = 1f;

        /// <summary>
        /// IEPlayDragonAni in UIGame19FrameAnimation waits these seconds: the first after the flame
        /// frames start, the second after the fire particles start and before its callback runs.
        /// </summary>
        internal static readonly float _DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_ = .9f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM = 1.5f;
        internal static readonly float _DRAGON_FIRE_WAITE_PS_OVER_FREE_TIEM = 1.5f;
        internal static readonly float _SPIN_BUTTON_LONG_CLICK_TIME_ = 3f;

        /// <summary>
        /// Nine RGB colours; the three-argument Color constructor sets alpha to 1, so every entry
        /// is opaque.
        /// </summary>
        internal static readonly Color[] _SCROLL_LIGHT_COLOR_ = new Color[]
        {
            new Color(1f, 0f, 1f),
            new Color(1f, .5f, 1f),
            new Color(1f, 1f, 0f),
            new Color(1f, 1f, .5f),
            new Color(0f, .5f, 1f),
            new Color(0f, 1f, 1f),
            new Color(0f, 1f, 0f),
            new Color(0f, 1f, .5f),
            new Color(1f, .5f, .5f)
        };



        /// <summary>
        /// Counts a label from startValue to endValue, showing each step with thousands separators.
        /// The tween runs a 0 to 1 progress value and every step is floored, so the label can never
        /// show more than the value reached; the amount is worked out in double and long, so large
        /// totals stay exact.
        /// </summary>
        internal static Tweener DoTextJump(this Text target, long startValue, long endValue, bool needLongTime = false)
        {
            // 0.25 s by default and 3 s when needLongTime is true.
            float jumpTime = needLongTime ? _TEXT_JUMP_TIME_LONG_ : _TEXT_JUMP_TIME_DEFALUT_;
            Tweener tw = DOTween.To(
                new DOSetter<float>((value) =>
                {
                    // Worked example: start 100, end 1100, progress 0.5 gives 100 + floor(500) =
                    // 600, and progress 1 gives exactly 1100. For a falling count, start 1000, end
                    // 0, progress 0.33 gives floor(-330), so the label shows 670.
                    long tempValue = startValue + (long)Math.Floor((endValue - startValue) * (double)value);
                    target.text = MoneyConvert.GetThousandsSeparator(tempValue);
                }), 0f, 1f, jumpTime);
            return tw;
        }

        internal static Tweener DoTextJump(this Game18.UIGame18ImageNumberText target, long startValue, long endValue, float jumpTime)
        {
            // The getter always returns startValue, and DOTween reads it when the tween starts.
            // The long is then interpolated from there to endValue over jumpTime seconds, and the
            // setter writes plain digits with no thousands separators.
            Tweener tw = DOTween.To(
                new DOGetter<long>(() =>
                {
                    return startValue;
                }),
                new DOSetter<long>((val) =>
                {
                    target.text = val.ToString();
                }), endValue, jumpTime);
            return tw;
        }

        internal static Tweener DoTextJumpWillWin(this Text target, long startValue, long endValue)
        {
            // Same floored count as DoTextJump, run over the fixed 2 s win jump time.
            Tweener tw = DOTween.To(
                new DOSetter<float>((value) =>
                {
                    long tempValue = startValue + (long)Math.Floor((endValue - startValue) * (double)value);
                    target.text = MoneyConvert.GetThousandsSeparator(tempValue);
                    try
                    {
                        // After each step, the sibling named image_text_bkg is resized to the
                        // text's preferred width plus 100 and to its preferred height, so the
                        // backing image widens as digits are added. If Find returns null,
                        // GetComponent throws; the exception is caught below and logged, and the
                        // text is still updated.
                        target.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(target.preferredWidth + 100, target.preferredHeight);

                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("Can't find free game total win text parent. " + ex.Message);
                    }
                }), 0f, 1f, _TEXT_JUMP_TIME_WIN_);
            return tw;
        }

        internal static Tweener DoTextScealChangeWillWin(this Text target, float changeValue)
        {
            // With a loop count of 1, the scale tween plays once, so all three axes end at
            // changeValue after 1 s.
            Tweener tw = target.transform.DOScale(changeValue, _TEXT_ZOOM_TIME_WIN_).SetLoops(1, LoopType.Yoyo);
            return tw;
        }

        internal static Tweener DoTransfromTurnATurnZ(this RectTransform target, Action callBack = null)
        {
            // Drives the Z angle from 0 to -360, one full clockwise turn, over 1 s.
            Tweener tw = DOTween.To(
                new DOSetter<float>((x) =>
                {
                    target.localRotation = Quaternion.Euler(new Vector3(0, 0, x));
                }), 0f, -360f, _SPIN_ICON_TURN_OVER_TIME_)
                .OnComplete(new TweenCallback(() =>
                {
                    // Sets the rotation back to zero on completion, so the end pose is exact
                    // identity rather than an Euler angle of -360. The optional callback runs
                    // after that.
                    target.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    if (callBack != null)
                    {
                        callBack();
                    }
                }));
            return tw;
        }

        internal static void OpenBankPage(bool isInGame)
        {
            // On Windows, or in any build whose identifier differs from NORMAL_APP_LIVE_ID, the
            // vertical bank page opens. Only the matching non-Windows build gets the Gartaro
            // page.
            if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // If Push returns null or the page component is missing, nothing opens. The same
                // holds in the Gartaro branch.
                GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE, false);
                if (go != null)
                {
                    UIBankPageForVertical bp = go.GetComponent<UIBankPageForVertical>();
                    if (bp != null)
                    {
                        bp.OpenBankPage(isInGame, true, string.Empty, false);
                    }
                }
            }
            else
            {
                GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
                if (go != null)
                {
                    UIBankGartaroPage bp = go.GetComponent<UIBankGartaroPage>();
                    if (bp != null)
                    {
                        bp.OpenBankPage(isInGame, true, string.Empty);
                    }
                }
            }
        }


        internal static long FloatToLong(this double value)
        {
            long temp = 0;
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            temp = (long)value;
            return temp;
        }


        /// <summary>
        /// Moves the particle renderers into the canvas's sorting range while keeping their
        /// relative order. For example, with rends[1] at order 5, rends[2] at order 7 and the
        /// canvas at 10, they become 11 and 13. Element 0 is skipped. With fewer than two
        /// renderers, nothing changes.
        /// </summary>
        internal static void ChangeParticleRenderOrder(this ParticleSystem ps, Canvas targetCanvas)
        {
            if(targetCanvas != null)
            {
                // The true argument includes inactive children. The search covers the particle
                // system's own object first, so its renderer, if it has one, is element 0, which
                // the loop skips.
                Renderer[] rends = ps.GetComponentsInChildren<Renderer>(true);
                if(rends != null && rends.Length > 1)
                {
                    var t_TargetSortOrder = targetCanvas.sortingOrder;
                    var t_CurSortOrder = rends[1].sortingOrder;
                    for(int i = 1; i < rends.Length; i++)
                    {
                        rends[i].sortingOrder = rends[i].sortingOrder - t_CurSortOrder + t_TargetSortOrder + 1;
                    }
                    
                }
            }
        }

        internal static string ToMoneyStringForShow(this double val)
        {
            // "N2" adds group separators and two decimals in the current culture; for example,
            // 1234.5 becomes "1,234.50" under en-US.
            return val.ToString("N2");
        }

        internal static string ToMoneyStringForShow(this float val)
        {
            return val.ToString("N2");
        }

        internal static bool GetBGSoundStatus()
        {

            // A missing key reads as 0, so this returns true until SetBGSoundStatus(true) stores
            // 1. A true result means music is not muted.
            int canPlaySound = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
            return canPlaySound <= 0;
        }

        internal static void SetBGSoundStatus(bool isMute)
        {
            int muteVal = isMute ? 1 : 0;
            // The flag is stored before BGMude is called.
            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, muteVal);
            LMMonoSingleton<SoundManager>.GetInstance().BGMude();
        }

        internal static bool GetEffectSoundStatus()
        {

            // Same rule as GetBGSoundStatus: true, meaning not muted, while the stored value is 0
            // or absent.
            int canPlaySound = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
            return canPlaySound <= 0;
        }

        internal static void SetEffectSoundStatus(bool isMute)
        {
            int muteVal = isMute ? 1 : 0;
            // The flag is stored first, and then SoundManager is asked to StopSound.
            PlayerPrefs.SetInt(GameConfig.SETTING_SOUND, muteVal);
            LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        }
    }

}
