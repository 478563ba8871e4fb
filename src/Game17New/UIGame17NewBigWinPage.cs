/*
 * Shows a big-win overlay with horizontal and vertical layouts and closes it when the animation
 * ends. Static Open pushes the page through UGUITools and caches its component in a static field,
 * or reuses the page if it is already open; Open_Local then restarts both animators and the win
 * sequence. The sequence plays a sound, waits one second, counts both number texts up from 0 to
 * the win value, waits 12 seconds, then waits for the animation to near its end before it stops
 * the sound and closes. Update samples both animators every frame, so a whirl orientation change
 * can resume the other animator at the same point. WaitSuccess lets callers yield until ClosePage
 * clears the static instance.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Game17;
namespace Game17New
{
    public class UIGame17NewBigWinPage : MonoBehaviour
    {
        [SerializeField] private UIWhirlScp m_WhirlScp;
        [SerializeField] private UIGame17ImageNumberText m_WinValTextH;
        [SerializeField] private UIGame17ImageNumberText m_WinValTextV;
        [SerializeField] private Animator m_AnimatorH;
        [SerializeField] private Animator m_AnimatorV;
        [SerializeField] private Canvas m_SpecialCanvas;
        [SerializeField] private GameObject m_RunlightRootH;
        [SerializeField] private GameObject m_RunlightRootV;
        private MeshRenderer[] m_RunlightMr;
        /// <summary>
        /// Set while the page is open; ClosePage clears it, which ends WaitSuccess.
        /// </summary>
        private static UIGame17NewBigWinPage _pagePtr = null;
        private Coroutine _cor = null;
        private Animator _curActiveAnimator = null;

        private float _animatorNormalizedTimeH;
        private float _animatorNormalizedTimeV;

        /// <summary>
        /// Index 0 holds the horizontal text tween and index 1 the vertical one; they are kept so a
        /// restart can kill a running count.
        /// </summary>
        private Tweener[] textTw = new Tweener[2];   

        public static void Open(long winVal)
        {
            if (null == _pagePtr)
            {
                // If the pushed object lacks this component it is destroyed, and _pagePtr stays
                // null.
                GameObject pageObject = UGUITools.Push(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.ExtraPage, 2);
                if (null != pageObject)
                {
                    _pagePtr = pageObject.GetComponent<UIGame17NewBigWinPage>();
                    if (null != _pagePtr)
                    {
                        _pagePtr.Open_Local(winVal);
                    }
                    else
                    {
                        GameObject.Destroy(pageObject);
                    }
                }
            }
            else
            {
                // The page is already open, so the animation and count restart on it instead of
                // pushing another page.
                _pagePtr.Open_Local(winVal);
            }
        }


        internal static void Close()
        {
            if (null == _pagePtr)
                return;
            _pagePtr.ClosePage();
        }
        // 等待畫面關閉
        public static IEnumerator WaitSuccess()
        {
            // The first yield always waits one frame before the loop checks.
            yield return null;
            while (_pagePtr != null)
            {
                yield return null;
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 只打開畫面，不關連任何結果
        /// </summary>
        private void Open_Local(long winval)
        {
            // Both animators restart from normalized time 0, so they start in step.
            m_AnimatorH.Play("bigwinAni", 0, 0);
            m_AnimatorV.Play("bigwinAni", 0, 0);
            if (_cor != null)
            {
                // Stopping the earlier sequence keeps two sequences from running and both closing
                // the page.
                this.StopCoroutine(_cor);
            }
            _cor = StartCoroutine(IEPlayBigWin(winval));
        }

        /// <summary>
        /// 關閉畫面
        /// </summary>
        private void ClosePage()
        {
            // Cleared before Pop, so Close and WaitSuccess see the page as closed at once.
            _pagePtr = null;
            UGUITools.Pop(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.ExtraPage, 2);
        }

        // Use this for initialization
        void Start()
        {
            m_SpecialCanvas.sortingOrder = 99;
            m_WhirlScp.onWhirlChange += HandleWhirlChange;

            if (m_RunlightRootH != null)
            {
               m_RunlightMr = m_RunlightRootH.GetComponentsInChildren<MeshRenderer>();
                // The loop starts at index 1, so the first renderer's material is left unchanged;
                // the others get _IsStart -1 here and 1 in OnDestroy.
                for (int i = 1; i < m_RunlightMr.Length; i++)
                {
                    m_RunlightMr[i].material.SetFloat("_IsStart",-1);
                }
            }
        }

        void OnDestroy()
        {
            m_WhirlScp.onWhirlChange -= HandleWhirlChange;
            if (m_RunlightMr!=null)
            {
                for (int i = 1; i < m_RunlightMr.Length; i++)
                {
                    m_RunlightMr[i].material.SetFloat("_IsStart", 1);
                }
            }
        }

        private void Update()
        {
            // Sampled every frame so HandleWhirlChange and the closing check can read current
            // progress.
            _animatorNormalizedTimeH = m_AnimatorH.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animatorNormalizedTimeV = m_AnimatorV.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }

        /// <summary>
        /// On an orientation change the animator that takes over plays from the other one's last
        /// sampled time; for example, if vertical was at 0.4, horizontal resumes at 0.4.
        /// </summary>
        private void HandleWhirlChange(UIWhirlScp.enForwardType tp)
        {
            if (tp== UIWhirlScp.enForwardType.Horizontal)
            {
                _curActiveAnimator = m_AnimatorH;
                m_AnimatorH.Play("bigwinAni", 0, _animatorNormalizedTimeV);
            }
            else
            {
                _curActiveAnimator = m_AnimatorV;
                m_AnimatorV.Play("bigwinAni", 0, _animatorNormalizedTimeH);
            }
        }

        IEnumerator IEPlayBigWin(long val)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(enSound_FiveDragonNew.BIGWIN);

            m_WinValTextH.gameObject.SetActive(false);
            m_WinValTextV.gameObject.SetActive(false);
            yield return new WaitForSeconds(1f);
            m_WinValTextH.gameObject.SetActive(true);
            m_WinValTextV.gameObject.SetActive(true);
            if (textTw[0] != null)
            {
                // Kill(false) stops the earlier count without jumping it to its end value.
                textTw[0].Kill(false);
            }
            m_WinValTextH.text ="0";
            // Both texts count from 0 to val through DoTextJump with 12, and the coroutine then
            // waits 12 seconds.
            textTw[0]=UIGame17NewConfig.DoTextJump(m_WinValTextH, 0, val,12 );
            if (textTw[1] != null)
            {
                textTw[1].Kill(false);
            }
            m_WinValTextV.text = "0";
            textTw[1] = UIGame17NewConfig.DoTextJump(m_WinValTextV, 0, val, 12);
            yield return new WaitForSeconds(12f);
            // The references are dropped after the wait, so a later restart does not kill finished
            // tweens.
            textTw[0] = null;
            textTw[1] = null;

            // The loop ends as soon as either animator reaches 0.9981 normalized time.
            while (_animatorNormalizedTimeH< 0.9981f && _animatorNormalizedTimeV< 0.9981f)
            {
                yield return null;
            }
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(enSound_FiveDragonNew.BIGWIN);
            _cor = null;
            ClosePage();
        }
    }
}
