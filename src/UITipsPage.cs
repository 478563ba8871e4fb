/*
 * Short-lived tip popup that shows a text and pops itself once its delay has passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UITipsPage : MonoBehaviour
{
    #region variable

    [SerializeField]
    private Text mContentText;
    [SerializeField]
    private Image mContentImage;

    /// <summary>
    /// Seconds the tip stays up; OpenTipsPage replaces the default of 1.
    /// </summary>
    private float mCloseCD = 1f;
    private float mStartPlayTime;

    #endregion


    #region function
    void Start()
    {
        mStartPlayTime = Time.time;
    }

    void Update()
    {
        // Checked every frame; once the elapsed time exceeds the delay, the tip page is popped.
        if (Time.time - mStartPlayTime > mCloseCD)
        {
            UGUITools.Pop(UGUITools.S_TIPSPAGE);
        }
    }

    void OnDestroy()
    {
        mContentText = null;
        mContentImage = null;
    }

    void OnEnable()
    {
     
    }

    void OnDisable()
    {

    }

    public void OpenTipsPage(string strContent, float fCloseDelay = 1f)
    {
        mContentText.text = strContent;
        mCloseCD = fCloseDelay;
        // Grows the image's Y scale to 1 over 0.25 seconds with an ease-out curve.
        mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad).OnComplete(
            () => { return; }
            );

        Debug.LogError("OpenTipsPage:" + strContent + fCloseDelay);

    }
    #endregion



}
