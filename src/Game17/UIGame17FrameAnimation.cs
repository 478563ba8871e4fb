/*
 * Drives the visual effects of a slot-style reel grid. These are looping sprite frames and a
 * tinted light on single cells, spinning 3D coins, win particle systems, a lotus animation, and
 * multi-step flights built from coroutines and DOTween tweens. Callers pass either a flat cell
 * index or a column/row pair that the code flattens as x*3+y. Play methods stop the coroutine or
 * tweens they own, store the new handle in a field, and clear it from completion callbacks or at
 * coroutine end. StopBothAni stops those handles, hides the effect objects and returns the ingot
 * objects to their resting rotation and scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game17
{
    /// <summary>
    /// 灵山五龙 moblie版动画特效播放
    /// </summary>
    sealed class UIGame17FrameAnimation : MonoBehaviour
    {
        /// <summary>
        /// Kinds of cell animation chosen by PlayScrollAni. Coin goes to the 3D coin animator
        /// instead of sprite frames. RedBag always ends with no frames, so its cell is hidden and
        /// false is returned.
        /// </summary>
        internal enum enFrameAni
        {
            Bird,
            Lion,
            Tortoise,
            Fish,
            RedBag,
            Dragon,
            Coin,
        }
        /// <summary>
        /// The integer value of each member is used as an index into m_SlotBgicSpt. That array must
        /// list its sprites in this order (yellow 0 through purple 4) and hold at least five
        /// entries.
        /// </summary>
        internal enum enAniBgSpt
        {
            yellow,
            blue,
            green,
            teal,
            purple,
        }

        [Header("Scroll")]
        [SerializeField] UISpriteAnimation[] m_ScrollAni;                           // 滚轴特效存放地
        /// <summary>
        /// Each entry must carry an Image, because PlayScrollBigLight tints it with the requested
        /// colour.
        /// </summary>
        [SerializeField] UISpriteAnimation[] m_ScrollLightAni;                      // 滚轴中将显示用的大灯

        /// <summary>
        /// Frame lists copied into a cell's animation by PlayScrollAni; the order in each array is
        /// the play order.
        /// </summary>
        [SerializeField] Sprite[] m_BirdAniSpts;
        [SerializeField] Sprite[] m_LionAniSpts;
        [SerializeField] Sprite[] m_TortoiseSpt;
        [SerializeField] Sprite[] m_FishAniSpst;

        [SerializeField] Sprite[] m_RedBagAnSpt;

        /// <summary>
        /// Indexed only through enAniBgSpt values.
        /// </summary>
        [SerializeField] Sprite[] m_SlotBgicSpt;                               // 动画背景图

        #region coin
        /// <summary>
        /// Indexed like the cells (x*3+y). The animator needs a state named Coin3DRotation on layer
        /// 1. Entries must be non-null because StopCoinRotation reads each one without a check.
        /// </summary>
        [SerializeField] Animator[] m_Coin3DAni;                              // 金币动画存储

        /// <summary>
        /// One frame set per dragon colour. PlayScrollAni picks a set by matching the chosen dragon
        /// name, and every set uses the yellow background.
        /// </summary>
        [SerializeField] Sprite[] m_DragonIconWhiteSpt;
        [SerializeField] Sprite[] m_DragonIconRedSpt;
        [SerializeField] Sprite[] m_DragonIconBlackSpt;
        [SerializeField] Sprite[] m_DragonIconBlueSpt;
        [SerializeField] Sprite[] m_DragonIconYellowSpt;

        /// <summary>
        /// Moved by PlayRechargedAni through IERecharge, which needs a TrailRenderer on this object
        /// itself.
        /// </summary>
        [SerializeField] GameObject m_CoinRechargeGo;
        /// <summary>
        /// Entry i carries the i-th position pair passed to PlayRedBagFly. Each entry needs a
        /// TrailRenderer and must be non-null for StopBothAni.
        /// </summary>
        [SerializeField] GameObject[] m_CoinRedEnvelopeGo;
        #endregion

        #region win effect
        [Header("Win particle")]
        [SerializeField] ParticleSystem m_WinJinbiPS;                            // 大钱袋粒子特效
        [SerializeField] ParticleSystem m_WinYanhuaPS;                            // 烟花粒子特效
        #endregion

        #region freegame effect 
        [Header("Free game")]
        [SerializeField] GameObject[] m_IngostGO;                       // 金币炸起来的特效物体
        /// <summary>
        /// Placed on a cell's 3D coin before flying; its TrailRenderer may sit on a child.
        /// </summary>
        [SerializeField] GameObject m_Fly3DCoinGO;                              // 飞进去的3D金币特效
        [SerializeField] GameObject m_BigBagGO;                                 // 打开出来的大奖
        /// <summary>
        /// Indexed by column x, like m_IngostGO.
        /// </summary>
        [SerializeField] ParticleSystem[] m_FreegameIngostPS;                // 金元宝粒子特效
        #endregion

        [SerializeField] UISpriteAnimation m_LianhuaAni;                            // 莲花动画

        /// <summary>
        /// World position that red envelopes fly to.
        /// </summary>
        [SerializeField] Transform m_RedBagFlyToHeadTF;

        /// <summary>
        /// Handle of IEPlayDragonAni, set by PlayDragonAni and cleared when that coroutine
        /// finishes.
        /// </summary>
        private Coroutine _curAniCor;
        #region freegame
        /// <summary>
        /// Handles for the free-game sequence. Each tween clears its own field in OnComplete. Stop
        /// paths kill and null the fields themselves, because DOTween's Kill does not run
        /// OnComplete by default.
        /// </summary>
        private Coroutine _freeGameAniCor;
        private Tweener _freegameCoinMoveTw;
        private Tweener _freegameCoinTurnTw;
        private Tweener _freegameIngostTw;
        private Tweener _freegameBBMoveTw;
        private Tweener _freegameBBScaleTw;
        private Tweener _freegameBBTurnTw;
        #endregion
        #region recharge 
        private Coroutine _rechargeAniCor;
        /// <summary>
        /// One slot per red envelope, each cleared by that envelope's own completion callback.
        /// </summary>
        private Coroutine[] _redEnvelopeAniCor;
        private Tweener _rechargeIngostTw;
        private Tweener _rechargeCoinMoveTw;
        /// <summary>
        /// IERecharge adds envelope tweens here and removes each one when its flight ends. The list
        /// is created up front so it is never null.
        /// </summary>
        private List<Tweener> _redEnvelopeMoveTw = new List<Tweener>();
        #endregion

        /// <summary>
        /// Anchored positions for cell animations, applied with a bottom-centre pivot.
        /// _dragonAnchorPostion is a Vector3 built from a Vector2, so its z is 0, and it converts
        /// back to Vector2 when assigned to anchoredPosition.
        /// </summary>
        private Vector2 _birdAnchorPostion = new Vector2(0, -100f);
        private Vector2 _fishAnchorPostion = new Vector2(17f, -77f);
        private Vector3 _dragonAnchorPostion = new Vector2(-3f, -82f);
        private Vector2 _otherAnchorPostion = new Vector2(0f, -77f);
        private Vector2 _bothAnchorPivot = new Vector2(0.5f, 0f);

        /// <summary>
        /// Configures and starts the looping frame animation for one cell and returns whether
        /// something is now playing. Coin skips the cell array and returns true whenever
        /// m_ScrollAni exists, even if PlayCoin3DRotation ignores the index. It returns false for
        /// an out-of-range index, for RedBag, for an unmatched dragon name and for any other enum
        /// value.
        /// </summary>
        internal bool PlayScrollAni(int index, enFrameAni frameAni)
        {
            if (m_ScrollAni == null) { return false; }
            if (frameAni == enFrameAni.Coin)
            {
                PlayCoin3DRotation(index);
                return true;
            }

            if (0 <= index && index < m_ScrollAni.Length)
            {
                // The cell is shown before frames are chosen; if no frames are found it is hidden
                // again below.
                m_ScrollAni[index].transform.parent.gameObject.SetActive(true);
                var rt = m_ScrollAni[index].GetComponent<RectTransform>();
                // Bottom-centre pivot, so the anchored positions below place the sprite's bottom
                // edge.
                rt.pivot = _bothAnchorPivot;

                Sprite[] sprs = null;
                Sprite bgSpt = null;
                // 40 fps for the animal animations; the dragon branch lowers it to 20.
                int fps = 40;
                switch (frameAni)
                {
                    case enFrameAni.Bird:
                        sprs = m_BirdAniSpts;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.blue];
                        rt.anchoredPosition = _birdAnchorPostion;
                        break;
                    case enFrameAni.Lion:
                        sprs = m_LionAniSpts;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.green];
                        rt.anchoredPosition = _otherAnchorPostion;
                        break;
                    case enFrameAni.Tortoise:
                        sprs = m_TortoiseSpt;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.purple];
                        rt.anchoredPosition = _otherAnchorPostion;
                        break;
                    case enFrameAni.Fish:
                        sprs = m_FishAniSpst;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.teal];
                        rt.anchoredPosition = _fishAnchorPostion;
                        break;
                    // With no frames, RedBag reaches the branch that hides the cell and returns
                    // false.
                    case enFrameAni.RedBag:
                        sprs = null;
                        bgSpt = null;
                        break;
                    case enFrameAni.Dragon:
                        // With no dragon chosen, the code falls back to the yellow frames. The
                        // other branches use CompareTo, a culture-sensitive string comparison
                        // where 0 means the names are equal.
                        if (string.IsNullOrEmpty(UIGame17Root.Instance.ChoiceDragonName))
                        {
                            sprs = m_DragonIconYellowSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
							rt.anchoredPosition = _dragonAnchorPostion;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.CompareTo(UIGame17Config._WILD_NAME_[(int)UIGame17Root.enWildDragonName.DRAGONWHITE]) == 0)
                        {
                            sprs = m_DragonIconWhiteSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
							rt.anchoredPosition = _dragonAnchorPostion;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.CompareTo(UIGame17Config._WILD_NAME_[(int)UIGame17Root.enWildDragonName.DRAGONRED]) == 0)
                        {
                            sprs = m_DragonIconRedSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
							rt.anchoredPosition = _dragonAnchorPostion;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.CompareTo(UIGame17Config._WILD_NAME_[(int)UIGame17Root.enWildDragonName.DRAGONBLACK]) == 0)
                        {
                            sprs = m_DragonIconBlackSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
							rt.anchoredPosition = _dragonAnchorPostion;
                        }
                        else if (UIGame17Root.Instance.ChoiceDragonName.CompareTo(UIGame17Config._WILD_NAME_[(int)UIGame17Root.enWildDragonName.DRAGONBLUE]) == 0)
                        {
                            sprs = m_DragonIconBlueSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
							rt.anchoredPosition = _dragonAnchorPostion;
                        }
                        else if(UIGame17Root.Instance.ChoiceDragonName.CompareTo(UIGame17Config._WILD_NAME_[(int)UIGame17Root.enWildDragonName.DRAGONYELLOW])==0)
                        {
                            sprs = m_DragonIconYellowSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
							rt.anchoredPosition = _dragonAnchorPostion;
                        }
                        else
                        {
                            // A name matching none of the five wild names leaves no frames, so the
                            // cell is hidden.
                            sprs = null;
                            bgSpt = null;
                        }
                        fps = 20;
                        break;
                    default:
                        return false;
                }
                // Assigned even when bgSpt is null, just before the cell may be hidden.
                m_ScrollAni[index].transform.parent.GetComponent<Image>().sprite = bgSpt;
                if (sprs != null)
                {
                    // A fresh list replaces the previous frames so animations never mix. FPS is
                    // set before PlayFromStart restarts playback.
                    m_ScrollAni[index].SpriteFrames = new List<Sprite>();
					m_ScrollAni[index].FPS = fps;
                    for (int i = 0; i < sprs.Length; i++)
                    {
                        m_ScrollAni[index].SpriteFrames.Add(sprs[i]);
                    }
                    m_ScrollAni[index].PlayFromStart();
                    // The animation keeps repeating until StopBothAni stops it and hides the cell.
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

        /// <summary>
        /// Shows, restarts and tints the light of one cell; a null array or an out-of-range index
        /// does nothing.
        /// </summary>
        internal void PlayScrollBigLight(int index, Color col)
        {
            if (m_ScrollLightAni == null) { return; }
            if (index < 0 || m_ScrollLightAni.Length <= index) { return; }

            m_ScrollLightAni[index].gameObject.SetActive(true);
            m_ScrollLightAni[index].PlayFromStart();
            m_ScrollLightAni[index].transform.GetComponent<Image>().color = col;
        }

        /// <summary>
        /// Stops the light if it is running and hides it; the bounds checks match
        /// PlayScrollBigLight.
        /// </summary>
        internal void StopScrollBigLight(int index)
        {
            if (m_ScrollLightAni == null) { return; }
            if (index < 0 || m_ScrollLightAni.Length <= index) { return; }

            if (m_ScrollLightAni[index].IsPlaying)
                m_ScrollLightAni[index].Stop();
            m_ScrollLightAni[index].gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts the free-game jackpot sequence for the cell at column x (0 to 5) and row y (0 to
        /// 3); other values are ignored. Everything a previous run may have left moving or visible
        /// is cancelled and reset first, so repeated calls never overlap. Example: x=2, y=1 flies
        /// the coin from 3D coin 7 to ingot 2.
        /// </summary>
        internal void PlayFreeGameAni(int x, int y)
        {
            if (x < 0 || x > 5) { return; }
            if (y < 0 || y > 3) { return; }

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
                _freegameIngostTw.Kill(); ;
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
            if (m_FreegameIngostPS != null)
            {
                for (int i = 0; i < m_FreegameIngostPS.Length; i++)
                {
                    if (m_FreegameIngostPS[i] != null)
                    {
                        m_FreegameIngostPS[i].Stop();
                        m_FreegameIngostPS[i].gameObject.SetActive(false);
                    }
                }
            }
            if (m_BigBagGO != null) { m_BigBagGO.SetActive(false); }
            if (m_Fly3DCoinGO != null) { m_Fly3DCoinGO.SetActive(false); }

            if (m_BigBagGO != null)
            {
                m_BigBagGO.SetActive(false);
            }
            if (m_Fly3DCoinGO != null) { m_Fly3DCoinGO.SetActive(false); }
            if(m_IngostGO!=null)
            {
                for(int i=0;i<m_IngostGO.Length;i++)
                {
                    if(m_IngostGO[i]!=null)
                    {
                        // Returns each ingot to its resting pose: -110 degrees on X and the
                        // per-column normal scale. This is the same pose the sequence restores at
                        // its end.
                        m_IngostGO[i].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0f, 0f));
                        m_IngostGO[i].transform.localScale = Vector3.one * UIGame17Config._JACKPOT_TRIGGER_IGONST_NORMAL[i];
                    }
                }
            }

            // Any exception thrown by the StartCoroutine call is logged with Debug.Log instead of
            // propagating to the caller.
            try
            {
                _freeGameAniCor = StartCoroutine(IEPlayFreeGameWinAni(x, y));
            }
            catch (Exception ex)
            {
                Debug.Log("Play free game win error!!!! " + ex.Message);
            }
        }

        #region Recharge
        /// <summary>
        /// Flies the recharge coin from the 3D coin at x*3+y to ingot x. The previous recharge
        /// flight is cancelled before the range check, so a rejected call still stops it. It
        /// accepts x 0 to 4 and y 0 to 2. Example: x=1, y=2 starts at coin 5 and ends at ingot 1.
        /// </summary>
        internal void PlayRechargedAni(int x,int y)
        {
            if (_rechargeAniCor != null) { StopCoroutine(_rechargeAniCor); }
            if (_rechargeCoinMoveTw != null) { _rechargeCoinMoveTw.Kill(); }
            if (_rechargeIngostTw!=null) { _rechargeIngostTw.Kill(); }


            if (x < 0 || x > 4 ||y<0 || y > 2)
                return;
            // sound
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_GAMBLE_FLOCK));

            Vector3 startPst = m_Coin3DAni[x*3+y].transform.position;
            Vector3 targetPst= m_IngostGO[x].transform.position;
            // The callback clears the handle once the flight finishes normally.
            _rechargeAniCor = StartCoroutine(IERecharge(m_CoinRechargeGo, startPst, targetPst,true,()=> { _rechargeAniCor = null; }));
        }
        /// <summary>
        /// Flies one red envelope per [x, y] pair in pst, from that cell's parent at x*3+y to
        /// m_RedBagFlyToHeadTF. Earlier envelope coroutines and tweens are cancelled first. A null
        /// pst only cancels.
        /// </summary>
        internal void PlayRedBagFly(int[][] pst)
        {
            if(_redEnvelopeAniCor!=null)
            {
                for(int i=0;i<_redEnvelopeAniCor.Length;i++)
                {
                    if(_redEnvelopeAniCor[i]!=null)
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }
            if (_redEnvelopeMoveTw != null)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (_redEnvelopeMoveTw[i] != null)
                    {
                        _redEnvelopeMoveTw[i].Kill();
                    }
                }
                _redEnvelopeMoveTw.Clear();
            }
            
            if (_rechargeIngostTw != null) { _rechargeIngostTw.Kill(); }

            Vector3 startPst;
            Vector3 targetPst;

            if (pst!=null)
            {
                // A new handle array sized to the pair count replaces the old one.
                _redEnvelopeAniCor = new Coroutine[pst.Length];
                for (int i=0;i<pst.Length;i++)
                {
                    try
                    {
                        // A copy of i is needed because a C# for-loop variable is shared across
                        // iterations; without it every callback would clear the last slot.
                        int index = i;
                        startPst = m_ScrollAni[pst[index][0]*3+pst[index][1]].transform.parent.position;
                        targetPst = m_RedBagFlyToHeadTF.position;
                        // Copies the start's z so the envelope moves within the plane it starts
                        // in.
                        targetPst.z = startPst.z;
                        // Envelope object i carries pair i. A missing object, a bad pair or an
                        // out-of-range cell throws, and the empty catch skips only that envelope
                        // while the rest still fly.
                        _redEnvelopeAniCor[index] = StartCoroutine(IERecharge(m_CoinRedEnvelopeGo[index], startPst, targetPst, false,()=> { _redEnvelopeAniCor[index] = null; }));
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }
        #endregion

        #region Win
        /// <summary>
        /// Shows and plays the money-bag particles; StopJinbiPS reverses both steps.
        /// </summary>
        internal void PlayJinbiPS()
        {
            if(m_WinJinbiPS!=null)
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
        /// <summary>
        /// Shows and plays the firework particles; StopYanhuaPS reverses both steps.
        /// </summary>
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

        #region 3D COIN
        /// <summary>
        /// Enables the animator because StopCoinRotation disables it. It then plays Coin3DRotation
        /// on layer 1 from normalized time 0, so a coin already spinning restarts. A null array or
        /// a bad index does nothing.
        /// </summary>
        internal void PlayCoin3DRotation(int index)
        {
            if(m_Coin3DAni != null && 0 <= index && index < m_Coin3DAni.Length)
            {
                m_Coin3DAni[index].gameObject.SetActive(true);
                m_Coin3DAni[index].enabled = true;
                m_Coin3DAni[index].Play("Coin3DRotation", 1, 0);
            }
        }
        /// <summary>
        /// Disables and hides every 3D coin.
        /// </summary>
        void StopCoinRotation()
        {
            if (m_Coin3DAni != null)
            {
                for (int i = 0; i < m_Coin3DAni.Length; i++)
                {
                    if (m_Coin3DAni[i].enabled)
                    {
                        m_Coin3DAni[i].enabled = false;
                    }
                    m_Coin3DAni[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion

        #region lianhuaAni
        /// <summary>
        /// With needShowNow the lotus calls ShowInEnd instead of playing; otherwise it is shown and
        /// played from its first frame at 60 fps.
        /// </summary>
        internal void PlayLianhua(bool needShowNow=false)
        {
            if (m_LianhuaAni != null)
            {
                if(needShowNow)
                {
                    m_LianhuaAni.ShowInEnd();
                }
                else
                {
                    m_LianhuaAni.FPS = 60;
                    m_LianhuaAni.gameObject.SetActive(true);
                    m_LianhuaAni.PlayFromStart();
                }
            }
        }
        #endregion

        /// <summary>
        /// Resets every effect this component drives: it stops stored coroutines, kills and clears
        /// stored tweens, stops particles, hides effect objects and coins, and returns ingots to
        /// rest.
        /// </summary>
        internal void StopBothAni()
        {
            if (_curAniCor != null) { StopCoroutine(_curAniCor); }

            if (m_ScrollAni != null)
            {
                for (int i = 0; i < m_ScrollAni.Length; i++)
                {
                    // Cell entries are read without a null check, so every entry must be assigned.
                    if (m_ScrollAni[i].IsPlaying)
                        m_ScrollAni[i].Stop();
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
                            m_ScrollLightAni[i].Stop();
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

            // freegmae
            if(_freeGameAniCor!=null)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }
            if(_freegameCoinMoveTw!=null)
            {
                _freegameCoinMoveTw.Kill();
                _freegameCoinMoveTw = null;
            }
            if(_freegameCoinTurnTw!=null)
            {
                _freegameCoinTurnTw.Kill();
                _freegameCoinTurnTw = null;
            }
            if(_freegameIngostTw!=null)
            {
                _freegameIngostTw.Kill(); ;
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

            if (m_FreegameIngostPS != null)
            {
                for (int i = 0; i < m_FreegameIngostPS.Length; i++)
                {
                    if (m_FreegameIngostPS[i] != null)
                    {
                        m_FreegameIngostPS[i].Stop();
                        m_FreegameIngostPS[i].gameObject.SetActive(false);
                    }
                }
            }
            if (m_BigBagGO != null) { m_BigBagGO.SetActive(false); }
            if (m_Fly3DCoinGO != null) { m_Fly3DCoinGO.SetActive(false); }

            // recharge
            if (_rechargeAniCor!=null)
            {
                StopCoroutine(_rechargeAniCor);
                _rechargeAniCor = null;
            }
            if(_redEnvelopeAniCor!=null)
            {
                for (int i = 0; i < _redEnvelopeAniCor.Length; i++)
                {
                    if (_redEnvelopeAniCor[i] != null)
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }
            if(_rechargeCoinMoveTw!=null)
            {
                _rechargeCoinMoveTw.Kill();
                _rechargeCoinMoveTw = null;
            }

            if (_redEnvelopeMoveTw != null)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (_redEnvelopeMoveTw[i] != null)
                    {
                        _redEnvelopeMoveTw[i].Kill();
                    }
                }
                _redEnvelopeMoveTw.Clear();
            }
            
            if (_rechargeIngostTw!=null)
            {
                _rechargeIngostTw.Kill();
                _rechargeIngostTw = null;
            }
            
            // Unity's bool conversion of an Object is false for null or destroyed objects.
            if (m_CoinRechargeGo) { m_CoinRechargeGo.gameObject.SetActive(false); }
            if (m_CoinRedEnvelopeGo != null)
            {
                for(int i=0;i<m_CoinRedEnvelopeGo.Length;i++)
                {
                    m_CoinRedEnvelopeGo[i].gameObject.SetActive(false);
                }
            }
            StopCoinRotation();
            if(m_IngostGO!=null)
            {
                for  (int i=0;i<m_IngostGO.Length;i++)
                {
                    if (m_IngostGO[i] != null)
                    {
                        // Same resting pose as PlayFreeGameAni's reset and the end of
                        // IEPlayFreeGameWinAni.
                        m_IngostGO[i].transform.rotation = Quaternion.Euler(new Vector3(-110,0,0));
                        m_IngostGO[i].transform.localScale = Vector3.one * UIGame17Config._JACKPOT_TRIGGER_IGONST_NORMAL[i];
                    }
                }
            }
            
        }

#region (unuseless)
        /// <summary>
        /// Starts IEPlayDragonAni and stores its handle in _curAniCor, where StopBothAni can stop
        /// it.
        /// </summary>
        private void PlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, System.Action callBack)
        {
            _curAniCor = StartCoroutine(IEPlayDragonAni(dragonFlameAni, dragonFire, callBack));
        }
#endregion
        
#region (useless)coroutine
        /// <summary>
        /// Plays the flame, waits, then shows and plays the fire particles. It waits again, runs
        /// the callback, and keeps waiting until the particles stop before hiding them. If the
        /// flame or the fire is null, the callback runs once at the end instead.
        /// </summary>
        IEnumerator IEPlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, System.Action callBack)
        {
            if (dragonFlameAni != null)
            {
                dragonFlameAni.PlayFromStart();
                yield return new WaitForSeconds(UIGame17Config._DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_);
                if (dragonFire != null)
                {
                    dragonFire.gameObject.SetActive(true);
                    dragonFire.Play();
                    yield return new WaitForSeconds(UIGame17Config._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);
                    if (callBack != null)
                    {
                        callBack();
                        // Clearing the local copy keeps the final check from calling it a second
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
#endregion
        /// <summary>
        /// Runs the free-game jackpot sequence in five timed steps. A coin flies from cell x*3+y to
        /// ingot x, then the ingot is enlarged and spun. Next, ingot particles play and a big bag
        /// appears, moves to a fixed point and spins. Finally the bag shrinks away and the ingot
        /// returns to normal scale. Each step's tween handle is stored in a field so StopBothAni
        /// can kill it midway.
        /// </summary>
        IEnumerator IEPlayFreeGameWinAni(int x,int y)
        {
            // 3d coin
            m_Fly3DCoinGO.transform.position = m_Coin3DAni[x*3+y].transform.position;
            m_Fly3DCoinGO.transform.rotation = m_Coin3DAni[x*3+y].transform.rotation;
            // The true argument includes inactive children, which is needed because the coin
            // object is hidden at this point. The trail is off while the coin is placed so the
            // jump does not draw a streak.
            m_Fly3DCoinGO.GetComponentInChildren<TrailRenderer>(true).enabled = false;
            yield return new WaitForSeconds(UIGame17Config._3D_COIN_FLY_CATCH_TIME_);
            m_Fly3DCoinGO.GetComponentInChildren<TrailRenderer>(true).enabled = true;
            m_Fly3DCoinGO.gameObject.SetActive(true);
            Vector3 targetPst = m_IngostGO[x].transform.position;
            _freegameCoinMoveTw = m_Fly3DCoinGO.transform.DOMove(targetPst, UIGame17Config._3D_COIN_FLY_TIME_)
                .OnComplete(() => { m_Fly3DCoinGO.gameObject.SetActive(false); _freegameCoinMoveTw = null; });
            // Spins on X from -90 to 270 degrees, five loops. With the default restart loop type
            // each jump from 270 back to -90 is a full 360 degrees, so the coin looks continuous.
            // OnComplete fires only after the fifth loop.
            _freegameCoinTurnTw = DOTween.To(vx => m_Fly3DCoinGO.transform.rotation = Quaternion.Euler(new Vector3(vx, 0, 0)),
                -90f, 270f, UIGame17Config._3D_COIN_TURN_TIME_).OnComplete(()=> { _freegameCoinTurnTw = null; })
                .SetLoops(5);
            yield return new WaitForSeconds(UIGame17Config._3D_COIN_FLY_TIME_);

            // ingost turning
            m_IngostGO[x].transform.localScale = Vector3.one * UIGame17Config._JACKPOT_TRIGGER_IGONST_FORBIG[x];

            Vector3 targetPs = m_IngostGO[x].transform.rotation.eulerAngles;
            // Spins the ingot around Z while keeping the -110 X tilt of its resting pose;
            // OnComplete snaps it back to 0 after all loops. The coroutine waits only a single
            // turn time, so any further loops keep running during the next steps.
            _freegameIngostTw = DOTween.To(vx => m_IngostGO[x].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0, vx)),
                0f, 360f, UIGame17Config._3D_INGOST_TURN_TIME_)
                .OnComplete(() => {  m_IngostGO[x].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0, 0)); _freegameIngostTw = null; })
                .SetLoops(UIGame17Config._3D_INGOST_TURN_TIMES_);
            yield return new WaitForSeconds(UIGame17Config._3D_INGOST_TURN_TIME_);

            // play golde ps
            if (x<m_FreegameIngostPS.Length && m_FreegameIngostPS[x]!=null)
            {
                m_FreegameIngostPS[x].gameObject.SetActive(true);
                m_FreegameIngostPS[x].Play();
            }
            yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_PS_TIME_);

            // 心动送大礼ANIM
            m_BigBagGO.transform.position = m_IngostGO[x].transform.position;
            m_BigBagGO.transform.rotation = Quaternion.Euler(new Vector3(-11, 0, 0));
            m_BigBagGO.transform.localScale = Vector3.zero;
            m_BigBagGO.gameObject.SetActive(true);

            // Fixed world point; the bag ends here whichever column triggered it.
            Vector3 endBigBag = new Vector3(0f, 1, 27f);
           
            _freegameBBMoveTw = m_BigBagGO.transform.DOMove(endBigBag, UIGame17Config._3D_BIG_BAG_MOVE_TIME_)
                .OnComplete(() => {  m_BigBagGO.transform.position = endBigBag; _freegameBBMoveTw = null; })
                .SetEase(Ease.InBack);

            // The bag reaches full size in a fifth of the move time while still travelling. For
            // example, a 1 s move gives full size at 0.2 s.
            _freegameBBScaleTw = m_BigBagGO.transform.DOScale(1, UIGame17Config._3D_BIG_BAG_MOVE_TIME_ / 5)
                .OnComplete(() => { m_BigBagGO.transform.localScale = Vector3.one; _freegameBBScaleTw = null; });

            yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_MOVE_TIME_);

            //turning BIG BAG
            yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_SHOW_TIME_);
            _freegameBBTurnTw = DOTween.To(vx => m_BigBagGO.transform.rotation = Quaternion.Euler(new Vector3(-11, vx, 0)),
                0f, 360f, UIGame17Config._3D_BIG_BAG_TURN_TIME_)
                .OnComplete(() => { m_BigBagGO.transform.rotation = Quaternion.Euler(new Vector3(-11, 0, 0)); _freegameBBTurnTw = null; });
            yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_TURN_TIME_);

            // Shrinks the bag to zero and then hides it.
            _freegameBBScaleTw = m_BigBagGO.transform.DOScale(0, UIGame17Config._3D_BIG_BAG_SMALL_TIME_)
                .OnComplete(()=> { m_BigBagGO.transform.localScale = Vector3.zero; m_BigBagGO.SetActive(false); _freegameBBScaleTw = null; });
            yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_SMALL_TIME_);
            m_IngostGO[x].transform.localScale = Vector3.one * UIGame17Config._JACKPOT_TRIGGER_IGONST_NORMAL[x];

            _freeGameAniCor = null;
        }


#region 充值金币领取
        /// <summary>
        /// Shared flight for the recharge coin and the red envelopes. The object is hidden with its
        /// trail off while it is moved to the start, so no streak is drawn. After a delay it is
        /// shown with the trail on, and after a second delay it tweens to the target. When the fly
        /// time ends it is hidden and the callback clears the caller's handle. The object must
        /// carry a TrailRenderer itself.
        /// </summary>
        IEnumerator IERecharge(GameObject targetPS, Vector3 startPst, Vector3 targetPst,bool isRecharge, System.Action callback)
        {
            targetPS.gameObject.SetActive(false);
            targetPS.GetComponent<TrailRenderer>().enabled = false;
            targetPS.transform.position = startPst;
            yield return new WaitForSeconds(UIGame17Config._3D_COIN_RECHARGE_WAITE_TIME_);
            targetPS.gameObject.SetActive(true);
            targetPS.GetComponent<TrailRenderer>().enabled = true;
            yield return new WaitForSeconds(UIGame17Config._3D_COIN_RECHARGE_CACHE_TIME_);
            Tweener tw = targetPS.transform.DOMove(targetPst, UIGame17Config._3D_COIN_RECHARGE_FLY_TIME_);
            // The recharge coin keeps a single tween field, while envelopes share a list so
            // StopBothAni and PlayRedBagFly can kill them all.
            if(isRecharge)
                _rechargeCoinMoveTw = tw;
            else
                _redEnvelopeMoveTw.Add(tw);
            yield return new WaitForSeconds(UIGame17Config._3D_COIN_RECHARGE_FLY_TIME_);
            targetPS.SetActive(false);
            tw.Kill();
            if (isRecharge)
            {
            }
            else
            {
                // The envelope tween is taken out of the list once its flight has ended.
                _redEnvelopeMoveTw.Remove(tw);
            }
            tw = null;
            if (callback != null)
            {
                // Callers pass a lambda that clears their own coroutine handle.
                callback();
            }
        }
#endregion
    
        private void DOIngostTurn(int index)
        {
            if (m_IngostGO == null) {  return; }
            if (index < 0 || m_IngostGO.Length <= index) {  return; }
            
        }
    }
}
