/*
 * A numeric keypad builds a non-negative whole number digit by digit and reports it through
 * onInputOk when OK is pressed. Init wires the buttons, OpenPage resets the number to zero, and
 * the label mirrors mNowNum with thousands separators.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UITakeCoinInputNumPages : MonoBehaviour
{

    [SerializeField] Button mCloseBtn;
    [SerializeField] Button mOkBtn;
    [SerializeField] Button mDeleteBtn;

    [SerializeField] Button[] mNumberButton;
    [SerializeField] Text mNumText;

    public delegate void InputOk_Delegate(long num);
    public InputOk_Delegate onInputOk;

    long mNowNum;

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        // Each call adds every listener again.
        for (int i = 0; i < mNumberButton.Length; i++)
        {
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
        // The limit counts the displayed characters, separators included.
        if (mNumText.text.Length < 18)
        {
            // Digit buttons are named by their digit; pressing 1, 2, 3 builds 123.
            int digit = int.Parse(go.name);
            mNowNum = mNowNum * 10 + digit;
            SetNumShow();
        }
    }

    void SetNumShow()
    {
        // Zero shows an empty field rather than 0.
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
        this.gameObject.SetActive(false);
    }
    void HandDeleteEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Integer division drops the last digit, so 123 becomes 12.
        mNowNum = mNowNum / 10;
        SetNumShow();
    }
    void HandOKEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The page hides before the callback runs, and OK with nothing typed reports 0.
        this.gameObject.SetActive(false);
        if (onInputOk!=null)
        {
            onInputOk(mNowNum);
        }
        
    }

}
