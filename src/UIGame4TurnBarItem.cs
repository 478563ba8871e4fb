/*
 * Displays one turn-bar entry. SetValue writes an amount formatted by
 * MoneyConvert.GetKgMostLength4, and PlayAnimation plays the animator's "ui_quan" state; both skip
 * when their reference is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;

public class UIGame4TurnBarItem : MonoBehaviour
{
    [SerializeField] private Text mValueText;

    [SerializeField] private Animator mAnimator; //动画逻辑

    // Use this for initialization
    void Start()
	{

    }

    void OnDestroy()
	{
        mValueText = null;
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
		if(mAnimator != null)
		 {
		    // Layer 0 at normalized time 0 restarts the state even while it is playing.
		    mAnimator.Play("ui_quan", 0, 0);
		 } 
    }

	public void SetValue(long iValue)
	{
		if(mValueText != null)
		{
            mValueText.text = MoneyConvert.GetKgMostLength4((long)iValue);

        }
    }

}
