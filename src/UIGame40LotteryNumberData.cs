/// <summary>
/// 功能 ： 某个规则下的具体中奖号码信息
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DG.Tweening;
/// <summary>
/// Detail view for one winning number. It writes the title, then turns the category rows in both
/// obj and objS on or off from the boolean flags of a winNumber_Lottery. Each row's NumberDataItem
/// receives the number.
/// </summary>
public class UIGame40LotteryNumberData : MonoBehaviour
{
    [SerializeField] GameObject[] obj;
    [SerializeField] Text txtTital;
    [SerializeField] Button close;
    [SerializeField] GameObject[] objS;
    [SerializeField] Text txtTitalS;
    [SerializeField] Button closeS;

    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// obj and objS each need at least 13 entries, since indices 1 to 12 are used directly; index 0
    /// is never touched here.
    /// </summary>
    public void WriteData(winNumber_Lottery datas)
    {
        txtTital.text = "Number:" + datas.number1st;
        txtTitalS.text = "Number:" + datas.number1st;
        // d3d3d2Specail is checked before d4d3d2. With it, row 1 gets mode 1 with the second and
        // third numbers, and the title lists all three numbers joined by slashes. With only
        // d4d3d2, row 1 gets mode 0 and just the first number. With neither, row 1 is hidden.
        if (datas.d3d3d2Specail == true)
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().WriteData(datas.number1st, 1, datas.number2st, datas.number3st, 0);
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().WriteData(datas.number1st, 1, datas.number2st, datas.number3st, 0);
            txtTital.text = "Number:" + datas.number1st + "/" + datas.number2st + "/" + datas.number3st;
            txtTitalS.text = "Number:" + datas.number1st + "/" + datas.number2st + "/" + datas.number3st;
        }
        else if (datas.d4d3d2 == true)
        {
            obj[1].SetActive(true);
            obj[1].GetComponent<NumberDataItem>().WriteData(datas.number1st, 0, string.Empty, string.Empty, 0);
            objS[1].SetActive(true);
            objS[1].GetComponent<NumberDataItem>().WriteData(datas.number1st, 0, string.Empty, string.Empty, 0);
        }
        else
        {
            obj[1].SetActive(false);
            objS[1].SetActive(false);
        }
        obj[2].SetActive(datas.jitu);
        obj[3].SetActive(datas.bebas);
        obj[4].SetActive(datas.bebas2d);
        obj[5].SetActive(datas.naga);
        obj[6].SetActive(datas.shio);
        obj[7].SetActive(datas.tepi);
        obj[8].SetActive(datas.dasar);
        obj[9].SetActive(datas.s5050);
        obj[10].SetActive(datas.silangHomo);
        obj[11].SetActive(datas.kembangKempis);
        obj[12].SetActive(datas.kombinasi);

        objS[2].SetActive(datas.jitu);
        objS[3].SetActive(datas.bebas);
        objS[4].SetActive(datas.bebas2d);
        objS[5].SetActive(datas.naga);
        objS[6].SetActive(datas.shio);
        objS[7].SetActive(datas.tepi);
        objS[8].SetActive(datas.dasar);
        objS[9].SetActive(datas.s5050);
        objS[10].SetActive(datas.silangHomo);
        objS[11].SetActive(datas.kembangKempis);
        objS[12].SetActive(datas.kombinasi);

        // 生肖那一块数据最后一位是判断几合的数据来源
        for (int i = 2; i < obj.Length; i++)
        {
            // Every row from index 2 is written, visible or not, with its own index as the second
            // argument and the same shioWinBetType; row 1 is left as set above.
            obj[i].GetComponent<NumberDataItem>().WriteData(datas.number1st, i, string.Empty, string.Empty, datas.shioWinBetType);
            objS[i].GetComponent<NumberDataItem>().WriteData(datas.number1st, i, string.Empty, string.Empty, datas.shioWinBetType);
        }
    }
    private void OnEnable()
    {
        close.onClick.AddListener(OnClickClose);
        closeS.onClick.AddListener(OnClickClose);
    }
    private void OnDisable()
    {
        close.onClick.RemoveListener(OnClickClose);
        closeS.onClick.RemoveListener(OnClickClose);
    }
    void OnClickClose()
    {
        // The click sound plays before the page is popped.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        UGUITools.Pop(UGUITools.S_GAME40_NUMBERDATA);
    }
}
