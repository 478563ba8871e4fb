/*
 * Runs the Texas poker showdown sequence on a timer. SetResultData stores the server's comparison
 * result and arms the sequence. Update then takes one step each time mNextToThingTime passes,
 * raising OnShowPot for each pot result in order at 4 s intervals. After the last pot it raises
 * OnEnd, checks for a local jackpot win and raises OnSetFinalJetton. Listeners attach to the
 * public delegates before the data is set, and Stop ends the sequence early while still reporting
 * final chips.
 */
using UnityEngine;

//游戏结算动画控制
public class UIGameResultControl : MonoBehaviour
{
    #region 代理
    public delegate void COMP_RES_Delegate(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes);//显示手牌
    public COMP_RES_Delegate OnShowPlayerCard;//显示玩家手牌
    public delegate void POT_RES_Delegate(TexaspokerProto.PotCmpRes potCmpRes,bool isLastOne);
    public POT_RES_Delegate OnShowPot;//显示某个奖池的结果
    public delegate void VoidDelegate();
    public VoidDelegate OnEnd;//结算结束
    public delegate  void JACKPOT_RES_Delegate(TexaspokerProto.JackpotRes jackpotRes,long finalJetton);
    public JACKPOT_RES_Delegate OnShowJackPotWin;//显示JackPot结果
    public delegate void FinalJetton_Delegate(TexaspokerProto.CmpPlayer[] AllPlayerCmpRes,bool didShowMeBecauseJackpot);
    public FinalJetton_Delegate OnSetFinalJetton;//通知最终自己的金额是多少
    #endregion

    float mNextToThingTime = -1;
    bool mIsDoTing = false;          //是否进行过程中
    int mStepIndex = 0;             //当前的步骤

    TexaspokerProto.SC_SUBS_COMP_CARDS_RES mResultData;//结算数据
    UIGame4Root mGameRoot = null;
    //设置结算数据
    public void SetResultData(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes,UIGame4Root uiGameRoot = null)
    {
        mResultData = compCardsRes;
        mGameRoot = uiGameRoot;

        //是否显示玩家手牌(1.5 0 4 4 4 4 ....)
        bool isShowPlayerCard = false;
        // If the first pot's winNoticeType is 0, nothing is raised now and the first pot shows
        // after 1.5 s. Otherwise OnShowPlayerCard fires at once and the first pot waits 4 s. An
        // empty GameResult takes the second branch, and the sequence ends on the first step.
        if(compCardsRes.GameResult.Length > 0)
        {
            if(compCardsRes.GameResult[0].winNoticeType == 0)
            {
                isShowPlayerCard = true;
            }
        }
        mStepIndex = 0;
        if (isShowPlayerCard)
        {
            mStepIndex = 0;
            mNextToThingTime = Time.time + 1.5f;
        }
        else  
        {
            if(OnShowPlayerCard != null)
            {
                OnShowPlayerCard(mResultData);
            }
            mNextToThingTime = Time.time + 4.0f;
        }
 
        mIsDoTing = true;
    }

    void Update()
    {
        if(mIsDoTing && mNextToThingTime < Time.time)
        {
            // Each step n shows GameResult[n-1], e.g. with 2 pots steps 1 and 2 show the pots, the
            // second flagged as last, and step 3 ends the sequence.
            mStepIndex++;
            mNextToThingTime = Time.time + 4.0f;

            if(mStepIndex - 1 < mResultData.GameResult.Length)
            {
                if(OnShowPot != null)
                {
                    if(mStepIndex - 1 == 0)
                    {
                        UnityEngine.Debug.LogError("playWin:Texas_game_win");
                        // The win sound plays only with the first pot, and only when an OnShowPot
                        // listener exists.
                        SoundManager.GetInstance().PlaySound("Texas_game_win");
                    }
                    OnShowPot(mResultData.GameResult[mStepIndex - 1],
                        mStepIndex - 1 == mResultData.GameResult.Length - 1);//StepIndex为当前要播放第几个奖池结果
                }
            }
            else   //结算结束
            {
                // Without an OnEnd listener the jackpot check and the final-chip report are
                // skipped, but the sequence still stops.
                if(OnEnd != null)
                {
                    OnEnd();

                    bool isShowJackPot = ProcessJackpotWin();
                    UnityEngine.Debug.LogError("isShowJackPot:" + isShowJackPot);
                    
                    if(OnSetFinalJetton != null)
                    {
                        // The second argument is true when no jackpot page was raised, so the
                        // listener can tell whether a jackpot page is already showing the chips.
                        OnSetFinalJetton(mResultData.AllPlayerCmpRes, !isShowJackPot);
                    }
                }
                mIsDoTing = false;
            }
        }
    }

    /// <summary>
    /// Finds the jackpot entry whose CharId equals the local chair id, then that player's
    /// comparison entry for totalJetton. It returns true only when OnShowJackPotWin was raised, and
    /// it stops at the first matching jackpot entry.
    /// </summary>
    bool ProcessJackpotWin()
    {
        UnityEngine.Debug.LogError("processJactPotWin:" + (mResultData.AllJackpotWinRes != null ? mResultData.AllJackpotWinRes.Length : 0));
        if(mResultData.AllJackpotWinRes != null)
        {
            int mMasterCharID = LobbyManager.GetInstance().GetMasterChairIDReal();
            for (int i = 0; i < mResultData.AllJackpotWinRes.Length; i++)
            {
                if(mMasterCharID == mResultData.AllJackpotWinRes[i].CharId)
                {
                    for (int j = 0; j < mResultData.AllPlayerCmpRes.Length; j++)
                    {
                        if(mResultData.AllPlayerCmpRes[j].CharId == mMasterCharID)
                        {
                            //自己获得了JackPot奖池
                            if(OnShowJackPotWin != null)
                            {
                                OnShowJackPotWin(mResultData.AllJackpotWinRes[i], mResultData.AllPlayerCmpRes[j].totalJetton);
                                return true;
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }
        return false;
    }
    //强行停止动画
    public void Stop()
    {
        // Final chips are reported only if the sequence was still running, always with true as the
        // second argument; later Update calls do nothing.
        if(mIsDoTing && OnSetFinalJetton != null)
        {
            OnSetFinalJetton( mResultData.AllPlayerCmpRes ,true);
        }
        mIsDoTing = false;
    }
}
