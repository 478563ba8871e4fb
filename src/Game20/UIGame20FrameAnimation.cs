/*
 * Drives the visual effects for one reel screen from serialized inspector arrays and a set of
 * coroutine and tween handles. PlayScrollAni fills one slot's frame animation: from the enFrameAni
 * kind it picks a sprite set, a background sprite, a highlight color, an anchor position and a
 * frame rate, then loops the frames. Other calls start or stop two win particle systems, or
 * restart the free game coroutine after killing any tweens still held. StopBothAni tears all of
 * this down: it hides every slot and highlight, stops both particle systems, stops the stored
 * coroutines and kills the tween handles, nulling most of them so later calls start clean.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Game20
{
    internal sealed class UIGame20FrameAnimation : MonoBehaviour
    {
        /// <summary>
        /// The kind of frame animation PlayScrollAni plays; each value maps to its own sprite array
        /// field below.
        /// </summary>
        internal enum enFrameAni
        {
            GoldnFish,        //金鱼
            GreenFish,        //绿鲨
            BlueFish,         //蓝鲨
            PurpleFish,       //紫鲨
            Television,  //电视机
            MoveText,    //至尊文本
        }

        /// <summary>
        /// The integer values of this enum index m_FrameBGSpt and m_FramgBgCol directly, so None =
        /// 0 through TV = 5 must match the inspector order of those arrays. Color lookups go no
        /// higher than Purple (4), which is why PlayScrollAni requires at least five colors.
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
        /// One UISpriteAnimation per slot. Each animation's parent carries the frame Image and is
        /// shown or hidden as a whole; m_ScrollLightAni is the highlight layer for the same slot
        /// index.
        /// </summary>
        [Header("Scroll")]
        [SerializeField]
        UISpriteAnimation[] m_ScrollAni;
        [SerializeField]
        UISpriteAnimation[] m_ScrollLightAni;

        [SerializeField]
        Sprite[] m_GoldnFish;

        [SerializeField]
        Sprite[] m_GreenFish;

        [SerializeField]
        Sprite[] m_BlueFish;

        [SerializeField]
        Sprite[] m_PurpleFish;

        [SerializeField]
        Sprite[] m_Television;

        [SerializeField]
        Sprite[] m_MoveText;

        [SerializeField]
        Sprite[] m_FrameBGSpt;

        [SerializeField]
        Color[] m_FramgBgCol;

        /// <summary>
        /// Anchored positions per kind: fish at y -77, MoveText at -134, and Television at -82. All
        /// of them use the bottom-center pivot below.
        /// </summary>
        Vector2 _fishAnchorPostion = new Vector2(0f, -77f);
        Vector2 _wildAnchorPostion = new Vector2(0f, -134f);
        Vector2 _posAnchorPostion = new Vector2(0f, -82f);
        Vector2 _bothAnchorPivot = new Vector2(0.5f, 0f);

        [Header("Win particle")]

        [SerializeField]
        ParticleSystem m_WinJinbiPS;

        [SerializeField]
        ParticleSystem m_WinYanhuaPS;


        #region private.

        /// <summary>
        /// Handle of the dragon coroutine, kept so that StopBothAni can stop it.
        /// </summary>
        private Coroutine _curAniCor;
        private Coroutine _freeGameAniCor;

        /// <summary>
        /// Tween handles for the free game win effect. PlayFreeGameAni and StopBothAni kill each
        /// non-null one and reset it to null, so a new run never overlaps an old one.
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

        #endregion

        #region Fish/TV/CouldHug Ani.

        /// <summary>
        /// Returns true only when frames actually start playing. It returns false when a serialized
        /// array is missing or too short, when index is outside m_ScrollAni, or when the chosen
        /// kind has no sprite array. Example: GreenFish at index 2 uses background m_FrameBGSpt[2]
        /// and color m_FramgBgCol[2], sits at y -77, turns on the highlight and plays at 50 fps.
        /// </summary>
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

            //播放相应的图集帧动画
            if (0 <= index && index < m_ScrollAni.Length)
            {
                m_ScrollAni[index].transform.parent.gameObject.SetActive(true);
                RectTransform scrollAniRect = m_ScrollAni[index].GetComponent<RectTransform>();
                scrollAniRect.pivot = _bothAnchorPivot;

                Sprite[] arr = null;
                // These defaults (first color, no background, no frames, no highlight, 50 fps)
                // stay in place for any enum value the switch does not name, and that case ends in
                // the false branch below.
                Color col = m_FramgBgCol[0];
                bool needLight = false;
                Sprite bgSpt = null;
                int fps = 50;
                switch (frameAni)
                {
                    //鱼
                    case enFrameAni.GoldnFish:
                        {
                            arr = m_GoldnFish;

                            bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Golden];
                            col = m_FramgBgCol[(int)enAniBgSpt.Golden];
                            scrollAniRect.anchoredPosition = _fishAnchorPostion;

                            needLight = true;
                        }
                        break;

                    case enFrameAni.GreenFish:
                        {
                            arr = m_GreenFish;

                            bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Green];
                            col = m_FramgBgCol[(int)enAniBgSpt.Green];
                            scrollAniRect.anchoredPosition = _fishAnchorPostion;
                            needLight = true;
                        }
                        break;

                    case enFrameAni.BlueFish:
                        {
                            arr = m_BlueFish;

                            bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Blue];
                            col = m_FramgBgCol[(int)enAniBgSpt.Blue];
                            scrollAniRect.anchoredPosition = _fishAnchorPostion;
                            needLight = true;
                        }
                        break;

                    case enFrameAni.PurpleFish:
                        {
                            arr = m_PurpleFish;

                            bgSpt = m_FrameBGSpt[(int)enAniBgSpt.Purple];
                            col = m_FramgBgCol[(int)enAniBgSpt.Purple];
                            scrollAniRect.anchoredPosition = _fishAnchorPostion;
                            needLight = true;
                        }
                        break;

                    //电视机
                    case enFrameAni.Television:
                        {
                            arr = m_Television;

                            bgSpt = m_FrameBGSpt[(int)enAniBgSpt.TV];
                            col = m_FramgBgCol[(int)enAniBgSpt.None];
                            scrollAniRect.anchoredPosition = _posAnchorPostion;

                            needLight = false;
                            fps = 15;
                        }
                        break;
                    //至尊文本
                    case enFrameAni.MoveText:
                        {
                            arr = m_MoveText;

                            bgSpt = m_FrameBGSpt[(int)enAniBgSpt.None];
                            col = m_FramgBgCol[(int)enAniBgSpt.None];
                            scrollAniRect.anchoredPosition = _wildAnchorPostion;

                            needLight = false;
                            fps = 30;
                        }
                        break;

                    default:
                        break;
                }

                //补图
                Image frameImg = m_ScrollAni[index].transform.parent.GetComponent<Image>();
                // A null background sprite disables the Image rather than showing an empty sprite.
                // SetNativeSize then resizes the frame to the new sprite.
                if (frameImg != null)
                {
                    frameImg.enabled = bgSpt != null;
                    frameImg.sprite = bgSpt;
                    frameImg.SetNativeSize();
                }

                //动画高光
                if (m_ScrollLightAni != null && m_ScrollLightAni.Length > index)
                {
                    if (needLight)
                    {
                        m_ScrollLightAni[index].gameObject.SetActive(true);
                        m_ScrollLightAni[index].PlayFromStart();
                        m_ScrollLightAni[index].SetColor(col);
                    }
                    else
                    {
                        m_ScrollLightAni[index].Stop();
                        m_ScrollLightAni[index].gameObject.SetActive(false);
                    }
                }

                //播放
                #region 播放动画

                if (arr != null)
                {
                    // A fresh list replaces the previous frames, so switching kinds on the same
                    // slot never mixes sprite sets.
                    m_ScrollAni[index].SpriteFrames = new List<Sprite>();

                    m_ScrollAni[index].FPS = fps;

                    for (int i = 0; i < arr.Length; i++)
                    {
                        m_ScrollAni[index].SpriteFrames.Add(arr[i]);
                    }

                    m_ScrollAni[index].PlayFromStart();
                    m_ScrollAni[index].Loop = true;

                    return true;
                }
                else
                {
                    // Undoes the parent activation done at the top, so a slot with no frames stays
                    // hidden.
                    m_ScrollAni[index].transform.parent.gameObject.SetActive(false);
                    return false;
                }
                #endregion 播放动画
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Free game win Ani & Recharge Ani/Jinbi/Yanhua Ani.

        /// <summary>
        /// Accepts x in 0..5 and y in 0..3, inclusive. Out-of-range values return before anything
        /// is stopped, so a running effect keeps going. Otherwise it stops the previous coroutine
        /// and kills the held tweens with Kill(false), so their completion callbacks do not fire,
        /// before starting a new run.
        /// </summary>
        internal void PlayFreeGameAni(int x, int y)
        {
            if (x < 0 || x > 5)
            {
                return;
            }

            if (y < 0 || y > 3)
            {
                return;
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

            // A failure to start the coroutine is only logged, and _freeGameAniCor keeps the null
            // it was given above.
            try
            {
                _freeGameAniCor = StartCoroutine(IEPlayFreeGameWinAni(x, y));
            }
            catch (Exception e)
            {
                Debug.Log("Play free game win error!!!! " + e.Message);
            }
        }

        /// <summary>
        /// The object is activated before Play so the system can run; the Stop methods below
        /// reverse this by stopping first and then deactivating.
        /// </summary>
        internal void PlayJinbiPS()
        {
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.gameObject.SetActive(true);
                m_WinJinbiPS.Play();
            }
        }

        internal void StopJinbiPS()
        {
            if (m_WinJinbiPS != null)
            {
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

        #endregion

        #region Tools func.

        /// <summary>
        /// Returns every slot and effect to idle. Stopping _curAniCor partway through the dragon
        /// sequence means the callback of IEPlayDragonAni may never be invoked.
        /// </summary>
        internal void StopBothAni()
        {
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }

            if (m_ScrollAni != null)
            {
                for (int i = 0; i < m_ScrollAni.Length; i++)
                {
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

            Debug.Log("Stop over");
        }

        /// <summary>
        /// Stores the handle in _curAniCor so that StopBothAni can stop the sequence.
        /// </summary>
        void PlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            _curAniCor = StartCoroutine(IEPlayDragonAni(dragonFlameAni, dragonFire, callBack));
        }

        #endregion

        #region IEnumerators.

        /// <summary>
        /// Plays the flame, waits 0.9 s, starts the fire particles and waits 1.5 s more, then
        /// invokes callBack. It then waits frame by frame until the particles finish and hides
        /// them. Clearing callBack after the first call keeps the final check from running it
        /// twice. With no flame the callback runs at once, and with a flame but no fire it runs
        /// after 0.9 s.
        /// </summary>
        IEnumerator IEPlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            if (dragonFlameAni != null)
            {

                dragonFlameAni.PlayFromStart();

                yield return new WaitForSeconds(UIGame20Config._DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_);

                if (dragonFire != null)
                {
                    dragonFire.gameObject.SetActive(true);
                    dragonFire.Play();


                    yield return new WaitForSeconds(UIGame20Config._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);

                    if (callBack != null)
                    {
                        callBack();
                        callBack = null;
                    }

                    while (dragonFire.isPlaying)
                    {
                        yield return null;
                    }

                    dragonFire.gameObject.SetActive(false);
                }
            }

            // Cleared before the final callback so that code run by the callback sees no dragon
            // coroutine in progress.
            _curAniCor = null;
            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// Waits _3D_COIN_FLY_CATCH_TIME_ (0.1 s) and then ends; its handle lives in
        /// _freeGameAniCor.
        /// </summary>
        IEnumerator IEPlayFreeGameWinAni(int x, int y)
        {
            yield return new WaitForSeconds(UIGame20Config._3D_COIN_FLY_CATCH_TIME_);
        }
        #endregion 
    }
}
