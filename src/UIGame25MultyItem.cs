/*
 * Drives one vertical reel of symbol tiles with DOTween. A chain of short linear tweens moves
 * every tile down one slot per step, sends the bottom tile back to the top and swaps in new
 * sprites. This repeats until a fixed step count or a skip point is reached. EndOrStartAni(true)
 * bounces the content and starts ScrollProcess. ScrollProcess places the three sprites from
 * SetWinRecord and hands off to GetWinRecord, which scrolls three more steps and calls
 * EndOrStartAni(false) to report to UIGame25Root.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGame25MultyItem : MonoBehaviour
{
    [SerializeField]
    private Transform[] item;
    [SerializeField]
    private Image[] results;
    [SerializeField]
    private Transform content;
    private static System.Random random;
    private float speed;
    private float delayTime;
    private Tween t1;
    private int jiluNum;
    private int pauseNum;
    private bool SkipA;

    private Vector2 start1 = new Vector2(102f, 211f);
    private Vector2 end1 = new Vector2(102f, -647f);
    private readonly int endValue = -790;
    private readonly int startValue = 211;
    /// <summary>
    /// Y of each slot from top to bottom, 143 apart. Each step, the tile in slot i tweens to slot
    /// i+1, and start1 returns the recycled tile to slot 0 (211).
    /// </summary>
    private int[] localY = new int[] { 211, 68, -75, -218, -361, -504, -647, -790 };

    /// <summary>
    /// Filled by RandomImg. Entry k is the sprite index given after step k, so only the first 40
    /// steps change sprites.
    /// </summary>
    private int[] rangeImg = new int[40]; // 随机图片集合
    private int[] resultImg = new int[3]; // 最终图片集合

    /// <summary>
    /// Holds every tween made since the last clear (seven per step), so Kill and Play reach all of
    /// them.
    /// </summary>
    private List<Tween> _curTweenerList = new List<Tween>();
    private float time = 0.05f;
    /// <summary>
    /// A full spin is quanshu * 7 = 84 steps; at 0.05 s per step the result lands after about 4.2
    /// s.
    /// </summary>
    private readonly int quanshu = 12;//至少转动几圈
    private void Start()
    {
        // Start reads rangeImg, so RandomImg must run before this object's first frame; otherwise
        // every tile shows index 0, the array default.
        for (int i = 0; i < item.Length; i++)
        {
            item[i].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[rangeImg[i]];
            item[i].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[rangeImg[i]];
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// 滚动动作
    /// </summary>
    private void ScrollProcess()
    {
        // All seven tweens share one duration, and only the callback for tile 6 advances the reel.
        for (int i = 0; i < 7; i++)
        {
            var index = i;
            t1 = item[i].DOLocalMoveY(localY[i + 1], time).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (index == 6)
                {
                    // Tile 6 has reached the bottom slot and goes back to the top. The array is
                    // then rotated right by one, so the last element becomes item[0].
                    item[index].localPosition = start1;
                    Transform t = item[item.Length - 1];
                    for (int j = item.Length - 1; j > 0; j--)
                    {
                        item[j] = item[j - 1];
                    }
                    item[0] = t;
                    jiluNum += 1;

                    // Normal end after 84 steps. jiluNum is reset because GetWinRecord counts its
                    // own three steps from zero.
                    if (jiluNum == quanshu * 7)
                    {
                        jiluNum = 0;
                        item[6].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[resultImg[0]];
                        item[6].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[resultImg[0]];
                        item[0].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[resultImg[1]];
                        item[0].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[resultImg[1]];
                        item[1].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[resultImg[2]];
                        item[1].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[resultImg[2]];
                        GetWinRecord();
                    }
                    else
                    { 
                        // After step 40, rangeImg has no entries left, so the tile now at index 6
                        // keeps its sprite.
                        if (jiluNum < rangeImg.Length)
                        {
                            item[index].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[rangeImg[jiluNum]];
                            item[index].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[rangeImg[jiluNum]];
                        }
                        // Skip path: with num 2, pauseNum is 16 and the reel stops at step 16
                        // instead of 84. The test is equality, so if jiluNum is already past
                        // pauseNum when the skip arrives, all 84 steps run.
                        if (SkipA && jiluNum == pauseNum)
                        {
                            jiluNum = 0;
                            item[6].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[resultImg[0]];
                            item[6].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[resultImg[0]];
                            item[0].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[resultImg[1]];
                            item[0].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[resultImg[1]];
                            item[1].Find("ImageBk").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Gem[resultImg[2]];
                            item[1].Find("ImageBk/Image").GetComponent<Image>().sprite = UIGame25Root.GetInstance().m_Multiple[resultImg[2]];
                            GetWinRecord();
                        }
                        else
                            ScrollProcess();
                    }
                }
            });
            _curTweenerList.Add(t1);
        }
    }

    /// <summary>
    /// 主界面和返回时的动画
    /// </summary>
    public void EndOrStartAni(bool isStart)
    {
        // Killing the previous spin's tweens keeps their completion callbacks from advancing this
        // one.
        jiluNum = 0;
        _curTweenerList.ForEach(X => { X.Kill(); });
        _curTweenerList.Clear();

        if (isStart)
        { 
            // After delayTime the content rises to y 30 in 0.3 s, returns to 0 in 0.05 s, then the
            // step chain begins.
            t1 = content.DOLocalMoveY(30f, 0.3f).SetEase(Ease.Linear).SetDelay(delayTime).OnComplete(() => { content.DOLocalMoveY(0, 0.05f).SetEase(Ease.Linear).OnComplete(() => { ScrollProcess(); }); });
        }
        else
        {
            // The Yoyo with two loops dips the content to -30 and back, then passes this object's
            // name to UIGame25Root.JudgeWinRecord.
            t1 = content.DOLocalMoveY(-30f, 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { UIGame25Root.GetInstance().JudgeWinRecord(gameObject.name); });
        }
        _curTweenerList.Add(t1);
    }
    /// <summary>
    /// 跳过滚动
    /// </summary>
    /// <param name="num">用于传入挂载脚本对象的从属项在父项中的顺序</param>
    public void SkipAnimation(bool trun,int num)
    {
        if (trun)
        {
            return;
        }
        SkipA=!trun; 
        // With num 0, 1 and 2 the stop steps are 14, 15 and 16, so those reels stop one step
        // apart.
        pauseNum = num + 14;
        _curTweenerList.ForEach(X => { X.Play(); });
    }

    /// <summary>
    /// 结果逻辑判断
    /// </summary>
    private void GetWinRecord()
    {
        // Same step as ScrollProcess but without sprite changes; three steps after the reset,
        // EndOrStartAni(false) ends the spin.
        for (int i = 0; i < 7; i++)
        {
            var index = i;
            t1 = item[i].DOLocalMoveY(localY[i + 1], time).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (index == 6)
                {
                    item[index].localPosition = start1;
                    Transform t = item[item.Length - 1];
                    for (int j = item.Length - 1; j > 0; j--)
                    {
                        item[j] = item[j - 1];
                    }
                    item[0] = t;
                    jiluNum += 1;

                    if (jiluNum ==3)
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
    /// 设置延迟启动时间
    /// </summary>
    public void SetDelayTime(float time)
    {
        delayTime = time;
    }
    /// <summary>
    /// 设置第三\四\五轮滚动图片随机值
    /// </summary>
    public void RandomImg(int[] nums)
    {
        // More than 40 values throw IndexOutOfRangeException; fewer leave the remaining slots
        // unchanged.
        for (int i = 0; i < nums.Length; i++)
        {
            rangeImg[i] = nums[i];
        }
    }
    /// <summary>
    /// 图片赋值
    /// </summary>
    /// <param name="a">最终结果集</param>
    public void SetWinRecord(int[] a)
    {
            resultImg[0] = a[0];
            resultImg[1] = a[1];
            resultImg[2] = a[2];
    }

    public void ReserData()
    {
        SkipA = false;
        jiluNum = 0;
        _curTweenerList.ForEach(X => { X.Kill(); });
        _curTweenerList.Clear();
    }
}
