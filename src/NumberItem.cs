/*
 * Fills one row of a draw-results list: a period label prefixed by country, the date, and one or
 * three winning numbers. WriteData keeps the record so the two buttons can pass it on. One button
 * opens a number-data page with the whole record, and the other opens a details page with its
 * period and country. Listeners are added in OnEnable and removed in OnDisable, so re-enabling the
 * row does not stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class NumberItem : MonoBehaviour {
    [SerializeField]
    private Text periode;
    [SerializeField]
    private Text timeD;
    [SerializeField]
    private Text[] numbet;

    [SerializeField]
    private Button number;
    [SerializeField]
    private Button details;
    private int curNum = 0;

    /// <summary>
    /// Starts as an empty record, so a click before WriteData passes that empty instance on.
    /// </summary>
    private winNumber_Lottery datas = new winNumber_Lottery();

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    private void OnEnable()
    {
        number.onClick.AddListener(OnClickNumber);
        details.onClick.AddListener(OnClickDetails);
    }

    private void OnDisable()
    {
        number.onClick.RemoveListener(OnClickNumber);
        details.onClick.RemoveListener(OnClickDetails);
    }

    public void WriteData(winNumber_Lottery data)
    {
        string gameName = string.Empty;
        datas = data;
        // A countryType not listed here leaves the prefix empty, so the label shows the bare
        // periode.
        switch (data.countryType)
        {
            case (int)enCountryType.INDO1130:
                gameName = "INDOLOTERE 11.30-";
                break;
            case (int)enCountryType.CHINA4D:
                gameName = "CHINA4D-";
                break;
            case (int)enCountryType.KOREA:
                gameName = "KOREA-";
                break;
            case (int)enCountryType.SINGAPORE:
                gameName = "SINGAPORE-";
                break;
            case (int)enCountryType.SINGAPORE49:
                gameName = "SINGAPORE49-";
                break;
            case (int)enCountryType.INDO1730:
                gameName = "INDOLOTERE 17.30-";
                break;
            default:
                break;
        }
        periode.text = gameName + data.periode;
        // The time must have at least three "/"-separated parts; they are shown in reverse order,
        // "a/b/c" becoming "c/b/a".
        string[] allTime = data.time.Split('/');
        timeD.text = allTime[2] + "/" + allTime[1] + "/" + allTime[0];
        numbet[0].text = data.number1st;
        // Slots 1 and 2 appear only for special draws; when hidden they keep whatever text an
        // earlier call wrote.
        if (data.d3d3d2Specail)
        {
            numbet[1].gameObject.SetActive(true);
            numbet[2].gameObject.SetActive(true);
            numbet[1].text = data.number2st;
            numbet[2].text = data.number3st;
        }
        else
        {
            numbet[1].gameObject.SetActive(false);
            numbet[2].gameObject.SetActive(false);
        }
    }

    private void OnClickNumber()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        GameObject pageObj = UGUITools.Push(UGUITools.S_GAME40_NUMBERDATA, GameConfig.GAME_NAME_LOTTERY);
        // The page is filled only when Push returns an object.
        if (pageObj != null)
        {
            UIGame40LotteryNumberData number40 = pageObj.GetComponent<UIGame40LotteryNumberData>();
            number40.WriteData(datas);
        }
    }
    private void OnClickDetails()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        GameObject pageObj = UGUITools.Push(UGUITools.S_GAME40_NUMBETDETAILS, GameConfig.GAME_NAME_LOTTERY);
        if(pageObj != null)
        {
            UIGame40LotteryNumberDetails details = pageObj.GetComponent<UIGame40LotteryNumberDetails>();
            // The details page gets only the period and country of this row, not the whole record.
            details.SendDetailProto(datas.periode,datas.countryType);
        }
    }
}
