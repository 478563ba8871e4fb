/*
 * Plays the dragon-selection step of the free game on two parallel layouts, one horizontal and one
 * vertical, each with its own buttons, sprite animations, fire particles, canvas and counter. A
 * button click sends the dragon's name to the root controller. PlayDragon then runs the matching
 * animation on both layouts as two coroutines, and only the horizontal one plays sound and calls
 * back. ResetDragonFlame stops both coroutines and all effects before the page is reopened. The
 * fire particles are re-sorted against their canvases whenever the page is enabled or the whirl
 * control reports a change.
 */
using System;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;

namespace Game17
{
    public sealed class UIGame17ChoiceDragonPage : MonoBehaviour
    {
        /// <summary>
        /// Raises onWhirlChange, which triggers the particle re-sort; the argument passed with the
        /// event is ignored.
        /// </summary>
        [SerializeField]
        UIWhirlScp m_whirlScp;

        [Header("Horizontal")]
        [SerializeField]
        private Button[] m_ChoiceDragonButton;
        [SerializeField]
        private UISpriteAnimation m_DragonWhiteAni;
        [SerializeField]
        private UISpriteAnimation m_DragonRedAni;
        [SerializeField]
        private UISpriteAnimation m_DragonBlackAni;
        [SerializeField]
        private UISpriteAnimation m_DragonYellowAni;
        [SerializeField]
        private UISpriteAnimation m_DragonBlueAni;
        [SerializeField]
        private ParticleSystem m_DragonFireWhitePS;
        [SerializeField]
        private ParticleSystem m_DragonFireRedPS;
        [SerializeField]
        private ParticleSystem m_DragonFireBlackPS;
        [SerializeField]
        private ParticleSystem m_DragonFireBluePS;
        [SerializeField]
        private ParticleSystem m_DragonFireYellowPS;
        [SerializeField]
        private Canvas m_DragonCanvas;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;

        [Header("Vertical"), Space(10)]
        [SerializeField]
        private Button[] m_ChoiceDragonButtonV;
        [SerializeField]
        private UISpriteAnimation m_DragonWhiteAniV;
        [SerializeField]
        private UISpriteAnimation m_DragonRedAniV;
        [SerializeField]
        private UISpriteAnimation m_DragonBlackAniV;
        [SerializeField]
        private UISpriteAnimation m_DragonYellowAniV;
        [SerializeField]
        private UISpriteAnimation m_DragonBlueAniV;
        [SerializeField]
        private ParticleSystem m_DragonFireWhitePSV;
        [SerializeField]
        private ParticleSystem m_DragonFireRedPSV;
        [SerializeField]
        private ParticleSystem m_DragonFireBlackPSV;
        [SerializeField]
        private ParticleSystem m_DragonFireBluePSV;
        [SerializeField]
        private ParticleSystem m_DragonFireYellowPSV;
        [SerializeField]
        private Canvas m_DragonCanvasV;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;

        /// <summary>
        /// Handles of the running horizontal and vertical coroutines, kept so ResetDragonFlame can
        /// stop them. They are not cleared after stopping or finishing, so StopCoroutine may
        /// receive a finished handle.
        /// </summary>
        Coroutine _curAniCor = null;
        Coroutine _curAniCorV = null;

        /// <summary>
        /// Both button arrays feed the same handler with their array index, so button i on either
        /// layout picks _WILD_NAME_[i]. A null element in either array throws while the listener is
        /// being added.
        /// </summary>
        void Start()
        {
            if (m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < m_ChoiceDragonButton.Length; i++)
                {
                    // A C# for-loop variable is shared by every lambda made in the loop, so the
                    // copy is needed; without it every button would report the final value of i.
                    int index = i;
                    m_ChoiceDragonButton[i].onClick.AddListener(() => { HandleChoiceDragonClick(index); } );
                }
            }
            if (m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < m_ChoiceDragonButtonV.Length; i++)
                {
                    int index = i;
                    m_ChoiceDragonButtonV[i].onClick.AddListener(() => { HandleChoiceDragonClick(index); } );
                }
            }

            if (m_whirlScp != null)
            {
                m_whirlScp.onWhirlChange += HandleWhirlChangeEvent;
            }
        }

        void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {   
            ChangeParticleSystemOrderLayer();
        }

        void OnEnable()
        {
            // Runs the re-sort 0.01 s after enabling rather than during OnEnable itself. Because
            // Invoke looks the method up by its string name, renaming
            // ChangeParticleSystemOrderLayer would stop this call without a compile error.
            Invoke("ChangeParticleSystemOrderLayer", 0.01f);
        }

        /// <summary>
        /// Puts each fire particle system in front of its own canvas, horizontal ones against
        /// m_DragonCanvas and vertical ones against m_DragonCanvasV. The early return tests only
        /// the horizontal canvas, so when it is missing the vertical particles are not re-sorted
        /// either. A missing vertical canvas is passed through, and ChangeParticleRenderOrder then
        /// does nothing.
        /// </summary>
        private void ChangeParticleSystemOrderLayer()
        {
            if (m_DragonCanvas == null)
                return;
            if (m_DragonFireWhitePS != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireWhitePS, m_DragonCanvas);
            }
            if (m_DragonFireWhitePSV != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireWhitePSV, m_DragonCanvasV);
            }

            if (m_DragonFireRedPS != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireRedPS, m_DragonCanvas);
            }
            if (m_DragonFireRedPSV != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireRedPSV, m_DragonCanvasV);
            }

            if (m_DragonFireBlackPS != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireBlackPS, m_DragonCanvas);
            }
            if (m_DragonFireBlackPSV != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireBlackPSV, m_DragonCanvasV);
            }

            if (m_DragonFireBluePS != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireBluePS, m_DragonCanvas);
            }
            if (m_DragonFireBluePSV != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireBluePSV, m_DragonCanvasV);
            }

            if (m_DragonFireYellowPS != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireYellowPS, m_DragonCanvas);
            }
            if (m_DragonFireYellowPSV != null)
            {
                UIGame17Config.ChangeParticleRenderOrder(m_DragonFireYellowPSV, m_DragonCanvasV);
            }
        }

        #region --- Drag free Game Logic ---
        void HandleChoiceDragonClick(int index)
        {
            // Indexes beyond the five names are ignored, so a sixth button on either layout sends
            // nothing.
            if (index < 0 || index >= UIGame17Config._WILD_NAME_.Length)
            {
                return;
            }

            // Index 3, for example, sends "Blue". The reply that leads to PlayDragon arrives by a
            // path outside this class.
            UIGame17Root.Instance.SendChoiceDragon(UIGame17Config._WILD_NAME_[index]);
        }

        /// <summary>
        /// Clears any earlier dragon effects before showing the remaining free-game count, so a
        /// reopened page starts without fire or a running coroutine.
        /// </summary>
        internal void OpenSelectDragonPage(int freeGameAllowTimes)
        {
            ResetDragonFlame();
            SetFreeGameAllowTimes(freeGameAllowTimes);
        }

        /// <summary>
        /// Stops both coroutines first, so that a coroutine cannot reactivate a particle system
        /// after it has been hidden here. It then stops every sprite animation and stops and
        /// deactivates every fire particle system on both layouts. The dragon canvases stay in
        /// whatever active state IEPlayDragonAni left them.
        /// </summary>
        internal void ResetDragonFlame()
        {
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }
            if (_curAniCorV != null)
            {
                StopCoroutine(_curAniCorV);
            }

            if (m_DragonWhiteAni != null)
            {
                m_DragonWhiteAni.Stop();
            }
            if (m_DragonWhiteAniV != null)
            {
                m_DragonWhiteAniV.Stop();
            }
            if (m_DragonFireWhitePS != null)
            {
                m_DragonFireWhitePS.Stop();
                m_DragonFireWhitePS.gameObject.SetActive(false);
            }
            if (m_DragonFireWhitePSV != null)
            {
                m_DragonFireWhitePSV.Stop();
                m_DragonFireWhitePSV.gameObject.SetActive(false);
            }
            if (m_DragonRedAni != null)
            {
                m_DragonRedAni.Stop();
            }
            if (m_DragonRedAniV != null)
            {
                m_DragonRedAniV.Stop();
            }
            if (m_DragonFireRedPS != null)
            {
                m_DragonFireRedPS.Stop();
                m_DragonFireRedPS.gameObject.SetActive(false);
            }
            if (m_DragonFireRedPSV != null)
            {
                m_DragonFireRedPSV.Stop();
                m_DragonFireRedPSV.gameObject.SetActive(false);
            }
            if (m_DragonBlackAni != null)
            {
                m_DragonBlackAni.Stop();
            }
            if (m_DragonBlackAniV != null)
            {
                m_DragonBlackAniV.Stop();
            }
            if (m_DragonFireBlackPS != null)
            {
                m_DragonFireBlackPS.Stop();
                m_DragonFireBlackPS.gameObject.SetActive(false);
            }
            if (m_DragonFireBlackPSV != null)
            {
                m_DragonFireBlackPSV.Stop();
                m_DragonFireBlackPSV.gameObject.SetActive(false);
            }
            if (m_DragonYellowAni != null)
            {
                m_DragonYellowAni.Stop();
            }
            if (m_DragonYellowAniV != null)
            {
                m_DragonYellowAniV.Stop();
            }
            if (m_DragonFireBluePS != null)
            {
                m_DragonFireBluePS.Stop();
                m_DragonFireBluePS.gameObject.SetActive(false);
            }
            if (m_DragonFireBluePSV != null)
            {
                m_DragonFireBluePSV.Stop();
                m_DragonFireBluePSV.gameObject.SetActive(false);
            }
            if (m_DragonBlueAni != null)
            {
                m_DragonBlueAni.Stop();
            }
            if (m_DragonBlueAniV != null)
            {
                m_DragonBlueAniV.Stop();
            }
            if (m_DragonFireYellowPS != null)
            {
                m_DragonFireYellowPS.Stop();
                m_DragonFireYellowPS.gameObject.SetActive(false);
            }
            if (m_DragonFireYellowPSV != null)
            {
                m_DragonFireYellowPSV.Stop();
                m_DragonFireYellowPSV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Matches the name against _WILD_NAME_ by index: 0 is White, 1 Red, 2 Black, 4 Yellow and
        /// 3 Blue, with Yellow tested before Blue. With an unmatched name all four references stay
        /// null, and the horizontal coroutine calls callBack at once. A null dragon throws on
        /// CompareTo.
        /// </summary>
        internal void PlayDragon(string dragon, Action callBack)
        {
            UISpriteAnimation ani = null;
            ParticleSystem ps = null;
            UISpriteAnimation aniV = null;
            ParticleSystem psV = null;
            if (dragon.CompareTo(UIGame17Config._WILD_NAME_[0]) == 0)
            {
                ani = m_DragonWhiteAni;
                ps = m_DragonFireWhitePS;
                aniV = m_DragonWhiteAniV;
                psV = m_DragonFireWhitePSV;
            }
            else if (dragon.CompareTo(UIGame17Config._WILD_NAME_[1]) == 0)
            {
                ani = m_DragonRedAni;
                ps = m_DragonFireRedPS;
                aniV = m_DragonRedAniV;
                psV = m_DragonFireRedPSV;
            }
            else if (dragon.CompareTo(UIGame17Config._WILD_NAME_[2]) == 0)
            {
                ani = m_DragonBlackAni;
                ps = m_DragonFireBlackPS;
                aniV = m_DragonBlackAniV;
                psV = m_DragonFireBlackPSV;
            }
            else if (dragon.CompareTo(UIGame17Config._WILD_NAME_[4]) == 0)
            {
                ani = m_DragonYellowAni;
                ps = m_DragonFireYellowPS;
                aniV = m_DragonYellowAniV;
                psV = m_DragonFireYellowPSV;
            }
            else if (dragon.CompareTo(UIGame17Config._WILD_NAME_[3]) == 0)
            {
                ani = m_DragonBlueAni;
                ps = m_DragonFireBluePS;
                aniV = m_DragonBlueAniV;
                psV = m_DragonFireBluePSV;
            }
            // Only the horizontal run gets the callback and the fire sound, so the caller is
            // notified once and the sound is not doubled.
            _curAniCor = StartCoroutine(IEPlayDragonAni(ani, ps, callBack, true));
            _curAniCorV = StartCoroutine(IEPlayDragonAni(aniV, psV, null, false));
        }

        /// <summary>
        /// With both components present the timeline is: flame starts, 0.9 s later the fire
        /// particles and sound start, after another 1.5 s both dragon canvases are hidden, and
        /// after a further 1.5 s the fire is turned off and callBack runs, 3.9 s in total. Each of
        /// the two parallel runs hides both canvases. If the animation is null, the callback runs
        /// at once. If only the particles are null, it runs after 0.9 s.
        /// </summary>
        IEnumerator IEPlayDragonAni(UISpriteAnimation dragonFlameAni, ParticleSystem dragonFire, Action callBack, bool isNeedSound = false)
        {
            if (dragonFlameAni != null)
            {
                dragonFlameAni.PlayFromStart(true);

                yield return new WaitForSeconds(UIGame17Config._DRAGON_FIRE_WAITE_DRAGON_FLAME_TIME_);
                if (dragonFire != null)
                {
                    if (isNeedSound)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_FREEGAME_FIRE));
                    }
                    dragonFire.gameObject.SetActive(true);
                    dragonFire.Play();
                    // This wait and the next both use the SHOW constant;
                    // _DRAGON_FIRE_WAITE_PS_OVER_FREE_TIEM is not read here.
                    yield return new WaitForSeconds(UIGame17Config._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);
                    if (m_DragonCanvas != null)
                    {
                        m_DragonCanvas.gameObject.SetActive(false);
                    }
                    if (m_DragonCanvasV != null)
                    {
                        m_DragonCanvasV.gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(UIGame17Config._DRAGON_FIRE_WAITE_PS_SHOW_FREE_TIEM);
                    dragonFire.gameObject.SetActive(false);
                }                
            }
            if (callBack != null)
            {
                callBack.Invoke();
            }
        }

        /// <summary>
        /// The implicit bool test of a UnityEngine.Object is also false for a destroyed component.
        /// The counter is hidden when times is zero or less, but the text is still written, so 0
        /// leaves a hidden "0".
        /// </summary>
        internal void SetFreeGameAllowTimes(int times)
        {
            if (m_FreeGameAllowTimeAtSelectText)
            {
                m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(times > 0);
                m_FreeGameAllowTimeAtSelectText.text = times.ToString();
            }
            if (m_FreeGameAllowTimeAtSelectTextV)
            {
                m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(times > 0);
                m_FreeGameAllowTimeAtSelectTextV.text = times.ToString();
            }
        }
        #endregion
    }
}
