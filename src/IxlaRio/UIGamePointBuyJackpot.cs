/*
 * Lets the player pick one of three jackpot buy-in amounts, marks the chosen one and reports the
 * server's answer as a tip. SetMoney stores the three amounts and fills the labels. A button click
 * checks the account's coins against that button's amount and sends a buy request. The reply is
 * handled only while the component is enabled, and it drives SetBuyChoose on this panel and on an
 * optional linked panel so both show the same check mark. Init clears the marks, and SetBuyChoose
 * picks the mark to show by matching a value against the stored amounts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ClientProto;
using TexaspokerProto;
using DominoProto;

namespace IxlaRio
{
    public class UIGamePointBuyJackpot : MonoBehaviour
    {
        /// <summary>
        /// Optional second panel kept in step: after a successful buy, its SetBuyChoose gets the
        /// same value. It is updated only from this panel's reply handler, so the reverse direction
        /// needs that panel to link back to this one.
        /// </summary>
        [SerializeField]
        private UIGamePointBuyJackpot mSyncAnotherBuyScript;

        /// <summary>
        /// The button, check image and label names carry fixed amounts, but the amounts they stand
        /// for come from SetMoney. Its first, second and third arguments map to the 500, 1000 and
        /// 2000 fields in that order.
        /// </summary>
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
        /// Amounts last passed to SetMoney. The click handlers send these and SetBuyChoose compares
        /// against them, so until SetMoney runs they are 0.
        /// </summary>
        private int mBuyJackpotMoney1;
        private int mBuyJackpotMoney2;
        private int mBuyJackpotMoney3;

        private Color mUnChooseColor = new Color(1, 1, 1, 1);
        /// <summary>
        /// The channel values are written on a 0–255 scale and divided by 255 to get Unity's 0–1
        /// range.
        /// </summary>
        private Color mChooseColor = new Color(255.0f / 255.0f, 214.0f / 255.0f, 25.0f / 255.0f, 255.0f / 255.0f);

        void Start()
        {

        }

        /// <summary>
        /// 初始化页面重置状态数据
        /// </summary>
        public void Init()
        {
            // Hides every check mark and restores the label colours. It does not touch the stored
            // amounts or which buttons are visible.
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }

        void OnDestroy()
        {
            m500Button          = null;
            m1000Button         = null;
            m2000Button         = null;
            m500Text            = null;
            m1000Text           = null;
            m2000Text           = null;
        }

        void OnEnable()
        {
            // The reply listener and the click listeners are added here and removed in OnDisable
            // with the same method groups. A disabled panel therefore neither receives buy replies
            // nor reacts to clicks, and re-enabling does not stack duplicate handlers.
            NetworkManager.AddGSListerner("5", (int)DominoProto.command.SUBS_BUY_JACKPOT, HandBuyJackpotEvent);

            m500Button.onClick.AddListener(Handle500Event);
            m1000Button.onClick.AddListener(Handle1000Event);
            m2000Button.onClick.AddListener(Handle2000Event);
        }

        void OnDisable()
        {
            NetworkManager.RemoveGSListerner("5", (int)DominoProto.command.SUBS_BUY_JACKPOT, HandBuyJackpotEvent);

            m500Button.onClick.RemoveListener(Handle500Event);
            m1000Button.onClick.RemoveListener(Handle1000Event);
            m2000Button.onClick.RemoveListener(Handle2000Event);
        }

        private void ResetJackpot()
        {

        }

        /// <summary>
        /// 执行设置展示金额
        /// </summary>
        public void SetMoney(int iMoney_1, int iMoney_2, int iMoney_3)
        {
            // Stored before the labels are set, so later clicks and replies compare against these
            // values.
            mBuyJackpotMoney1 = iMoney_1;
            mBuyJackpotMoney2 = iMoney_2;
            mBuyJackpotMoney3 = iMoney_3;

            // Labels show the amounts in the form MoneyConvert.GetKg produces with argument 1.
            m500Text.text = MoneyConvert.GetKg(iMoney_1, 1);
            m1000Text.text = MoneyConvert.GetKg(iMoney_2, 1);
            m2000Text.text = MoneyConvert.GetKg(iMoney_3, 1);

            // An amount of 0 or less hides its button, and nothing here shows a hidden button
            // again, so a later call with a positive amount leaves it hidden. Example:
            // SetMoney(500, 0, 2000) hides only the middle button.
            if (iMoney_1 <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }

            if(iMoney_2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }

            if(iMoney_3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }
        }

        private void ShowTips(string strMsg)
        {
            GameManager.ShowReasonType(strMsg, GameManager.enMessageType.enType_Tip, string.Empty);
        }

        /// <summary>
        /// 发送购买JackPot1
        /// </summary>
        private void SendBuyJackpot(int iCoin)
        {
            CS_SUBS_BUY_JACKPOT buyJackpot = new CS_SUBS_BUY_JACKPOT();
            buyJackpot.jackpotVal = iCoin;

            // The request body is the JSON form of CS_SUBS_BUY_JACKPOT. It is sent as a
            // CMD_GAME_MESSAGE for the current game ID, with SUBS_BUY_JACKPOT as the sub-command.
            var jsonStr = JsonUtility.ToJson(buyJackpot);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, RootForIxlaRio.GetInstance().mGameID, (int)DominoProto.command.SUBS_BUY_JACKPOT, jsonStr);
        }

        /// <summary>
        /// 接收到购买JackPot的反馈
        /// </summary>
        /// <param name="jsonMsg"></param>
        private void HandBuyJackpotEvent(JsonMessage jsonMsg)
        {
            // A null message is ignored and no tip is shown. Otherwise the reply is read in two
            // steps: first the outer game message, then its body.privatedata string as JSON for
            // the buy result.
            if (jsonMsg != null)
            {
                string strTips = string.Empty;

                SC_CMD_GAME_MESSAGE subsBuyJackpotRes = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
                SC_SUBS_BUY_JACKPOT buyResData = JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(subsBuyJackpotRes.body.privatedata);
                if (buyResData.result)
                {
                    // 购买成功.这里需要注意的是.如果金额传入的是0.那么就是不购买,当作特殊处理
                    if (buyResData.jackpotVal == 0)
                    {
                        strTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_4);
                    }
                    else
                    {
                        // 需要根据后台的返回数据进行判断
                        strTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_1), buyResData.jackpotVal);
                    }

                    // Only a successful reply changes the check marks; a failed one shows a tip
                    // and leaves the previous mark in place.
                    SetBuyChoose(buyResData.jackpotVal);

                    if(mSyncAnotherBuyScript != null)
                    {
                        mSyncAnotherBuyScript.SetBuyChoose(buyResData.jackpotVal);
                    }
                }
                else
                {
                    // The failure tip is formatted with the value the server sent back.
                    strTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_2), buyResData.jackpotVal);
                }

                ShowTips(strTips);
            }
        }

        /// <summary>
        /// 设置外面接受的购买JackPot的数字
        /// </summary>
        /// <param name="buyNumber"></param>
        public void SetBuyChoose(int buyNumber)
        {
            // Zero or less clears all marks. A positive value turns on the mark of the first
            // stored amount it equals, checked in order 1, 2, 3, so with duplicate amounts the
            // first always wins. A value matching none leaves the marks as they were. Example:
            // with amounts 500/1000/2000, buyNumber 1000 shows only the middle mark.
            if (buyNumber <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else
            {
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
        }

        private void Handle500Event()
        {
            // The click sound plays before the account check, so it plays even when no account
            // info is available and nothing is sent.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            // 判断金额是否足够(是足够的false 不足的true)
            var myData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (myData != null)
            {
                // Too few coins blocks the request only when this option is not already marked;
                // when it is marked, the request is sent anyway. Example: with 300 coins and an
                // amount of 500, the not-enough tip appears if unmarked, but 500 is sent if
                // marked.
                var iselfMoney = myData.coin;

                // 如果是满足的只需要报错提示
                if (iselfMoney < mBuyJackpotMoney1 && m500CheckImg.gameObject.activeSelf == false)
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney1);
                }
            }
        }

        private void Handle1000Event()
        {
            // Same flow as Handle500Event, using the second amount and the middle mark.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            // 判断金额是否足够(是足够的false 不足的true)
            var myData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (myData != null)
            {
                var iselfMoney = myData.coin;

                // 如果是满足的只需要报错提示
                if (iselfMoney < mBuyJackpotMoney2 && m1000CheckImg.gameObject.activeSelf == false)
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpot(mBuyJackpotMoney2);
                }
            }
        }

        private void Handle2000Event()
        {
            // Same flow as Handle500Event, using the third amount and the last mark.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            // 判断金额是否足够(是足够的false 不足的true)
            var myData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (myData != null)
            {
                var iselfMoney = myData.coin;

                // 如果是满足的只需要报错提示
                if (iselfMoney < mBuyJackpotMoney3 && m2000CheckImg.gameObject.activeSelf == false)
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
