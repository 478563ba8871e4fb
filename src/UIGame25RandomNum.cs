/*
 * Static helpers that draw random symbol and multiplier indices from one shared System.Random.
 * GetRandomSeedbyGuid must run first, since every draw uses random. GetSpriteNum and
 * GetMultipuleNSprite rebuild spriteArrSelf through RandomArry and return the same shared
 * spriteArr list, so each call clears the list the previous call returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static  class UIGame25RandomNum
{
    private readonly static int imgCount = 8;//除了符号图还有几种牌
    private readonly static int multipleNum = 6;
    private static List<int> spriteArr = new List<int> ();
    private static System.Random random;//随机数
    private static List<int> spriteArrSelf = new List<int>();//rang出来的数值数组
    /// <summary>
    /// 根据guid获得一个随机数种子 相比使用时间获取随机数种子，能获得更加随机的值。
    /// </summary>
    public static  void GetRandomSeedbyGuid()
    {
        byte[] bytes = Guid.NewGuid().ToByteArray();

        int iSeed = BitConverter.ToInt32(bytes, 0);
        random = new System.Random(iSeed);
    }
    /// <summary>
    /// 返回图片随机值 
    /// </summary>
    /// <param name="enReel">图片种类编号</param>
    /// <returns></returns>
    public static int GetImageCount(int enReel)
    {
        //总图片数
        RandomArry(imgCount);
        int iIndex = -1;
        var res = LMMonoSingleton<LocManager>.GetInstance().GetNostrumGemsReelProbability(enReel);
        // Chooses a symbol from three cumulative percentages. For example, 0.2, 0.3 and 0.5 give
        // bands [0,20), [20,50) and [50,100), so a draw of 35 picks mFakeSymbol1. If the three sum
        // to less than 1, a draw past the last band is retried up to 100 times; if all attempts
        // miss, iIndex stays -1 and the method returns 5.
        for (int i = 0; i < 100; i++)
        {
            var data = random.Next(0, 100);
            // 概率
            var prob0 = res.mProbability0 * 100;
            var prob1 = (res.mProbability0 + res.mProbability1) * 100;
            var prob2 = (res.mProbability0 + res.mProbability1 + res.mProbability2) * 100;
            if (0 <= data && data < prob0) { iIndex = res.mFakeSymbol0; break; }
            if (prob0 <= data && data < prob1) { iIndex = res.mFakeSymbol1; break; }
            if (prob1 <= data && data < prob2) { iIndex = res.mFakeSymbol2; break; }
            iIndex = -1;

        }
        //从图片编号开始6开始
        return iIndex + 6;
    }
    /// <summary>
    /// 获得单轮图片集合
    /// </summary>
    /// <param name="count">获得多少次图片</param>
    /// <param name="mProbability0">从属第一张概率值</param>
    /// <param name="mProbability1">first</param>
    /// <param name="mProbability2">middle</param>
    /// <returns>返回包含结果数集合</returns>
    public static List<int> GetSpriteNum(int count,float mProbability0=0.03f, float mProbability1= 0.12f, float mProbability2=0.85f)
    {
        int indexCur = -1;//本次随机值
        RandomArry(imgCount);
        spriteArr.Clear();
        int numA = 0;
        int numB = 0;
        int numC = 0;
        // Each round draws one of the 8 symbols and appends it once. With the defaults the bounds
        // are 3, 15 and 100: a draw under 3 appends two more copies, a draw of 3–14 appends one
        // more, and 15–99 appends none. A round can add three entries, so the result can exceed
        // count by two; for example, 39 entries plus a triple gives 42.
        while (spriteArr.Count < count)
        {
            var drawnIndex = random.Next(0, imgCount);
            // Rejecting the previous index keeps neighbouring runs on different symbols.
            if (indexCur == drawnIndex)
                continue;
            indexCur = drawnIndex;
            spriteArr.Add(spriteArrSelf[indexCur]);
            for (int i = 0; i < 100; i++)
            {
                var data = random.Next(0, 100);//随出不同值
                var prob0 = mProbability0 * 100;
                var prob1 = (mProbability0 + mProbability1) * 100;
                var prob2 = (mProbability0 + mProbability1 + mProbability2) * 100;
                if (0 <= data && data < prob0)
                {
                    spriteArr.Add(spriteArrSelf[indexCur]);
                    spriteArr.Add(spriteArrSelf[indexCur]);
                    numC += 1;
                    break;
                }
                if (prob0 <= data && data < prob1)
                {
                    spriteArr.Add(spriteArrSelf[indexCur]);
                    numB += 1;
                    break;
                }
                if (prob1 <= data && data < prob2)
                {
                    numA += 1;
                    break;
                }
               
            }
        }
        return spriteArr;
    }

    /// <summary>
    /// 获得0开始指定个数数组
    /// </summary>
    /// <param name="allCount">指定个数</param>
    public static void RandomArry(int allCount)
    {
        spriteArrSelf.Clear();
        // Always rebuilt as 0..allCount-1, so spriteArrSelf[k] equals k.
        if (spriteArrSelf.Count <= 0)
        {
            for (int i = 0; i < allCount; i++)
            {
                spriteArrSelf.Add(i);
            }
        }
    }
    /// <summary>
    /// 根据赢倍数量获得数组索引
    /// </summary>
    /// <param name="mulN">赢倍数量</param>
    /// <returns></returns>
    public static List<int> GetMultipuleNSprite(int mulN)
    {
        int indexCur = -1;
        RandomArry(multipleNum);
        //数组大小为赢的数量
        spriteArr.Clear();
        // Returns mulN indices in 0..5, never the same index twice in a row; a mulN of 0 or less
        // gives an empty list.
        while (spriteArr.Count < mulN)
        {
            var drawnIndex = random.Next(0, multipleNum);
            if (indexCur == drawnIndex)
                continue;
            indexCur = drawnIndex;
            spriteArr.Add(spriteArrSelf[indexCur]);
        }
        return spriteArr;
    }
}
