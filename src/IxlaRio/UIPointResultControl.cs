/*
 * Plays a hand's showdown results one pot at a time on a timer. SetResultData stores the result
 * and arms the first deadline. After each deadline passes, Update hands the next pot to OnShowPot;
 * after the last pot it finishes with OnEnd, the viewer's jackpot win and the final chip counts.
 * Callers assign the public delegates before SetResultData. Stop ends playback early and still
 * applies the final chips if playback was running.
 */
using DG.Tweening;
using ClientProto;
using UnityEngine;
using DominoProto;

namespace IxlaRio
{
    public class UIPointResultControl : MonoBehaviour
    {
        private TexaspokerProto.SC_SUBS_COMP_CARDS_RES mResultData;
        private RootForIxlaRio mGameRoot;

        /// <summary>
        /// True from SetResultData until the end step or Stop.
        /// </summary>
        private bool mIsDoTing = false;

        /// <summary>
        /// Counts elapsed timer steps: step k shows GameResult[k − 1], and step Length + 1 ends
        /// playback.
        /// </summary>
        private int mStepIndex;

        private float mNextToThingTime = -1;

        public COMP_RES_Delegate OnShowPlayerCard;
        public POT_RES_Delegate OnShowPot;
        public VoidDelegate OnEnd;
        public JACKPOT_RES_Delegate OnShowJackPotWin;
        public FinalJetton_Delegate OnSetFinalJetton;
        public delegate void COMP_RES_Delegate(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes);
        public delegate void POT_RES_Delegate(TexaspokerProto.PotCmpRes potCmpRes, bool isLastOne);
        public delegate void VoidDelegate();
        public delegate void JACKPOT_RES_Delegate(TexaspokerProto.JackpotRes jackpotRes);
        public delegate void FinalJetton_Delegate(TexaspokerProto.CmpPlayer[] AllPlayerCmpRes);
        /// <summary>
        /// Jackpot winnings at or above this count play the big-win sound.
        /// </summary>
        long mBigWinCount = 100000;
        public void SetResultData(TexaspokerProto.SC_SUBS_COMP_CARDS_RES compCardsRes, RootForIxlaRio uiGameRoot)
        {
            mResultData = compCardsRes;
            mGameRoot = uiGameRoot;

            bool isCommonWin = false;
            // The first pot's winNoticeType decides how the player cards appear: OnShowPlayerCard
            // is called right away only when it is not 0.
            if (compCardsRes.GameResult.Length > 0 && compCardsRes.GameResult[0].winNoticeType == 0)
            {
                isCommonWin = true;
            }
            mStepIndex = 0;
            if (isCommonWin)
            {
                mStepIndex = 0;
                mNextToThingTime = Time.time + 1.5f;
            }
            else
            {
                if (OnShowPlayerCard != null)
                {
                    OnShowPlayerCard(mResultData);
                }
            }
            // Whichever branch ran, the first pot is shown four seconds after this call.
            mNextToThingTime = Time.time + 4f;
            mIsDoTing = true;
        }

        void Update()
        {
            // For example, with two pots set at time 0, pot 0 shows at about 4 s with the win
            // sound, pot 1 at about 8 s with isLastOne true, and the end step runs at about 12 s.
            if (mIsDoTing && mNextToThingTime < Time.time)
            {
                mStepIndex++;
                mNextToThingTime = Time.time + 4f;
                if (mStepIndex - 1 < mResultData.GameResult.Length)
                {
                    if (OnShowPot != null)
                    {
                        if (mStepIndex - 1 == 0)
                        {
                            PlayWinSound();
                        }
                        OnShowPot(mResultData.GameResult[mStepIndex - 1], mStepIndex - 1 == mResultData.GameResult.Length - 1);

                    }
                }
                else
                {
                    // The jackpot win and the final chip counts are handled only when OnEnd is
                    // assigned; either way, playback stops.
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

        void ProcessJackpotWin()
        {
            Debug.LogError("processJactPotWin" + mResultData.AllJackpotWinRes);
            if (mResultData.AllJackpotWinRes != null)
            {
                // Only the first jackpot entry that matches the master chair is passed to
                // OnShowJackPotWin.
                int masterChairId = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
                for (int i = 0; i < mResultData.AllJackpotWinRes.Length; i++)
                {
                    if (masterChairId == mResultData.AllJackpotWinRes[i].CharId)
                    {
                        if (OnShowJackPotWin != null)
                        {
                            OnShowJackPotWin(mResultData.AllJackpotWinRes[i]);
                        }
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// When playback is still running and a handler exists, the final chip counts are applied
        /// here, so skipping the animation does not skip them.
        /// </summary>
        public void Stop()
        {
            if (mIsDoTing && OnSetFinalJetton != null)
            {
                OnSetFinalJetton(mResultData.AllPlayerCmpRes);
            }
            mIsDoTing = false;
        }
        /// <summary>
        /// 声音
        /// </summary>
        private void PlayWinSound()
        {
            // The big-win sound plays if any jackpot entry for LobbyManager's mChairId reaches
            // mBigWinCount. A winJetton of 150000 plays DOMINO_BIG_WIN, while 99999 plays
            // DOMINO_WIN.
            bool isHaveBigWin = false;

            if (mResultData.AllJackpotWinRes != null)
            foreach (var item in mResultData.AllJackpotWinRes)
            {
                if (item.CharId == LMMonoSingleton<LobbyManager>.GetInstance().mChairId)
                {
                    if (item.winJetton >= mBigWinCount)
                    {
                        isHaveBigWin = true;
                    }
                }
            }

            if (isHaveBigWin)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BIG_WIN));
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_WIN));
            }
        }
    }
}
