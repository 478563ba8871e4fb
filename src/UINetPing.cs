/*
 * Shows network quality as a signal icon by pinging the first entry of ip_data in GameManager's
 * config data. OnEnable reads that address, creates a Unity Ping and starts SendPing. Each second,
 * once the ping has finished, the coroutine stores the round-trip time, picks a sprite from it and
 * starts a fresh ping to the same address. With no config, or an empty list, no ping is started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;//使用EventTrigger//协程//文本组件
using UnityEngine;
using UnityEngine.UI;//游戏平台

public class UINetPing : MonoBehaviour
{
    [SerializeField]
    private Sprite[] mSpriteArray;
    [SerializeField]
    private Image mNetImage;
    private Ping mPing;
    public int mCurPing;
    private bool mIsPing = true;
    private int mCurFlashingRate = 1;
    public string mCurIp = string.Empty;
    private int mLevel1 = 110;
    private int mLevel2 = 220;
    private int mLevel3 = 330;
    private int mLevel4 = 460;

    private void OnEnable()
    {
        JosnConfigData _jsonConfigData = LMMonoSingleton<GameManager>.GetInstance().josnConfigData;
        if(_jsonConfigData!=null)
        {
            List<IPData> _data = _jsonConfigData.ip_data;
            if(_data!=null&&_data.Count>0)
            {
                IPData _ip_Data= _data[0];
                mCurIp = _ip_Data.ip;
                mPing = new Ping(_ip_Data.ip);
                StartCoroutine(SendPing());
            }
        }
    }

    void OnDestroy()
    {
         mSpriteArray = null;
         mNetImage = null;
    }
    void OnDisable()
    {
       
    }

    void Update()
    {
      
    }
    IEnumerator SendPing()
    {
        while (mIsPing)
        {
            // A pending ping is just checked again on the next tick, so a slow reply delays the
            // update rather than being abandoned.
            yield return new WaitForSeconds((float)mCurFlashingRate);
            if (mPing.isDone)
            {
                mCurPing = mPing.time;
                SetDisplay(mPing.time);
                mPing.DestroyPing();
                mPing = new Ping(mCurIp);
            }
        }
    }

    /// <summary>
    /// 获取网络信号强度
    /// </summary>
    private int GetNetStrength(int iDelay)
    {
        // Thresholds are inclusive upper bounds: 110 ms or less gives 4, 111 to 220 gives 3, 221
        // to 330 gives 2, and anything higher gives 1; for example, 150 gives 3.
        if (iDelay <= mLevel1)
        {
            return 4;
        }
        else if (iDelay <= mLevel2 && iDelay > mLevel1)
        {
            return 3;
        }
        else if (iDelay <= mLevel3 && iDelay > mLevel2)
        {
            return 2;
        }

        else
        {
            return 1;
        }
    }
    /// <summary>
    /// iDelay:延时(0~999)
    /// </summary>
    /// <param name="iDelay">I delay.</param>
    public void SetDisplay(int iDelay)
    {
        int _index=0;
        _index = GetNetStrength(iDelay);
        // The strength is used directly as the sprite index, so mSpriteArray must reach index 4.
        mNetImage.sprite = mSpriteArray[_index];
    }
}
