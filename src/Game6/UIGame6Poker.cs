/*
 * Drives a seven-slot poker hand display in which every slot has a face image, a mask image that
 * shows the card back, and a parent object that may carry a flip Animator. SetHandCard turns card
 * codes into sprites and records them in mCurHandCard. GetPokerFromServer and ShowPokerAni then
 * decide which slots show faces and which stay masked, based on how many cards arrived.
 * ShowCardAni2 and SelectWinCard are returned as coroutines for the caller to run: one deals new
 * cards one at a time, the other greys every slot except the winning cards. Only one reveal
 * coroutine is tracked, in mCardAniCor, and StopCardAnimator cancels it and resets rotations
 * before a new reveal starts.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	public class UIGame6Poker : MonoBehaviour
	{
		/// <summary>
		/// Face images for the card slots, indexed in parallel with mPokerMaskImg and
		/// mPokerGrayImg; the code addresses slot 6 directly, so at least seven entries are needed.
		/// </summary>
		[SerializeField]
		private Image[] mPokerHandImg;

		/// <summary>
		/// Card-back overlays, one per slot, turned on to hide a face and off to reveal it.
		/// </summary>
		[SerializeField]
		private Image[] mPokerMaskImg;

		[SerializeField]
		private Image[] mPokerGrayImg;

		[SerializeField]
		private Image mLogoImg;

		[SerializeField]
		private Image mWinImg;

		[SerializeField]
		private Image mFulImg;

		[SerializeField]
		private Sprite mDefaultPokerImg;

		/// <summary>
		/// Chooses how a card code becomes a sprite: CARD uses UIGame6Config.GetPokerSprite, while
		/// other types go through UIGame6Root.GetSprotCardSpt (in ShowCardAni2, only SPROT does).
		/// </summary>
		[SerializeField]
		private UIGame6Root.enGameType mCurGameType;

		private List<Animator> mTweenLst;

		private Coroutine mCardAniCor;

		/// <summary>
		/// Card codes currently laid out, in slot order. SelectWinCard maps winning codes back to
		/// slots through IndexOf, and ShowCardAni2 starts dealing at its Count. Init creates the
		/// list, so it must run before either of them.
		/// </summary>
		private List<int> mCurHandCard;

		private bool mIsShouldHideThreeCard = true;

		/// <summary>
		/// Tint given to non-winning faces in SelectWinCard; SetAllCardWhite puts white back.
		/// </summary>
		private Color colorCardGray = new Color(0.49019608f, 0.49019608f, 0.49019608f, 1f);

		private void Start()
		{
		}

		private void OnDestroy()
		{
			this.mPokerHandImg = null;
			this.mDefaultPokerImg = null;
			this.mCurHandCard = null;
			this.mWinImg = null;
			this.mFulImg = null;
			if (this.mTweenLst != null)
			{
				this.mTweenLst.Clear();
				this.mTweenLst = null;
			}
			if (this.mCardAniCor != null)
			{
				base.StopCoroutine(this.mCardAniCor);
				this.mCardAniCor = null;
			}
		}

		/// <summary>
		/// Flips the given slots one after another. For each slot it finds the child named by the
		/// slot index, plays its "Card&lt;n&gt;" state at double speed and waits 0.6 s. It then
		/// disables the Animator and snaps face and mask rotation to zero, so the static face
		/// replaces the animated pose. For example, {0, 2} takes about 1.2 s.
		/// </summary>
		private IEnumerator ENShowHandCard(params int[] cardIndex)
		{
			int i = 0;
			while (i < cardIndex.Length)
			{
				// Needs child objects named by the slot number ("0" to "6") directly under this
				// transform, each carrying an Animator.
				Animator tempAni = base.transform.Find(cardIndex[i] + string.Empty).GetComponent<Animator>();
				tempAni.enabled = true;
				tempAni.SetBool("HideCard", false);
				tempAni.Play("Card" + cardIndex[i], 0, 0f);
				tempAni.speed = 2f;
				this.mTweenLst.Add(tempAni);
				LMMonoSingleton<global::SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARD_FLIPPING));
				yield return new WaitForSeconds(0.6f);
				tempAni.enabled = false;
				this.mPokerHandImg[cardIndex[i]].gameObject.transform.localEulerAngles = Vector3.zero;
				this.mPokerMaskImg[cardIndex[i]].gameObject.transform.localEulerAngles = Vector3.zero;
				this.mPokerMaskImg[cardIndex[i]].gameObject.SetActive(false);
				this.mPokerHandImg[cardIndex[i]].gameObject.SetActive(true);
				i++;
			}
		}

		/// <summary>
		/// Reveals slots 6, 1 and 3 in that order, waiting TWEEN_SHOWCARD_TIME between each, then
		/// clears mCardAniCor so a later StopCardAnimator has nothing left to stop.
		/// </summary>
		private IEnumerator ENShowLastCard()
		{
			this.mPokerHandImg[6].gameObject.SetActive(true);
			this.mPokerMaskImg[6].gameObject.SetActive(false);
			yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
			this.mPokerHandImg[1].gameObject.SetActive(true);
			this.mPokerMaskImg[1].gameObject.SetActive(false);
			yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
			this.mPokerHandImg[3].gameObject.SetActive(true);
			this.mPokerMaskImg[3].gameObject.SetActive(false);
			this.mCardAniCor = null;
		}

		private void InitCardRoatate()
		{
			for (int i = 0; i < this.mPokerHandImg.Length; i++)
			{
				this.mPokerHandImg[i].transform.localEulerAngles = Vector3.zero;
				this.mPokerMaskImg[i].transform.localEulerAngles = Vector3.zero;
			}
		}

		/// <summary>
		/// Cancels the reveal coroutine and disables every slot Animator so none keeps driving the
		/// transforms, then zeroes the rotations. Without this, a flip interrupted partway would
		/// leave cards tilted.
		/// </summary>
		public void StopCardAnimator()
		{
			if (this.mCardAniCor != null)
			{
				base.StopCoroutine(this.mCardAniCor);
				this.mCardAniCor = null;
			}
			for (int i = 0; i < this.mPokerHandImg.Length; i++)
			{
				Animator animator = this.mPokerHandImg[i].transform.parent.GetComponent<Animator>();
				if (animator != null)
				{
					animator.enabled = false;
				}
			}
			this.InitCardRoatate();
		}

		/// <summary>
		/// Starts a fresh hand record, stops any flip, lays out the given cards (unanimated by
		/// default) and clears any win greying.
		/// </summary>
		public void Init(int[] pokers = null, bool isShowAni = false)
		{
			this.mCurHandCard = new List<int>();
			this.StopCardAnimator();
			this.GetPokerFromServer(pokers, isShowAni);
			this.SetAllCardWhite();
		}

		/// <summary>
		/// Decides face-up slots by card count. Three cards: mask all seven, then reveal 0 and 2.
		/// Five: show 0 and 2, mask 1, 3, 4, 5 and 6, then reveal 4. Six: show 0, 2 and 4, then
		/// reveal 5. Seven: show 0, 2, 4 and 5 and leave 1, 3 and 6 untouched. Any other non-null
		/// count masks everything. Slots 1, 3 and 6 stay face down until ShowLastThreeCard.
		/// </summary>
		public void GetPokerFromServer(int[] pokers, bool isPlayAni = true)
		{
			this.ShowLogo(false);
			this.SetHandCard(pokers);
			if (pokers != null)
			{
				if (pokers.Length == 3)
				{
					this.HideHandCard(new int[]
					{
						0,
						1,
						2,
						3,
						4,
						5,
						6
					});
					this.ShowHandCard(isPlayAni, new int[]
					{
						0,
						2
					});
				}
				else
				{
					if (pokers.Length == 5)
					{
						this.ShowHandCard(false, new int[]
						{
							0,
							2
						});
						// Slot 4 is masked first, so its reveal below starts from the card back.
						this.HideHandCard(new int[]
						{
							1,
							3,
							4,
							5,
							6
						});
						this.ShowHandCard(isPlayAni, new int[]
						{
							4
						});
						return;
					}
					if (pokers.Length == 6)
					{
						this.ShowHandCard(false, new int[]
						{
							0,
							2,
							4
						});
						this.HideHandCard(new int[]
						{
							1,
							3,
							5,
							6
						});
						this.ShowHandCard(isPlayAni, new int[]
						{
							5
						});
						return;
					}
					if (pokers.Length == 7)
					{
						this.ShowHandCard(false, new int[]
						{
							0,
							2,
							4,
							5
						});
						return;
					}
					this.HideHandCard(new int[]
					{
						0,
						1,
						2,
						3,
						4,
						5,
						6
					});
				}
			}
		}

		/// <summary>
		/// Touches only the newest slot (index Length − 1), showing it masked when it is the 2nd or
		/// 4th card and face up otherwise. For example, four cards leave slot 3 shown under its
		/// mask.
		/// </summary>
		public void ShowPokerAni(int[] pokers)
		{
			this.ShowLogo(false);
			this.SetHandCard(pokers);
			if (pokers != null)
			{
				if (pokers.Length > 0)
				{
					this.mPokerHandImg[pokers.Length - 1].gameObject.SetActive(true);
					if (pokers.Length == 2 || pokers.Length == 4)
					{
						this.mPokerMaskImg[pokers.Length - 1].gameObject.SetActive(true);
					}
					else
					{
						this.mPokerMaskImg[pokers.Length - 1].gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Deals only the cards beyond mCurHandCard.Count, one every 1/speed seconds, keeping slots
		/// 1 and 3 masked. It then records pokers as the hand and calls atc. For example, with 2
		/// cards held, 5 arriving and speed 2, slots 2, 3 and 4 are dealt 0.5 s apart.
		/// </summary>
		public IEnumerator ShowCardAni2(int[] pokers, float speed = 1f, Action atc = null)
		{
			this.ShowLogo(false);
			this.SetAllCardWhite();
			for (int i = 0; i < this.mPokerHandImg.Length; i++)
			{
				if (i == 1 || i == 3)
				{
					this.mPokerMaskImg[i].gameObject.SetActive(true);
				}
				else
				{
					this.mPokerMaskImg[i].gameObject.SetActive(false);
				}
			}
			// Slots beyond the new hand size are hidden completely, parent and all.
			for (int j = pokers.Length; j < this.mPokerHandImg.Length; j++)
			{
				this.mPokerHandImg[j].transform.parent.gameObject.SetActive(false);
			}
			int k = this.mCurHandCard.Count;
			while (k < pokers.Length)
			{
				this.mPokerHandImg[k].transform.parent.gameObject.SetActive(true);
				// A code of 0 is dealt face down, with only the card back and sound.
				if (pokers[k] == 0)
				{
					this.mPokerMaskImg[k].gameObject.SetActive(true);
					LMMonoSingleton<global::SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARD_DEALER));
					yield return new WaitForSeconds(1f / speed);
				}
				else
				{
					if (this.mCurGameType == UIGame6Root.enGameType.CARD)
					{
						Sprite pokerSprite = UIGame6Config.GetPokerSprite(pokers[k]);
						if (pokerSprite != null)
						{
							this.mPokerHandImg[k].sprite = pokerSprite;
							this.mPokerHandImg[k].gameObject.SetActive(true);
							if (k == 1 || k == 3)
							{
								this.mPokerMaskImg[k].gameObject.SetActive(true);
							}
							else
							{
								this.mPokerMaskImg[k].gameObject.SetActive(false);
							}
							LMMonoSingleton<global::SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARD_DEALER));
						}
					}
					else if (this.mCurGameType == UIGame6Root.enGameType.SPROT)
					{
						Sprite cardPattern;
						Sprite cardNum;
						Color cardNumColor;
						UIGame6Root.GetInstance().GetSprotCardSpt(pokers[k], out cardPattern, out cardNum, out cardNumColor);
						if (cardPattern != null)
						{
							this.mPokerHandImg[k].sprite = cardPattern;
							this.mPokerHandImg[k].gameObject.SetActive(true);
							// The number overlay is the second Image in the slot's hierarchy,
							// since index 0 is the face Image itself. With fewer than two images,
							// only the pattern sprite is set.
							if (this.mPokerHandImg[k].GetComponentsInChildren<Image>().Length >= 2)
							{
								if (cardNum != null)
								{
									this.mPokerHandImg[k].GetComponentsInChildren<Image>()[1].enabled = true;
									this.mPokerHandImg[k].GetComponentsInChildren<Image>()[1].sprite = cardNum;
									this.mPokerHandImg[k].GetComponentsInChildren<Image>()[1].color = cardNumColor;
								}
								else
								{
									this.mPokerHandImg[k].GetComponentsInChildren<Image>()[1].enabled = false;
								}
							}
							if (k == 1 || k == 3)
							{
								this.mPokerMaskImg[k].gameObject.SetActive(true);
							}
							else
							{
								this.mPokerMaskImg[k].gameObject.SetActive(false);
							}
							LMMonoSingleton<global::SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_CARD_DEALER));
						}
					}
					yield return new WaitForSeconds(1f / speed);
				}
				k++;
			}
			this.mCurHandCard.Clear();
			for (int l = 0; l < pokers.Length; l++)
			{
				this.mCurHandCard.Add(pokers[l]);
			}
			if (atc != null)
			{
				atc();
			}
			yield break;
		}

		/// <summary>
		/// After TWEEN_SELECT_WITE_TIME, greys every slot, then whitens each slot whose code
		/// matches a winning code. If there are more winning codes than held cards, it logs an
		/// error and greys nothing. A duplicated code only ever whitens its first matching slot.
		/// </summary>
		public IEnumerator SelectWinCard(int[] pokers)
		{
			yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WITE_TIME);
			if (pokers.Length > this.mCurHandCard.Count)
			{
				Debug.LogError("error win card from server");
			}
			else
			{
				for (int i = 0; i < this.mPokerHandImg.Length; i++)
				{
					this.mPokerHandImg[i].color = this.colorCardGray;
				}
				for (int j = 0; j < pokers.Length; j++)
				{
					int handIndex = this.mCurHandCard.IndexOf(pokers[j]);
					if (handIndex != -1)
					{
						this.mPokerHandImg[handIndex].color = Color.white;
					}
				}
			}
			yield break;
		}

		public void SetAllCardWhite()
		{
			for (int i = 0; i < this.mPokerHandImg.Length; i++)
			{
				this.mPokerHandImg[i].color = Color.white;
			}
		}

		/// <summary>
		/// Showing the logo also empties the slots through SetHandCard(null); the win and full-win
		/// banners are hidden either way.
		/// </summary>
		public void ShowLogo(bool isShow)
		{
			this.mLogoImg.gameObject.SetActive(isShow);
			if (isShow)
			{
				this.SetHandCard(null);
			}
			this.mWinImg.gameObject.SetActive(false);
			this.mFulImg.gameObject.SetActive(false);
		}

		public void ShowWinImg()
		{
			this.mWinImg.gameObject.SetActive(true);
		}

		public void ShowFulWin()
		{
			this.mFulImg.gameObject.SetActive(true);
		}

		/// <summary>
		/// Stops any running flip first, so mCardAniCor only ever tracks one coroutine. Without
		/// animation, the slots simply drop their mask and show the face.
		/// </summary>
		public void ShowHandCard(bool isHaveAni = true, params int[] cardIndex)
		{
			this.StopCardAnimator();
			this.mTweenLst = (this.mTweenLst ?? new List<Animator>());
			if (isHaveAni)
			{
				this.mCardAniCor = base.StartCoroutine(this.ENShowHandCard(cardIndex));
			}
			else
			{
				for (int i = 0; i < cardIndex.Length; i++)
				{
					this.mPokerMaskImg[cardIndex[i]].gameObject.SetActive(false);
					this.mPokerHandImg[cardIndex[i]].gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Without animation, this reveals all seven slots at once rather than just 1, 3 and 6.
		/// </summary>
		public void ShowLastThreeCard(bool isHaveAni = true)
		{
			this.StopCardAnimator();
			if (isHaveAni)
			{
				this.mCardAniCor = base.StartCoroutine(this.ENShowLastCard());
			}
			else
			{
				for (int i = 0; i < this.mPokerHandImg.Length; i++)
				{
					this.mPokerMaskImg[i].gameObject.SetActive(false);
					this.mPokerHandImg[i].gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Only switches masks on; the face images underneath are left as they are.
		/// </summary>
		private void HideHandCard(params int[] cardIndex)
		{
			for (int i = 0; i < cardIndex.Length; i++)
			{
				this.mPokerMaskImg[cardIndex[i]].gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Sets sprites for the first pokers.Length slots, activates their parents, copies the
		/// codes into mCurHandCard, then hides the remaining slots. Mask state of dealt slots is
		/// left for the count-based callers. Passing null keeps mCurHandCard unchanged and hides
		/// all seven slots.
		/// </summary>
		public void SetHandCard(int[] pokers)
		{
			this.SetAllCardWhite();
			int shownCount = 0;
			if (pokers != null)
			{
				int i = 0;
				while (i < pokers.Length)
				{
					this.mPokerHandImg[i].transform.parent.gameObject.SetActive(true);
					if (this.mCurGameType == UIGame6Root.enGameType.CARD)
					{
						Sprite pokerSprite = UIGame6Config.GetPokerSprite(pokers[i]);
						if (pokerSprite != null)
						{
							this.mPokerHandImg[i].sprite = pokerSprite;
						}
					}
					else
					{
						Sprite cardPattern;
						Sprite cardNum;
						Color cardNumColor;
						UIGame6Root.GetInstance().GetSprotCardSpt(pokers[i], out cardPattern, out cardNum, out cardNumColor);
						if (cardPattern != null)
						{
							this.mPokerHandImg[i].sprite = cardPattern;
							if (this.mPokerHandImg[i].GetComponentsInChildren<Image>().Length >= 2)
							{
								if (cardNum != null)
								{
									this.mPokerHandImg[i].GetComponentsInChildren<Image>()[1].enabled = true;
									this.mPokerHandImg[i].GetComponentsInChildren<Image>()[1].sprite = cardNum;
									this.mPokerHandImg[i].GetComponentsInChildren<Image>()[1].color = cardNumColor;
								}
								else
								{
									this.mPokerHandImg[i].GetComponentsInChildren<Image>()[1].enabled = false;
								}
							}
						}
					}
					i++;
					shownCount = i;
				}
				this.mCurHandCard.Clear();
				for (int j = 0; j < pokers.Length; j++)
				{
					this.mCurHandCard.Add(pokers[j]);
				}
			}
			for (int k = shownCount; k < this.mPokerHandImg.Length; k++)
			{
				this.mPokerHandImg[k].transform.parent.gameObject.SetActive(false);
				// Among hidden slots, masks are cleared only at 1, 3 and 5; slots 0, 2, 4 and 6
				// keep whatever mask state they had.
				if (k % 2 != 0 || k == 5)
				{
					this.mPokerMaskImg[k].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// For every recorded card, puts the default back sprite on the mask and activates the face
		/// and its parent.
		/// </summary>
		private void SetCardMask()
		{
			if (this.mCurHandCard != null)
			{
				for (int i = 0; i < this.mCurHandCard.Count; i++)
				{
					this.mPokerMaskImg[i].gameObject.SetActive(true);
					this.mPokerMaskImg[i].sprite = this.mDefaultPokerImg;
					this.mPokerHandImg[i].gameObject.gameObject.SetActive(true);
					this.mPokerHandImg[i].gameObject.transform.parent.gameObject.SetActive(true);
				}
			}
		}
	}
}
