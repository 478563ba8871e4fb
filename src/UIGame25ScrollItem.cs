/*
 * Animates one slot reel by moving a column of items down one slot per step and recycling the
 * bottom item to the top with the next preset sprite. EndOrStartAni(true) bounces the content and
 * then starts ScrollProcess. ScrollProcess repeats until 49 steps or a skip point, writes the
 * three result sprites and hands over to GetWinRecord for three more steps and a closing bounce.
 * Callers set the delay, the sprite sequence and the results beforehand. ReserData kills every
 * stored tween between spins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;

using Object = UnityEngine.Object;
using UnityEngine.Events;

public class UIGame25ScrollItem : MonoBehaviour
{
    [SerializeField]
    private Transform[] item;
    [SerializeField]
    private Image[] results;
    [SerializeField]
    private Transform content; 
    float speed;

    private static System.Random random;

    Vector2 start1 = new Vector2(102, 211);
    Vector2 end1 = new Vector2(102, -647);

    readonly int endValue = -790;
    readonly int startValue = 211;

    /// <summary>
    /// Slot heights are 143 apart; item i moves from localY[i] to localY[i+1] each step, so index 7
    /// is only a target.
    /// </summary>
    int[] localY = new int[8] { 211, 68, -75, -218, -361, -504, -647, -790 };
    /// <summary>
    /// Sprite indices for recycled items, one per step; from step 40 on, items keep their current
    /// sprite.
    /// </summary>
    int[] rangeImg = new int[40];
    int[] resultImg = new int[3];
    float delayTime = 0;

    Tween t1;
    /// <summary>
    /// Holds every tween started, so skip, pause and reset reach all of them; it empties only in
    /// ReserData.
    /// </summary>
    List<Tween> _curTweenerList = new List<Tween>();

    float time = 0.07f;
    /// <summary>
    /// Finished steps in the current phase: quanshu laps of 7 steps make 49 for a full spin.
    /// </summary>
    int jiluNum = 0;
    readonly int quanshu = 7;
    int pauseNum = 0;

    bool SkipA = false;

    void Start()
    {
        // rangeImg is read as it stands at Start, so RandomImg must run earlier for these first
        // sprites to differ from index 0.
        for (int i = 0; i < item.Length; i++)
        {
            item[i].Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[rangeImg[i]];
        }
    }
    void Update()
    {
    }
    void ScrollProcess()
    {
        // All seven tweens share one duration, so only item 6's completion drives the next step.
        for (int i = 0; i < 7; i++)
        {
            int j = i;
            t1 = item[i].DOLocalMoveY(localY[i + 1], time).SetEase(Ease.Linear).OnComplete(() =>
             {
                 if (j == 6)
                 {
                     // The bottom item returns to y 211, and the array rotates right by one so
                     // index 0 is again the top slot.
                     item[j].localPosition = start1;
                     Transform tempTransform = item[item.Length - 1];//最后一个item
                     for (int k = item.Length - 1; k > 0; k--)
                     {
                         item[k] = item[k - 1];//把倒数第二个赋值给倒是第一个，依次类推列表移位
                     }
                     item[0] = tempTransform;//把回收的item放回到列表第一位
                     jiluNum++;

                     // After 49 steps the result sprites go on item[6], item[0] and item[1] before
                     // the three extra steps.
                     if (jiluNum == quanshu * 7)
                     {
                         jiluNum = 0;
                         item[6].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[resultImg[0]];
                         item[0].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[resultImg[1]];
                         item[1].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[resultImg[2]];
                         GetWinRecord();
                         return;

                     }
                     if (jiluNum < rangeImg.Length)
                     {
                         item[j].Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[rangeImg[jiluNum]];
                     }
                     // This check runs after the sprite update, so the item recycled on step
                     // pauseNum still shows rangeImg[pauseNum].
                     if (SkipA && jiluNum == pauseNum) 
                     {
                         jiluNum = 0;
                         item[6].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[resultImg[0]];
                         item[0].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[resultImg[1]];
                         item[1].transform.Find("Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_BothScrollIcon[resultImg[2]];
                         GetWinRecord();
                         return;
                     };
                     ScrollProcess();
                 }
             }); 
            _curTweenerList.Add(t1);
        }
    }
    /// <summary>
    /// start(true)/end(false)滚动动画
    /// </summary>
    public void EndOrStartAni(bool isStart)
    {
        jiluNum = 0;
        if (isStart)
        {
            // The content rises to y 30 over 0.3 s after delayTime and drops back to 0 in 0.05 s,
            // and only then does scrolling begin.
            t1 = content.DOLocalMoveY(30, 0.3f).SetDelay(delayTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                content.DOLocalMoveY(0, 0.05f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    ScrollProcess();
                });
            });
        }
        else
        {
            // Two yoyo loops move the content down to -30 and back up.
            t1 = content.DOLocalMoveY(-30, 0.3f).SetLoops(2, LoopType.Yoyo);
        }
        _curTweenerList.Add(t1);

    }
    /// <summary>
    /// 跳过动画
    /// </summary>
    public void SkipAnimation(bool trun, int num)
    {
        // trun true changes nothing; false resumes the tweens paused by GetJiluNum and arms the
        // stop at step num.
        if (trun == true)
        {
            return;
        }
        SkipA = true;
        pauseNum = num;
        _curTweenerList.ForEach(x =>
        {
            x.Play();
        });
    }
    /// <summary>
    /// 滚到中心
    /// </summary>
    void GetWinRecord()
    {
        // jiluNum was reset to 0 before this call, so it stops after three steps.
        for (int i = 0; i < 7; i++)
        {
            int j = i;
            t1 = item[i].DOLocalMoveY(localY[i + 1], time).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (j == 6)
                {
                    item[j].localPosition = start1;
                    Transform tempTransform = item[item.Length - 1];
                    for (int k = item.Length - 1; k > 0; k--)
                    {
                        item[k] = item[k - 1];
                    }
                    item[0] = tempTransform;
                    jiluNum++;
                    if (jiluNum == 3)
                    {
                        EndOrStartAni(false);
                        return;
                    }
                    GetWinRecord();
                }
            });
            _curTweenerList.Add(t1);
        }
    }

    /// <summary>
    /// 设置延时时间
    /// </summary>
    public void SetDelayTime(float time)
    {
        delayTime = time;
    }
    /// <summary>
    /// 设置滚动随机图片
    /// </summary>
    public void RandomImg(int[] nums)
    {
        // nums longer than 40 throws; shorter input leaves later entries unchanged.
        for (int i = 0; i < nums.Length; i++)
        {
            rangeImg[i] = nums[i];
        }
    }
    /// <summary>
    /// true则为2-趴  false则是1-趴
    /// </summary>
    public bool judgeFinalQuan()
    {
        // (7 - 1) * 7 = 42, so this is true during the last lap of seven steps.
        if (jiluNum >= (quanshu - 1) * 7)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置中奖图片
    /// </summary>
    public void SetWinRecord(int[] winNum)
    {
        // winNum needs at least three entries.
        resultImg[0] = winNum[0];
        resultImg[1] = winNum[1];
        resultImg[2] = winNum[2];
    }
    /// <summary>
    /// 重置数据
    /// </summary>
    public void ReserData()
    {
        SkipA = false;
        jiluNum = 0;
        _curTweenerList.ForEach(x =>
        {
            x.Kill();
        });
        _curTweenerList.Clear();
    }

    public int GetJiluNum()
    {
        // Pausing every stored tween freezes the spin until SkipAnimation resumes it.
        _curTweenerList.ForEach(x =>
        {
            x.Pause();
        });
        return jiluNum;
    }
}
