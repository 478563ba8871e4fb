/*
 * Drives a dragon selection page that exists twice, as a horizontal and a vertical layout, and
 * keeps both layouts in step. OpenSelectDragonPage starts a looping colour flicker on every choice
 * button and shows the free-game count. A click on either layout's button at index i sends the
 * i-th name of UIGame17NewConfig._WILD_NAME_ to UIGame17NewRoot. PlayDragon then runs a timed
 * coroutine that highlights the chosen button, shows its sprite, plays both full-screen particle
 * systems, hides both UI roots and finally invokes a callback. LateUpdate and
 * HandleWhirlChangeEvent share psPlaybackTime, so a layout switch during the effect resumes the
 * other particle system at the same point.
 */
using DG.Tweening;
using Game17;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17New
{
    public sealed class UIGame17NewChoiceDragonPage : MonoBehaviour
    {

        [SerializeField]
        private UIWhirlScp m_whirlScp;
        [SerializeField]
        private Sprite[] m_DragonSpt;
        [Header("Horizontal"), SerializeField]
        private Image m_MidDragonSptH;
        [SerializeField]
        private Button[] m_ChoiceDragonButton;
        [SerializeField]
        private GameObject[] m_DragonOffImgGoH;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;
        [SerializeField]
        private GameObject m_UIRootH;
        [SerializeField]
        private ParticleSystem m_FullScreenPSH;
        [Header("Vertical"), Space(10), SerializeField]
        private Image m_MidDragonSptV;
        [SerializeField]
        private Button[] m_ChoiceDragonButtonV;
        [SerializeField]
        private GameObject[] m_DragonOffImgGoV;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;
        [SerializeField]
        private GameObject m_UIRootV;
        [SerializeField]
        private ParticleSystem m_FullScreenPSV;

        /// <summary>
        /// Handle of the reveal coroutine that PlayDragon starts, kept so ResetDragonFlame can stop
        /// it before its callback fires.
        /// </summary>
        private Coroutine _curAniCor = null;
        private Coroutine _curAniCorV = null;

        /// <summary>
        /// Elapsed time of whichever full-screen particle system is playing. LateUpdate writes it
        /// every frame, and HandleWhirlChangeEvent reads it to fast-forward the other system to the
        /// same moment.
        /// </summary>
        public float psPlaybackTime = 0f;

        private Color _btnDefaultCol = Color.white;
        /// <summary>
        /// Flicker target colour: buttons tween between white and this half-grey, and unchosen
        /// buttons are left at it once a dragon is revealed.
        /// </summary>
        private Color _btnFlickCol = new Color(0.5f, 0.5f, 0.5f, 1f);
        /// <summary>
        /// Every running flicker tween, two per button across both layouts, kept so they can be
        /// killed before a restart or when a dragon is revealed.
        /// </summary>
        private List<DG.Tweening.Tweener> _btnFlickTwLst = new List<DG.Tweening.Tweener>();

        void Start()
        {
            if (this.m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < this.m_ChoiceDragonButton.Length; i++)
                {
                    // The lambda captures this per-iteration copy, so button i reports i.
                    // Capturing the loop variable directly would make every button report its
                    // final value.
                    int index = i;
                    this.m_ChoiceDragonButton[i].onClick.AddListener(() => {
                        HandleChoiceDragonClick(index);
                    });
                }
            }

            // Vertical buttons use the same indices as horizontal ones, so button i in either
            // layout picks the same dragon.
            if (this.m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < this.m_ChoiceDragonButtonV.Length; i++)
                {
                    int index = i;
                    this.m_ChoiceDragonButtonV[i].onClick.AddListener(() => {
                        HandleChoiceDragonClick(index);
                    });
                }
            }

            if (this.m_whirlScp != null)
            {
                this.m_whirlScp.onWhirlChange += HandleWhirlChangeEvent;
            }

            // Both effects start stopped and hidden, because HandleWhirlChangeEvent treats an
            // active game object as meaning the effect is in progress.
            this.m_FullScreenPSH.Stop();
            this.m_FullScreenPSH.gameObject.SetActive(false);

            this.m_FullScreenPSV.Stop();
            this.m_FullScreenPSV.gameObject.SetActive(false);

            this.psPlaybackTime = 0f;
        }

        void LateUpdate() {
            // The horizontal system is checked first, so its time wins while both are playing,
            // which is the case during the reveal because it starts both at once.
            if (m_FullScreenPSH.gameObject.activeSelf && this.m_FullScreenPSH.isPlaying) {
                this.psPlaybackTime = this.m_FullScreenPSH.time;
            }
            else if (m_FullScreenPSV.gameObject.activeSelf && this.m_FullScreenPSV.isPlaying) {
                this.psPlaybackTime = this.m_FullScreenPSV.time;
            }
        }

        /// <summary>
        /// Sets the image to white and returns an endless linear yoyo to grey. After a 0.5 s delay
        /// each half takes 1.5 s, so one white-grey-white cycle lasts 3 s. A loop count of -1 never
        /// completes, so the returned tweener must be kept in order to kill it.
        /// </summary>
        private DG.Tweening.Tweener DoBtnImageFlick(Image target)
        {
            target.color = _btnDefaultCol;
            return target.DOColor(_btnFlickCol, 1.5f).SetEase(DG.Tweening.Ease.Linear).SetLoops(-1, DG.Tweening.LoopType.Yoyo).SetDelay(0.5f);
        }

        private void HandleWhirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // On a switch to vertical this acts only if the horizontal effect is shown. Simulate
            // with restart true resets the vertical system and advances its root (withChildren
            // false) to psPlaybackTime before Play, so the effect continues instead of starting
            // from zero.
            if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                if (this.m_FullScreenPSH.gameObject.activeSelf) {
                    m_FullScreenPSH.Stop();
                    m_FullScreenPSV.Simulate(psPlaybackTime, false, true);
                    m_FullScreenPSV.Play();
                }
            }
            else
            {
                // Mirror case for any orientation value other than Vertical.
                if (this.m_FullScreenPSV.gameObject.activeSelf) {
                    m_FullScreenPSV.Stop();
                    m_FullScreenPSH.Simulate(psPlaybackTime, false, true);
                    m_FullScreenPSH.Play();
                }
            }
        }

        private void HandleChoiceDragonClick(int index)
        {
            // Indices outside _WILD_NAME_ are ignored, so buttons beyond its five names send
            // nothing; for example, index 1 sends "Red".
            if (index < 0 || index >= UIGame17NewConfig._WILD_NAME_.Length) { return; }

            UIGame17NewRoot.Instance.SendChoiceDragon(UIGame17NewConfig._WILD_NAME_[index]);
        }

        /// <summary>
        /// The order matters. The flicker restarts first, which also hides the middle dragon
        /// images. Then any unfinished reveal coroutine is stopped, so its callback cannot fire on
        /// the reopened page. Last, the count is shown.
        /// </summary>
        internal void OpenSelectDragonPage(int freeGameAllowTimes) {
            this.DoForBtnFlick();
            this.ResetDragonFlame();
            this.SetFreeGameAllowTimes(freeGameAllowTimes);
        }

        private void DoForBtnFlick() {
            this.m_MidDragonSptH.gameObject.SetActive(false);
            this.m_MidDragonSptV.gameObject.SetActive(false);

            // Kill(false) stops a tween without jumping to its end value, so colours stay where
            // they were until DoBtnImageFlick resets them to white.
            if (this._btnFlickTwLst.Count > 0) {
                this._btnFlickTwLst.ForEach(x => {
                    x.Kill(false);
                });
                this._btnFlickTwLst.Clear();
            }

            // Each button needs children named image_bg and image_text that carry Image
            // components, and each of them gets its own tween.
            for (int i = 0; i < this.m_ChoiceDragonButton.Length; i++) {
                this._btnFlickTwLst.Add( DoBtnImageFlick(m_ChoiceDragonButton[i].transform.Find("image_bg").GetComponent<Image>()) );
                this._btnFlickTwLst.Add( DoBtnImageFlick(m_ChoiceDragonButton[i].transform.Find("image_text").GetComponent<Image>()) );
            }

            for (int i = 0; i < this.m_ChoiceDragonButtonV.Length; i++) {
                this._btnFlickTwLst.Add( DoBtnImageFlick(m_ChoiceDragonButtonV[i].transform.Find("image_bg").GetComponent<Image>()) );
                this._btnFlickTwLst.Add( DoBtnImageFlick(m_ChoiceDragonButtonV[i].transform.Find("image_text").GetComponent<Image>()) );
            }
        }

        internal void ResetDragonFlame() {
            if(_curAniCor != null) { StopCoroutine(_curAniCor); }
            if(_curAniCorV != null) { StopCoroutine(_curAniCorV); }
        }

        internal void PlayDragon(string dragon, Action callBack) {

            // A linear search that stops at the first match; a name not in _WILD_NAME_ leaves
            // dragonIndex at -1.
            int dragonIndex = -1;
            for (int i = 0; i < UIGame17NewConfig._WILD_NAME_.Length && dragonIndex == -1; i++) {
                if (dragon == UIGame17NewConfig._WILD_NAME_[i]) {
                    dragonIndex = i;
                }
            }

            // The handle is stored so that ResetDragonFlame can cancel the sequence.
            _curAniCor = StartCoroutine(this.IEPlayDragonAni(dragonIndex, callBack));
        }

        /// <summary>
        /// Timeline from the call: highlight and sprite at 0 s, full-screen effects at 1 s, UI
        /// roots hidden at 3 s, effects stopped and callback at 4 s.
        /// </summary>
        private System.Collections.IEnumerator IEPlayDragonAni(int dragonIndex, Action callBack ) {
            
            // The flicker is killed first so that running tweens do not overwrite the fixed
            // colours set below.
            this._btnFlickTwLst.ForEach(x => {
                x.Kill(false);
            });
            this._btnFlickTwLst.Clear();

            bool isShow = false;

            // The horizontal button count drives the loop, and the vertical buttons and both
            // off-image arrays use the same i, so each of those arrays must be at least as long.
            for (int i = 0; i < this.m_ChoiceDragonButton.Length; i++) {
                isShow = (i == dragonIndex);
                this.m_ChoiceDragonButton[i].transform.Find("image_bg").GetComponent<Image>().color = isShow ? this._btnDefaultCol : this._btnFlickCol;
                this.m_ChoiceDragonButton[i].transform.Find("image_text").GetComponent<Image>().color = isShow ? this._btnDefaultCol : this._btnFlickCol;

                this.m_ChoiceDragonButtonV[i].transform.Find("image_bg").GetComponent<Image>().color = isShow ? this._btnDefaultCol : this._btnFlickCol;
                this.m_ChoiceDragonButtonV[i].transform.Find("image_text").GetComponent<Image>().color = isShow ? this._btnDefaultCol : this._btnFlickCol;

                this.m_DragonOffImgGoH[i].SetActive(!isShow);
                this.m_DragonOffImgGoV[i].SetActive(!isShow);
            }

            // dragonIndex also indexes m_DragonSpt, so the sprite order must follow _WILD_NAME_.
            this.m_MidDragonSptH.sprite = this.m_DragonSpt[dragonIndex];
            this.m_MidDragonSptH.gameObject.SetActive(true);
            this.m_MidDragonSptV.sprite = this.m_DragonSpt[dragonIndex];
            this.m_MidDragonSptV.gameObject.SetActive(true);

            yield return new WaitForSeconds(1);

            this.m_FullScreenPSH.gameObject.SetActive(true);
            this.m_FullScreenPSH.Play();

            this.m_FullScreenPSV.gameObject.SetActive(true);
            this.m_FullScreenPSV.Play();

            yield return new WaitForSeconds(2);

            // The UI roots are hidden while the effect is still playing, one second before it
            // stops.
            m_UIRootH.SetActive(false);
            m_UIRootV.SetActive(false);

            yield return new WaitForSeconds(1);
            this.m_FullScreenPSH.Stop();
            this.m_FullScreenPSH.gameObject.SetActive(false);
            this.m_FullScreenPSV.Stop();
            this.m_FullScreenPSV.gameObject.SetActive(false);

            // This is reached only if the coroutine runs to the end. When ResetDragonFlame stops
            // it earlier, the callback never runs.
            if (callBack != null) {
                callBack();
            }
        }

        internal void SetFreeGameAllowTimes(int times) {

            // Unity's object-to-bool test is false for unassigned or destroyed references, so
            // either layout's text may be absent. A count of zero or less hides the text but still
            // writes it; for example, 0 stores "0".
            if (m_FreeGameAllowTimeAtSelectText) {
                this.m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(times > 0);
                this.m_FreeGameAllowTimeAtSelectText.text = times.ToString();
            }

            if (m_FreeGameAllowTimeAtSelectTextV) {
                this.m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(times > 0);
                this.m_FreeGameAllowTimeAtSelectTextV.text = times.ToString();
            }
        }
    }
}
