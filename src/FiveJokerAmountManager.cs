/*
 * Drives two rows of rolling digit widgets, one online and one local, from integer amounts. Each
 * setter remembers the last amount it was given and, when a new amount differs, starts a coroutine
 * that compares the old and new values digit by digit and tells each changed widget its old digit,
 * new digit and roll direction. SetCurNum fills the online row straight from a digit string and,
 * one second later, calls the online setter with zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FiveJokerAmountManager : MonoBehaviour {

	[SerializeField]
	private FiveJokerAnimation[] onlineBouns;
	[SerializeField]
	private FiveJokerAnimation[] localBounS;
    /// <summary>
    /// Last amount handed to each row; the next setter call animates from this value.
    /// </summary>
    private int startOnline = 0;
    private int startLocal = 0;

    bool isH = true;

    // Use this for initialization
    void Start () {

	}

	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// The coroutine gets the old value before the field is overwritten, so it animates from the
    /// previous amount to the new one; an equal amount starts nothing.
    /// </summary>
    public void SerOnlineBouns(int onlineBouns)
    {
        if(startOnline != onlineBouns)
        {
            StartCoroutine(StartOnlineJokerpot(startOnline, onlineBouns));
            startOnline = onlineBouns;
        }
    }

    public void SerLocalBouns(int localBouns)
    {
        if(startLocal != localBouns)
        {
            StartCoroutine(StartLocalJokerpot(startLocal, localBouns));
            startLocal = localBouns;
        }
    }

    /// <summary>
    /// jokerpot must be all digits and non-empty, because int.Parse throws otherwise. Its first
    /// character goes to the highest index, so element 0 gets the last character, the ones digit,
    /// matching the reversed layout of StartOnlineJokerpot.
    /// </summary>
    public IEnumerator SetCurNum(string jokerpot) {

        string numA = string.Empty;
        for (int i = 0; i < jokerpot.Length; i++)
        {           
            onlineBouns[jokerpot.Length - 1 - i].SetCurBNums(jokerpot[i].ToString());
            numA += jokerpot[i];
        }
        startOnline = int.Parse(numA);

        yield return new WaitForSeconds(1);
        SerOnlineBouns(0);
    }
	
	/// <summary>
	/// Example: start 1234 and endValue 1299 pad to nine digits and reverse, so index 0 is the ones
	/// digit. Scanning down from index 8, the first difference is index 1 (3 vs 9), so aniLength is
	/// 2 and only widgets 0 and 1 are called, 4 to 9 and 3 to 9, with direction true since 1234
	/// &lt; 1299.
	/// </summary>
	public IEnumerator StartOnlineJokerpot(int start = 0, int endValue = 9999, int textH = 40)
    {
		bool direction = false;
		int aniLength = 0;
		char[] cEndVal = endValue.ToString().PadLeft(9, '0').ToCharArray();
		char[] cCurVal = start.ToString().PadLeft(9, '0').ToCharArray();

		System.Array.Reverse(cEndVal);
		System.Array.Reverse(cCurVal);

		for (int i = 8; i >= 0; i--)
		{
			if (cEndVal[i] != cCurVal[i])
			{
				aniLength = i + 1;
				break;
			}
		}

		if (start < endValue)
			direction = true;
		else
			direction = false;    
		for (int i = 0; i < aniLength; i++)
		{
			onlineBouns[i].SetCurBouns(int.Parse(cCurVal[i].ToString()), int.Parse(cEndVal[i].ToString()), direction,textH);
		}
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Same digit comparison as StartOnlineJokerpot, applied to localBounS with a default text
    /// height of 35.
    /// </summary>
    public IEnumerator StartLocalJokerpot(int start = 0, int endValue = 9999, int textH = 35)
    {
        bool direction = false;
        int aniLength = 0;
        char[] cEndVal = endValue.ToString().PadLeft(9, '0').ToCharArray();
        char[] cCurVal = start.ToString().PadLeft(9, '0').ToCharArray();

        System.Array.Reverse(cEndVal);
        System.Array.Reverse(cCurVal);

        for (int i = 8; i >= 0; i--)
        {
            if (cEndVal[i] != cCurVal[i])
            {
                aniLength = i + 1;
                break;
            }
        }

        if (start < endValue)
            direction = true;
        else
            direction = false;
        for (int i = 0; i < aniLength; i++)
        {
            localBounS[i].SetCurBouns(int.Parse(cCurVal[i].ToString()), int.Parse(cEndVal[i].ToString()), direction, textH);
        }
        yield return new WaitForSeconds(1);
    }

}
