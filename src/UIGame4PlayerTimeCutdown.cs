/*
 * Shows a countdown as an image fill that grows from the elapsed fraction to 1, tinting it from
 * green through yellow to red, and hides itself when the time is up. PlayTimeCutDown starts it
 * from millisecond values, and Update advances it each frame on real time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4PlayerTimeCutdown : MonoBehaviour
{
    [SerializeField]
    private Image mCutTimeImage2;

    private static Color redColor = new Color(229.0f / 255.0f, 77.0f / 255.0f, 77.0f / 255.0f, 255.0f / 255.0f);
    private static Color yellowColor = new Color(234.0f / 255.0f, 222.0f / 255.0f, 62.0f / 255.0f, 255.0f / 255.0f);
    private static Color blueColor = new Color(97.0f / 255.0f, 236.0f / 255.0f, 110.0f / 255.0f, 255.0f / 255.0f);

    private float mStartChangeTime;
    private float mTotalTime;
    private bool mIsStartFillAmount = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (mIsStartFillAmount)
        {
            if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
            {
                mIsStartFillAmount = false;
                mCutTimeImage2.gameObject.SetActive(false);
                gameObject.SetActive(false);
            }
            else
            {
                mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                UpdateImageColor();
            }
        }
    }

    void OnDestroy()
    {
        mCutTimeImage2 = null;
    }

    public void PlayTimeCutDown(int iCurTime, int iTotalTime)
    {
        mIsStartFillAmount = true;
        // iCurTime is the time remaining: with 6000 of 10000 ms left, the start is back-dated by 4
        // s and the fill begins at 0.4, which matches what Update computes on the next frame.
        mStartChangeTime = Time.realtimeSinceStartup - (iTotalTime - iCurTime) / 1000.0f;
        // With iTotalTime 0, the next Update finds the time already passed and hides the timer.
        mTotalTime = iTotalTime / 1000.0f;
        gameObject.SetActive(true);
        mCutTimeImage2.gameObject.SetActive(true);
        mCutTimeImage2.fillAmount = 1f-(float)iCurTime*1.0f/ (float)iTotalTime*1.0f;
        UpdateImageColor();
    }

    public void UpdateImageColor()
    {
		// Colour bands by fill are: below 0.25 plain blueColor, 0.25 to 0.5 blending toward
		// yellow, 0.5 to 0.625 yellow, 0.625 to 0.75 blending toward red, and red from there on.
		// At fill 0.7 the blend factor is 0.075*8 = 0.6.
		if(mCutTimeImage2.fillAmount >= 0.75f)
        {
            mCutTimeImage2.color=redColor;
		}
		else if (mCutTimeImage2.fillAmount >= 0.5f)
		{
			mCutTimeImage2.color=yellowColor;
			if (mCutTimeImage2.fillAmount < 0.625f) {  // 0.5 - 0.625 为纯黄色
				mCutTimeImage2.color=yellowColor;				
			}
			else {  // 0.625 - 0.75 为：红黄渐变
                mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, (mCutTimeImage2.fillAmount - 0.625f) * 8);
			}
		}
		else
		{
			mCutTimeImage2.color=blueColor;
			if (mCutTimeImage2.fillAmount < 0.25f) {  // 0 - 0.25 为纯绿色
				mCutTimeImage2.color=blueColor;
			}
			else {  
                mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor, (mCutTimeImage2.fillAmount - 0.25f) * 4);
			}
		}
    }
    
    public void CloseAnimation()
    {
        // Stops DOTween tweens on the image and hides the object. mIsStartFillAmount stays set,
        // but Update does not run while the object is inactive.
        mCutTimeImage2.DOKill();
        gameObject.SetActive(false);
    }
}
