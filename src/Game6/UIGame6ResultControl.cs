/*
 * Plays out a round result as a timed sequence driven by Update. SetResultData stores the server
 * result and sums every win kind into AllWin. If new cards must be dealt, it starts the card
 * animation and delays the reveal by the number of new cards times TWEEN_SHOWCARD_TIME. Each time
 * mNextToThingTime passes, Update performs one step: show the cards, then announce jackpot, full,
 * murni, shadow or plain wins in that priority. Each amount is zeroed once announced, so the next
 * step moves on. A last step shows the save prompt or plays the lose sound.
 */
using Poker7Proto;
using UnityEngine;

namespace Game6
{
	public class UIGame6ResultControl : MonoBehaviour
	{
		public delegate void ShowDelegate(int[] card, int[] keyCard);

		public delegate void MurniDelegate(long winValue, int cardType, long winJetton);

		public delegate void VoidDelegate();

		public delegate void WinDelegate(long winValue);

		public delegate void OnlyWDelegate(long winValue, int cardType);

		public delegate void JappyDelegate(int start, int end, long winValue);

		public UIGame6ResultControl.ShowDelegate OnShowCard;

		public UIGame6ResultControl.MurniDelegate mMurniWin;

		public UIGame6ResultControl.JappyDelegate mJpWin;

		public UIGame6ResultControl.WinDelegate mFullWin;

		public UIGame6ResultControl.OnlyWDelegate mOnlyWin;

		public UIGame6ResultControl.WinDelegate mShadowWin;

		private SC_SUBS_COMP_CARDS_RES mResultData;

		private UIGame6Root mGameRoot;

		/// <summary>
		/// Time at which Update runs its next step.
		/// </summary>
		private float mNextToThingTime = -1f;

		private bool mIsDoTing;

		/// <summary>
		/// Set once the jackpot step runs; it keeps ShowSave from being called at the end.
		/// </summary>
		private bool mIsJappyWin;

		private int mStepIndex;

		private long mBigWinCount = 100000L;

		private long AllWin;

		private long JattenWin;

		private bool IsNotWait;

		private bool isDirectWin = true;

		/// <summary>
		/// Win fields of compCardsRes are zeroed later by Update as each step runs, so the passed
		/// object is consumed by the sequence.
		/// </summary>
		public void SetResultData(SC_SUBS_COMP_CARDS_RES compCardsRes, UIGame6Root uiGameRoot, bool isNotWait = false)
		{
			this.mResultData = compCardsRes;
			this.mGameRoot = uiGameRoot;
			this.IsNotWait = false;
			this.isDirectWin = true;
			this.AllWin = compCardsRes.nowPlayer.winJetton + compCardsRes.nowPlayer.fullWin + compCardsRes.nowPlayer.jpWin + compCardsRes.nowPlayer.murniWin + compCardsRes.nowPlayer.shadowWin;
			this.JattenWin = compCardsRes.nowPlayer.winJetton;
			this.mStepIndex = 0;
			// No cards on screen yet, so all are dealt. For example, 7 cards wait 7 ×
			// TWEEN_SHOWCARD_TIME before the reveal step.
			if (uiGameRoot.CurCard == null && compCardsRes.cardList != null)
			{
				MonoBehaviour.print("执行1");
				this.isDirectWin = false;
				uiGameRoot.ShowCardAnimation(6f, compCardsRes.cardList);
				this.mNextToThingTime = Time.time + (float)compCardsRes.cardList.Length * UIGame6Config.TWEEN_SHOWCARD_TIME;
			}
			else if (compCardsRes.cardList != null && compCardsRes.cardList.Length > uiGameRoot.CurCard.Length)
			{
				// Some cards are already shown, so only the new ones are timed. For example, 5
				// shown and 7 arriving wait 2 × TWEEN_SHOWCARD_TIME.
				MonoBehaviour.print("执行2" + Time.time);
				this.mNextToThingTime = Time.time + (float)(compCardsRes.cardList.Length - uiGameRoot.CurCard.Length) * UIGame6Config.TWEEN_SHOWCARD_TIME;
				this.isDirectWin = false;
				uiGameRoot.ShowCardAnimation(6f, compCardsRes.cardList);
			}
			// Nothing new to deal, so the cards are shown now and the first win step runs one
			// second later.
			if (this.isDirectWin)
			{
				if (this.OnShowCard != null)
				{
					MonoBehaviour.print("执行3");
					this.OnShowCard(this.mResultData.cardList, this.mResultData.ShowKeyCard);
				}
				this.mStepIndex = 0;
				this.mNextToThingTime = Time.time + 1f;
			}
			this.mIsDoTing = true;
			this.mIsJappyWin = false;
			// With isNotWait, the first step fires on the next frame; later steps still wait a
			// second because IsNotWait was cleared above.
			this.mNextToThingTime = ((!isNotWait) ? this.mNextToThingTime : 0f);
		}

		private void Update()
		{
			// Every step pushes the next one a second out. A result whose cards are not yet shown
			// spends this step on OnShowCard.
			if (this.mIsDoTing && this.mNextToThingTime < Time.time)
			{
				this.mStepIndex++;
				this.mNextToThingTime = Time.time + 1f;
				if (!this.isDirectWin)
				{
					this.isDirectWin = true;
					if (this.OnShowCard != null)
					{
						this.OnShowCard(this.mResultData.cardList, this.mResultData.ShowKeyCard);
					}
					this.mStepIndex = 0;
					MonoBehaviour.print("select" + Time.time);
				}
				else if (this.mResultData.nowPlayer.jpWin > 0L)
				{
					if (this.mJpWin != null)
					{
						// The jackpot callback gets winJetton added in, and both amounts are
						// zeroed. The plain-win step is therefore skipped, and the sequence ends
						// in the final branch without ShowSave.
						this.mJpWin(this.mResultData.cardType, this.mResultData.jPCardType, this.mResultData.nowPlayer.jpWin + this.mResultData.nowPlayer.winJetton);
					}
					this.mResultData.nowPlayer.jpWin = 0L;
					this.mResultData.nowPlayer.winJetton = 0L;
					this.mIsJappyWin = true;
				}
				else if (this.mResultData.nowPlayer.fullWin > 0L)
				{
					if (this.mFullWin != null)
					{
						this.mFullWin(this.mResultData.nowPlayer.fullWin);
					}
					this.mResultData.nowPlayer.fullWin = 0L;
				}
				else if (this.mResultData.nowPlayer.murniWin > 0L)
				{
					if (this.mMurniWin != null)
					{
						this.mMurniWin(this.mResultData.nowPlayer.murniWin, this.mResultData.cardType, this.mResultData.nowPlayer.winJetton);
					}
					this.mResultData.nowPlayer.murniWin = 0L;
				}
				else if (this.mResultData.nowPlayer.shadowWin > 0L)
				{
					if (this.mShadowWin != null)
					{
						this.mShadowWin(this.mResultData.nowPlayer.shadowWin);
					}
					this.mResultData.nowPlayer.shadowWin = 0L;
					this.mNextToThingTime = Time.time + 1f;
				}
				else if (this.mResultData.nowPlayer.winJetton > 0L)
				{
					if (this.mOnlyWin != null)
					{
						MonoBehaviour.print("only win");
						this.mOnlyWin(this.mResultData.nowPlayer.winJetton, this.mResultData.cardType);
					}
					// The save prompt appears only when something was won and no jackpot step ran.
					if (this.AllWin > 0L && !this.mIsJappyWin)
					{
						this.mGameRoot.ShowSave();
					}
					this.mIsDoTing = false;
				}
				else
				{
					if (this.AllWin > 0L)
					{
						if (!this.mIsJappyWin)
						{
							this.mGameRoot.ShowSave();
						}
					}
					else
					{
						// Every win amount was zero from the start, so the round counts as lost.
						LMMonoSingleton<global::SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_LOSE));
					}
					MonoBehaviour.print("not win");
					this.mIsDoTing = false;
				}
				this.mNextToThingTime = ((!this.IsNotWait) ? this.mNextToThingTime : 0f);
			}
		}

		public void Stop()
		{
		}
	}
}
