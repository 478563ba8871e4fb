/*
 * Keypad popup that builds a non-negative whole number one digit at a time, shows it formatted,
 * and hands it to onInputOk when confirmed. Init must run once to hook up the buttons, and
 * OpenPage resets the value to zero before each showing. Digits are added on the right and delete
 * removes the rightmost one; both work on mNowNum arithmetically, never on the text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITakeCoinInputNumPage : MonoBehaviour
{

    /// <summary>
    /// Callback that receives the entered value when OK is pressed.
    /// </summary>
    public delegate void InputOk_Delegate(long num);
    public InputOk_Delegate onInputOk;
    #region variable

    [SerializeField]
    private Button mCloseBtn;
    [SerializeField]
    private Button mOkBtn;
    [SerializeField]
    private Button mDeleteBtn;
    [SerializeField]
    private Button[] mNumberButton;
    [SerializeField]
    private Text mNumText;
    /// <summary>
    /// Value being typed; the displayed text is derived from it and never parsed back.
    /// </summary>
    private long mNowNum;



    #endregion





    #region function

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        for (int i = 0; i < mNumberButton.Length; i++)
        {
            // Digit buttons go through EventTriggerListener rather than Button.onClick so the
            // handler receives the pressed GameObject, whose name supplies the digit.
            EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
        }
        mCloseBtn.onClick.AddListener(HandCloseEvent);
        mOkBtn.onClick.AddListener(HandOKEvent);
        mDeleteBtn.onClick.AddListener(HandDeleteEvent);
        mNumText.text = string.Empty;
    }

    public void OpenPage()
    {
        mNowNum = 0;
        SetNumShow();
    }



    // Update is called once per frame
    void Update()
    {

    }

    void HandNumberEvent(GameObject go, PointerEventData eventData)
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The limit is on the formatted text, not on the count of digits typed.
        if (mNumText.text.Length < 18)
        {
            // Each number button's GameObject name must parse as an integer; pressing a button
            // named "7" turns 12 into 127.
            int inputNum = int.Parse(go.name);
            mNowNum = mNowNum * 10 + inputNum;
            SetNumShow();
        }

    }

    void SetNumShow()
    {
        // Zero shows as an empty field rather than "0".
        if (mNowNum == 0)
        {
            mNumText.text = string.Empty;
        }
        else
        {
            mNumText.text = MoneyConvert.GetThousandsSeparator(mNowNum);
        }
    }

    void HandCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        gameObject.SetActive(false);


    }

    void HandDeleteEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Integer division drops the last digit: 1234 becomes 123, and 0 stays 0.
        mNowNum = mNowNum / 10;
        SetNumShow();
    }

    void HandOKEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The page hides before the callback runs, and a value of 0 is passed on unchanged.
        gameObject.SetActive(false);
        if (null != onInputOk)
        {
            onInputOk(mNowNum);
        }
    }

    #endregion



}
