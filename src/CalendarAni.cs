/*
 * Plays a flip-card animation that steps a shown digit from its current value to a target, one
 * digit per cycle of a sprite animation. StartCalendarAni sets all three digit images to the
 * current sprite and plays the animation. Each frame reports its index to CountCurIdx, which
 * changes the images' visibility, vertical scale and fill origin. Frame 3 advances the digit, and
 * frame 5 calls StartCalendarAni again, so cycles repeat until the digit equals the target. The
 * digit only counts upward and wraps from 9 to 0, so going from 7 to 2 takes five cycles.
 * StopCalendarAni cuts the run short and reports the target to UIGame40Root.
 */
using UnityEngine;
using LotteryProto;
using UnityEngine.UI;

public class CalendarAni : MonoBehaviour {

    [SerializeField]
    private UISpriteAnimation calendarAni;
    [SerializeField]
    private Image iamgeUp;
    [SerializeField]
    private Image imageMid;
    [SerializeField]
    private Image imageDown;

    [SerializeField]
    private GameObject originalText;

    public enum animaState
    {
        start,
        stop,
        none
    }


    /// <summary>
    /// 标记是否是正在执行动画（每次瞬间状态都要修复标记）
    /// </summary>
    public animaState state = animaState.stop;

    private int curLucklyN;
    private int targetLucklyN;

    /// <summary>
    /// Target of the current run; StopCalendarAni reports it.
    /// </summary>
    private int myTarget;
    void Start () {
        
    }

    void OnEnable()
    {
        // The handler is added on enable and removed on disable. Removing a fresh delegate
        // instance works because delegates compare by target and method. StartCalendarAni
        // activates the object, which subscribes it before the animation plays.
        calendarAni.curDelegete += new UISpriteAnimation.CurDelegete(CountCurIdx);
    }

    void OnDisable()
    {
        calendarAni.curDelegete -= new UISpriteAnimation.CurDelegete(CountCurIdx);
    }

    void Update () {
		
	}

    /// <summary>
    /// 播放是必须注意
    /// 图1为原始下一个N：0  设置图0为sprite[curLucklyN]    图1为sprite[curLucklyN]+1,图2为 sprite[curLucklyN]         填充像素：1
    /// 图1图2向下填充完成：图0为sprite[curLucklyN],图1填充为sprite[curLucklyN]      填充像素：0    缩放比例：0.4
    /// 图1向上填充的最大的时候 图0：sprite[curLucklyN] 图1：sprite[curLucklyN]+1  填充像素：0 缩放比例：0.4
    ///                                                                         填充像素：1 缩放比例：0.7
    ///   原始动画release版本正式状态下
    ///   图0：sprite[curLucklyN]    图1：sprite[curLucklyN]+1    图2：sprite[curLucklyN] 填充为1
    ///   图0：sprite[curLucklyN]    图1：sprite[curLucklyN]    图2：sprite[curLucklyN]   填充为0  缩放比例0.4
    ///   图0：sprite[curLucklyN]+1       图1：sprite[curLucklyN]+1    填充像素 0   缩放比例 0.4
    ///                                                                填充像素 1   缩放比例 0.7
    /// </summary>
    public void StopCalendarAni()
    {
        calendarAni.Stop();
        state = animaState.stop;
        // Deactivating fires OnDisable, which unsubscribes from the frame callbacks.
        this.gameObject.SetActive(false);
        // Reports the target rather than the digit on screen, so an interrupted run still settles
        // on the target.
        UIGame40Root.GetInstance().CurClickNum(myTarget);
    }

    public void StartCalendarAni(int curLuckly, int targetLuckly)
    {
        state = animaState.start;
        myTarget = targetLuckly;
        // Equal digits end the run: the root is told, the top image is shown and the middle image
        // is hidden. The object is left active here.
        if (curLuckly == targetLuckly)
        {
            UIGame40Root.GetInstance().EndKLucklyAni();
            this.iamgeUp.gameObject.SetActive(true);
            this.imageMid.gameObject.SetActive(false);
            this.imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            UIGame40Root.GetInstance().imageMask.SetActive(false);
            return;
        }

        this.curLucklyN = curLuckly;
        this.targetLucklyN = targetLuckly;
        Debug.Log("当前的值为：" + curLucklyN + "  目标值为：" + targetLuckly);
        // Sprites are looked up by digit in UIGame40Root.betNums, so curLuckly must be a valid
        // index there.
        imageDown.sprite = UIGame40Root.GetInstance().betNums[curLuckly];
        imageMid.sprite = UIGame40Root.GetInstance().betNums[curLuckly];
        iamgeUp.sprite = UIGame40Root.GetInstance().betNums[curLuckly];
        this.gameObject.SetActive(true);
        imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // The first half of each cycle uses fill origin 1; frame 3 switches it to 0.
        imageMid.fillOrigin = 1;
        imageMid.gameObject.SetActive(true);
        calendarAni.PlayFromStart(false);
    }

    private void CountCurIdx(int idx)
    {
        switch (idx)
        {
            // Frames 0 to 2 hide the top image, show the bottom one and squash the middle image to
            // 70% and then 40% of its height.
            case 0:
                iamgeUp.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                break;
            case 1:
                iamgeUp.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.7f, 1);
                break;
            case 2:
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.4f, 1);
                break;
            case 3:
               
                // The wrap keeps curLucklyN within the ten digit sprites.
                if (curLucklyN == 9)
                {
                    curLucklyN = 0;
                }
                else
                {
                    curLucklyN += 1;
                }
                iamgeUp.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                imageMid.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                imageDown.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                iamgeUp.gameObject.SetActive(true);
                imageDown.gameObject.SetActive(false);
                imageMid.fillOrigin = 0;
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.4f, 1);
                break;
            case 4:
                imageMid.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.7f, 1);
                break;
            // Frame 5 re-enters StartCalendarAni with the advanced digit. That call either ends
            // the run on the target or starts the next cycle.
            case 5:
                StartCalendarAni(curLucklyN, targetLucklyN);
                break;
        } 

    }
    
}
