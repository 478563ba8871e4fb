/*
 * Runs a player's turn countdown as a fill on mCutTimeImage2 that grows from empty to full as time
 * runs out. PlayTimeCutDown converts the millisecond times into a back-dated start time and a
 * total in seconds, then arms the timer. Each frame, Update recomputes the fill from
 * Time.realtimeSinceStartup, recolours the image through UpdateImageColor, plays a time-out sound
 * once in the last three seconds, and hides the object when time is up. CloseAnimation stops the
 * countdown early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxlaRio
{
		public class UIPointPlayerTimeCutdown : MonoBehaviour
		{
				[SerializeField]
				private Image mCutTimeImage2;

				/// <summary>
				/// These colours are chosen by fill thresholds in UpdateImageColor and are static,
				/// so every instance shares them.
				/// </summary>
				private static Color redColor = new Color (229f / 255f, 77f / 255f, 77f / 255f, 1);
				private static Color yellowColor = new Color (234f / 255f, 222f / 255f, 62f / 255f, 1);
				private static Color blueColor = new Color (97f / 255f, 236f / 255f, 110f / 255f, 1);

				private float mStartChangeTime = 0;
				private float mTotalTime = 0;
				private bool mIsStartFillAmount = false;
				/// <summary>
				/// Set once the last-three-seconds sound has played, so it fires only once per
				/// countdown; PlayTimeCutDown resets it.
				/// </summary>
				private bool mIsPlayrLastThreeSound = false;
				private Coroutine mNoticCor = null;

				void Start ()
				{
				}

				void Update ()
				{
						if (mIsStartFillAmount) {
								// Real time is used, so the countdown is unaffected by
								// Time.timeScale.
								if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime) {
										mIsStartFillAmount = false;
										mCutTimeImage2.gameObject.SetActive (false);
										gameObject.SetActive (false);
								} else {
										// For example, a 10 s total started 7.5 s ago gives a fill
										// of 0.75, which is red.
										mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
										UpdateImageColor ();

										if (!mIsPlayrLastThreeSound) {
												if (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3) {
													// 最后3秒
													LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TIME_OUT));
														mIsPlayrLastThreeSound = true;
												}
										}
								}
						}
				}

				void OnDestroy ()
				{
						mCutTimeImage2 = null;
				}

				/// <summary>
				/// 开始倒计时动画
				/// </summary>
				/// <param name="iCurTime">I current time.</param>
				/// <param name="iTotalTime">I total time.</param>
				public void PlayTimeCutDown (int iCurTime, int iTotalTime)
				{
						// Back-dates the start so time already spent counts, which makes iCurTime
						// the remaining milliseconds. With iTotalTime 15000 and iCurTime 5000, the
						// start is now minus 10 s and the fill begins at 1 - 5000/15000 ≈ 0.67,
						// matching what Update computes.
						mStartChangeTime = Time.realtimeSinceStartup - ((iTotalTime - iCurTime) / 1000f);
						mTotalTime = iTotalTime / 1000f;
						gameObject.SetActive (true);
						mCutTimeImage2.gameObject.SetActive (true);
						mCutTimeImage2.fillAmount = 1 - ((float)iCurTime / (float)iTotalTime) * 1;
						UpdateImageColor ();
						mIsStartFillAmount = true;
						mIsPlayrLastThreeSound = false;
				}

				public void UpdateImageColor ()
				{
						// At 0.75 and above the colour is solid red. From 0.5 to 0.75 it is
						// yellow, blending to red from 0.625; 0.6875 gives (0.6875-0.625)*8 = 0.5.
						// Below 0.5 it is blueColor, blending to yellow from 0.25; 0.375 gives
						// 0.5.
						if (mCutTimeImage2.fillAmount >= 0.75f) {
								mCutTimeImage2.color = redColor;
						} else if (mCutTimeImage2.fillAmount >= 0.5f) {
								mCutTimeImage2.color = yellowColor;
								mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, mCutTimeImage2.fillAmount < 0.625f ? 0 : (mCutTimeImage2.fillAmount - 0.625f) * 8);
						} else {
								mCutTimeImage2.color = blueColor;
								mCutTimeImage2.color = Color.Lerp (blueColor, yellowColor, mCutTimeImage2.fillAmount < 0.25f ? 0 : (mCutTimeImage2.fillAmount - 0.25f) * 4);
						}
				}


				public void CloseAnimation ()
				{
						mIsStartFillAmount = false;
						// Kills any DOTween tweens on the image without completing them. Setting
						// the sound flag blocks the time-out sound, and clearing
						// mIsStartFillAmount stops Update from changing the fill.
						mCutTimeImage2.DOKill (false);
						mIsPlayrLastThreeSound = true;
						gameObject.SetActive (false);
						mStartChangeTime = -1f;
				}
		}
}
