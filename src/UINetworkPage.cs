/*
 * Closes the network page after a short while. Start records the time, and on each frame after
 * more than 3 seconds have passed, Update logs an error and pops the page.
 */
using UnityEngine.EventSystems;//使用EventTrigger//协程//文本组件
using UnityEngine;
using UnityEngine.UI;//游戏平台

public class UINetworkPage : MonoBehaviour
{
    float mStartPlayTime;
    void Start()
    {
        mStartPlayTime = Time.time;
    }
    void Update()
    {
        if(Time.time- mStartPlayTime>3)
        {
            Debug.LogError("abc");
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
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

 
}
