using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
public class UIPointTurnBarItem : MonoBehaviour
{
	/// <summary>
	/// 文本.
	/// </summary>
	[SerializeField]
	private Text mValueText;
    [SerializeField]
    private Animator mAnimator;

    // Use this for initialization
    void Start()
	{

	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		mValueText = null;
        mAnimator = null;
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{

	}
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
	{

	}

	/// <summary>
	/// Sets the value.
	/// </summary>
	/// <param name="iValue">I value.</param>
	public void SetValue(long iValue)
	{
		if (mValueText != null)
		{
			// The amount goes through MoneyConvert.GetKgMostLength4 before display, and nothing is
			// written when no text is assigned.
			mValueText.text = MoneyConvert.GetKgMostLength4(iValue);
		}
	}

    public void PlayAnimation()
    {
        if(mAnimator!=null)
        {
            // Restarts the "ui_quan" state on layer 0 from the start, even if it is already
            // playing.
            mAnimator.Play("ui_quan",0,0);
        }
    }
}
}
