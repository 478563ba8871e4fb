using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 遊戲內部所需要的一些設定值，像是數字跳動時間等。
    /// </summary>
    static class UIGame21Config
    {
        /// <summary>
        /// 數值跳動的時間(一般)
        /// </summary>
        internal static readonly float _TEXT_JUMP_TIME_DEFALUT_ = 0.25f;
        /// <summary>
        /// 數值跳動的時間(長時間)
        /// </summary>
        internal static readonly float _TEXT_JUMP_TIME_LONG_ = 3.0f;
        /// <summary>
        /// 數值跳動的時間(贏分)
        /// </summary>
        internal static readonly float _TEXT_JUMP_TIME_WIN_ = 0.50f;
        /// <summary>
        /// 贏分表演物倍數要求
        /// </summary>
        internal static readonly long _BIG_WIN_ODDS_ = 80;
        /// <summary>
        /// Spin按鈕的時間(超過)
        /// </summary>
        internal static readonly float _SPIN_BUTTON_LONG_CLICK_TIME_ = 3.00f;
        /// <summary>
        /// 收獎時捲動整個 Info 的時間
        /// </summary>
        internal static readonly float _AUTO_SCROLL_CLIP_TIME_ = 1.00f;
        /// <summary>
        ///光芒轉動時間
        /// </summary>
        internal static readonly float _TIME_LIGHT_WHIRL_ = 0.50f;
        /// <summary>
        /// 光芒轉成符號大小的時間
        /// </summary>
        internal static readonly float _TIME_LIGHT_TO_BIG_ = 0.50f;
        /// <summary>
        /// 光芒在符號大小的時間
        /// </summary>
        internal static readonly float _TIME_LIGHT_IN_BIG_ = 1.00f;
        /// <summary>
        /// 光芒淡出時間
        /// </summary>
        internal static readonly float _TIME_LIGHT_TO_HIDE_ = 0.50f;
        /// <summary>
        /// 轉骰子等級3
        /// </summary>
        internal static readonly int _LEVEL_3_ = 3;

        /// <summary>
        /// doOilJump 用數字重新寫入特效起來。 Tween(startValue ~ endValue)
        /// </summary>
        /// <param name="target"></param>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        /// <param name="needLongTime"></param>
        internal static Tweener DoTextJump(this Text target, long startValue, long endValue, bool needLongTime = false)
        {
            // The long time is 3 seconds and the normal one is 0.25 seconds; the win time is not
            // used here.
            float jumpTime = needLongTime ? _TEXT_JUMP_TIME_LONG_ : _TEXT_JUMP_TIME_DEFALUT_;

            // The getter always returns startValue, so a restart starts from the same value again
            // instead of from what is shown.
            Tweener tweener = DOTween.To(() => { return startValue; }, (value) =>
            {
                // Each tween step writes the value with thousands separators, e.g. 1234567 becomes
                // "1,234,567" once finished.
                target.text = MoneyConvert.GetThousandsSeparator(value);
            }, endValue, jumpTime);

            return tweener;
        }
        /// <summary>
        /// doOilJump 用數字重新寫入特效起來。 Tween(startValue ~ endValue)
        /// </summary>
        /// <param name="target"></param>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        internal static Tweener DoTextJump(this global::Game18.UIGame18ImageNumberText target, long startValue, long endValue, float jumpTime)
        {
            Tweener tweener = DOTween.To(() => { return startValue; }, (val) =>
            {
                // This overload writes the plain digits with no separators, and the caller picks
                // the duration.
                target.text = val.ToString();
            }, endValue, jumpTime);

            return tweener;
        }


        /// <summary>
        /// 開啟金庫
        /// </summary>
        /// <param name="isInGame"></param>
        internal static void OpenBankPage(bool isInGame)
        {
            // Builds whose identifier differs from the live app id, and Windows players, get the
            // vertical bank page; the live app on any other platform gets the other page.
            if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                GameObject _bankObj = UGUITools.Push(UGUITools.S_BANKPAGE, false);
                if (_bankObj != null)
                {
                    UIBankPageForVertical _bankPageCon = _bankObj.GetComponent<UIBankPageForVertical>();
                    if (_bankPageCon != null)
                    {
                        _bankPageCon.OpenBankPage(isInGame, true, String.Empty, false);
                    }

                }
            }
            else
            {
                GameObject _bankObj = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
                if (_bankObj != null)
                {
                    var _bankPageCon = _bankObj.GetComponent<UIBankGartaroPage>();
                    if (_bankPageCon != null)
                    {
                        _bankPageCon.OpenBankPage(isInGame, true, String.Empty);
                    }
                }
            }

        }


        /// <summary>
        /// float 型別的資料轉換成 long，通常是遊戲資料伺服器回傳後，要轉換顯示。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static long FloatToLong(this double value)
        {
            long longValue = 0;
            // The cast drops the fraction toward zero, e.g. 12.99 becomes 12 and -3.7 becomes -3.
            longValue = (long)value;
            return longValue;
        }

        /// <summary>
        /// float 型別的資料轉換成 long，通常是遊戲資料伺服器回傳後，要轉換顯示。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static long FloatToLong(this float value)
        {
            long longValue = 0;
            longValue = (long)value;
            return longValue;
        }

        /// <summary>
        /// 各系統轉換加入 . 號的方式不相同，如果需要一致大顯示，轉換金額主要是使用這個方法。
        /// </summary>
        /// <returns></returns>
        internal static string ToMoneyStringForShow(this double val)
        {
            // N2 always shows two decimals with group separators, whose characters follow the
            // current culture, e.g. 1234.5 becomes "1,234.50" in an English culture.
            return val.ToString("N2");
        }

        /// <summary>
        /// 各系統轉換加入 . 號的方式不相同，如果需要一致大顯示，轉換金額主要是使用這個方法。
        /// </summary>
        /// <returns></returns>
        internal static string ToMoneyStringForShow(this float val)
        {
            return val.ToString("N2");
        }

        /// <summary>
        /// 依照等級取得新的 sprite 長度，方便開啟雙骰子盤面使用。
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        internal static int GetSpriteSideLengthByLevel(int level)
        {
            // Level 1 gives 4, level 2 gives 5, and any other level, including 0 or a negative
            // one, gives 6.
            return level == 1 ? 4 :
                   level == 2 ? 5 : 6;
        }

        /// <summary>
        /// 取得背景音樂是否靜音
        /// </summary>
        /// <returns></returns>
        internal static bool GetBGSoundStatus()
        {
            int local = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
            // A stored value above zero means the music is muted, so this returns true (music on)
            // only when the stored value is zero or missing.
            return local > 0 ? false : true;
        }

        /// <summary>
        /// 設定背景音樂是否靜音
        /// </summary>
        /// <param name="isMute"></param>
        internal static void SetBGSoundStatus(bool isMute)
        {
            // This stores 1 for mute, which the getter reads as music off, so passing the getter's
            // value back here switches the setting over.
            int local = isMute ? 1 : 0;

            //寫入 Device
            PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, local);

            //設定
            LMMonoSingleton<SoundManager>.GetInstance().BGMude();
        }

    }

}
