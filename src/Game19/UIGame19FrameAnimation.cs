/*
 * Plays the sprite-frame and particle effects shown over the game: looping scroll animations with
 * an optional tinted light frame and background sprite, paired fire animations, two win particle
 * systems, a dragon flame sequence and a free-game win coroutine. The play methods read
 * Inspector-assigned arrays and return false or do nothing when those arrays are missing or an
 * index is out of range. Running coroutines and tweens are kept in fields so that PlayFreeGameAni
 * can stop them before it starts again. StopBothAni stops them all, hides every scroll, light and
 * fire object, and stops both particle systems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    internal sealed class UIGame19FrameAnimation : MonoBehaviour
    {
        /// <summary>
        /// The values are indices into m_FrameBGSpt and m_FramgBgCol, so the element order in those
        /// arrays must match: None is 0, Golden is 1 and TV is 5.
        /// </summary>
        internal enum enAniBgSpt
        {
            None,
            Golden,
            Green,
            Blue,
            Purple,
            TV
        }

        /// <summary>
        /// PlayScrollAni handles every value except Fire, which falls to its default case.
        /// </summary>
        internal enum enFrameAni
        {
            GoldnFish,
            GreenFish,
            BlueFish,
            PurpleFish,
            Television,
            MoveText,
            Fire
        }

        /// <summary>
        /// The parent of each element holds the background Image and is shown or hidden with it.
        /// m_ScrollLightAni is matched to it by index.
        /// </summary>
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
        /// PlayScrollAni needs at least five colours. Element 0 is the colour used when no fish
        /// type is chosen.
        /// </summary>
        [SerializeField]
        private Color[] m_FramgBgCol;

        /// <summary>
        /// Elements are stored in pairs: the parent of each even element is the container that
        /// PlayFire shows and StopBothAni hides.
        /// </summary>
        [SerializeField]
        private UISpriteAnimation[] m_FireAni;

        [Header("Win particle")]
        [SerializeField]
        private ParticleSystem m_WinJinbiPS;

        [SerializeField]
        private ParticleSystem m_WinYanhuaPS;

        /// <summary>
        /// Set by PlayDragonAni, cleared when the dragon sequence ends, and stopped by StopBothAni.
        /// </summary>
        private Coroutine _curAniCor;
        private Coroutine _freeGameAniCor;

        /// <summary>
        /// The free-game tweens are killed and nulled by both PlayFreeGameAni and StopBothAni; the
        /// recharge coroutine and tweens are stopped only by StopBothAni.
        /// </summary>
        private Tweener _freegameCoinMoveTw;
        private Tweener _freegameCoinTurnTw;
        private Tweener _freegameIngostTw;
        private Tweener _freegameBBMoveTw;
        private Tweener _freegameBBScaleTw;
        private Tweener _freegameBBTurnTw;
        private Coroutine _rechargeAniCor;
        private Tweener _rechargeCoinMoveTw;
        private Tweener _rechargeIngostTw;

        /// <summary>
        /// These are used with the bottom-centre pivot below, so each y offset places the bottom
        /// edge of the animated sprite.
        /// </summary>
        private Vector2 _fishAnchorPostion = new Vector2(0, -77f);
        private Vector2 _wildAnchorPostion = new Vector2(0, -134f);
        private Vector2 _posAnchorPostion = new Vector2(0, -82f);
        private Vector2 _bothAnchorPivot = new Vector2(0.5f, 0f);


        internal bool PlayScrollAni(int index, enFrameAni frameAni)
        {
            if (m_ScrollAni == null)
            {
                return false;
            }
            if (m_ScrollLightAni == null)
            {
                return false;
            }
            if (m_FrameBGSpt == null || m_FrameBGSpt.Length == 0)
            {
                return false;
            }
            if (m_FramgBgCol == null || m_FramgBgCol.Length < 5)
            {
                return false;
            }

            // An out-of-range index returns false without touching any object.
            if (0 <= index && index < m_ScrollAni.Length)
            {
                m_ScrollAni[index].transform.parent.gameObject.SetActive(true);
                RectTransform trs = m_ScrollAni[index].GetComponent<RectTransform>();
                trs.pivot = _bothAnchorPivot;
                Sprite[] fArray = null;
                // These defaults apply to the default case: no frames, no light and 50 fps.
                Color col = m_FramgBgCol[0];
                bool isBothLight = false;
                Sprite bgSpt = null;
                int fps = 50;
                switch (frameAni)
                {
                    case enFrameAni.GoldnFish:
                        fArray = m_GoldnFish;
                        bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Golden];
                        col = m_FramgBgCol[(int)enAniBgSpt.Golden];
                        trs.anchoredPosition = _fishAnchorPostion;
                        isBothLight = true;
                        break;
                    case enFrameAni.GreenFish:
                        fArray = m_GreenFish;
                        bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Green];
                        col = m_FramgBgCol[(int)enAniBgSpt.Green];
                        trs.anchoredPosition = _fishAnchorPostion;
                        isBothLight = true;
                        break;
                    case enFrameAni.BlueFish:
                        fArray = m_BlueFish;
                        bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Blue];
                        col = m_FramgBgCol[(int)enAniBgSpt.Blue];
                        trs.anchoredPosition = _fishAnchorPostion;
                        isBothLight = true;
                        break;
                    case enFrameAni.PurpleFish:
                        fArray = m_PurpleFish;
                        bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Purple];
                        col = m_FramgBgCol[(int)enAniBgSpt.Purple];
                        trs.anchoredPosition = _fishAnchorPostion;
                        isBothLight = true;
                        break;
                    case enFrameAni.Television:
                        fArray = m_Television;
                        bgSpt = m_FrameBGSpt[(int)enAniBgSpt.TV];
                        col = m_FramgBgCol[0];
                        trs.anchoredPosition = _posAnchorPostion;
                        isBothLight = false;
                        // The TV frames play at 15 fps and the moving text at 30 fps; the fish
                        // types keep 50 fps.
                        fps = 15;
                        break;
                    case enFrameAni.MoveText:
                        fArray = m_MoveText;
                        bgSpt = m_FrameBGSpt[(int)enAniBgSpt.None];
                        col = m_FramgBgCol[0];
                        trs.anchoredPosition = _wildAnchorPostion;
                        isBothLight = false;
                        fps = 30;
                        break;
                    // Fire, and any value not listed, leaves fArray null, so the slot is hidden
                    // below and the method returns false.
                    default:
                        break;
                }
                Image bgImg = m_ScrollAni[index].transform.parent.GetComponent<Image>();
                if(bgImg != null)
                {
                    // The Image is enabled only when the chosen sprite is non-null, and
                    // SetNativeSize then matches its size to that sprite.
                    bgImg.enabled = bgSpt != null;
                    bgImg.sprite = bgSpt;
                    bgImg.SetNativeSize();
                }
                
                // Only the four fish types light the frame, tinted with their own colour. The
                // other types stop and hide the light.
                if (m_ScrollLightAni != null && m_ScrollLightAni.Length > index)
                {
                    if (isBothLight)
                    {
                        m_ScrollLightAni[index].gameObject.SetActive(true);
                        m_ScrollLightAni[index].PlayFromStart(true);
                        m_ScrollLightAni[index].SetColor(col);
                    }
                    else
                    {
                        m_ScrollLightAni[index].Stop();
                        m_ScrollLightAni[index].gameObject.SetActive(false);
                    }
                }

                if (fArray != null)
                {
                    // A fresh list replaces the frames on each call, so no frames from the
                    // previous type remain. FPS is set before playback starts.
                    m_ScrollAni[index].SpriteFrames = new List<Sprite>();
                    m_ScrollAni[index].FPS = fps;
                    for (int i = 0; i < fArray.Length; i++)
                    {
                        m_ScrollAni[index].SpriteFrames.Add(fArray[i]);
                    }
                    m_ScrollAni[index].PlayFromStart(true);
                    m_ScrollAni[index].Loop = true;

                    return true;
                }
                else
                {
                    m_ScrollAni[index].transform.parent.gameObject.SetActive(false);
                    return false;
                }
            }

            return false;
        }

        internal void PlayFreeGameAni(int x, int y)
        {
            // x is accepted from 0 to 5 and y from 0 to 3, both inclusive; anything else returns
            // without stopping the running sequence.
            if (x < 0 || x > 5)
            {
                return;
            }
            if (y < 0 || y > 3)
            {
                return;
            }
            // The previous sequence and its tweens are cleared before the new coroutine starts.
            if (_freeGameAniCor != null)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }
            if (_freegameCoinMoveTw != null)
            {
                _freegameCoinMoveTw.Kill();
                _freegameCoinMoveTw = null;
            }
            if (_freegameCoinTurnTw != null)
            {
                _freegameCoinTurnTw.Kill();
                _freegameCoinTurnTw = null;
            }
            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }
            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }
            if (_freegameBBMoveTw != null)
            {
                _freegameBBMoveTw.Kill();
                _freegameBBMoveTw = null;
            }
            if (_freegameBBScaleTw != null)
            {
                _freegameBBScaleTw.Kill();
                _freegameBBScaleTw = null;
            }
            if (_freegameBBTurnTw != null)
            {
                _freegameBBTurnTw.Kill();
                _freegameBBTurnTw = null;
            }

            try
            {
                _freeGameAniCor = StartCoroutine(IEPlayFreeGameWinAni(x, y));
            }
            catch (Exception ex)
            {
                // A throw from StartCoroutine is logged here and not passed on to the caller.
                Debug.Log("Play free game win error!!!! " + ex.Message);
            }
        }

        internal bool PlayFire(int type)
        {
            bool result = false;
            // type is 1-based. After the decrement, types 1 to 4 map to pair (type-1)*2 and
            // (type-1)*2+1; for example, type 3 plays elements 4 and 5. Type 4 reads elements 6
            // and 7, so the array needs eight entries for it.
            type--;
            if (0 <= type && type <= 3 && m_FireAni != null)
            {
                m_FireAni[type * 2].transform.parent.gameObject.SetActive(true);
                m_FireAni[type * 2].PlayFromStart(true);
                m_FireAni[type * 2 + 1].PlayFromStart(true);
                result = true;
            }
            return result;
        }

        internal void PlayJinbiPS()
        {
            if (m_WinJinbiPS != null)
            {
                // The object is activated before Play, because a particle system on an inactive
                // object does not play.
                m_WinJinbiPS.gameObject.SetActive(true);
                m_WinJinbiPS.Play();
            }
        }

        internal void StopJinbiPS()
        {
            if (m_WinJinbiPS != null)
            {
                // Stopped first and then deactivated; the Yanhua pair below follows the same
                // order.
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
        }

        internal void PlayYanhuaPS()
        {
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.gameObject.SetActive(true);
                m_WinYanhuaPS.Play();
            }
        }

        internal void StopYanhuaPS()
        {
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.Stop();
                m_WinYanhuaPS.gameObject.SetActive(false);
            }
        }

        internal void StopBothAni()
        {
            if (_curAniCor != null)
                StopCoroutine(_curAniCor);
            if (m_ScrollAni != null)
            {
                for (int i = 0; i < m_ScrollAni.Length; i++)
                {
                    // Only running animations are stopped, but every parent slot is hidden.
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
                _freegameCoinMoveTw.Kill();
                _freegameCoinMoveTw = null;
            }
            if (_freegameCoinTurnTw != null)
            {
                _freegameCoinTurnTw.Kill();
                _freegameCoinTurnTw = null;
            }
            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }
            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }
            if (_freegameBBMoveTw != null)
            {
                _freegameBBMoveTw.Kill();
                _freegameBBMoveTw = null;
            }
            if (_freegameBBScaleTw != null)
            {
                _freegameBBScaleTw.Kill();
                _freegameBBScaleTw = null;
            }
            if (_freegameBBTurnTw != null)
            {
                _freegameBBTurnTw.Kill();
                _freegameBBTurnTw = null;
            }

            if (_rechargeAniCor != null)
            {
                StopCoroutine(_rechargeAniCor);
                _rechargeAniCor = null;
            }
            if (_rechargeCoinMoveTw != null)
            {
                _rechargeCoinMoveTw.Kill();
                _rechargeCoinMoveTw = null;
            }
            if (_rechargeIngostTw != null)
            {
                _rechargeIngostTw.Kill();
                _rechargeIngostTw = null;
            }

            if (m_FireAni != null)
            {
                for (int i = 0; i < m_FireAni.Length; i++)
                {
                    // Only even elements own the container shown by PlayFire, so each parent is
                    // hidden once per pair while both elements are stopped.
                    if (i % 2 == 0)
                    {
                        m_FireAni[i].transform.parent.gameObject.SetActive(false);
                    }
                    m_FireAni[i].Stop();
                }
            }
            Debug.Log("Stop over");
        }


        private void PlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            // The coroutine is kept in _curAniCor so StopBothAni can stop it.
            _curAniCor = StartCoroutine(IEPlayDragonAni(dragonFlameAni, dragonFire, callBack));
        }



        /// <summary>
        /// Plays the flame frames, waits 0.9 s, shows and plays the fire particles, then waits 1.5
        /// s and invokes the callback. It then waits for the particles to stop before hiding them.
        /// If the flame or the fire is null, the waits are skipped and the callback runs once at
        /// the end; with a null flame, that happens on the coroutine's first step.
        /// </summary>
        private IEnumerator IEPlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            if (dragonFlameAni != null)
            {
                dragonFlameAni.PlayFromStart(true);
                yield return new WaitForSeconds(UIGame19Config._DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_);

                if (dragonFire != null)
                {
                    dragonFire.gameObject.SetActive(true);
                    dragonFire.Play();
                    yield return new WaitForSeconds(UIGame19Config._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);

                    if (callBack != null)
                    {
                        callBack();
                        // The callback is cleared so the final check below cannot call it a second
                        // time.
                        callBack = null;
                    }

                    while (dragonFire.isPlaying)
                    {
                        yield return null;
                    }
                    dragonFire.gameObject.SetActive(false);
                }
            }
            _curAniCor = null;

            if (callBack != null)
            {
                callBack();
            }
        }

        private IEnumerator IEPlayFreeGameWinAni(int x, int y)
        {
            // Waits _3D_COIN_FLY_CATCH_TIME_, 0.1 s, and then ends.
            yield return new WaitForSeconds(UIGame19Config._3D_COIN_FLY_CATCH_TIME_);


        }

    }
}
