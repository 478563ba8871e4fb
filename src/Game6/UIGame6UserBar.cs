/*
 * Controls the player's action bar: bet, fold/save, chip-purchase and full-house buttons, their
 * listeners, their faded or live look and their slide positions. Public methods set which buttons
 * are visible, dimmed or live. Click handlers forward actions to UIGame6Root, playing a sound on
 * success and showing a no-chips tip when a bet or fold is refused. IsShowBet and IsShowFold
 * remember which of bet and fold are live, so dimming and restoring keep the same set.
 * mButtonFlyDic holds the running slide tweens so that a new move or Init can cancel them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game6
{


    public class UIGame6UserBar : MonoBehaviour
    {
        /// <summary>
        /// Each entry mirrors the bet button: ChangeCardAsBetBtnClick gives all of them the same
        /// handler as mBetButton, or clears them.
        /// </summary>
        [SerializeField]
        Button[] mCardAsBetButton;
        [SerializeField]
        Button mCrditAsCoinButton;
        [SerializeField]
        Button mLogoAsBetButton;
        [SerializeField]
        Button mFullHouseBtn;
        [SerializeField]
        Button mBetButton;
        [SerializeField]
        Button mFoldButton;
        [SerializeField]
        Button mConvertButton;
        [SerializeField]
        Button mCoinInButton;
        [SerializeField]
        Button mCoinOutButton;
        [SerializeField]
        Button mCashRefreshButton;
        
        [SerializeField]
        Animator mBetAni;
        [SerializeField]
        Animator mFoldAni;

        [SerializeField]
        GameObject mCoinBtnRoot;

        [SerializeField]
        GameObject mBetFoldRoot;

        [SerializeField]
        GameObject mFullCahRoot;

        [SerializeField]
        Sprite mFULBtnSprite;

        [SerializeField]
        Sprite mGrayBtnSprite;

        [SerializeField]
        Text mCashText;


        /// <summary>
        /// Running slide tweens keyed by GameObject name, created lazily by DoButtonLocalMovexX;
        /// two buttons with the same name would share one entry.
        /// </summary>
        Dictionary<string, Tween> mButtonFlyDic;

        /// <summary>
        /// Local x used as the off-position when sliding buttons; 0 is the on-position.
        /// </summary>
        int mOffsetCount = 600;

        Color fulTextColor = new Color(00/255f, 00/255f, 00/255f, 255/255f);


        bool IsShowSave = false;
        /// <summary>
        /// Record which of bet and fold are currently clickable. ShowBetFoldButton writes them, and
        /// the delayed show in Update and ENAfterClick reads them back.
        /// </summary>
        bool IsShowBet = true;
        bool IsShowFold = true;
        /// <summary>
        /// Real-time stamp of a pending delayed bet/fold show, or -1 when nothing is pending.
        /// </summary>
        float WillShowBetTime = -1;
        #region 父类方法

        Coroutine ShowBetBtnCor;

        delegate void OnCompleteDo();
        event OnCompleteDo onCompletDo; // 事件

        void Start()
        {
            // Only the convert, coin, credit, logo and cash buttons are wired here. Bet, fold,
            // card and full-house listeners are attached later by ShowBetFoldButton,
            // ChangeBetButtonEvent and ShowFulButton.
            AddButtonListener();
        }

        void OnDestroy()
        {
            RemoveButtonListener();
            DestoryGameObject();
        }

        void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }
        void Update()
        {
            // Example: a stamp set at real time 10.0 fires on the first frame at or after 11.0,
            // clearing the stamp and enabling both buttons. Real time ignores timeScale. If
            // IsShowBet has become false in the meantime, the stamp stays pending.
            if (WillShowBetTime != -1 && IsShowBet == true && Time.realtimeSinceStartup >= WillShowBetTime + 1)
            {
                WillShowBetTime = -1;
                ShowBetFoldButton(false, true, true, true);
            }
        }


        #endregion

        #region 功能函数

        void AddButtonListener()
        {
            mConvertButton.onClick.AddListener(HandleConvertEvent);
            mCoinInButton.onClick.AddListener(HandleConvertEvent);
            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);
            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);
            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);
            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().SendRefreshEvent);
        }

        void RemoveButtonListener()
        {
            // Listeners are detached and each reference is then dropped, so any later method that
            // touches these buttons would throw; this belongs only in OnDestroy.
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;
            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;
            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;
            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;
            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;
            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;
            ChangeCardAsBetBtnClick(null); mCardAsBetButton = null;
            mLogoAsBetButton = null;
            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
        }

        void DestoryAnimator()
        {
            mBetAni = null;
            mFoldAni = null;
        }

        /// <summary>
        /// 杀死整个Tweening生命周期
        /// </summary>
        void StopAllTween(bool isComplete = true)
        {
            // Kill(isComplete) with true first jumps each tween to its end so buttons land at
            // their targets. The map is then emptied, and any pending dim-and-restore coroutine is
            // stopped.
            if (mButtonFlyDic != null && mButtonFlyDic.Count > 0)
            {
                for (int i = 0; i < mButtonFlyDic.Count; i++)
                {
                    mButtonFlyDic.ElementAt(i).Value.Kill(isComplete);
                }
                mButtonFlyDic.Clear();
            }

            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        /// <summary>
        /// Points the bet button and every card button at the same handler: betting when isBet is
        /// true, saving otherwise. Clearing first leaves one handler on each.
        /// </summary>
        void ChangeBetButtonEvent(bool isBet)
        {
            mBetButton.onClick.RemoveAllListeners();
            if(isBet)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }
        }
        /// <summary>
        /// Passing null clears the card buttons without attaching anything; this is used on
        /// teardown and before rewiring.
        /// </summary>
        void ChangeCardAsBetBtnClick(UnityEngine.Events.UnityAction eve)
        {
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }
            if(eve != null)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(eve);
                }                
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="curState"></param>
        public void Init(UIGame6Root.GameState curState,bool changeChash = true)
        {
            // Any slide still running is completed, and any dim-and-restore coroutine is stopped,
            // before visibility is reset.
            StopAllTween(true);

           
            // The Watcher state hides the bet, fold, coin and full-house controls; every other
            // state shows them. When changeChash is false, the cash text's visibility is left
            // untouched.
            mBetButton.gameObject.SetActive(curState != UIGame6Root.GameState.Watcher);
            mFoldButton.gameObject.SetActive(curState != UIGame6Root.GameState.Watcher);
            mCoinBtnRoot.SetActive(curState != UIGame6Root.GameState.Watcher);
            mFullCahRoot.SetActive(curState != UIGame6Root.GameState.Watcher);
            if(changeChash)
            {
                mCashText.gameObject.SetActive(curState != UIGame6Root.GameState.Watcher);

            }
            mBetButton.GetComponentInChildren<Text>(true).text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUTTON_BET);
        }



        public void SetGameStart()
        {
        }

        public void HideBFButton()
        {
            // With both flags false, both buttons lose their listeners and are dimmed to half
            // alpha.
            ShowBetFoldButton(false, false, false, false);
        }

        public void HideBetButton()
        {
        }

        public void ShowBFButton()
        {
            mBetButton.GetComponentInChildren<Text>(true).text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUTTON_BET);
            // Fold takes the value last stored in IsShowFold, so a fold that was disabled earlier
            // stays disabled.
            ShowBetFoldButton(false, true, true, IsShowFold);

            // Runs after ShowBetFoldButton and replaces the bet listeners rather than adding to
            // them, because it clears them first.
            ChangeBetButtonEvent(true);
        }

        public void ShowSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>(true).text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_BUTTON_SAVE);
            // Only the bet button stays live, relabelled as save and pointed at HandleSaveEvent;
            // fold is dimmed.
            ShowBetFoldButton(false, false, true, false);

            ChangeBetButtonEvent(false);
        }


        public void ShowCoinButton(bool isHide, bool isTweening, int showBtnCount)
        {
            // Layout by count: 0 hides all three and snaps them to x 0. 1 keeps convert at 0 and
            // moves coin in/out to -mOffsetCount. 2 and 3 move convert to -600 and coin in/out to
            // 0, and 3 then hides coin out. Visibility is set first because the tweening path
            // skips inactive objects.
            mConvertButton.gameObject.SetActive(showBtnCount != 0);
            mCoinInButton.gameObject.SetActive(showBtnCount != 0);
            mCoinOutButton.gameObject.SetActive(showBtnCount != 0);
            if (showBtnCount == 1)
            {
                DoButtonLocalMovexX(0, isTweening, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, isTweening, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (showBtnCount == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, isTweening, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, isTweening, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (showBtnCount == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, isTweening, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, isTweening, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                DoButtonLocalMovexX(0, false, 0, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
        }


        public void ShowBetFoldButton(bool isHide, bool isTweening = true, bool isShowBetBtn = true, bool isShowFoldBtn = true)
        {
            // All listeners are stripped first so the branches below decide from scratch which
            // buttons respond; a call with isHide true leaves none attached.
            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);
            
            IsShowBet = isShowBetBtn;
            IsShowFold = isShowFoldBtn;

            float offsetCountX = 0;
            offsetCountX = isHide ? mOffsetCount : 0;

            #region 
            // In the hidden state both buttons stay in place, with image and label alpha halved
            // and RGB kept.
            if (isHide)
            {
                Color tempC = mBetButton.GetComponent<Image>().color;
                Color tempC1 = mBetButton.GetComponentInChildren<Text>(true).color;

                mBetButton.GetComponent<Image>().color = new Color(tempC.r, tempC.g, tempC.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>(true).color = new Color(tempC1.r, tempC1.g, tempC1.b, 0.5f);

                tempC = mFoldButton.GetComponent<Image>().color;
                tempC1 = mFoldButton.GetComponentInChildren<Text>(true).color;

                mFoldButton.GetComponent<Image>().color = new Color(tempC.r, tempC.g, tempC.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>(true).color = new Color(tempC1.r, tempC1.g, tempC1.b, 0.5f);
            }
            else
            {
                // Only enabled buttons get listeners; alpha 1 marks a live button and 0.5 a
                // disabled one. For example, (false, true, true, false) gives a live bet button at
                // full alpha and a dead fold button at half alpha.
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }
                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }
                Color tempC = mBetButton.GetComponent<Image>().color;
                Color tempC1 = mBetButton.GetComponentInChildren<Text>(true).color;
                mBetButton.GetComponent<Image>().color = new Color(tempC.r, tempC.g, tempC.b, isShowBetBtn ? 1 : 0.5f);
                mBetButton.GetComponentInChildren<Text>(true).color = new Color(tempC1.r, tempC1.g, tempC1.b, isShowBetBtn ? 1 : 0.5f);

                tempC = mFoldButton.GetComponent<Image>().color;
                tempC1 = mFoldButton.GetComponentInChildren<Text>(true).color;

                mFoldButton.GetComponent<Image>().color = new Color(tempC.r, tempC.g, tempC.b, isShowFoldBtn ? 1 : 0.5f);
                mFoldButton.GetComponentInChildren<Text>(true).color = new Color(tempC1.r, tempC1.g, tempC1.b, isShowFoldBtn ? 1 : 0.5f);
            }
            #endregion
        }

        /// <summary>
        /// 加载完第一轮卡牌后，过1秒后显示Bet按钮
        /// </summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            // Does not show the buttons now; Update does that one real-time second after this
            // stamp.
            IsShowBet = true;
            WillShowBetTime = Time.realtimeSinceStartup;
        }

        public void ShowFulButton(bool isShow)
        {
            // Besides adding or removing the listener, this swaps the button sprite between the
            // enabled and gray versions and shows or hides the coin-out button.
            if (!isShow)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }
            mCoinOutButton.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Slides each object to local x targetOffset, or snaps it there when isTweening is false.
        /// Snapping builds a Vector3 from x and y only, so local z becomes 0.
        /// </summary>
        void DoButtonLocalMovexX(float targetOffset, bool isTweening, float delayTime, params GameObject[] targetGo)
        {
            if(mButtonFlyDic == null)
            {
                mButtonFlyDic = new Dictionary<string, Tween>();
            }
            Tween tempTween = null;

            if (isTweening)
            {                
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // Inactive objects are skipped only when tweening; the snap branch moves them
                    // too.
                    if (targetGo[i].activeSelf == false)
                    {
                        continue;
                    }
                    // j copies i so each OnComplete closure refers to its own object rather than
                    // the final loop value.
                    int j = i;
                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        // A running slide for the same name is killed without completing, so the
                        // new tween starts from wherever the button currently is.
                        mButtonFlyDic[targetGo[i].name].Kill(false);
                        mButtonFlyDic[targetGo[i].name] = null;
                    }
                    tempTween = targetGo[i].transform.DOLocalMoveX(targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(delayTime).OnComplete(() => 
                    {

                        mButtonFlyDic.Remove(targetGo[j].name);
                        tempTween = null;
                        // Once the tween ends, this pins x to the exact target and sets z to 0.
                        targetGo[j].transform.localPosition = new Vector3(targetOffset,  targetGo[j].transform.localPosition.y);
                    });
                    // A timeScale of 6 makes the slide run six times faster than
                    // TWEEN_BUTTON_FLY_TIME; a configured 0.6 s would finish in 0.1 s.
                    tempTween.timeScale = 6;

                    if(mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        mButtonFlyDic[targetGo[i].name] = tempTween;

                    }
                    else
                    {
                        mButtonFlyDic.Add(targetGo[j].name, tempTween);                        
                    }   
                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    targetGo[i].transform.localPosition = new Vector3(targetOffset, targetGo[i].transform.localPosition.y);
                }
            }
        }

        /// <summary>
        /// Restarts the dim-then-restore sequence. A click during the wait cancels the earlier
        /// coroutine, so the buttons come back one second after the latest call.
        /// </summary>
        void AfterClick()
        {
            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }

            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }
        /// <summary>
        /// Both calls pass the stored IsShowBet and IsShowFold, so restoring re-enables exactly the
        /// buttons that were live before dimming; neither call slides anything.
        /// </summary>
        IEnumerator ENAfterClick()
        {
            //모두 내리기
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);

            yield return new WaitForSeconds(1f);

            //모두 올리기
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }


        void HandleFullHouseOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            UIGame6Root.GetInstance().FullHose();
        }
        void HandleBetEvent()
        {
			// SendBet returns whether the bet went through; a refusal shows the localized no-chips
			// tip instead of playing the bet sound.
			if (UIGame6Root.GetInstance().SendBet(5)) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_BET));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_INFO_NOCHIPS));
            }
        }
        void HandleSaveEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));
            UIGame6Root.GetInstance().SendSave();
        }
        void HandleFlodEvent()
        {
			// Follows the same pattern as betting, with a fold amount of 1.
			if (UIGame6Root.GetInstance ().SendFold (1)) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_FOLD));
			}
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_INFO_NOCHIPS));
            }

        }
        void HandleConvertEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CHIPS_REDEEM));

            // The convert, coin-in and credit buttons all call BuyChips(1); coin-out uses 2.
            UIGame6Root.GetInstance().BuyChips(1);
        }
        void HandleCoinOutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CLICK));

            UIGame6Root.GetInstance().BuyChips(2);
        }
        #endregion
    }


}
