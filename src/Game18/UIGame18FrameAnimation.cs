/*
 * Drives the animated overlays of a slot-style grid: looping sprite-frame animations on individual
 * grid cells, light frames for a free-game trigger, and two win particle systems. PlayScrollAni
 * configures one cell per call from the serialized sprite arrays, with a background sprite, glow
 * colour, anchor and frame rate chosen by the enFrameAni value. Coroutine handles and DOTween
 * tweeners are kept in fields so that StopBothAni can stop and clear everything at once.
 * PlayFreeGameAni clears the free-game coroutine and tweens before starting a new one, so repeated
 * calls don't overlap.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Game18
{
    internal sealed class UIGame18FrameAnimation : MonoBehaviour
    {
        /// <summary>
        /// Values are used as indices into m_FrameBGSpt and m_FramgBgCol, so the order of those
        /// serialized arrays must follow this enum.
        /// </summary>
        internal enum enAniBgSpt
        {
            None = 0,
            Golden = 1,
            Green = 2,
            Blue = 3,
            Purple = 4,
            TV = 5
        }

        /// <summary>
        /// Chooses which sprite array, background slot, anchor and frame rate PlayScrollAni applies
        /// to a cell.
        /// </summary>
        internal enum enFrameAni
        {
            GoldnFish = 0,
            GreenFish = 1,
            BlueFish = 2,
            PurpleFish = 3,
            Television = 4,
            MoveText = 5
        }

        [Header("Scroll")]
        [SerializeField]
        private UISpriteAnimation[] m_ScrollAni;
        [SerializeField]
        private UISpriteAnimation[] m_ScrollLightAni;
        [SerializeField]
        private Sprite[] m_GoldnFish;
        [SerializeField]
        private Sprite[] m_GreenFish;
        [SerializeField]
        private Sprite[] m_BlueFish;
        [SerializeField]
        private Sprite[] m_PurpleFish;
        [SerializeField]
        private Sprite[] m_Television;
        [SerializeField]
        private Sprite[] m_MoveText;
        [SerializeField]
        private Sprite[] m_FrameBGSpt;
        /// <summary>
        /// Glow colours indexed by enAniBgSpt; PlayScrollAni reads slots 0 to 4 and rejects the
        /// call if fewer than five are set.
        /// </summary>
        [SerializeField]
        private Color[] m_FramgBgCol;

        [Header("Win particle")]
        [SerializeField]
        private ParticleSystem m_WinJinbiPS;
        [SerializeField]
        private ParticleSystem m_WinYanhuaPS;

        [Header("Free Game Trigger")]
        [SerializeField]
        private UISpriteAnimation[] m_FreeTriggerLightFrameAni;
        [SerializeField]
        private List<Sprite> m_Light0;
        [SerializeField]
        private List<Sprite> m_Light1;
        [SerializeField]
        private List<Sprite> m_Light2;

        /// <summary>
        /// Anchored positions for the cell animator, chosen per animation kind; they apply together
        /// with the bottom-centre pivot in _bothAnchorPivot.
        /// </summary>
        private Vector2 _fishAnchorPostion = new Vector2(0, -77);
        private Vector2 _wildAnchorPostion = new Vector2(0, -134);
        private Vector2 _posAnchorPostion = new Vector2(0, -82);
        private Vector2 _bothAnchorPivot = new Vector2(0.5f, 0);

        /// <summary>
        /// Handle of the coroutine started by PlayDragonAni, kept so StopBothAni can stop it.
        /// </summary>
        private Coroutine _curAniCor = null;
        /// <summary>
        /// The free-game coroutine and its tweeners are cleared by both PlayFreeGameAni and
        /// StopBothAni.
        /// </summary>
        private Coroutine _freeGameAniCor = null;
        private Tweener _freegameCoinMoveTw;
        private Tweener _freegameCoinTurnTw;
        private Tweener _freegameIngostTw;
        private Tweener _freegameBBMoveTw;
        private Tweener _freegameBBScaleTw;
        private Tweener _freegameBBTurnTw;
        /// <summary>
        /// The recharge coroutine and tweeners are only stopped and cleared here, in StopBothAni.
        /// </summary>
        private Coroutine _rechargeAniCor = null;
        private Tweener _rechargeCoinMoveTw;
        private Tweener _rechargeIngostTw;

        #region NormalGame scroll animations
        /// <summary>
        /// Returns true only when the cell at index exists and was given a sprite list and started
        /// looping; otherwise the cell's parent is hidden (valid index) or nothing changes (invalid
        /// index or unset arrays).
        /// </summary>
        internal bool PlayScrollAni(int index, enFrameAni frameAni)
        {
            if (m_ScrollAni == null) { return false; }
            if (m_ScrollLightAni == null) { return false; }
            if (m_FrameBGSpt == null || m_FrameBGSpt.Length == 0) { return false; }
            // The fish cases read colour slots 1 to 4 and every case reads slot 0, so at least
            // five colours are required.
            if (m_FramgBgCol == null || m_FramgBgCol.Length < 5) { return false; }

            if (0 <= index && index < m_ScrollAni.Length)
            {
                // The parent is activated before any branch; the no-sprite path further down hides
                // it again.
                m_ScrollAni[index].transform.parent.gameObject.SetActive(true);
                var rectTransformTmp = m_ScrollAni[index].GetComponent<RectTransform>();
                // The bottom-centre pivot makes the anchored positions below place the animation's
                // lower edge, so frames of different heights grow upward from the same line.
                rectTransformTmp.pivot = _bothAnchorPivot;

                Sprite[] curAniSpriteList = null;
                // Defaults for an enum value the switch doesn't handle: slot 0 colour, no
                // background, no glow, 50 FPS and no sprite list, which ends in the cell being
                // hidden.
                Color tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.None];
                bool isShowLight = false;
                Sprite tmpFrameBGSpt = null;
                int tmpAniFPS = 50;

                switch (frameAni)
                {
                    case enFrameAni.GoldnFish:
                        curAniSpriteList = m_GoldnFish;
                        tmpFrameBGSpt = m_FrameBGSpt[(int)enAniBgSpt.Golden];
                        tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.Golden];
                        rectTransformTmp.anchoredPosition = _fishAnchorPostion;
                        isShowLight = true;
                        break;
                    case enFrameAni.GreenFish:
                        curAniSpriteList = m_GreenFish;
                        tmpFrameBGSpt = m_FrameBGSpt[(int)enAniBgSpt.Green];
                        tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.Green];
                        rectTransformTmp.anchoredPosition = _fishAnchorPostion;
                        isShowLight = true;
                        break;
                    case enFrameAni.BlueFish:
                        curAniSpriteList = m_BlueFish;
                        tmpFrameBGSpt = m_FrameBGSpt[(int)enAniBgSpt.Blue];
                        tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.Blue];
                        rectTransformTmp.anchoredPosition = _fishAnchorPostion;
                        isShowLight = true;
                        break;
                    case enFrameAni.PurpleFish:
                        curAniSpriteList = m_PurpleFish;
                        tmpFrameBGSpt = m_FrameBGSpt[(int)enAniBgSpt.Purple];
                        tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.Purple];
                        rectTransformTmp.anchoredPosition = _fishAnchorPostion;
                        isShowLight = true;
                        break;
                    // The TV animation takes the TV background but the slot 0 colour, and since
                    // its glow is off that colour is not applied; it runs at 15 FPS instead of 50.
                    case enFrameAni.Television:
                        curAniSpriteList = m_Television;
                        tmpFrameBGSpt = m_FrameBGSpt[(int)enAniBgSpt.TV];
                        tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.None];
                        rectTransformTmp.anchoredPosition = _posAnchorPostion;
                        isShowLight = false;
                        tmpAniFPS = 15;
                        break;
                    // MoveText uses background slot 0 and the lower wild anchor at 30 FPS.
                    case enFrameAni.MoveText:
                        curAniSpriteList = m_MoveText;
                        tmpFrameBGSpt = m_FrameBGSpt[(int)enAniBgSpt.None];
                        tmpFrameColor = m_FramgBgCol[(int)enAniBgSpt.None];
                        rectTransformTmp.anchoredPosition = _wildAnchorPostion;
                        isShowLight = false;
                        tmpAniFPS = 30;
                        break;
                    default:
                        break;
                }

                var img = m_ScrollAni[index].transform.parent.GetComponent<Image>();
                if (img != null)
                {
                    // A null background sprite disables the Image rather than drawing it empty;
                    // SetNativeSize then sizes the Image to whichever sprite was set.
                    img.enabled = (tmpFrameBGSpt == null) ? false : true;
                    img.sprite = tmpFrameBGSpt;
                    img.SetNativeSize();
                }

                // Bounds check against the glow array, which may be shorter than m_ScrollAni.
                if (m_ScrollLightAni != null && m_ScrollLightAni.Length > index)
                {
                    if (isShowLight)
                    {
                        m_ScrollLightAni[index].gameObject.SetActive(true);
                        // The colour is applied after restarting, so each call restarts the glow
                        // and then tints it for the chosen fish.
                        m_ScrollLightAni[index].PlayFromStart();
                        m_ScrollLightAni[index].SetColor(tmpFrameColor);
                    }
                    else
                    {
                        m_ScrollLightAni[index].Stop();
                        m_ScrollLightAni[index].gameObject.SetActive(false);
                    }
                }

                if (curAniSpriteList != null)
                {
                    // A fresh list is built from the chosen array on every call, so the animator's
                    // frames are replaced rather than appended to, and FPS is set before playback
                    // restarts.
                    m_ScrollAni[index].SpriteFrames = new System.Collections.Generic.List<Sprite>();
                    m_ScrollAni[index].FPS = tmpAniFPS;
                    for (int i = 0; i < curAniSpriteList.Length; i++)
                    {
                        m_ScrollAni[index].SpriteFrames.Add(curAniSpriteList[i]);
                    }
                    m_ScrollAni[index].PlayFromStart();
                    // Loop is set after PlayFromStart; playback still starts from the first frame.
                    m_ScrollAni[index].Loop = true;
                    return true;
                }
                else
                {
                    // Reached only for an unhandled enum value, which leaves no sprites to play,
                    // so the whole cell is hidden.
                    m_ScrollAni[index].transform.parent.gameObject.SetActive(false);
                }
                return false;
            }
            return false;
        }
        #endregion

        #region NormalGame FreeTrigger Animations
        /// <summary>
        /// Accepts x from 0 to 5 and y from 0 to 3 inclusive; anything else is ignored without
        /// stopping the current animation.
        /// </summary>
        internal void PlayFreeGameAni(int x, int y)
        {
            if (x < 0 || x > 5) { return; }
            if (y < 0 || y > 3) { return; }

            // A running free-game coroutine is stopped first so two sequences never run together.
            if (_freeGameAniCor != null)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }

            if (_freegameCoinMoveTw != null)
            {
                // Kill(false) stops each tween where it is without snapping it to its end value or
                // firing its completion.
                _freegameCoinMoveTw.Kill(false);
                _freegameCoinMoveTw = null;
            }
            if (_freegameCoinTurnTw != null)
            {
                _freegameCoinTurnTw.Kill(false);
                _freegameCoinTurnTw = null;
            }
            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }

            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }

            if (_freegameBBMoveTw != null)
            {
                _freegameBBMoveTw.Kill(false);
                _freegameBBMoveTw = null;
            }
            if (_freegameBBScaleTw != null)
            {
                _freegameBBScaleTw.Kill(false);
                _freegameBBScaleTw = null;
            }
            if (_freegameBBTurnTw != null)
            {
                _freegameBBTurnTw.Kill(false);
                _freegameBBTurnTw = null;
            }

            try
            {
                // StartCoroutine is wrapped so a failure is logged instead of breaking the caller;
                // the handle stays null in that case.
                _freeGameAniCor = StartCoroutine(IEPlayFreeGameWinAni(x, y));
            }
            catch (Exception ex)
            {
                Debug.Log("Play free game win error!!!! " + ex.Message);
            }
        }

        /// <summary>
        /// Expects at least two entries: the first two animators get their own sprite lists and
        /// every later animator shares m_Light2, all looping at 12 FPS.
        /// </summary>
        internal void PlayLightFrame()
        {
            const int fps = 12;

            if(m_FreeTriggerLightFrameAni != null)
            {
                PlaySpecialForPlayFrameAni(m_FreeTriggerLightFrameAni[0], m_Light0, fps);
                PlaySpecialForPlayFrameAni(m_FreeTriggerLightFrameAni[1], m_Light1, fps);
                for(int i = 2; i < m_FreeTriggerLightFrameAni.Length; i++)
                {
                    PlaySpecialForPlayFrameAni(m_FreeTriggerLightFrameAni[i], m_Light2, fps);
                }
            }
        }

        /// <summary>
        /// Stops and hides every light frame animator, undoing PlayLightFrame.
        /// </summary>
        internal void StopLightFrame()
        {
            if(m_FreeTriggerLightFrameAni != null)
            {
                for(int i = 0; i < m_FreeTriggerLightFrameAni.Length; ++i)
                {
                    m_FreeTriggerLightFrameAni[i].Stop();
                    m_FreeTriggerLightFrameAni[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Null targets are skipped; otherwise the target is activated, given the frame list, rate
        /// and loop flag, then restarted from the first frame.
        /// </summary>
        private void PlaySpecialForPlayFrameAni(UISpriteAnimation target, List<Sprite> spriteFrame, int fps, bool isLoop = true)
        {
            if(target != null)
            {
                target.gameObject.SetActive(true);
                target.SpriteFrames = spriteFrame;
                target.FPS = fps;
                target.Loop = isLoop;
                target.PlayFromStart();
            }
        }
        #endregion

        #region NormalGame win PS
        /// <summary>
        /// The object is activated before Play so the particle system is able to emit.
        /// </summary>
        internal void PlayJinbiPS()
        {
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.gameObject.SetActive(true);
                m_WinJinbiPS.Play();
            }
        }

        /// <summary>
        /// Stops emission and then hides the object, the reverse of PlayJinbiPS.
        /// </summary>
        internal void StopJinbiPS()
        {
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same activate-then-play order as PlayJinbiPS.
        /// </summary>
        internal void PlayYanhuaPS()
        {
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.gameObject.SetActive(true);
                m_WinYanhuaPS.Play();
            }
        }

        /// <summary>
        /// Same stop-then-hide order as StopJinbiPS.
        /// </summary>
        internal void StopYanhuaPS()
        {
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.Stop();
                m_WinYanhuaPS.gameObject.SetActive(false);
            }
        }
        #endregion

        /// <summary>
        /// Resets every effect this component controls: light frames, cell animations and glows,
        /// both particle systems, and the free-game and recharge coroutines and tweeners.
        /// </summary>
        internal void StopBothAni()
        {
            StopLightFrame();

            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }
            if (m_ScrollAni != null)
            {
                for (int i = 0; i < m_ScrollAni.Length; i++)
                {
                    // Only running animators are stopped, but each cell's parent is hidden
                    // regardless of its state.
                    if (m_ScrollAni[i].IsPlaying)
                    {
                        m_ScrollAni[i].Stop();
                    }
                    m_ScrollAni[i].transform.parent.gameObject.SetActive(false);
                }
            }
            if (m_ScrollLightAni != null)
            {
                for (int i = 0; i < m_ScrollLightAni.Length; i++)
                {
                    // Glow entries may be null, so each one is checked before it is stopped and
                    // hidden.
                    if (m_ScrollLightAni[i] != null)
                    {
                        if (m_ScrollLightAni[i].IsPlaying)
                        {
                            m_ScrollLightAni[i].Stop();
                        }
                        m_ScrollLightAni[i].gameObject.SetActive(false);
                    }
                }
            }
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.Stop();
                m_WinYanhuaPS.gameObject.SetActive(false);
            }

            if (_freeGameAniCor != null)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }

            if (_freegameCoinMoveTw != null)
            {
                _freegameCoinMoveTw.Kill(false);
                _freegameCoinMoveTw = null;
            }
            if (_freegameCoinTurnTw != null)
            {
                _freegameCoinTurnTw.Kill(false);
                _freegameCoinTurnTw = null;
            }
            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }

            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }

            if (_freegameBBMoveTw != null)
            {
                _freegameBBMoveTw.Kill(false);
                _freegameBBMoveTw = null;
            }
            if (_freegameBBScaleTw != null)
            {
                _freegameBBScaleTw.Kill(false);
                _freegameBBScaleTw = null;
            }
            if (_freegameBBTurnTw != null)
            {
                _freegameBBTurnTw.Kill(false);
                _freegameBBTurnTw = null;
            }

            // The recharge coroutine and tweeners are cleared here only.
            if (_rechargeAniCor != null)
            {
                StopCoroutine(_rechargeAniCor);
                _rechargeAniCor = null;
            }
            if (_rechargeCoinMoveTw != null)
            {
                _rechargeCoinMoveTw.Kill(false);
                _rechargeCoinMoveTw = null;
            }
            if (_rechargeIngostTw != null)
            {
                _rechargeIngostTw.Kill(false);
                _rechargeIngostTw = null;
            }
        }

        /// <summary>
        /// Stores the coroutine handle so StopBothAni can interrupt the sequence.
        /// </summary>
        private void PlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            _curAniCor = StartCoroutine(IEPlayDragonAni(dragonFlameAni, dragonFire, callBack));
        }

        /// <summary>
        /// The callback runs exactly once unless the coroutine is stopped: right after the fire
        /// particles have shown for the configured time, or at the end if the flame animator or the
        /// fire particle system is null.
        /// </summary>
        private IEnumerator IEPlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            if (dragonFlameAni != null)
            {
                dragonFlameAni.PlayFromStart();
                yield return new WaitForSeconds(UIGame18Config._DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_);
                if (dragonFire != null)
                {
                    dragonFire.gameObject.SetActive(true);
                    dragonFire.Play();
                    yield return new WaitForSeconds(UIGame18Config._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);
                    if(callBack != null)
                    {
                        callBack();
                        // The local is cleared so the check after the loop does not invoke the
                        // callback a second time.
                        callBack = null;
                    }

                    // Polled once per frame until the particle system stops, then the object is
                    // hidden.
                    while (dragonFire.isPlaying)
                    {
                        yield return null;
                    }
                    dragonFire.gameObject.SetActive(false);
                }
            }
            // The handle is cleared when the sequence finishes on its own.
            _curAniCor = null;
            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// Waits for the configured coin fly time.
        /// </summary>
        private IEnumerator IEPlayFreeGameWinAni(int x, int y)
        {
            yield return new WaitForSeconds(UIGame18Config._3D_COIN_FLY_CATCH_TIME_);
        }
    }
}
