using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the lottery's transaction history (UIGame40HisTrans): the round's reference,
/// country, game and periode, its date and the balance after it.
/// </summary>
public class UIGame40HisTransItem : MonoBehaviour
{
    [SerializeField] private Text txtRef;
    [SerializeField] private Text txtTitle;
    [SerializeField] private Text txtDate;
    [SerializeField] private Text txtBalance;

    public void WriteAllData(ClientProto.oneMoveListHistory_Lottery data)
    {
        txtRef.text = "Ref: " + data.strRef;
        txtTitle.text = WriteAllCoinData.JudgeCountry(data.countryType) + " " + WriteAllCoinData.GetGameType(data.roomType) + "-" + data.periode;
        txtDate.text = data.date;
        txtBalance.text = MoneyConvert.GetThousandsSeparator(data.balance);
    }
}
