/*
 * Keeps a Scrollbar and the ScrollRect on the same object in step along one chosen axis. Start
 * locks the ScrollRect to that axis and adds two listeners: dragging the bar moves the content,
 * and scrolling the content moves the bar. SetScrollBarValue sets both sides at once from code.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// scrollbar関連
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UIGame13CustomizeSlide : MonoBehaviour {

    public enum enScrollForward {
        Horizontal,
        Vertical,
    }

    [SerializeField]
    private Scrollbar m_ScrollBar;                                   // スクロールバー
    private ScrollRect m_ScrollRect;                                    // スクロールレクト
    [SerializeField]
    private enScrollForward m_enScrollForward = enScrollForward.Vertical;// スクロールの方向
    [SerializeField]
    private float m_StartValue = 1.0f;                                // スタートを反映

    void Awake() {
        // RequireComponent guarantees the ScrollRect exists, and caching it in Awake makes it
        // available before Start adds the listeners.
        m_ScrollRect = GetComponent<ScrollRect>();
    }

    void Start() {
        switch (m_enScrollForward) {
            case enScrollForward.Horizontal:
                m_ScrollRect.horizontal = true;
                m_ScrollRect.vertical = false; break;

            case enScrollForward.Vertical:
                m_ScrollRect.horizontal = false;
                m_ScrollRect.vertical = true; break;
        }

        // Slider（Scrollbar）ドラッグ時に要素のスクロールを行う
        m_ScrollBar.onValueChanged.AddListener(_x => {
            switch (m_enScrollForward) {
                case enScrollForward.Horizontal:
                    m_ScrollRect.horizontalNormalizedPosition = _x; break;

                case enScrollForward.Vertical:
                    m_ScrollRect.verticalNormalizedPosition = _x; break;
            }
        });

        // Scroll Rect がスクロールした際の処理
        m_ScrollRect.onValueChanged.AddListener(v2 => {
            // Only the chosen axis's component is forwarded; for example, in Vertical mode a
            // position of (0.3, 0.8) sets the bar to 0.8.
            switch (m_enScrollForward) {
                case enScrollForward.Horizontal:
                    m_ScrollBar.value = v2.x; break;

                case enScrollForward.Vertical:
                    m_ScrollBar.value = v2.y; break;
            }
        });

    }

    void OnDestroy() {
        m_ScrollBar = null;
        m_ScrollRect = null;
    }

    public void SetScrollBarValue( int val ) {
        // Normalized positions run from 0 to 1, so only 0 and 1 are meaningful integers here; in
        // Vertical mode, 1 shows the top and 0 the bottom.
        m_ScrollBar.value = (float)val;
        switch ( m_enScrollForward ) {
            case enScrollForward.Horizontal:
                m_ScrollRect.horizontalNormalizedPosition = (float)val; break;
            case enScrollForward.Vertical:
                m_ScrollRect.verticalNormalizedPosition = (float)val; break;
        }
    }
}
