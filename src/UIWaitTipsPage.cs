/*
 * Waiting popup that pops itself once more than 8 seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIWaitTipsPage : MonoBehaviour
{

    #region variable
    private float mStartPlayTime;



    #endregion


    #region function
    void Start()
    {
        mStartPlayTime = Time.time;

    }

    void Update()
    {
        // The 8-second limit is fixed; OpenNetworkPage does not change it.
        if (Time.time - mStartPlayTime > 8)
        {
            UGUITools.Pop(UGUITools.S_WAITPAGE);
        }
    }

    void OnDestroy()
    {
    }

    void OnEnable()
    {
     
    }

    void OnDisable()
    {

    }

    public void OpenNetworkPage()
    {

    }
    #endregion



}
