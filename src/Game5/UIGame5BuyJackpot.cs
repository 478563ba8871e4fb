/*
 * Lets the player pick one of three jackpot purchase tiers. SetMoney stores the tier amounts and
 * labels. A button press checks the account coin balance and sends the chosen amount to the game
 * server. The server reply arrives through a listener registered while the component is enabled;
 * it shows a tip and moves the check mark to the tier whose amount matches, and it passes the same
 * amount to mSyncAnotherBuyScript so a second copy of this panel shows the same check. SetMoney
 * should run before the buttons are used, because the handlers and SetBuyChoose compare against
 * its stored amounts.
 */
using UnityEngine;
using UnityEngine.UI;
using TexaspokerProto;
using DominoProto;
using ClientProto;

namespace Game5
{
    public class UIGame5BuyJackpot : MonoBehaviour
    {
        /// <summary>
        /// Sub-message id used both to register the reply listener and to tag the outgoing purchase
        /// request, so the two uses must stay equal.
        /// </summary>
        private const int BUY_JACKPOT_MESSAGE_ID = 6;

        /// <summary>
        /// Optional second instance of this component that mirrors the check mark after every
        /// successful purchase; when left null, the mirroring is skipped.
        /// </summary>
        [SerializeField]
        private UIGame5BuyJackpot mSyncAnotherBuyScript;
        [SerializeField]
        private Button m500Button;
        [SerializeField]
        private Button m1000Button;
        [SerializeField]
        private Button m2000Button;
        [SerializeField]
        private Image m500CheckImg;
        [SerializeField]
        private Image m1000CheckImg;
        [SerializeField]
        private Image m2000CheckImg;
        [SerializeField]
        private Text m500Text;
        [SerializeField]
        private Text m1000Text;
        [SerializeField]
        private Text m2000Text;
        /// <summary>
        /// Tier amounts from SetMoney; they start at 0, so before SetMoney runs no positive
        /// purchase value can match a tier in SetBuyChoose.
        /// </summary>
        private int mBuyJackpotMoney1 = 0;
        private int mBuyJackpotMoney2 = 0;
        private int mBuyJackpotMoney3 = 0;

        /// <summary>
        /// Each component is a hex byte divided by 0xff, so it falls in the 0..1 range that Unity's
        /// Color expects.
        /// </summary>
        private Color mUnChooseColor = new Color((float)0xff / (float)0xff, (float)0xff / (float)0xff, (float)0xff / (float)0xff, (float)0xff / (float)0xff);
        private Color mChooseColor = new Color((float)0xff / (float)0xff, (float)0xd6 / (float)0xff, (float)0x19 / (float)0xff, (float)0xff / (float)0xff);


        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Clears all three check marks and resets the label colours; tier amounts and button
        /// visibility are left as they are.
        /// </summary>
        public void Init()
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }


        private void OnDestroy()
        {

            m500Button = null;
            m1000Button = null;
            m2000Button = null;
            m500Text = null;
            m1000Text = null;
            m2000Text = null;
        }

        void OnEnable()
        {

            // The reply listener and the click listeners are registered here and removed in
            // OnDisable, so each exists once while the panel is enabled and toggling the panel
            // does not stack handlers.
            NetworkManager.AddGSListerner("5", BUY_JACKPOT_MESSAGE_ID, HandBuyJackpotEvent);

            // 监听按钮事件
            m500Button.onClick.AddListener(Handle500Event);
            m1000Button.onClick.AddListener(Handle1000Event);
            m2000Button.onClick.AddListener(Handle2000Event);

        }

        void OnDisable()
        {
            NetworkManager.RemoveGSListerner("5", BUY_JACKPOT_MESSAGE_ID, HandBuyJackpotEvent);
            // 取消监听事件
            m500Button.onClick.RemoveListener(Handle500Event);
            m1000Button.onClick.RemoveListener(Handle1000Event);
            m2000Button.onClick.RemoveListener(Handle2000Event);

        }

        private void ResetJackpot()
        {

        }

        /// <summary>
        /// 请求成功返回后设置资源
        /// </summary>
        public void SetMoney(int iMoney_1, int iMoney_2, int iMoney_3)
        {
            // The amounts are kept for the balance checks and for matching in SetBuyChoose, while
            // the labels show each amount formatted by MoneyConvert.GetKg.
            mBuyJackpotMoney1 = iMoney_1;
            mBuyJackpotMoney2 = iMoney_2;
            mBuyJackpotMoney3 = iMoney_3;
            m500Text.text = MoneyConvert.GetKg(iMoney_1);
            m1000Text.text = MoneyConvert.GetKg(iMoney_2);
            m2000Text.text = MoneyConvert.GetKg(iMoney_3);

            // A tier with an amount of zero or less has its button hidden; nothing in this class
            // activates it again.
            if (iMoney_1 <= 0 ) m500Button.gameObject.SetActive(false);

            if (iMoney_2 <= 0 ) m1000Button.gameObject.SetActive(false);

            if (iMoney_3 <= 0) m2000Button.gameObject.SetActive(false);

        }

        /// <summary>
        /// 请求失败提示
        /// </summary>
        private void ShowTips(string strMsg)
        {
            // The message reaches the tips page only if both the pushed page object and its
            // UITipsPage component are found; otherwise it is dropped without any error.
            GameObject tipPageGo = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (tipPageGo != null)
            {
                UITipsPage tipsPageScript = tipPageGo.GetComponent<UITipsPage>();
                if (tipsPageScript != null)
                {
                    tipsPageScript.OpenTipsPage(strMsg);
                }
            }
        }

        /// <summary>
        /// 发送购买Jackpot数量
        /// </summary>
        private void SendBuyJackpot(int iCoin)
        {
            // The request body is the JSON form of CS_SUBS_BUY_JACKPOT, carried inside a
            // CMD_GAME_MESSAGE and addressed with the current game id from UIGame5Root; the
            // outcome arrives later in HandBuyJackpotEvent, not as a return value.
            CS_SUBS_BUY_JACKPOT sendMsg = new TexaspokerProto.CS_SUBS_BUY_JACKPOT();
            sendMsg.jackpotVal = iCoin;
            string globalData = JsonUtility.ToJson(sendMsg);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, UIGame5Root.GetInstance().mGameID, BUY_JACKPOT_MESSAGE_ID, globalData);
        }

        /// <summary>
        /// 购买jackpot广播返回
        /// </summary>
        private void HandBuyJackpotEvent(JsonMessage jsonMsg)
        {
            if (jsonMsg == null)
            {
                return;
            }
            string strTips = string.Empty;
            // The reply is unwrapped twice: first the outer game message, then its privatedata
            // string parsed as JSON for the jackpot result.
            SC_CMD_GAME_MESSAGE gameMsg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_BUY_JACKPOT selectMsg = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_BUY_JACKPOT>(gameMsg.body.privatedata);
            // On success, a value of 0 picks the TIPS_4 text and any other value picks TIPS_1 with
            // the amount filled in. SetBuyChoose then updates both panels, so a 0 clears their
            // check marks. On failure, only the TIPS_2 tip is shown and the check marks stay as
            // they were.
            if (selectMsg.result)
            {
                if (selectMsg.jackpotVal == 0)
                {

                    strTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_4);
                }
                else
                {
                    strTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_1), selectMsg.jackpotVal);
                }

                SetBuyChoose(selectMsg.jackpotVal);

                if(mSyncAnotherBuyScript != null )
                {
                    mSyncAnotherBuyScript.SetBuyChoose(selectMsg.jackpotVal);
                }
            }
            else
            {
                strTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_2), selectMsg.jackpotVal);
            }
            // A tip is shown for every non-null reply, whether it reports success or failure.
            ShowTips(strTips);
        }

        /// <summary>
        /// Shows the check mark of the tier whose stored amount equals buyNumber; for example,
        /// after SetMoney(500, 1000, 2000) a value of 1000 shows only the middle check. Zero or
        /// less hides all three marks. Tiers are tested in order, so equal amounts favour the first
        /// one, and a value that matches no tier leaves the marks unchanged.
        /// </summary>
        public void SetBuyChoose(int buyNumber)
        {
            if (buyNumber <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
                return;
            }

            if (buyNumber == mBuyJackpotMoney1)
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

        }

        /// <summary>
        /// Plays the click sound, then does nothing if no account info is available. With too few
        /// coins for the tier, a tip is shown instead of a request. When the tier's check mark is
        /// already on, the balance test is skipped and the request is always sent.
        /// </summary>
        private void Handle500Event()
        {

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            AccountBaseInfo tempInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (tempInfo != null)
            {
                long tempCoin = tempInfo.coin;

                // For example, 300 coins against a tier amount of 500 with no check shown gives
                // the TIPS_0 tip; the same balance with the check shown sends 500.
                if (tempCoin < mBuyJackpotMoney1 && m500CheckImg.gameObject.activeSelf == false)
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {

                    SendBuyJackpot(mBuyJackpotMoney1);
                }
            }
        }

        /// <summary>
        /// Same flow as Handle500Event, using the second tier amount and check mark.
        /// </summary>
        private void Handle1000Event()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            AccountBaseInfo tempInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (tempInfo != null)
            {
                long tempCoin = tempInfo.coin;

                if (tempCoin < mBuyJackpotMoney2 && m1000CheckImg.gameObject.activeSelf == false)
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney2);
                }
            }
        }

        /// <summary>
        /// Same flow as Handle500Event, using the third tier amount and check mark.
        /// </summary>
        private void Handle2000Event()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            AccountBaseInfo tempInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

            if (tempInfo != null)
            {
                long tempCoin = tempInfo.coin;

                if (tempCoin < mBuyJackpotMoney3 && m2000CheckImg.gameObject.activeSelf == false)
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney3);
                }
            }
        }
    }
}
