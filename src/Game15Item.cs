/*
 * Drives one bet row. Four dropdowns pick bet types, a bet button takes digits from a shared
 * keypad, and the row shows its odds, discount and subtotal. Dropdown changes run RestartDd, which
 * keeps the paired lists typeBetOn and typeNum and masks the other dropdowns once two are chosen.
 * It then invokes writeOdds so the owning panel can push values back through WriteOdds, WriteDisc
 * and WriteSpecialOdds. Digits arrive through WriteBetData into curBet, and CurBetNum,
 * CurSubtotal, CurDisCount and CurBetData read that string scaled by multiple. The bet button's
 * children ImageBg, Texth, TextS and TextNum are toggled to show the highlight, the placeholder, a
 * blinking prompt or the typed digits.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game15Item : MonoBehaviour
{
    /// <summary>
    /// Invoked after every dropdown change. It must have a subscriber before the first change,
    /// because RestartDd invokes it directly; the panel subscribes in its InitItemID.
    /// </summary>
    public oddsDelegete writeOdds;
    [SerializeField] Dropdown[] typeObj;
    [SerializeField] Text txtDiscount, txtSubtotal, txtOdds;
    [SerializeField] Button payBet;
    private int curItemId;
    private GameObject curBtn;
    /// <summary>
    /// Discount rate in units of 1/10000, set by WriteDisc; 500 means 5%.
    /// </summary>
    private int curDisNum;
    /// <summary>
    /// Room multiple applied to the typed bet in every amount this row reports.
    /// </summary>
    private int multiple;
    private int specialOddNum;
    private int specialOdd1, specialOdd2;
    private int index = -1;
    /// <summary>
    /// typeBetOn holds the indices of dropdowns that have a type chosen, and typeNum holds the
    /// chosen option at the same position. Both lists are always added to and removed from
    /// together, so typeNum[k] belongs to typeBetOn[k].
    /// </summary>
    private List<int> typeBetOn = new List<int>();
    /// <summary>
    /// Typed bet digits as a string. Empty means no bet, and WriteBetData never lets it start with
    /// 0.
    /// </summary>
    private string curBet = string.Empty;
    private string[] type = new string[]
    {
        "AS",
        "KOP",
        "KEPALA",
        "EKOR",
    };
    private List<int> typeNum = new List<int>();

    private void Start()
    {
        // Localizes every option except the last one of each dropdown. The key comes from the
        // option index: options 0 and 1 give enum values 60 and 61, and options 2 and 3 give 58
        // and 59.
        for (int i = 0; i < typeObj.Length; i++)
            for (int j = 0; j < typeObj[i].options.Count - 1; j++)
            {
                typeObj[i].options[j].text =
                    LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_Lottery)(j >= 2 ? j + 56 : j + 60));
                typeObj[i].transform.Find("ImageGuess/Text").GetComponent<Text>().text =
                    LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_Lottery.KEY_GAMETYPE_GUESS);
                    }
        txtOdds.verticalOverflow = VerticalWrapMode.Overflow;
    }

    private void Update()
    {
        
    }

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so re-enabling the row does not stack
        // duplicates.
        payBet.onClick.AddListener(() => { ClickBetBtn(payBet.transform); });
        for (int i = 0; i < typeObj.Length; i++)
        {
            // Copy of the loop index, so each closure keeps its own dropdown index rather than the
            // final value of i.
            int j = i;
            typeObj[i].onValueChanged.AddListener((int x) =>
            {
                // The row is reported as the current item to the root before RestartDd runs;
                // RestartDd ends by invoking writeOdds.
                UIGame40Root.GetInstance().CurClickItem(curItemId);
                UIGame40Root.GetInstance().DownKeysData();
                RestartDd(x, j);
            });
        }
    }

    private void OnDisable()
    {
        payBet.onClick.RemoveAllListeners();
        for (int i = 0; i < typeObj.Length; i++)
        {
            typeObj[i].onValueChanged.RemoveAllListeners();
        }
    }
    public void WirteItemId(int num)
    {
        // Stores the row index and shows it 1-based, so index 0 is titled "1."; the odds text
        // returns to its placeholder.
        curItemId = num;
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
        ResetOdds();

    }
    private void ClickBetBtn(Transform obj)
    {
        // ButtonData runs while curBtn still holds the previously selected button, so it can
        // unhighlight that button; only afterwards does this button become curBtn.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        curBtn = obj.gameObject;
        // Digits already typed are shown; with none, the TextS prompt starts blinking.
        if (curBet != string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }
    private void ClickNumBtn(Transform obj, int j)
    {

    }

    /// <summary>
    /// Highlights the pressed button, hides its placeholder and stops any blinking prompt. If a
    /// different button was selected before, that button's highlight is removed and its look
    /// restored.
    /// </summary>
    private void ButtonData(Transform obj)
    {
        UIGame40Root.GetInstance().UpKeysData();
        UIGame40Root.GetInstance().ChangeLucklyData();
        UIGame40Root.GetInstance().CurClickItem(curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        StopCoroutine("LoopFlash");
        if (curBtn != obj.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // A previous button named ButtonBet takes the bet branch of NumBtnOrBetBtn, which
            // shows its placeholder again when no digits were typed. Any other name takes the
            // number branch, which changes nothing.
            if (curBtn.name == "ButtonBet")
            {
                NumBtnOrBetBtn(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                NumBtnOrBetBtn(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }
    private void NumBtnOrBetBtn(bool isNum)
    {
        if (isNum)
        {
        }
        else
        {
            // curBtn here is still the previously selected button.
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }
    public void WirteNumData(int num)
    {


    }
    /// <summary>
    /// Applies one keypad key to curBet. -1 deletes the last digit; any other value is appended
    /// while the length stays below the root's betCount. A leading 0 is ignored, so with betCount 3
    /// the keys 0, 5, 0, 0, 7 give "500".
    /// </summary>
    public void WriteBetData(int bet)
    {
        if (bet == -1)
        {
            if (curBet != string.Empty)
            {
                // Backspace on an empty bet does nothing.
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
        }

        // The display updates only while a button is selected. After ClearNumData sets curBtn to
        // null, keys still change curBet but nothing is redrawn.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                // Subtotal and discount are redrawn from the new amount. When the last digit is
                // removed, they go back to zero and the prompt blinks again.
                WriteDiscSubt(curDisNum, int.Parse(curBet));
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                WriteDiscSubt(0, 0);
            }
        }


    }

    /// <summary>
    /// Blinks TextS on curBtn every 0.7 seconds, starting a fresh copy of itself after each cycle.
    /// It is started by name so that StopCoroutine("LoopFlash") can stop it, and each step needs
    /// curBtn to be set.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");

    }

    /// <summary>
    /// Deselects the current button. It stops the blink, removes the highlight and, for an empty
    /// bet button, shows the placeholder again. curBet is kept, so the typed amount survives
    /// deselection.
    /// </summary>
    public void ClearNumData()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }
    /// <summary>
    /// Option 4 is the unselected state, and ResetItemData sets every dropdown to it. Choosing
    /// option 4 shows the guess overlay and drops dropdown j from both lists. Any other option
    /// either updates j's entry in typeNum or appends j and x as a new pair.
    /// </summary>
    private void RestartDd(int x, int j)
    {

        Debug.Log("当前X为:" + x + " 当前j为：" + j);
        if (x == 4)
        {
            typeObj[j].transform.Find("ImageGuess").gameObject.SetActive(true);
            if (typeBetOn.Contains(j))
            {
                // Finds j's position in typeBetOn and removes the same position from typeNum
                // before removing j itself, which keeps the paired lists aligned.
                for (int k = 0; k < typeBetOn.Count; k++)
                {
                    if (typeBetOn[k] == j)
                    {
                        typeNum.RemoveAt(k);
                        break;
                    }
                }
                typeBetOn.Remove(j);
            }

        }
        else
        {
            typeObj[j].transform.Find("ImageGuess").gameObject.SetActive(false);
            if (typeBetOn.Contains(j))
            {
                for (int k = 0; k < typeBetOn.Count; k++)
                {
                    if (typeBetOn[k] == j)
                    {
                        typeNum[k] = x;
                        break;
                    }
                }

            }
            else
            {
                typeBetOn.Add(j);
                typeNum.Add(x);
            }
        }

        // Once two types are chosen, every other dropdown is masked and disabled, which caps a row
        // at two types. Below two, all dropdowns are enabled again.
        for (int i = 0; i < typeObj.Length; i++)
        {

            if (typeNum.Count == 2 && !typeBetOn.Contains(i))
            {
                Debug.Log("显示遮罩:" + i);
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(true);
                typeObj[i].enabled = false;
            }
            else
            {
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
                typeObj[i].enabled = true;
            }
        }
        // writeOdds runs before the subtotal is redrawn. The subtotal first shows zero and is
        // recomputed from curBet only when two types are set.
        writeOdds();
        WriteDiscSubt(curDisNum, 0);
        if (typeNum.Count == 2)
        {
            Debug.Log("当前类型1:" + (typeBetOn[0] * 4 + typeNum[0] + 2001) + " 当前类型二为:" + (typeBetOn[1] * 4 + typeNum[1] + 2001));
            // Each chosen type maps to dropdownIndex * 4 + option + 2001; dropdown 1 with option 2
            // gives 2007. CurBetData uses the same formula.
            int oddNum = typeBetOn[0] * 4 + typeNum[0] + 2001;
            int oddNum2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
            if (curBet != string.Empty)
            {
                WriteDiscSubt(curDisNum, int.Parse(curBet));
            }
        }
        else
        {
            // With fewer than two types, the odds show the placeholder.
            ResetOdds();
        }
    }

    /// <summary>
    /// Bet amount including the multiple, 0 when nothing is typed; "25" with multiple 100 gives
    /// 2500. The panel uses it to skip empty rows before calling CurSubtotal or CurDisCount.
    /// </summary>
    public int CurBetNum()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            return int.Parse(curBet)*multiple;
        }
    }

    /// <summary>
    /// Amount after discount, truncated to int: "25" with multiple 100 and curDisNum 300 gives 2500
    /// - 75 = 2425. curBet must not be empty, because int.Parse cannot read an empty string.
    /// </summary>
    public int CurSubtotal()
    {
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    /// <summary>
    /// Discount part of the same amount, 75 in the example above; it also needs a non-empty curBet.
    /// </summary>
    public int CurDisCount()
    {
        return (int)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    /// <summary>
    /// Writes the odds and drops the font from the placeholder size of 80 that ResetOdds sets.
    /// </summary>
    public void WriteOdds(int odds)
    {
        WriteAllCoinData.WirteOddsNum(txtOdds, odds);
        txtOdds.fontSize = 25;
    }

    /// <summary>
    /// specialOdd1 and specialOdd2 end up with the last entry's bet type and first detail number,
    /// while specialOddNum takes the first entry's odds. Each entry needs at least one detail, and
    /// an empty array leaves all three unchanged.
    /// </summary>
    public void WriteSpecialOdds(LotteryProto.specalNumRoomOdds[] a)
    {
        for (int i = 0; i < a.Length; i++)
        {
            specialOdd1 = a[i].betType;
            specialOdd2 = int.Parse(a[i].detail[0].specalNum);
        }
        if (a.Length > 0)
        {
            specialOddNum = a[0].detail[0].odds;
        }

    }

    public void WriteDisc(LotteryProto.roomDisc disc)
    {
        curDisNum = disc.disc_normal;

    }
    public void WriteMultiple(int mul)
    {
        multiple = mul;
    }

    /// <summary>
    /// dis is a rate in 1/10000 units: bet 100 with multiple 10 and dis 500 shows a discount of 50
    /// and a subtotal of 950.
    /// </summary>
    private void WriteDiscSubt(float dis,int bet)
    {
        // Uses the room multiple, so this per-line display matches the amounts bet and summed.
        txtSubtotal.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple - (bet * multiple) * (dis / 10000f)));
        txtDiscount.text = MoneyConvert.GetThousandsSeparator((int)(bet * multiple * (dis / 10000f)));
        // With no bet or no discount, the numbers are hidden and the Texth placeholders are shown
        // instead.
        if (bet==0||dis==0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;

        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    public delegate void oddsDelegete();

    /// <summary>
    /// Puts the amounts in the same hidden state WriteDiscSubt uses for a zero bet or discount.
    /// </summary>
    public void RegestODSData()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    /// <summary>
    /// Number of chosen types, from 0 to 2; the panel sends a row only when this is 2.
    /// </summary>
    public int CurNumType()
    {
        return typeNum.Count;
    }
    /// <summary>
    /// Builds the server bet for this row. It reads typeBetOn and typeNum at positions 0 and 1, so
    /// the row must have two types, and curBet must be non-empty. Game ids from 4 up are sent as
    /// the room type; below that, speace4D is sent.
    /// </summary>
    public LotteryProto.oneBet CurBetData()
    {
        LotteryProto.oneBet tempBet = new LotteryProto.oneBet();
        tempBet.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            tempBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            tempBet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        tempBet.betType = typeBetOn[0] * 4 + typeNum[0] + 2001;
        tempBet.betType_2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
        tempBet.betNumber = "0";
        // The amount is parsed as long before it is multiplied.
        tempBet.betJetton = (long.Parse(curBet) * multiple);
        return tempBet;
    }

    /// <summary>
    /// Returns the row to its starting look. Every dropdown goes to option 4 with the guess overlay
    /// and no mask, and the bet button loses its highlight and shows its placeholder. Amounts and
    /// odds are hidden, and the selection, the bet digits and both type lists are emptied.
    /// </summary>
    public void ResetItemData()
    {
        for (int i = 0; i < typeObj.Length; i++)
        {
            typeObj[i].value = 4;
            typeObj[i].transform.Find("ImageGuess").gameObject.SetActive(true);
            typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
        }
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        RegestODSData();
        ResetOdds();
        curBtn = null;
        index = -1;
        typeBetOn.Clear();
        curBet = string.Empty;
        typeNum.Clear();
    }
    private void ResetOdds()
    {
        txtOdds.text = "-";
        txtOdds.fontSize = 80;
    }
}
