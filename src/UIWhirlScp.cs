using UnityEngine;

/// <summary>
/// Keeps a page's landscape and portrait layouts in step with the screen: while enabled it shows
/// the root that matches the screen's shape, hides the other, and raises onWhirlChange with the new
/// orientation whenever it switches. Disabled, it leaves both roots as they are.
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
    public enum enForwardType
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnWhrilChange(enForwardType tp);

    public OnWhrilChange onWhirlChange;

    [SerializeField]
    private GameObject m_HorizontalGo;
    [SerializeField]
    private GameObject m_VerticalGo;

    private enForwardType mCurForwardType = enForwardType.Horizontal;
    private bool mIsShown = false;

    /// <summary>
    /// For a component added at runtime: takes the two roots and shows the one that fits now.
    /// </summary>
    public void InitFromComponentAdd(GameObject horizontalGo, GameObject verticalGo)
    {
        m_HorizontalGo = horizontalGo;
        m_VerticalGo = verticalGo;
        mIsShown = false;
        CheckWhirl();
    }

    public enForwardType GetCurSceenStatus()
    {
        return mCurForwardType;
    }

    private void OnEnable()
    {
        mIsShown = false;
        CheckWhirl();
    }

    private void Update()
    {
        CheckWhirl();
    }

    /// <summary>
    /// A screen at least as wide as it is high counts as landscape.
    /// </summary>
    private void CheckWhirl()
    {
        enForwardType forwardType = Screen.width >= Screen.height ? enForwardType.Horizontal : enForwardType.Vertical;
        if (mIsShown && forwardType == mCurForwardType)
        {
            return;
        }
        mIsShown = true;
        mCurForwardType = forwardType;
        if (m_HorizontalGo != null)
        {
            m_HorizontalGo.SetActive(forwardType == enForwardType.Horizontal);
        }
        if (m_VerticalGo != null)
        {
            m_VerticalGo.SetActive(forwardType == enForwardType.Vertical);
        }
        if (onWhirlChange != null)
        {
            onWhirlChange(forwardType);
        }
    }
}
