/*
 * Drives the effect layer over a slot grid whose cells use the flat index x * 3 + y, so each
 * column x holds three cells and also owns ingot animation x. Single cells get looping frame
 * animations with a background sprite and a tinted highlight. Coins and red envelopes fly between
 * cells, ingots and a head target through coroutines that chain timed waits with DOTween tweens.
 * Running coroutines and tweens are kept in fields, so a new request of the same kind can stop
 * them and hide their objects first. StopBothAni stops and hides the cell, light, particle, ingot
 * and flight effects together.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// 总体动画
    /// </summary>
    internal sealed class UIGame17NewFrameAnimation : MonoBehaviour
    {
        /// <summary>
        /// Values are used as indexes into m_SlotBgicSpt, so their order must match the sprite
        /// order assigned in the inspector; PlayScrollAni reads indexes up to purple (4).
        /// </summary>
        internal enum enAniBgSpt
        {
            yellow,//黄色
            blue,//蓝色
            green,//绿色
            teal,//青色
            purple,//紫色
            coin,//金币
        }
        /// <summary>
        /// Chooses the frame set, background and frame rate in PlayScrollAni; Coin plays at 10 fps,
        /// Dragon at 20 and the rest at 40.
        /// </summary>
        internal enum enFrameAni
        {
            Bird,//金翅大鹏鸟
            Lion,//金麒麟ani
            Tortoise, //赤·霸王螺
            Fish, //锦鲤
            RedBag, //大红包
            Dragon,//万能龙
            Coin,//triggerCoinTurnIndex
        }
        /// <summary>
        /// One animation per grid cell at index x * 3 + y. Its parent carries the background Image,
        /// and the parent's active state is what shows or hides the cell effect.
        /// </summary>
        [Header("Scroll")]
        [SerializeField]
        private UISpriteAnimationPro[] m_ScrollAni;
        /// <summary>
        /// Highlight animations addressed by the flat index the caller passes; each needs an Image,
        /// whose color PlayScrollBigLight sets.
        /// </summary>
        [SerializeField]
        private UISpriteAnimation[] m_ScrollLightAni;
        [SerializeField]
        private Sprite[] m_BirdAniSpts;
        [SerializeField]
        private Sprite[] m_LionAniSpts;
        [SerializeField]
        private Sprite[] m_TortoiseSpt;
        [SerializeField]
        private Sprite[] m_FishAniSpst;
        [SerializeField]
        private Sprite[] m_RedBagAnSpt;
        /// <summary>
        /// Background sprites indexed by enAniBgSpt.
        /// </summary>
        [SerializeField]
        private Sprite[] m_SlotBgicSpt;
        /// <summary>
        /// Frames for the coin turn shown on free game trigger cells.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CoinTurnSpt;
        /// <summary>
        /// Dragon frame sets; PlayScrollAni picks one of these six by the chosen dragon name.
        /// </summary>
        [SerializeField]
        private Sprite[] m_DragonIconWildSpt;
        [SerializeField]
        private Sprite[] m_DragonIconWhiteSpt;
        [SerializeField]
        private Sprite[] m_DragonIconRedSpt;
        [SerializeField]
        private Sprite[] m_DragonIconBlackSpt;
        [SerializeField]
        private Sprite[] m_DragonIconBlueSpt;
        [SerializeField]
        private Sprite[] m_DragonIconYellowSpt;

        /// <summary>
        /// Single coin used by the recharge flight; IERecharge needs a TrailRenderer directly on
        /// this object.
        /// </summary>
        [SerializeField]
        private GameObject m_CoinRechargeGo;
        /// <summary>
        /// Red envelope objects paired by position with the entries passed to PlayRedBagFly; each
        /// also needs a TrailRenderer on itself.
        /// </summary>
        [SerializeField]
        private GameObject[] m_CoinRedEnvelopeGo;
        /// <summary>
        /// Overlay switched on by PlayFreeGameTriggerCoinTurn and off only by StopBothAni.
        /// </summary>
        [Header("Coin special")]
        [SerializeField]
        private GameObject m_CoinSpecialMaskGo;
        [Header("Win particle")]
        [SerializeField]
        private ParticleSystem m_WinJinbiPS;
        /// <summary>
        /// Ingot animations, one per column x; free game and recharge coin flights both end at
        /// ingot x.
        /// </summary>
        [Header("Free game")]
        [SerializeField]
        private UISpriteAnimation[] m_IngostGO;
        /// <summary>
        /// Coin flown in the free game win; it needs a TrailRenderer in its children.
        /// </summary>
        [SerializeField]
        private GameObject m_Fly3DCoinGO;
        [SerializeField]
        private GameObject m_BigBagGO;
        [SerializeField]
        private ParticleSystem[] m_FreegameIngostPS;

        [SerializeField]
        private UISpriteAnimation m_LianhuaAni;
        /// <summary>
        /// Destination of red envelope flights; only its x and y are used, because z is taken from
        /// each start position.
        /// </summary>
        [SerializeField]
        private Transform m_RedBagFlyToHeadTF;

        private Vector2 _birdAnchorPostion = Vector2.zero;
        private Vector2 _fishAnchorPostion = Vector2.zero;
        private Vector3 _dragonAnchorPostion = Vector2.zero;
        private Vector2 _otherAnchorPostion = Vector2.zero;
        private Vector2 _bothAnchorPivot = Vector2.zero;

        /// <summary>
        /// Dragon animation coroutine; the coroutine clears it itself when it finishes, and
        /// StopBothAni stops it.
        /// </summary>
        private Coroutine _curAniCor;

        /// <summary>
        /// Free game coroutine and its tweens. The move and turn tweens null their own field in
        /// OnComplete, and every one is nulled when it is killed.
        /// </summary>
        private Coroutine _freeGameAniCor;
        private Tweener _freegameCoinMoveTw;
        private Tweener _freegameCoinTurnTw;
        private Tweener _freegameCoinScaleTw;
        private Tweener _freegameIngostTw;
        private Tweener _freegameBBMoveTw;
        private Tweener _freegameBBScaleTw;
        private Tweener _freegameBBTurnTw;

        /// <summary>
        /// Recharge coroutine; nulled by its completion callback.
        /// </summary>
        private Coroutine _rechargeAniCor;
        /// <summary>
        /// One coroutine per red envelope; each slot is nulled by that envelope's callback when its
        /// flight ends.
        /// </summary>
        private Coroutine[] _redEnvelopeAniCor;
        private Tweener _rechargeIngostTw;
        private Tweener _rechargeCoinMoveTw;
        /// <summary>
        /// Tweens of envelopes still in flight. IERecharge adds each one on launch and removes it
        /// on landing, so killing the list stops only the envelopes that are still moving.
        /// </summary>
        private List<Tweener> _redEnvelopeMoveTw = new List<Tweener>();

        /// <summary>
        /// Returns true only when a non-empty frame set starts looping in cell index. Returns false
        /// when the cell array is missing, index is out of range, the enum value is unhandled, or
        /// the chosen set is null or empty; in the last case the cell's parent is hidden again.
        /// Example: Fish at index 7 (column 2, row 1) gets the teal background at 40 fps.
        /// </summary>
        internal bool PlayScrollAni(int index, enFrameAni frameAni)
        {
            if (m_ScrollAni == null) 
            {
                return false;
            } 
            if (0 <= index && index < m_ScrollAni.Length)
            {
                // Shown before the case is chosen; the empty-set branch below hides it again.
                m_ScrollAni[index].transform.parent.gameObject.SetActive(true);
                Sprite[] sprAry = null;
                Sprite bgSpt = null;
                int fps = 40;
                bool isLoopYoyo = false;
                switch (frameAni)
                {
                    case enFrameAni.Bird:
                        sprAry = m_BirdAniSpts;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.green];
                        break;
                    case enFrameAni.Lion:
                        sprAry = m_LionAniSpts;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.green];
                        break;
                    case enFrameAni.Tortoise:
                        sprAry = m_TortoiseSpt;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.purple];
                        break;
                    case enFrameAni.Fish:
                        sprAry = m_FishAniSpst;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.teal];
                        break;
                    case enFrameAni.RedBag:
                        sprAry = m_RedBagAnSpt;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.teal];
                        break;
                    case enFrameAni.Coin:
                        sprAry = m_CoinTurnSpt;
                        bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.green];
                        fps = 10;
                        break;
                    case enFrameAni.Dragon:
                        // An empty name selects the wild set. Otherwise the name is matched in
                        // turn against _WILD_NAME_ entries 0 to 4, giving white, red, black, blue
                        // and yellow. Any other name leaves both sprites null, so the cell ends up
                        // hidden. Every dragon set loops back and forth (Yoyo) at 20 fps.
                        if (string.IsNullOrEmpty(UIGame17NewRoot.Instance.ChoiceDragonName))
                        {
                            //wild 
                            sprAry = m_DragonIconWildSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
                            isLoopYoyo = true;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.CompareTo(UIGame17NewConfig._WILD_NAME_[0]) == 0)
                        {
                            //white
                            sprAry = m_DragonIconWhiteSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
                            isLoopYoyo = true;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.CompareTo(UIGame17NewConfig._WILD_NAME_[1]) == 0)
                        {
                            //red
                            sprAry = m_DragonIconRedSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
                            isLoopYoyo = true;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.CompareTo(UIGame17NewConfig._WILD_NAME_[2]) == 0)
                        {
                            //black
                            sprAry = m_DragonIconBlackSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
                            isLoopYoyo = true;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.CompareTo(UIGame17NewConfig._WILD_NAME_[3]) == 0)
                        {
                            //blue
                            sprAry = m_DragonIconBlueSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
                            isLoopYoyo = true;
                        }
                        else if (UIGame17NewRoot.Instance.ChoiceDragonName.CompareTo(UIGame17NewConfig._WILD_NAME_[4]) == 0)
                        {
                            //yellow
                            sprAry = m_DragonIconYellowSpt;
                            bgSpt = m_SlotBgicSpt[(int)enAniBgSpt.yellow];
                            isLoopYoyo = true;
                        }
                        else//没有龙狂
                        {
                            sprAry = null;
                            bgSpt = null;
                        }
                        fps = 20;
                        break;
                    default:
                        return false;
                }
                // Set before the frame check, so in the no-dragon case the background is cleared
                // to null as the cell is hidden.
                m_ScrollAni[index].transform.parent.GetComponent<UnityEngine.UI.Image>().sprite = bgSpt;
                if (null != sprAry && sprAry.Length > 0)
                {
                    // A fresh list on each call drops the frames of an earlier effect in this cell
                    // instead of appending to them.
                    m_ScrollAni[index].SpriteFrames = new System.Collections.Generic.List<UnityEngine.Sprite>();
                    m_ScrollAni[index].FPS = fps;
                    for (int i = 0; i < sprAry.Length; i++)
                    {
                        m_ScrollAni[index].SpriteFrames.Add(sprAry[i]);
                    }
                    // Loop and Yoyo are set after the restart. Yoyo is false for every non-dragon
                    // set, which resets any value left by an earlier dragon effect in this cell.
                    m_ScrollAni[index].PlayFromStart(true);
                    m_ScrollAni[index].Loop = true;
                    m_ScrollAni[index].Yoyo = isLoopYoyo;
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
        /// Out-of-range indexes are ignored; a valid light is shown, restarted from its first frame
        /// and tinted with col.
        /// </summary>
        internal void PlayScrollBigLight(int index, Color col)
        {
            if (null == m_ScrollLightAni)
            {
                return;
            }
            if ((index < 0 || m_ScrollLightAni.Length <= index))
            {
                return;
            }
            m_ScrollLightAni[index].gameObject.SetActive(true);
            m_ScrollLightAni[index].PlayFromStart(true);
            m_ScrollLightAni[index].transform.GetComponent<Image>().color = col;
        }
        /// <summary>
        /// Stops the light only if it is playing but always hides it, so calling this for a light
        /// that never started just hides it.
        /// </summary>
        internal void StopScrollBigLight(int index)
        {
            if (null == m_ScrollLightAni)
            {
                return;
            }
            if ((index < 0 || m_ScrollLightAni.Length <= index))
            {
                return;
            }
            if (m_ScrollLightAni[index].IsPlaying)
            {
                m_ScrollLightAni[index].Stop();
            }
            m_ScrollLightAni[index].gameObject.SetActive(false);
        }
        /// <summary>
        /// Each entry is a flat cell index. Out-of-range entries are skipped inside PlayScrollAni,
        /// whose result is not checked here. The mask stays on until StopBothAni.
        /// </summary>
        internal void PlayFreeGameTriggerCoinTurn(int[] index)
        {
            m_CoinSpecialMaskGo.SetActive(true);
            for (int i = 0; i < index.Length; i++)
            {
                PlayScrollAni(index[i], enFrameAni.Coin);
            }
        }
        /// <summary>
        /// Accepts x from 0 to 5 and y from 0 to 3 and ignores anything else. Before starting, the
        /// effects of an earlier free game win are torn down. Its coroutine is stopped and its
        /// tweens are killed without completing, so their OnComplete callbacks do not run; that is
        /// why the coin, bag and particle objects are hidden explicitly afterwards.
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
            if (null != _freeGameAniCor)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }
            if (null != _freegameCoinMoveTw)
            {
                _freegameCoinMoveTw.Kill(false);
                _freegameCoinMoveTw = null;
            }
            if (null != _freegameCoinTurnTw)
            {
                _freegameCoinTurnTw.Kill(false);
                _freegameCoinTurnTw = null;
            }
            if (null != _freegameCoinScaleTw)
            {
                _freegameCoinScaleTw.Kill(false);
                _freegameCoinScaleTw = null;
            }
            if (null != _freegameIngostTw)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }
            if (null != _freegameIngostTw)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }
            if (null != _freegameBBMoveTw)
            {
                _freegameBBMoveTw.Kill(false);
                _freegameBBMoveTw = null;
            }
            if (null != _freegameBBScaleTw)
            {
                _freegameBBScaleTw.Kill(false);
                _freegameBBScaleTw = null;
            }
            if (null != _freegameBBTurnTw)
            {
                _freegameBBTurnTw.Kill(false);
                _freegameBBTurnTw = null;
            }
            if (null != m_FreegameIngostPS)
            {
                for (int i = 0; i < m_FreegameIngostPS.Length; i++)
                {
                    if (null != m_FreegameIngostPS[i])
                    {
                        m_FreegameIngostPS[i].Stop();
                        m_FreegameIngostPS[i].gameObject.SetActive(false);
                    }
                }
            }
            if (null != m_BigBagGO)
            {
                m_BigBagGO.SetActive(false);
            }
            if (null != m_Fly3DCoinGO)
            {
                m_Fly3DCoinGO.SetActive(false);
            }
            if (null != m_BigBagGO)
            {
                m_BigBagGO.SetActive(false);
            }
            if (null != m_Fly3DCoinGO)
            {
                m_Fly3DCoinGO.SetActive(false);
            }
            if (null != m_IngostGO)
            {
                for (int i = 0; i < m_IngostGO.Length; i++)
                {
                    if (null != m_IngostGO[i])
                    {
                        m_IngostGO[i].Stop();
                    }
                }
            }
            // An exception caught while starting the sequence is logged with its message, and
            // _freeGameAniCor stays null.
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
        /// Teardown comes before the range check, so an invalid x or y still stops a running
        /// recharge flight. Valid cells are columns 0 to 4 and rows 0 to 2; for example, x = 2, y =
        /// 1 starts the coin at cell 7 and flies it to ingot 2.
        /// </summary>
        internal void PlayRechargedAni(int x, int y)
        {
            if (null != _rechargeAniCor)
            {
                StopCoroutine(_rechargeAniCor);
            }
            if (null != _rechargeCoinMoveTw)
            {
                _rechargeCoinMoveTw.Kill(false);
            }
            if (null != _rechargeIngostTw)
            {
                _rechargeIngostTw.Kill(false);
            }
            if (x < 0 || x > 4 || y < 0 || y > 2)
            {
                return;
            }
            SoundManager.GetInstance().PlaySound(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_FLOCK);

            // Start and end both get the same -150 z offset from their anchors, so the flight
            // stays in one depth plane.
            Vector3 flyPst = m_ScrollAni[x * 3 + y].transform.position + new Vector3(0, 0, -150);

            Vector3 ingostPst = m_IngostGO[x].transform.position + new Vector3(0, 0, -150);
            // The callback clears the handle once the coin has landed; it does not run if the
            // coroutine is stopped first.
            _rechargeAniCor = StartCoroutine(IERecharge(m_CoinRechargeGo, flyPst, 
                                                            ingostPst, true, 
                                                            ()=> 
                                                        {
                                                            _rechargeAniCor = null;
                                                        }));

        }
        /// <summary>
        /// Each entry of pst is a pair [x, y] naming a cell, and entry i flies envelope object i.
        /// Earlier envelope coroutines are stopped, and their tweens are killed and dropped from
        /// the list, before the new set starts.
        /// </summary>
        internal void PlayRedBagFly(int[][] pst)
        {
            if (null != _redEnvelopeAniCor)
            {
                for (int i = 0; i < _redEnvelopeAniCor.Length; i++)
                {
                    if (null != _redEnvelopeAniCor[i])
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }
            if (null != _redEnvelopeMoveTw)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (null != _redEnvelopeMoveTw[i])
                    {
                        _redEnvelopeMoveTw[i].Kill(false);
                    }
                }
                _redEnvelopeMoveTw.Clear();
            }
            if (null != _rechargeIngostTw)
            {
                _rechargeIngostTw.Kill(false);
            }
            if (null != pst)
            {
                _redEnvelopeAniCor = new Coroutine[pst.Length];
                for (int i = 0; i < pst.Length; i++)
                {
                    // An exception from a bad entry, such as an out-of-range cell or envelope
                    // index, is swallowed. Only that envelope is skipped and its slot stays null;
                    // the others still fly.
                    try
                    {
                        // The for loop variable is shared by all iterations, so the callback
                        // captures this per-iteration copy in order to clear its own slot.
                        int index = i;
                        // Envelopes start from the cell's background frame, the parent of its
                        // animation, while the recharge coin starts at the animation itself.
                        Vector3 flyPst = m_ScrollAni[pst[index][0] * 3 + pst[index][1]].transform.parent.position;
                        Vector3 targetPst = m_RedBagFlyToHeadTF.position;
                        // Copying the start z keeps the flight in the start's depth plane.
                        targetPst.z = flyPst.z;

                        // The slot is assigned before the callback can clear it, because
                        // IERecharge yields several times before it invokes the callback.
                        _redEnvelopeAniCor[index] = StartCoroutine(IERecharge(m_CoinRedEnvelopeGo[index], flyPst, 
                                                                                targetPst, false, 
                                                                                () => 
                                                                                {
                                                                                    _redEnvelopeAniCor[index] = null;
                                                                                }));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        internal void PlayJinbiPS()
        {
            if (null != m_WinJinbiPS)
            {
                m_WinJinbiPS.gameObject.SetActive(true);
                m_WinJinbiPS.Play();
            }
        }
        internal void StopJinbiPS()
        {
            if (null != m_WinJinbiPS)
            {
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
        }
        internal void PlayYanhuaPS()
        {
        }
        internal void StopYanhuaPS()
        {
        }

        /// <summary>
        /// With needShowNow, the animation is shown through ShowInEnd instead of being played;
        /// otherwise it is activated and replayed from its first frame at 60 fps. Nothing happens
        /// when no animation is assigned.
        /// </summary>
        internal void PlayLianhua(bool needShowNow = false)
        {
            if (null != m_LianhuaAni)
            {
                if (needShowNow)
                {
                    m_LianhuaAni.ShowInEnd();
                }
                else
                {
                    m_LianhuaAni.FPS = 60;
                    m_LianhuaAni.gameObject.SetActive(true);
                    m_LianhuaAni.PlayFromStart(true);
                }
            }
        }
        /// <summary>
        /// Stops and hides the cell and light animations, the win particles, the free game coin
        /// sequence, the recharge and envelope flights, the ingots and the coin mask. Coroutines
        /// are stopped before their tweens are killed, so no stopped sequence launches a new tween
        /// afterwards. Their callbacks and OnComplete handlers then never run, which is why the
        /// free game and flight handles are nulled and their objects hidden here.
        /// </summary>
        internal void StopBothAni()
        {
            if (null != _curAniCor)
            {
                StopCoroutine(_curAniCor);
            }
            if (null != m_ScrollAni)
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
            if (null != m_ScrollLightAni)
            {
                for (int i = 0; i < m_ScrollLightAni.Length; i++)
                {
                    if (null != m_ScrollLightAni[i])
                    {
                        if (m_ScrollLightAni[i].IsPlaying)
                        {
                            m_ScrollLightAni[i].Stop();
                        }
                        m_ScrollLightAni[i].gameObject.SetActive(false);
                    }
                }
            }
            if (null != m_WinJinbiPS)
            {
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
            if (null != _freeGameAniCor)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }
            if (null != _freegameCoinMoveTw)
            {
                _freegameCoinMoveTw.Kill(false);
                _freegameCoinMoveTw = null;
            }
            if (null != _freegameCoinTurnTw)
            {
                _freegameCoinTurnTw.Kill(false);
                _freegameCoinTurnTw = null;
            }
            if (null != _freegameCoinScaleTw)
            {
                _freegameCoinScaleTw.Kill(false);
                _freegameCoinScaleTw = null;
            }
            if (null != _freegameIngostTw)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }
            if (null != _freegameIngostTw)
            {
                _freegameIngostTw.Kill(false);
                _freegameIngostTw = null;
            }
            if (null != _freegameBBMoveTw)
            {
                _freegameBBMoveTw.Kill(false);
                _freegameBBMoveTw = null;
            }
            if (null != _freegameBBScaleTw)
            {
                _freegameBBScaleTw.Kill(false);
                _freegameBBScaleTw = null;
            }
            if (null != _freegameBBTurnTw)
            {
                _freegameBBTurnTw.Kill(false);
                _freegameBBTurnTw = null;
            }
            if (null != m_FreegameIngostPS)
            {
                for (int i = 0; i < m_FreegameIngostPS.Length; i++)
                {
                    if (null != m_FreegameIngostPS[i])
                    {
                        m_FreegameIngostPS[i].Stop();
                        m_FreegameIngostPS[i].gameObject.SetActive(false);
                    }
                }
            }
            if (null != m_BigBagGO)
            {
                m_BigBagGO.SetActive(false);
            }
            if (null != m_Fly3DCoinGO)
            {
                m_Fly3DCoinGO.SetActive(false);
            }
            if (null != _rechargeAniCor)
            {
                StopCoroutine(_rechargeAniCor);
                _rechargeAniCor = null;
            }
            if (null != _redEnvelopeAniCor)
            {
                for (int i = 0; i < _redEnvelopeAniCor.Length; i++)
                {
                    if (null != _redEnvelopeAniCor[i])
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }
            if (null != _rechargeCoinMoveTw)
            {
                _rechargeCoinMoveTw.Kill(false);
                _rechargeCoinMoveTw = null;
            }
            if (null != _redEnvelopeMoveTw)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (null != _redEnvelopeMoveTw[i])
                    {
                        _redEnvelopeMoveTw[i].Kill(false);
                    }
                }
                _redEnvelopeMoveTw.Clear();
            }
            if (null != _rechargeIngostTw)
            {
                _rechargeIngostTw.Kill(false);
                _rechargeIngostTw = null;
            }
            
            // Recharge and envelope objects must be hidden here, because IERecharge hides them
            // only when a flight runs to its end.
            if (m_CoinRechargeGo)
            {
                m_CoinRechargeGo.gameObject.SetActive(false);
            }
            if (null != m_CoinRedEnvelopeGo)
            {
                for (int i = 0; i < m_CoinRedEnvelopeGo.Length; i++)
                {
                    m_CoinRedEnvelopeGo[i].gameObject.SetActive(false);
                }
            }
            if (null != m_IngostGO)
            {
                for (int i = 0; i < m_IngostGO.Length; i++)
                {
                    if (null != m_IngostGO[i])
                    {
                        m_IngostGO[i].Stop();
                    }
                }
            }
            m_CoinSpecialMaskGo.SetActive(false);
        }
        /// <summary>
        /// Stores the sequence in _curAniCor so that StopBothAni can stop it.
        /// </summary>
        private void PlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            _curAniCor = StartCoroutine(IEPlayDragonAni(dragonFlameAni, dragonFire, callBack));
        }

        /// <summary>
        /// Plays the flame and waits, then starts the fire particles; after a second wait, callBack
        /// runs while the fire keeps burning. The sequence then waits for the particles to stop and
        /// hides them. callBack is nulled after that call so the final invoke does not repeat it.
        /// When the flame or the fire is missing, callBack runs once at the end instead.
        /// </summary>
        IEnumerator IEPlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack)
        {
            if (null != dragonFlameAni)
            {
                dragonFlameAni.PlayFromStart(true);
                yield return new WaitForSeconds(UIGame17NewConfig._DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_);
                if (null != dragonFire)
                {
                    dragonFire.gameObject.SetActive(true);
                    dragonFire.Play();
                    yield return new WaitForSeconds(UIGame17NewConfig._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);
                    if (null != callBack)
                    {
                        callBack.Invoke();
                        callBack = null;
                    }
                    // Checked every frame until the particle system stops playing, so the object
                    // is hidden only after its last particles have finished.
                    while (dragonFire.isPlaying)
                    {
                        yield return null;
                    }
                    dragonFire.gameObject.SetActive(false);
                }
            }
            _curAniCor = null;
            if (null != callBack)
            {
                callBack.Invoke();
            }
        }

        /// <summary>
        /// Coin sequence for one free game win at cell x * 3 + y, ending at ingot x. The coin is
        /// placed while still inactive, and its trail stays off through the catch wait. Trail and
        /// coin then come on together, so the trail draws only the flight.
        /// </summary>
        IEnumerator IEPlayFreeGameWinAni(int x, int y)
        {
            m_Fly3DCoinGO.transform.position = m_ScrollAni[x * 3 + y].transform.position + new Vector3(0, 0, -150);
            m_Fly3DCoinGO.transform.rotation = m_ScrollAni[x + y].transform.rotation;
            m_Fly3DCoinGO.GetComponentInChildren<TrailRenderer>().enabled = false;
            yield return new WaitForSeconds(UIGame17NewConfig._3D_COIN_FLY_CATCH_TIME_);
            m_Fly3DCoinGO.GetComponentInChildren<TrailRenderer>().enabled = true;
            m_Fly3DCoinGO.gameObject.SetActive(true);
            Vector3 targetPst = m_IngostGO[x].transform.position + new Vector3(0, 0, -150);
            // Move, spin and shrink start in the same frame. Move and shrink share
            // _3D_COIN_FLY_TIME_, and the move's OnComplete hides the coin on arrival.
            _freegameCoinMoveTw = m_Fly3DCoinGO.transform.DOMove(targetPst, UIGame17NewConfig._3D_COIN_FLY_TIME_).
                OnComplete(()=>
                {
                    m_Fly3DCoinGO.gameObject.SetActive(false);
                    _freegameCoinMoveTw = null;
                });
            // Spins the coin around x from -90 to 270 degrees, one full turn per
            // _3D_COIN_TURN_TIME_, repeated five times. Its total length does not depend on the
            // fly time, and its OnComplete runs only after the fifth turn.
            _freegameCoinTurnTw = DOTween.To(vx =>
            {
                m_Fly3DCoinGO.transform.rotation = Quaternion.Euler(new Vector3(vx, 0, 0));
            }, -90, 270, UIGame17NewConfig._3D_COIN_TURN_TIME_)
                .OnComplete(() =>
               {
                    _freegameCoinTurnTw = null;
               }).SetLoops(5);
            // Scale is reset to 1 before shrinking, so each run shrinks from full size to 0.3
            // rather than from wherever an earlier killed run left it.
            m_Fly3DCoinGO.transform.localScale = new Vector3(1, 1, 1);
            _freegameCoinScaleTw = m_Fly3DCoinGO.transform.DOScale(0.3f, UIGame17NewConfig._3D_COIN_FLY_TIME_);
            // Waiting the fly time lets the coin land before ingot x starts its 60 fps animation.
            yield return new WaitForSeconds(UIGame17NewConfig._3D_COIN_FLY_TIME_);
            m_IngostGO[x].FPS = 60;
            m_IngostGO[x].PlayFromStart(true);
            // The remaining waits only add up these configured durations before ingot x is stopped
            // and the handle cleared. If the coroutine is stopped earlier, PlayFreeGameAni or
            // StopBothAni stops the ingot instead.
            yield return new WaitForSeconds(UIGame17NewConfig._3D_INGOST_TURN_TIME_);
            yield return new WaitForSeconds(UIGame17NewConfig._3D_BIG_BAG_PS_TIME_);
            yield return new WaitForSeconds(UIGame17NewConfig._3D_BIG_BAG_MOVE_TIME_);
            yield return new WaitForSeconds(UIGame17NewConfig._3D_BIG_BAG_SHOW_TIME_);
            yield return new WaitForSeconds(UIGame17NewConfig._3D_BIG_BAG_TURN_TIME_);
            yield return new WaitForSeconds(UIGame17NewConfig._3D_BIG_BAG_SMALL_TIME_);
            m_IngostGO[x].Stop();
            _freeGameAniCor = null;
        }

        /// <summary>
        /// Flies targetPS from startPst to targetPst. The object is hidden and its trail switched
        /// off while it moves to the start, so no trail is drawn from its previous position. After
        /// the first wait it appears with its trail; after the second the move tween starts.
        /// isRecharge decides whether the tween is kept in _rechargeCoinMoveTw or in
        /// _redEnvelopeMoveTw.
        /// </summary>
        IEnumerator IERecharge(GameObject targetPS, Vector3 startPst, Vector3 targetPst, bool isRecharge, System.Action callback)
        {
            targetPS.gameObject.SetActive(false);
            targetPS.GetComponent<TrailRenderer>().enabled = false;
            targetPS.transform.position = startPst;
            yield return new WaitForSeconds(UIGame17NewConfig._3D_COIN_RECHARGE_WAITE_TIME_);
            targetPS.gameObject.SetActive(true);
            targetPS.GetComponent<TrailRenderer>().enabled = true;
            yield return new WaitForSeconds(UIGame17NewConfig._3D_COIN_RECHARGE_CACHE_TIME_);
            Tweener tw = targetPS.transform.DOMove(targetPst, UIGame17NewConfig._3D_COIN_RECHARGE_FLY_TIME_);
            if (isRecharge)
            {
                _rechargeCoinMoveTw = tw;
            }
            else
            {
                _redEnvelopeMoveTw.Add(tw);
            }
            // Waiting exactly the tween duration lets the move finish before the object is hidden
            // and the tween killed. Only envelope tweens are removed from their list; the recharge
            // field keeps its reference.
            yield return new WaitForSeconds(UIGame17NewConfig._3D_COIN_RECHARGE_FLY_TIME_);
            targetPS.SetActive(false);
            tw.Kill(false);
            if (!isRecharge)
            {
                _redEnvelopeMoveTw.Remove(tw);
            }
            tw = null;
            // The callback runs only when the flight completes, not when the coroutine is stopped.
            if (null != callback)
            {
                callback.Invoke();
            }
        }

        private void DOIngostTurn(int index)
        {
            if (null == m_IngostGO)
            {
                return;
            }
            if (index < 0 || m_IngostGO.Length <= index)
            {
                return;
            }
        }
    }
}
