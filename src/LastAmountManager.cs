/*
 * Animates a displayed amount of up to four digits from a start value to an end value, using one
 * LastAmountAni per column. StartLastAmountAni pads both values with leading zeros and places the
 * columns from the layout table for that digit count. Only the columns whose digits differ roll;
 * the rest are shown static. Every column raises aniEnd, and a count of pending columns reaches
 * zero on the last one and tells UIGame40Root the amount is done.
 */
using UnityEngine;
using LotteryProto;
using UnityEngine.UI;

public class LastAmountManager : MonoBehaviour {

    [SerializeField]
    private LastAmountAni[] localBouns;
    [SerializeField]
    private TextAnimationtest[] localBounS;
    /// <summary>
    /// pos1 is never assigned here, so a single digit sits at x = 0.
    /// </summary>
    private int pos1;

    private int target = 12345;
    private int[] pos2 = { -37, 34 };
    private int[] pos3 = { -77, -2, 72 };
    private int[] pos4 = { -113, -40, 35, 110 };
    private bool isH = true;
    private int pendingDigits;
    void Start () {
		
	}

    void Update()
    {
    }

    void OnEnable()
    {
        // Every digit's end event is listened to; the last rolling digit ends the whole amount animation.
        for (int i = 0; i < localBouns.Length; i++)
        {
            localBouns[i].aniEnd += new LastAmountAni.AniEnd(OnDigitEnd);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < localBouns.Length; i++)
        {
            localBouns[i].aniEnd -= new LastAmountAni.AniEnd(OnDigitEnd);
        }
    }

    public void StartLastAmountAni(int digits = 4, int start = 0, int endValue = 9999)
    {
        target = endValue;
        // Equal values finish at once without touching the columns.
        if (start == endValue)
        {
            EndLastAmount();
            return;
        }
        // Going from 1234 to 1284 with four digits compares "1234" with "1284". Only column 2
        // differs, so one column rolls from 3 to 8 and pendingDigits ends at 1.
        char[] a = endValue.ToString().PadLeft(digits, '0').ToCharArray();
        char[] b = start.ToString().PadLeft(digits, '0').ToCharArray();
        // Hiding every column first keeps columns beyond the digit count hidden.
        for (int i = 0; i < localBouns.Length; i++)
        {
            localBouns[i].SetCurTargetActive(false);
        }
        switch (digits)
        {
            case 1:
                localBouns[0].SetCurTargetPos(pos1);
                break;
            case 2:
                localBouns[0].SetCurTargetPos(pos2[0]);
                localBouns[1].SetCurTargetPos(pos2[1]);
                break;
            case 3:
                localBouns[0].SetCurTargetPos(pos3[0]);
                localBouns[1].SetCurTargetPos(pos3[1]);
                localBouns[2].SetCurTargetPos(pos3[2]);
                break;
            case 4:
                localBouns[0].SetCurTargetPos(pos4[0]);
                localBouns[1].SetCurTargetPos(pos4[1]);
                localBouns[2].SetCurTargetPos(pos4[2]);
                localBouns[3].SetCurTargetPos(pos4[3]);
                break;
        }
        pendingDigits = 0;
        for (int i = 0; i < digits; i++)
        {
            if (b[i] != a[i])
            {
                pendingDigits++;
                localBouns[i].SetCurBouns(int.Parse(b[i].ToString()), int.Parse(a[i].ToString()));
            }
            else
            {
                localBouns[i].SetCurTargetActive(true);
            }
        }
       
    }

    public void StopAnimation()
    {
        for (int i = 0; i < 4; i++)
        {
            localBouns[i].StopTextUpDown();
        }
        // Reports the end value rather than the digits on screen; stopped columns raise no aniEnd.
        UIGame40Root.GetInstance().CurClickNum(target);
        this.gameObject.SetActive(false);
    }

    private void OnDigitEnd()
    {
        // The positive check stops extra end events from pushing the count below zero or ending
        // the amount twice.
        if (pendingDigits > 0 && --pendingDigits == 0)
        {
            EndLastAmount();
        }
    }

    void EndLastAmount()
    {
        UIGame40Root.GetInstance().EndLucklyLastAmount();
    }

}
