/*
 * Holds one action item's selection flag and highlight. Selcet sets the flag and tints the mark,
 * button image and text yellow, and UnSelcet clears the flag and tints them white. Only references
 * that are assigned are tinted. IsSelect reports the flag, which the bar reads to decide whether a
 * tap selects or clears. PlayAnimation restarts the "ui_quan" state from its beginning.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 德州扑克单个动作
 */

public class UIGame4UserBarItem : MonoBehaviour
{
    [SerializeField] private Image mButtonImage;
    [SerializeField] private Text mButtonText;
    [SerializeField] private Image mMarkImage;
    [SerializeField] private Animator mAnimator; //动画逻辑

    private bool mIsSelected;    

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        mButtonImage = null;
        mButtonText = null;
        mMarkImage = null;
        mAnimator = null;
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayAnimation()
    {
        if (mAnimator != null)
        {
            mAnimator.Play("ui_quan", 0, 0);
        }
    }


    /// <summary>
    /// 选择
    /// </summary>
    public void Selcet()
	 {

        // The flag is set before any tinting, so IsSelect is correct even when the graphic
        // references are unassigned.
        mIsSelected = true;

        if (mMarkImage != null)
        {
            mMarkImage.color = new Color(253 / 255f, 222 / 255f, 15 / 255f, 1);
        }


        if (mButtonImage != null)
        {
            mButtonImage.color = new Color(253 / 255f, 222 / 255f, 15 / 255f, 1);
        }

        if(mButtonText != null)
        {
            mButtonText.color = new Color(253 / 255f, 222 / 255f, 15 / 255f, 1);
        }



    }


    /// <summary>
    /// 未选择
    /// </summary>
    public void UnSelcet()
    {
        mIsSelected = false;

        if (mMarkImage != null)
        {
            mMarkImage.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 1);
        }


        if (mButtonImage != null)
        {
            mButtonImage.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 1);
        }


        if (mButtonText != null)
        {
            mButtonText.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 1);
        }

    }

    /// <summary>
    /// 是否选择
    /// </summary>
    public bool IsSelect()
    {
        return mIsSelected;
    }
}
