/*
 * Drives a dialog where the player picks a chip amount to move into or out of the game and then
 * confirms it. OpenBuyChipPage must run first: it stores the exchange values, picks the CoinIn,
 * CoinOut or Default mode from a type code, sets the title and labels, and resets the chosen total
 * and the remaining balance. Each plus or minus button calls HandleAddChipsEvent, which moves
 * value between mCurChips and mAllChips and refreshes both texts. Confirm divides the chosen total
 * by oneCashCoin and sends it to UIGame6Root as a coin-out request in CoinOut mode and as a
 * coin-in request otherwise. It then closes the page through the same handler the close and mask
 * buttons use.
 */
using UnityEngine;
using UnityEngine.UI;


using DG.Tweening;

namespace Game6
{
    public class UIGame6ButChipsPage : UIGame6DialogBase
    {
        [SerializeField]
        Button mCloseButton;
        [SerializeField]
        Button mMaskButton;
        [SerializeField]
        Button mConfirmButton;
        [SerializeField]
        Button mAddOneButton;
        [SerializeField]
        Button mAddTenButton;
        [SerializeField]
        Button mReduceOneButton;
        [SerializeField]
        Button mReduceTenButton;
        [SerializeField]
        Text mCashText;
        [SerializeField]
        Text mBuyCountText;
        [SerializeField]
        Text mRatioText;
        [SerializeField]
        Text mTitleText;

        /// <summary>
        /// Set by OpenBuyChipPage. Default uses the CoinIn title and confirm request but the
        /// CoinOut step arithmetic in HandleAddChipsEvent.
        /// </summary>
        ENCurType enCurType = ENCurType.Default;

        #region 自身变量
        //当前购买的chips
        int mCurChips = 0;
        //当前每一次加减多少倍 相当于是 Chips/Coins 的小数部分 5/20中的5
        int mCurMultipe = 0;
        //比例 相当 Chips/Coins 的分数部分 5/20
        int bili = 0;
        //1 coin等于多少游戏币 (钱包设定)
        int oneCashCoin;
        //チップ交換比率(兑换比例）  [实际游戏币/兑换的筹码]  %）
        int beishu;
        //最多兑换多少筹码
        long mAllChips = 0;
        /// <summary>
        /// The balance passed to OpenBuyChipPage, kept unchanged so that a step which would push
        /// mCurChips below zero can restore the dialog to its opening state.
        /// </summary>
        long AllValue;
        #endregion 

        /// <summary>
        /// Label prefix for the balance text. It is set per mode in OpenBuyChipPage and read by
        /// SetCashText, so before that call the balance shows as a bare number.
        /// </summary>
        string countText = string.Empty;//设置显示的文本

        /// <summary>
        /// Shares its name with the base Start, so this is the one Unity calls; the explicit base
        /// call keeps the initial rotation and the rotation subscription.
        /// </summary>
        void Start()
        {
            base.Start();
            AddButtonListener();
        }

        void OnDestroy()
        {
            base.OnDestroy();
            RemoveButtonListener();
            DestoryText();
        }

        /// <summary>
        /// Each of the four step buttons passes its step size (1 or 10) and its direction to
        /// HandleAddChipsEvent through its own lambda.
        /// </summary>
        void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);

            mAddOneButton.onClick.AddListener(() => { HandleAddChipsEvent(1, true); });
            mAddTenButton.onClick.AddListener(() => { HandleAddChipsEvent(10, true); });
            mReduceOneButton.onClick.AddListener(() => { HandleAddChipsEvent(1, false); });
            mReduceTenButton.onClick.AddListener(() => { HandleAddChipsEvent(10, false); });
        }

        /// <summary>
        /// Runs from OnDestroy and nulls each button field right after touching its onClick, so
        /// each field must be read before the assignment that clears it.
        /// </summary>
        void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;
            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton = null;

            mAddOneButton.onClick.RemoveListener(() => { HandleAddChipsEvent(1, true); });
            mAddOneButton = null;
            mAddTenButton.onClick.RemoveListener(() => { HandleAddChipsEvent(10, true); });
            mAddTenButton = null;
            mReduceOneButton.onClick.RemoveListener(() => { HandleAddChipsEvent(1, false); });
            mReduceOneButton = null;
            mReduceTenButton.onClick.RemoveListener(() => { HandleAddChipsEvent(10, false); });
            mReduceTenButton = null;

            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
            mConfirmButton = null;
        }


        /// <summary>
        /// Drops the text references at destroy time, after RemoveButtonListener has run.
        /// </summary>
        void DestoryText()
        {
            mCashText = null;
            mBuyCountText = null;
            mRatioText = null;
            mTitleText = null;
        }

        //设置显示
        public void OpenBuyChipPage(int bili, int oneCashCoin, long allValue,int buyChipsType)
        {
            // Must run before any button is used: the step and confirm arithmetic multiply or
            // divide by bili and oneCashCoin, which stay 0 until set here.
            this.bili = bili;
            this.oneCashCoin = oneCashCoin;


            // A buyChipsType of 1 gives CoinIn, 2 gives CoinOut and any other value gives Default.
            if (buyChipsType == 1)
            {
                enCurType = ENCurType.CoinIn;
            }
            else if (buyChipsType == 2)
            {
                enCurType = ENCurType.CoinOut;
            }
            else
            {
                enCurType = ENCurType.Default;
            }

            // Only CoinOut gets its own title and balance label; CoinIn and Default share the
            // other pair.
            if (enCurType == ENCurType.CoinOut)
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUYCHIPS_TITLE_COINOUT); 
                countText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUYCHIPS_COIN);
            }
            else
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUYCHIPS_TITLE_COININ);
                countText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUYCHIPS_CASH);
            }

            // Shows the full balance with the mode's label, so countText has to be assigned above
            // before this call.
            SetCashText(allValue);
            mBuyCountText.text = string.Empty + 0;
            // With bili 5 the ratio line reads as the coin label followed by " = 5: 1".
            mRatioText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUYCHIPS_COIN) + " = " + bili + ": 1";

            // Starts a new session: nothing chosen, the whole balance remaining, and a per-step
            // multiplier equal to bili.
            mCurChips = 0;
            mAllChips = allValue;
            AllValue = allValue;
            mCurMultipe = bili;
        }
        

        /// <summary>
        /// Shared by the close button, the mask and a successful confirm. It pops the page by its
        /// prefab path from UIGame6Config and plays the close sound.
        /// </summary>
        void HandleCloseEvent()
        {
            UGUITools.Pop(UIGame6Config.S_GAME6_CHIPSPAGE);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLOSE));
        }



        /// <summary>
        /// Puts the mode label before a thousands-separated amount. Used for the opening balance
        /// and for the remaining balance after each step.
        /// </summary>
        void SetCashText(long chipsCount)
        {
            mCashText.text = countText + MoneyConvert.GetThousandsSeparator(chipsCount);
        }

        void HandleConfirmEvent()
        {
            // A zero selection does nothing and leaves the dialog open.
            if (mCurChips != 0)
            {
                // Integer division drops any remainder; for example, mCurChips 30 with oneCashCoin
                // 10 sends 3.
                if (enCurType == ENCurType.CoinOut)
                {
                    UIGame6Root.GetInstance().SendCoinOut(mCurChips / oneCashCoin);
                }
                else
                {
                    UIGame6Root.GetInstance().SendCoinIn(mCurChips / oneCashCoin);
                }
                HandleCloseEvent();
            }
        }

        //增减筹码
        void HandleAddChipsEvent(int multipe,bool isAdd)
        {
            //先策划的意思是1一直都是1 10一直都是10 coin不变chips变化分子比变
            //加减只是chips 上的加减值 与比例相关 同一房间内与比例无关
            int curCount = 0;
            // Steps are counted in units of oneCashCoin. A size of 1 gives ±oneCashCoin and a size
            // of 10 gives ±10·oneCashCoin, so oneCashCoin 100 makes the +10 button a step of 1000.
            // Any other size gives 0.
            switch (multipe)
            {
                case 1:
                    curCount = isAdd ? oneCashCoin : -1 * oneCashCoin;//1表示1个筹码，隐藏的关系比例
                    break;
                case 10:
                    curCount = isAdd ? 10 * oneCashCoin : -10 * oneCashCoin;//10表示10个筹码，隐藏的关系比例
                    break;
                default:
                    curCount = 0 * oneCashCoin;
                    break;
            }


            // A step that the remaining balance cannot cover is ignored.
            if (mAllChips - (long)curCount * mCurMultipe < 0)
            {
                // The cost is curCount·mCurMultipe, computed as a long. For example, mAllChips 900
                // with oneCashCoin 100 and bili 10 makes a +1 step cost 1000, so the method
                // returns without updating the texts. A minus step has a negative cost and passes
                // whenever mAllChips is not negative.
                return;
            }

            // Reaching exactly zero is allowed. A step that would go below zero instead restores
            // the full balance and zeroes the selection in the else branch.
            if (mCurChips + curCount > -1)
            {
                // The fallback branches run only when (mAllChips % curCount)·mCurMultipe equals 1,
                // which needs both factors to be 1 or both to be -1; in every other case the step
                // applies directly.
                if (enCurType == ENCurType.CoinIn)
                {
                    //步骤一 大初始只有是0 加1 就是 oneCashCoin  减1 处理 -1
                    if ((mAllChips % curCount) * mCurMultipe != 1)//点击减号进行操作
                    {
                        // CoinIn adds the raw step to mCurChips but charges curCount·mCurMultipe
                        // to the balance. For example, oneCashCoin 100 with bili 5 makes +1 add
                        // 100 and remove 500.
                        mCurChips += curCount;
                        mAllChips -= (curCount * mCurMultipe);
                    }
                    else//这里注意：是个整数的时候胡话报错 所以选择 -1 再进行运算
                    {
                        // Fallback that spends whole oneCashCoin units of the balance. For
                        // example, mAllChips 250 with oneCashCoin 100 gives count 2, which adds 2
                        // to mCurChips and removes 200; a count of 0 changes nothing.
                        int count = (int)Mathf.FloorToInt(mAllChips / oneCashCoin);
                        if (count > 0)
                        {
                            int mCurLast = count * oneCashCoin;
                            mCurChips += count;
                            mAllChips -= mCurLast;
                        }
                    }
                }
                else
                {
                    if ((mAllChips % curCount) * mCurMultipe != 1)//点击减号进行操作
                    {
                        // Default and CoinOut move the same amount both ways, so mCurChips gains
                        // exactly what mAllChips loses. For example, oneCashCoin 100 with bili 5
                        // makes +1 move 500.
                        mCurChips += (curCount * mCurMultipe);
                        mAllChips -= (curCount * mCurMultipe);
                    }
                    else
                    {
                        // Fallback that spends whole mCurMultipe units. For example, mAllChips 12
                        // with mCurMultipe 5 gives count 2, which adds 2 and removes 10.
                        int count = (int)Mathf.FloorToInt(mAllChips / mCurMultipe);
                        if (count > 0)
                        {
                            int mCurLast = count * (mCurMultipe);
                            mCurChips += count;
                            mAllChips -= mCurLast;
                        }
                    }
                }
            }
            else
            {
                // Uses AllValue because mAllChips has been drawn down by earlier steps.
                mAllChips = AllValue;
                mCurChips = 0;
            }

            // Both texts refresh after every step that passed the cost check, including a reset.
            mBuyCountText.text =string.Empty + mCurChips;
            SetCashText(mAllChips);
        }

        /// <summary>
        /// Mode derived from buyChipsType in OpenBuyChipPage.
        /// </summary>
        enum ENCurType
        {
            Default,
            CoinIn,
            CoinOut,
        }

    }
}
