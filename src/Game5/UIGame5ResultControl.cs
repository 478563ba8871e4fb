/*
 * Plays the end-of-hand result as a timed sequence driven from Update. SetResultData stores the
 * comparison result, may invoke OnShowPlayerCard at once, and starts the clock. Each later step,
 * four seconds apart, passes one pot to OnShowPot; the step after the last pot fires OnEnd, the
 * local player's jackpot win and OnSetFinalJetton. Stop ends the sequence early but still delivers
 * the final chip data if it was running. The owner assigns the callbacks before calling
 * SetResultData.
 */
using TexaspokerProto;
using DominoProto;
using UnityEngine;

namespace Game5
{
    public class UIGame5ResultControl : MonoBehaviour
    {
        public delegate void COMP_RES_Delegate(SC_SUBS_COMP_CARDS_RES compCardsRes);
        public delegate void POT_RES_Delegate(PotCmpRes potCmpRes, bool isLastOne);
        public delegate void JACKPOT_RES_Delegate(JackpotRes jackpotRes);
        public delegate void VoidDelegate();
        public delegate void FinalJetton_Delegate(CmpPlayer[] AllPlayerCmpRes);

        public COMP_RES_Delegate OnShowPlayerCard;
        public POT_RES_Delegate OnShowPot;
        public VoidDelegate OnEnd;
        public JACKPOT_RES_Delegate OnShowJackPotWin;
        public FinalJetton_Delegate OnSetFinalJetton;

        /// <summary>
        /// True while steps remain; Update does nothing once it is false.
        /// </summary>
        bool mIsDoTing;
        /// <summary>
        /// 0 before the first step; step k (counted from 1) shows pot k - 1, and step
        /// GameResult.Length + 1 ends the sequence.
        /// </summary>
        int mStepIndex;
        private SC_SUBS_COMP_CARDS_RES mResultData;
        private float mNextToThingTime = -1f;
        long mBigWinCount = 100000;

        UIGame5Root mGameRoot;
        public void SetResultData(SC_SUBS_COMP_CARDS_RES compCardsRes, UIGame5Root uiGameRoot)
        {
            mResultData = compCardsRes;
            mGameRoot = uiGameRoot;
            bool isRoyalFlushOtherWin = false;
            // When the first pot's winNoticeType is 0, OnShowPlayerCard is not called at the
            // start; an empty GameResult still shows the cards.
            if (compCardsRes.GameResult.Length > 0 && compCardsRes.GameResult[0].winNoticeType == 0)
            {
                isRoyalFlushOtherWin = true;
            }
            mStepIndex = 0;
            if (isRoyalFlushOtherWin)
            {
                mStepIndex = 0;
                mNextToThingTime = Time.time + 1.5f;
            }
            else
            {
                if (OnShowPlayerCard != null)
                {
                    OnShowPlayerCard.DynamicInvoke(mResultData);
                }
            }
           // Whichever branch ran above, the first step comes about four seconds after this call.
           mNextToThingTime = Time.time + 4;
           mIsDoTing = true;
        }

        /// <summary>
        /// Example with two pots: pot 0 and the win sound come at about 4 s, pot 1 with isLastOne
        /// true at about 8 s, and the end callbacks at about 12 s, all in scaled Time.time.
        /// </summary>
        void Update()
        {
            if (mIsDoTing && mNextToThingTime < Time.time)
            {
                mStepIndex++;
                mNextToThingTime = Time.time + 4;
                // Pot steps still advance when OnShowPot is unset; they only skip the callback and
                // the win sound.
                if (mStepIndex - 1 < mResultData.GameResult.Length)
                {
                    if (OnShowPot != null)
                    {
                        if (mStepIndex - 1 == 0)
                        {
                            PlayWinSound();
                        }
                        OnShowPot.DynamicInvoke(mResultData.GameResult[mStepIndex - 1],
                            mStepIndex - 1 == mResultData.GameResult.Length - 1);
                    }
                }
                else
                {
                    // The jackpot display and final chips depend on OnEnd being set; without it
                    // the sequence just stops.
                    if (OnEnd != null)
                    {
                        OnEnd();
                        ProcessJackpotWin();
                        if (OnSetFinalJetton != null)
                        {
                            OnSetFinalJetton(mResultData.AllPlayerCmpRes);
                        }
                    }
                    mIsDoTing = false;
                }
            }
        }

        /// <summary>
        /// Shows only the first jackpot entry whose CharId matches the chair from
        /// GetMasterChairIDReal; a null list shows nothing.
        /// </summary>
        void ProcessJackpotWin()
        {
            Debug.LogError("processJactPotWin" + mResultData.AllJackpotWinRes);
            if (mResultData.AllJackpotWinRes != null)
            {
                int masterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();                
                for (int i = 0; i < mResultData.AllJackpotWinRes.Length; i++)
                {
                    if (masterChairID == mResultData.AllJackpotWinRes[i].CharId)
                    {                        
                        if (OnShowJackPotWin != null)
                        {
                            OnShowJackPotWin.DynamicInvoke(mResultData.AllJackpotWinRes[i]);
                        }                        
                        break;
                    }
                }
            }
        }

        public void Stop()
        {
            // Final chips are delivered only when stopped mid-sequence, since a completed run has
            // already sent them.
            if (mIsDoTing)
            {
                if (OnSetFinalJetton != null)
                {
                    OnSetFinalJetton(mResultData.AllPlayerCmpRes);
                }
            }
            mIsDoTing = false;
        }

        /// <summary>
        /// Plays the big-win sound when an entry for LobbyManager's mChairId has a winJetton of at
        /// least mBigWinCount (100000), otherwise the normal win sound.
        /// </summary>
        void PlayWinSound()
        {
            bool playBigWin = false;
            // Skipped if AllJackpotWinRes is null, as in ProcessJackpotWin.
            if (mResultData.AllJackpotWinRes != null)
            foreach(JackpotRes res in mResultData.AllJackpotWinRes)
            {
                if (res.CharId == LMMonoSingleton<LobbyManager>.GetInstance().mChairId)
                {
                    if (res.winJetton >= mBigWinCount)
                    {
                        playBigWin = true;
                    }
                }
            }
            if (playBigWin)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                   LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BIG_WIN));
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                   LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_WIN));
            }            
        }
    }
}
