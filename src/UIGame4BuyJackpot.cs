/*
 * Shows up to three jackpot buy options, each a button with an amount label and a check mark, and
 * keeps the highlighted option in step with the server's answer. The owner calls Init to reset the
 * look and SetMoney to store the three amounts and hide any option whose amount is zero or less. A
 * click checks the player's coins from the account info and either shows a tip or sends a buy
 * request carrying that option's amount. The reply arrives through the listener registered in
 * OnEnable, shows a localized tip and, on success, marks the returned amount through SetBuyChoose
 * on this instance and on an optional paired one. Options are matched by amount value, so SetMoney
 * must have run before a reply is handled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using TexaspokerProto;

/**
 * 德州扑克简单废底池界面
 */

public class UIGame4BuyJackpot : MonoBehaviour
{
    /// <summary>
    /// The amount an option buys comes from SetMoney, not from the field name; SetMoney hides a
    /// button's gameObject when its amount is not positive.
    /// </summary>
    [SerializeField] private Button m500Button;                //500
    [SerializeField] private Button m1000Button;               //1000
    [SerializeField] private Button m2000Button;               //2000

    /// <summary>
    /// SetBuyChoose shows at most one of these, and the click handlers read their activeSelf to let
    /// a click through even when coins are short.
    /// </summary>
    [SerializeField] private Image m500CheckImg;               //500选择状态图片
    [SerializeField] private Image m1000CheckImg;              //1000选择状态图片
    [SerializeField] private Image m2000CheckImg;              //2000选择状态图片

    /// <summary>
    /// Filled with the formatted amounts by SetMoney and tinted mChooseColor while their option is
    /// selected.
    /// </summary>
    [SerializeField] private Text m500Text;                 //盈利
    [SerializeField] private Text m1000Text;                 //盈利
    [SerializeField] private Text m2000Text;                 //盈利

    [SerializeField] private Sprite mSelectedSprite;        //购买时选中的样式
    [SerializeField] private Sprite mUnSelectedSprite;      //购买是没有选中的样式
    /// <summary>
    /// May be null; when set, a successful reply received here also updates that instance's
    /// selection so both displays agree.
    /// </summary>
    [SerializeField] private UIGame4BuyJackpot mSyncAnotherBuyScript;       //另一个同步的脚本

    /// <summary>
    /// Dividing by 255f maps the 0–255 channel values into Unity's 0–1 color range, giving white
    /// here and yellow for the chosen color.
    /// </summary>
    private Color mUnChooseColor = new Color(255/255f, 255 / 255f, 255 / 255f, 1);  //未选中的颜色
    private Color mChooseColor = new Color(255/255f, 214 / 255f, 25 / 255f, 1);     //选中的颜色

    /// <summary>
    /// Used as the request payload, for the coin check and to map a reply amount back to an option;
    /// if two amounts are equal, SetBuyChoose always picks the earlier one.
    /// </summary>
    private int mBuyJackpotMoney1;
    private int mBuyJackpotMoney2;
    private int mBuyJackpotMoney3;


    // Use this for initialization
    void Start()
	{

    }

    /// <summary>
    /// Resets only the selection look; the stored amounts and button visibility are left as they
    /// are.
    /// </summary>
    public void Init()
    {
        m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;

        m500CheckImg.gameObject.SetActive(false);
        m1000CheckImg.gameObject.SetActive(false);
        m2000CheckImg.gameObject.SetActive(false);

        m500Text.color = mUnChooseColor;
        m1000Text.color = mUnChooseColor;
        m2000Text.color = mUnChooseColor;

    }

    void OnDestroy()
    {
        m500Button = null;
        m1000Button = null; 
        m2000Button = null;
         
        m500Text = null;
        m1000Text = null;
        m2000Text = null;

        mSelectedSprite = null;
        mUnSelectedSprite = null;

    }

    void OnEnable()
    {
        // Uses the same "4", 6 pair that SendBuyJackpot sends with, so replies are handled only
        // while this component is enabled.
        NetworkManager.AddGSListerner("4", 6, HandBuyJackpotEvent);

        // Adding here and removing in OnDisable keeps exactly one handler per button across
        // repeated enable and disable cycles.
        m500Button.onClick.AddListener(Handle500Event);
        m1000Button.onClick.AddListener(Handle1000Event);
        m2000Button.onClick.AddListener(Handle2000Event);
    }

    void OnDisable()
    {
        NetworkManager.RemoveGSListerner("4", 6, HandBuyJackpotEvent);

        m500Button.onClick.RemoveListener(Handle500Event);
        m1000Button.onClick.RemoveListener(Handle1000Event);
        m2000Button.onClick.RemoveListener(Handle2000Event);
    }


    /// <summary>
    /// 重置指标
    /// </summary>
    private void ResetJackpot()
    {

    }

    /// <summary>
    /// 设置金币
    /// </summary>
    public void SetMoney(int iMoney_1, int iMoney_2, int iMoney_3)
    {
        // Stored first because SetBuyChoose and the click handlers compare against these values.
        mBuyJackpotMoney1 = iMoney_1;
        mBuyJackpotMoney2 = iMoney_2;
        mBuyJackpotMoney3 = iMoney_3;


        m500Text.text = MoneyConvert.GetKg((long)iMoney_1, 1);
        m1000Text.text = MoneyConvert.GetKg((long)iMoney_2, 1);
        m2000Text.text = MoneyConvert.GetKg((long)iMoney_3, 1);


        // Nothing in this class reactivates a button, so a later call with a positive amount
        // leaves an earlier hidden option hidden.
        if (iMoney_1 <= 0)
        {
            //不配置废底池，界面不显示
            m500Button.gameObject.SetActive(false);
        }


        if (iMoney_2 <= 0)
        {
            //不配置废底池，界面不显示
            m1000Button.gameObject.SetActive(false);

        }

        if (iMoney_3 <= 0)
        {
            //不配置废底池，界面不显示
            m2000Button.gameObject.SetActive(false);
        }
    }


    /// <summary>
    ///  显示tips
    /// </summary>
    private void ShowTips(string strMsg)
    {
        // Does nothing if the tips page cannot be pushed or lacks a UITipsPage component.
        GameObject msgTipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (null != msgTipsObj)
        {
            UITipsPage msgTips = msgTipsObj.GetComponent<UITipsPage>();
            if (null != msgTips)
            {
                msgTips.OpenTipsPage(strMsg, 1f);
            }
        }
    }


    /// <summary>
    /// 发起购买请求
    /// </summary>
    /// <param name="iCoin"></param>
    private void SendBuyJackpot(int iCoin)
    {
        // The amount is serialized with JsonUtility and sent as the message body under the pair
        // the listener watches.
        CS_SUBS_BUY_JACKPOT csBuyJackpot = new CS_SUBS_BUY_JACKPOT();
        csBuyJackpot.jackpotVal = iCoin;

        string body = JsonUtility.ToJson(csBuyJackpot);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "4", 6, body);
    }

    /// <summary>
    /// 购买响应
    /// </summary>
    private void HandBuyJackpotEvent(JsonMessage jsonMsg)
    {
        if (null != jsonMsg)
        {
            string strTips = string.Empty;

            // The outer message is parsed first, then the inner JSON in body.privatedata is
            // decoded into the buy result.
            SC_CMD_GAME_MESSAGE gameMsg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_SUBS_BUY_JACKPOT scResult = JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(gameMsg.body.privatedata);

            if (scResult.result == true)
            {
                // A successful reply with amount 0 gets its own tip without a number; any other
                // amount is inserted into the TIPS_1 text by string.Format.
                if(scResult.jackpotVal == 0)
                {
                    strTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_4); 

                }
                else
                {
                    strTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_1), scResult.jackpotVal);
                }

                //修改已经选中的筹码
                SetBuyChoose(scResult.jackpotVal);
                // The local call just above already ran; a returned 0 clears every option on both
                // instances.
                if(mSyncAnotherBuyScript != null)
                {
                    mSyncAnotherBuyScript.SetBuyChoose(scResult.jackpotVal);
                }


            }
            else
            {
                // On failure the selection is left unchanged and the reply amount is formatted
                // into the TIPS_2 text.
                strTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_2), scResult.jackpotVal);
            }

            // A tip is shown for every non-null reply, success or failure.
            ShowTips(strTips);
        }
        
    }

    /// <summary>
    /// 同步同一张牌下的另一个废底池
    /// </summary>
    public void SetBuyChoose(int buyNumber)
    {
        // Two passes run the same amount chain, the first for check marks and the second for
        // sprites and text colors. With amounts 500/1000/2000 and buyNumber 1000, only the second
        // option gets its check, selected sprite and yellow text. A positive value matching no
        // amount leaves the display untouched.
        if(buyNumber <= 0)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if(buyNumber == mBuyJackpotMoney1)
        {
            m500CheckImg.gameObject.SetActive(true);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (buyNumber == mBuyJackpotMoney2)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(true);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (buyNumber == mBuyJackpotMoney3)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(true);
        }




        if (buyNumber <= 0)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (buyNumber == mBuyJackpotMoney1)        
        {
            m500Button.GetComponent<Image>().sprite = mSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;

            m500Text.color = mChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if(buyNumber == mBuyJackpotMoney2)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;

            m500Text.color = mUnChooseColor;
            m1000Text.color = mChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if(buyNumber == mBuyJackpotMoney3)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mSelectedSprite;

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mChooseColor;
        }

    }

    /// <summary>
    /// 第一个
    /// </summary>
    void Handle500Event()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if(info != null)
        {
            long playerCoin = info.coin;
            // The coin check blocks only an option that is not already checked: with 300 coins and
            // amount 500, an unchecked option shows the TIPS_0 tip, while a checked one still
            // sends the request. A null account info does nothing beyond the click sound.
            if (playerCoin < mBuyJackpotMoney1 && m500CheckImg.gameObject.activeSelf == false)   //已经是最坏的情况
            {
                 string strTips =  LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_0);
                 ShowTips(strTips);
            }
            else
            {
                SendBuyJackpot(mBuyJackpotMoney1);
            }
        }
    }


    /// <summary>
    /// 第二个
    /// </summary>
    void Handle1000Event()
    {
        // Same flow as the first handler, using the second amount and check mark.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (info != null)
        {
            long playerCoin = info.coin;
            if (playerCoin < mBuyJackpotMoney2 && m1000CheckImg.gameObject.activeSelf == false)   //已经是最坏的情况
            {
                string strTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_0);
                ShowTips(strTips);
            }
            else
            {
                SendBuyJackpot(mBuyJackpotMoney2);
            }
        }
    }


    /// <summary>
    /// 第三个
    /// </summary>
    void Handle2000Event()
    {
        // Same flow as the first handler, using the third amount and check mark.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (info != null)
        {
            long playerCoin = info.coin;
            if (playerCoin < mBuyJackpotMoney3 && m2000CheckImg.gameObject.activeSelf == false)   //已经是最坏的情况
            {
                string strTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_BUY_JACKPOT_TIPS_0);
                ShowTips(strTips);
            }
            else
            {
                SendBuyJackpot(mBuyJackpotMoney3);
            }
        }
    }
}
