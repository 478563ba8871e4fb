/*
 * Shows one draw's number as text spread over a row of slots, in a layout chosen by gameType. Each
 * case reads the number both as a string and as a char array. It writes into the "Text" child of
 * each numberTxt entry, and some cases pick localized labels through LocManager. Cases 4 and 5
 * build their combinations in the shared allTNums1 list and clear it before returning, so each
 * call starts with an empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberDataItem : MonoBehaviour
{
    /// <summary>
    /// Each entry needs a child named "Text" that carries a Text component; every case writes
    /// there, and the later slots must exist for the cases that index them.
    /// </summary>
    [SerializeField]
    private GameObject[] numberTxt;
    [SerializeField]
    private Text gameName;

    string allNum = null;
    /// <summary>
    /// Scratch list for the digit combinations of cases 4 and 5; it is emptied at the end of each
    /// of those cases so results never carry over to the next call.
    /// </summary>
    List<string> allTNums1 = new List<string>();

    public void WriteData(string num, int gameType,string special1 = "",string special2 = "",int shiotype = 0)
    {
        // Most cases index digits directly, so num needs at least four characters; the looping
        // cases also need as many characters as the slots they fill.
        char[] numChar = num.ToCharArray();
        switch (gameType)
        {
            // Splits a four-digit number into its sub-numbers; "1234" gives "1234", "234", "12",
            // "23" and "34" in slots 0 to 4.
            case 0:
                gameName.text = "4D/3D/2D";
                numberTxt[0].transform.Find("Text").GetComponent<Text>().text = num;
                numberTxt[1].transform.Find("Text").GetComponent<Text>().text = num.Substring(1);
                numberTxt[2].transform.Find("Text").GetComponent<Text>().text = num.Substring(0, 2);
                numberTxt[3].transform.Find("Text").GetComponent<Text>().text = numChar[1].ToString() + string.Empty + numChar[2].ToString();
                numberTxt[4].transform.Find("Text").GetComponent<Text>().text = numChar[2].ToString() + string.Empty + numChar[3].ToString();
                break;
            // Same split, with the two special numbers appended by "/"; special1 and special2 need
            // at least one character here because Substring(1) is taken of both.
            case 1:
                gameName.text = "4D/3D/2D SPECIAL";
                numberTxt[0].transform.Find("Text").GetComponent<Text>().text = num + "/" + special1 + "/" + special2;
                numberTxt[1].transform.Find("Text").GetComponent<Text>().text = num.Substring(1) + "/" + special1.Substring(1) + "/" + special2.Substring(1);
                numberTxt[2].transform.Find("Text").GetComponent<Text>().text = num.Substring(0, 2);
                numberTxt[3].transform.Find("Text").GetComponent<Text>().text = numChar[1].ToString() + string.Empty + numChar[2].ToString();
                numberTxt[4].transform.Find("Text").GetComponent<Text>().text = numChar[2].ToString() + string.Empty + numChar[3].ToString();
                break;
            // One digit per slot, so num must have at least numberTxt.Length characters.
            case 2:
                for (int i = 0; i < numberTxt.Length; i++)
                {
                    numberTxt[i].transform.Find("Text").GetComponent<Text>().text = numChar[i].ToString();
                }
                break;
            case 3:
                for (int i = 0; i < numberTxt.Length; i++)
                {
                    numberTxt[i].transform.Find("Text").GetComponent<Text>().text = numChar[i].ToString();
                }
                break;
            // Every unordered pair of positions i<j becomes "ab/ba"; "1234" gives six entries,
            // "12/21", "13/31", "14/41", "23/32", "24/42" and "34/43", so at least six slots are
            // needed.
            case 4:
                Debug.Log("进入二位枚举演算");
                for (int i = 0; i < numChar.Length; i++)
                {
                    for (int j = i; j < numChar.Length; j++)
                    {
                        if (j == i)
                        {
                            continue;
                        }
                        string str = numChar[i].ToString() + numChar[j].ToString() + "/" + numChar[j].ToString() + numChar[i].ToString();
                        allTNums1.Add(str);
                    }
                }
                Debug.Log("当前能拆分出：" + allTNums1.Count);
                for (int i = allTNums1.Count, j = 0; j < i; j++)
                {
                    numberTxt[j].transform.Find("Text").GetComponent<Text>().text = allTNums1[j];
                }
                allTNums1.Clear();
                break;
            // Every ordered choice of three distinct positions; four digits give 4*3*2 = 24
            // strings, all starting with digit i grouped together because i is the outer loop.
            case 5:
                Debug.Log("进入三位枚举演算");
                for (int i = 0; i < numChar.Length; i++)
                {
                    for (int j = 0; j < numChar.Length; j++)
                    {
                        if (j == i)
                        {
                            continue;
                        }
                        for (int k = 0; k < numChar.Length; k++)
                        {
                            if (j == k || k == i)
                            {
                                continue;
                            }
                            string str = numChar[i].ToString() + numChar[j].ToString() + numChar[k].ToString();
                            allTNums1.Add(str);
                        }
                    }
                }
                Debug.Log("当前三位枚举长度为：" + allTNums1.Count + "  应该有24个值");
                // Splits the list into four equal groups of Count/4 and joins each with "/"; for
                // "1234" slot 0 gets "123/124/132/134/142/143".
                for (int i = 0; i < 4; i++)
                {
                    // The slot is emptied first because the loop below appends with +=.
                    numberTxt[i].transform.Find("Text").GetComponent<Text>().text = string.Empty;
                    for (int j = i * (allTNums1.Count / 4) + (allTNums1.Count / 4), k = i * (allTNums1.Count / 4); k < j; k++)
                    {
                        // The last entry of a group gets no trailing "/".
                        if (k == j - 1)
                        {
                            numberTxt[i].transform.Find("Text").GetComponent<Text>().text += allTNums1[k];
                        }
                        else
                        {
                            numberTxt[i].transform.Find("Text").GetComponent<Text>().text += allTNums1[k] + "/";
                        }
                    }
                }
                allTNums1.Clear();
                break;
            // Slot 0 shows the last two digits. Slot 1 gets a localized label only when shiotype
            // is above 500, mapped to the enum value shiotype - 500 + 42, so 503 becomes 45;
            // otherwise slot 1 is blanked.
            case 6:
                numberTxt[0].transform.Find("Text").GetComponent<Text>().text = num.Substring(2);
                if (shiotype > 500)
                    numberTxt[1].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText((enLanguage_Lottery)(shiotype - 500 + 42));
                else
                    numberTxt[1].transform.Find("Text").GetComponent<Text>().text = string.Empty;
                break;
            // The last two digits as a number pick the label: 25 to 74 inclusive gives MIDDLE, so
            // "1230" is middle and "1299" or "1210" is edge.
            case 7:
                numberTxt[0].transform.Find("Text").GetComponent<Text>().text = num.Substring(2);
                int Num5_6 = int.Parse(num.Substring(2));
                if (Num5_6 > 24 && Num5_6 < 75)
                    numberTxt[1].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_MIDDLE);
                else
                    numberTxt[1].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Edge);
                break;
            case 8:
                numberTxt[0].transform.Find("Text").GetComponent<Text>().text = num.Substring(2);
                // Sums the last two digits, for example 7 and 8 give 15.
                int num7_8_9_1 = int.Parse(numChar[2].ToString()) + int.Parse(numChar[3].ToString());
                string Num7_8_9 = string.Empty;
                // Reduces a two-digit sum to its digit sum: 15 becomes 1 + 5 = 6, and the largest
                // sum, 18, becomes 9, so the result always stays between 0 and 9.
                if (num7_8_9_1 > 9)
                {
                    num7_8_9_1 = (num7_8_9_1 / 10) + (num7_8_9_1 - 10);
                }

                Num7_8_9 = num7_8_9_1.ToString();
                numberTxt[1].transform.Find("Text").GetComponent<Text>().text = Num7_8_9;
                // The reduced value picks even or odd, then big (5 to 9) or small (0 to 4); 6 is
                // even and big.
                if (num7_8_9_1 % 2 == 0)
                {
                    numberTxt[2].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                }
                else
                {
                    numberTxt[2].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                }
                if (num7_8_9_1 > 4)
                {
                    numberTxt[3].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big);
                }
                else
                {
                    numberTxt[3].transform.Find("Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small);
                }
                break;
            // For each digit, big (above 4) or small, then "/" and even or odd; '7' gives the big
            // and odd labels. Any non-digit character makes int.Parse throw.
            case 9:
                for (int i = 0; i < numChar.Length; i++)
                {
                    string Num9 = string.Empty;
                    if (int.Parse(numChar[i].ToString()) > 4)
                    {
                        Num9 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big) + "/";
                    }
                    else
                    {
                        Num9 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small) + "/";
                    }
                    if (int.Parse(numChar[i].ToString()) % 2 == 0)
                    {
                        Num9 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                    }
                    else
                    {
                        Num9 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                    }
                    numberTxt[i].transform.Find("Text").GetComponent<Text>().text = Num9;
                }
                break;
            // Compares each of the first three digits with the next one. The char codes of '0' to
            // '9' have the same parity as the digits, so "HOMO" means both are even or both are
            // odd, and "SILANG" means they differ. "1357" gives HOMO three times and "1234" gives
            // SILANG three times.
            case 10:
                for (int i = 0; i < 3; i++)
                {
                    if (numChar[i] % 2 == 0)
                    {
                        if (numChar[(i + 1)] % 2 == 0)
                        {
                            //homo
                            numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "HOMO";
                        }
                        else
                        {
                            //silang
                            numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "SILANG";
                        }
                    }
                    else
                    {
                        if (numChar[(i + 1)] % 2 == 0)
                        {
                            //silang
                            numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "SILANG";
                        }
                        else
                        {
                            //homo
                            numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "HOMO";
                        }
                    }
                }
                break;
            // Character order matches digit order, so a rising step shows "KEMBANG", a falling
            // step "KEMPIS" and an equal pair "KEMBAR"; "1231" gives KEMBANG, KEMBANG, KEMPIS.
            case 11:
                for (int i = 0; i < 3; i++)
                {
                    if (numChar[i] < numChar[(i + 1)])
                    {
                        //kembang
                        numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "KEMBANG";
                    }
                    else if (numChar[i] > numChar[(i + 1)])
                    {
                        //kempis
                        numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "KEMPIS";
                    }
                    else
                    {
                        numberTxt[i].transform.Find("Text").GetComponent<Text>().text = "KEMBAR";
                    }

                }
                break;
            // Same per-digit big/small and even/odd labels as case 9.
            case 12:
                for (int i = 0; i < numChar.Length; i++)
                {
                    string Num12 = string.Empty;
                    if (int.Parse(numChar[i].ToString()) > 4)
                    {
                        Num12 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Big) + "/";
                    }
                    else
                    {
                        Num12 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Small) + "/";
                    }
                    if (int.Parse(numChar[i].ToString()) % 2 == 0)
                    {
                        Num12 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Even);
                    }
                    else
                    {
                        Num12 += LocManager.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_ODD);
                    }
                    numberTxt[i].transform.Find("Text").GetComponent<Text>().text = Num12;
                }
                break;
            // Any other gameType leaves all slots unchanged.
            default:
                break;
        }
    }
}
