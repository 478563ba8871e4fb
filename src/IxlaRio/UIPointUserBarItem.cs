/*
 * Holds the look and selected flag of one pre-selection button. Selcet and UnSelcet recolour its
 * mark, background and label and set the flag that IsSelect reports, which the bar reads to toggle
 * on tap.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    public class UIPointUserBarItem : MonoBehaviour
    {
    [SerializeField]
    private Image mButtonImage;
    [SerializeField]
    private Text mButtonText;
    [SerializeField]
    private Image mMarkImage;
    [SerializeField]
    private Animator mAnimator;

    [SerializeField]
    private Color m_SelectCol = new Color(0.99215686f, 0.87058824f, 0.05882353f);
    [SerializeField]
    private Color m_UnSelectCol = new Color(1, 1, 1, 1);

    /// <summary>
    /// Changes only through Selcet and UnSelcet, so it always matches the colours last applied.
    /// </summary>
    private bool mIsSelected = false;

    void Start()
    {

    }

    void OnDestroy()
    {
        mButtonImage  = null;
        mButtonText   = null;
        mMarkImage    = null;
        mAnimator     = null;
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void PlayAnimation()
    {
        if (mAnimator != null)
        {
            // Restarts the ui_quan state on layer 0 from its beginning on every call, even if it
            // is already playing.
            mAnimator.Play("ui_quan", 0, 0);
        }
    }

    public void Selcet()
    {
        mIsSelected = true;

        if (mMarkImage != null)
        {
            mMarkImage.color = m_SelectCol;
        }
        if (mButtonImage != null)
        {
            mButtonImage.color = m_SelectCol;
        }
        if (mButtonText != null)
        {
            mButtonText.color = m_SelectCol;
        }
    }

    public void UnSelcet()
    {
        mIsSelected = false;

        if (mMarkImage != null)
        {
            mMarkImage.color = m_UnSelectCol;
        }
        if (mButtonImage != null)
        {
            mButtonImage.color = m_UnSelectCol;
        }
        if (mButtonText != null)
        {
            mButtonText.color = m_UnSelectCol;
        }
        // 关闭强光图片
        if (mAnimator != null)
        {
            // The animator's object must have a first child carrying an Image; that Image's alpha
            // is set to 0 to hide it.
            mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }

    public bool IsSelect()
    {
        return mIsSelected;
    }
}
}
