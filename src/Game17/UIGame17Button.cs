/*
 * Binds the slot game's on-screen buttons to UIGame17Root.Instance, and exposes methods that
 * switch those buttons' visibility, interactability and labels. MyStart is not a Unity message, so
 * no click does anything until it has been called. It registers a handler on each assigned button
 * and skips unassigned ones, and OnDestroy unregisters them. Most handlers play a click sound and
 * forward to the root, and several do nothing unless the root reports IsMyPlayNow. The bet menu is
 * rebuilt from an array of stakes into _BetMenuButtons, and _spinTurnTW holds the spin icon's
 * running tween so the next spin-button update can stop it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
	internal sealed class UIGame17Button : MonoBehaviour
	{
		[SerializeField]
		private Button m_LeaveButton;

		[SerializeField]
		private Button m_MusicButton;

		[SerializeField]
		private Button m_BankButton;

		[SerializeField]
		private Button m_RefreshButton;

		[Header("Main Game")]
		[SerializeField]
		private Button m_GambleButton;

		[SerializeField]
		private Button m_BetAddButton;

		[SerializeField]
		private Button m_BetCutButton;

		[SerializeField]
		private Button m_BetMenuButton;

		[SerializeField]
		private Button m_AutoButton;

		[SerializeField]
		private Button m_Auto50Button;

		[SerializeField]
		private Button m_Auto100Button;

		[SerializeField]
		private Button m_Auto200Button;

		[SerializeField]
		private Button m_Auto500Button;

		[SerializeField]
		private Button m_AutoStartButton;

		[SerializeField]
		private Button m_AutoStopButton;

		[SerializeField]
		private Button m_SpinButton;

		[SerializeField]
		private Button m_FreeGameButton;

		[SerializeField]
		private GameObject m_BetMenuRoot;

		[SerializeField]
		private GameObject m_BetMenuButtonPrefab;

		[Header("Auto")]
		[SerializeField]
		private GameObject m_AutoRootGo;

		[Header("Bet")]
		[SerializeField]
		private GameObject m_BetRootGo;

		[Header("Rule")]
		[SerializeField]
		private Button m_RuleOpenButton;

		[Header("Special")]
		[SerializeField]
		private Button m_SpecialForSkipAniButton;

		/// <summary>
		/// Tween that rotates the spin button's auto icon; SetSpinButton keeps it here so it can
		/// kill it before starting another.
		/// </summary>
		private Tweener _spinTurnTW;

		/// <summary>
		/// Buttons built by SetBetMenuShow, indexed by stake position; null after a clear or when
		/// the menu has no stakes.
		/// </summary>
		private Button[] _BetMenuButtons;

		internal void MyStart()
		{
			if (m_BetRootGo != null)
			{
				m_BetRootGo.SetActive(false);
			}
			if (m_MusicButton != null)
			{
				// SetMusicButtonShow takes a mute flag, so the button starts in the muted look
				// when background music is not playing.
				SetMusicButtonShow(!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying());
				m_MusicButton.onClick.AddListener(HandleMusicButtonClick);
			}
			if (m_BankButton != null)
			{
				m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().GetIsShowCashier());
				m_BankButton.gameObject.SetActive(!LMMonoSingleton<LoginManager>.GetInstance().IsShowStore);
				m_BankButton.onClick.AddListener(HandleBankButtonClick);
			}
			if (m_RefreshButton != null)
			{
				m_RefreshButton.onClick.AddListener(HandleRefreshButtonClick);
			}
			if (m_LeaveButton != null)
			{
				m_LeaveButton.onClick.AddListener(HandleLeaveClick);
			}
			if (m_GambleButton != null)
			{
				m_GambleButton.onClick.AddListener(HandleGambleClick);
			}
			if (m_BetAddButton != null)
			{
				// The lambda passes the step sign: +1 here and -1 for the cut button both go
				// through SendBetAdd.
				m_BetAddButton.onClick.AddListener(delegate
				{
					HandleBetAddClick(1);
				});
			}
			if (m_BetCutButton != null)
			{
				m_BetCutButton.onClick.AddListener(delegate
				{
					HandleBetAddClick(-1);
				});
			}
			if (m_BetMenuButton != null)
			{
				m_BetMenuButton.onClick.AddListener(HandleBetMenuButtonClick);
			}
			if (m_SpinButton != null)
			{
				m_SpinButton.onClick.AddListener(HandleSpinClick);
			}
			if (m_FreeGameButton != null)
			{
				m_FreeGameButton.onClick.AddListener(HandleFreeGameClick);
			}
			if (m_AutoButton != null)
			{
				m_AutoButton.onClick.AddListener(HandleAutoButtonClick);
			}
			// Each preset button fixes its count in a lambda, so all four share
			// HandleAutoSetClick.
			if (m_Auto50Button != null)
			{
				m_Auto50Button.onClick.AddListener(delegate
				{
					HandleAutoSetClick(50);
				});
			}
			if (m_Auto100Button != null)
			{
				m_Auto100Button.onClick.AddListener(delegate
				{
					HandleAutoSetClick(100);
				});
			}
			if (m_Auto200Button != null)
			{
				m_Auto200Button.onClick.AddListener(delegate
				{
					HandleAutoSetClick(200);
				});
			}
			if (m_Auto500Button != null)
			{
				m_Auto500Button.onClick.AddListener(delegate
				{
					HandleAutoSetClick(500);
				});
			}
			if (m_AutoStartButton != null)
			{
				m_AutoStartButton.onClick.AddListener(HandleAutoTimeRestart);
			}
			if (m_AutoStopButton != null)
			{
				m_AutoStopButton.onClick.AddListener(HandleAutoTimeStop);
			}
			if (m_RuleOpenButton != null)
			{
				m_RuleOpenButton.onClick.AddListener(HandleRuleOpenButtonClick);
			}
			if (m_SpecialForSkipAniButton != null)
			{
				m_SpecialForSkipAniButton.onClick.AddListener(HandleSpecialButtonAtSceneClick);
			}
		}

		/// <summary>
		/// Method-group handlers are removed by passing the same delegate. Lambda handlers have no
		/// kept reference, so those buttons use RemoveAllListeners, which clears every listener
		/// added at runtime.
		/// </summary>
		private void OnDestroy()
		{
			if (m_LeaveButton != null)
			{
				m_LeaveButton.onClick.RemoveListener(HandleLeaveClick);
			}
			if (m_MusicButton != null)
			{
				m_MusicButton.onClick.RemoveListener(HandleMusicButtonClick);
			}
			if (m_BankButton != null)
			{
				m_BankButton.onClick.RemoveListener(HandleBankButtonClick);
			}
			if (m_GambleButton != null)
			{
				m_GambleButton.onClick.RemoveListener(HandleGambleClick);
			}
			if (m_BetAddButton != null)
			{
				m_BetAddButton.onClick.RemoveAllListeners();
			}
			if (m_BetCutButton != null)
			{
				m_BetCutButton.onClick.RemoveAllListeners();
			}
			if (m_BetMenuButton != null)
			{
				m_BetMenuButton.onClick.RemoveAllListeners();
			}
			if (m_SpinButton != null)
			{
				m_SpinButton.onClick.RemoveAllListeners();
			}
			if (m_FreeGameButton != null)
			{
				m_FreeGameButton.onClick.RemoveAllListeners();
			}
			if (m_AutoButton != null)
			{
				m_AutoButton.onClick.RemoveAllListeners();
			}
			if (m_Auto50Button != null)
			{
				m_Auto50Button.onClick.RemoveAllListeners();
			}
			if (m_Auto100Button != null)
			{
				m_Auto100Button.onClick.RemoveAllListeners();
			}
			if (m_Auto200Button != null)
			{
				m_Auto200Button.onClick.RemoveAllListeners();
			}
			if (m_Auto500Button != null)
			{
				m_Auto500Button.onClick.RemoveAllListeners();
			}
			if (m_AutoStartButton != null)
			{
				m_AutoStartButton.onClick.RemoveAllListeners();
			}
			if (m_AutoStopButton != null)
			{
				m_AutoStopButton.onClick.RemoveAllListeners();
			}
			if (m_RuleOpenButton != null)
			{
				m_RuleOpenButton.onClick.RemoveAllListeners();
			}
			if (m_SpecialForSkipAniButton != null)
			{
				m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
			}
		}

		/// <summary>
		/// When the root exists and CanOpenGame is false, the button is hidden whatever isShow
		/// asks. With no root instance, isShow is applied as given.
		/// </summary>
		internal void SetGambleButtonStatus(bool isShow)
		{
			if (UIGame17Root.Instance != null && !UIGame17Root.Instance.CanOpenGame)
			{
				isShow = false;
			}
			if (m_GambleButton != null)
			{
				m_GambleButton.gameObject.SetActive(isShow);
			}
		}

		/// <summary>
		/// Destroys the previous stake buttons, then builds one per stake from the prefab under
		/// m_BetMenuRoot. A null or empty array, or no prefab, leaves the menu empty and
		/// _BetMenuButtons null.
		/// </summary>
		internal void SetBetMenuShow(int[] betArry)
		{
			ClearAllBetMenuButton();
			if (betArry != null && betArry.Length != 0 && !(m_BetMenuButtonPrefab == null))
			{
				_BetMenuButtons = new Button[betArry.Length];
				// The loop runs from the last stake to the first. Sibling index is Length - betIndex,
				// so with 3 stakes: betIndex 2 gets index 1, betIndex 1 gets 2 and betIndex 0 gets 3.
				for (int betIndex = betArry.Length - 1; betIndex >= 0; betIndex--)
				{
					// Copy for the closure: a for loop shares one variable, so capturing betIndex
					// would give every button its value after the loop ends, -1.
					int index = betIndex;
					GameObject buttonObj = UnityEngine.Object.Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
					buttonObj.name = betIndex.ToString();
					buttonObj.SetActive(true);
					buttonObj.transform.localScale = Vector3.one;
					buttonObj.transform.SetSiblingIndex(betArry.Length - betIndex);
					Button button = buttonObj.GetComponent<Button>();
					if (button == null)
					{
						UnityEngine.Object.Destroy(button);
						continue;
					}
					button.onClick.AddListener(delegate
					{
						HandleBetChange(index);
					});
					// Stakes are shown divided by ten, so a stake of 25 is labelled 2.5 and a
					// stake of 50 is labelled 5.
					button.GetComponentInChildren<Text>().text = (betArry[betIndex] / 10f).ToString();
					// Stored by stake index, not build order, so _BetMenuButtons[0] is the button
					// for betArry[0].
					_BetMenuButtons[betIndex] = button;
				}
			}
		}

		/// <summary>
		/// Enables the bet cut, add and menu buttons together; SetBetCanNotChange disables the same
		/// three.
		/// </summary>
		internal void SetBetCanChange()
		{
			SetBetChangeStatus(true);
		}

		internal void SetBetCanNotChange()
		{
			SetBetChangeStatus(false);
		}

		/// <summary>
		/// Bank and refresh are shown only while isMyPlayNow is true, and are hidden together
		/// otherwise.
		/// </summary>
		internal void SetBankAndRefreshStatue(bool isMyPlayNow)
		{
			if (m_BankButton != null)
			{
				m_BankButton.gameObject.SetActive(isMyPlayNow);
			}
			if (m_RefreshButton != null)
			{
				m_RefreshButton.gameObject.SetActive(isMyPlayNow);
			}
		}

		/// <summary>
		/// Out-of-range indexes are ignored; a valid one is turned into a name from
		/// UIGame17Config._WILD_NAME_ before sending.
		/// </summary>
		private void HandleChoiceDragonClick(int index)
		{
			if (index >= 0 && index < UIGame17Config._WILD_NAME_.Length)
			{
				UIGame17Root.Instance.SendChoiceDragon(UIGame17Config._WILD_NAME_[index]);
			}
		}

		private void HandleLeaveClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.ShowTuichuBox();
		}

		/// <summary>
		/// Toggles from the sound manager's actual state rather than a stored flag, then updates
		/// the icon to match the new state.
		/// </summary>
		private void HandleMusicButtonClick()
		{
			if (LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
			{
				LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
				SetMusicButtonShow(true);
			}
			else
			{
				LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
				SetMusicButtonShow(false);
			}
		}

		private void HandleBankButtonClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Config.OpenBankPage(true);
		}

		private void HandleRefreshButtonClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.SendRefreshBalanceReq();
		}

		/// <summary>
		/// Gamble, free-game and the scene skip button do nothing, not even the click sound, unless
		/// the root reports IsMyPlayNow.
		/// </summary>
		private void HandleGambleClick()
		{
			if (UIGame17Root.Instance.IsMyPlayNow)
			{
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
				UIGame17Root.Instance.SendGambleStart();
			}
		}

		private void HandleBetAddClick(int betCount)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.SendBetAdd(betCount);
		}

		/// <summary>
		/// No click sound here, unlike the other handlers; the index is the stake position captured
		/// in SetBetMenuShow.
		/// </summary>
		private void HandleBetChange(int index)
		{
			UIGame17Root.Instance.SendBetChange(index);
		}

		private void HandleAutoSetClick(int autoTimes)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.SendAutoTimes(autoTimes);
		}

		/// <summary>
		/// The spin sound plays only when SendGameStart returns true, so a refused start stays
		/// silent.
		/// </summary>
		private void HandleSpinClick()
		{
			if (UIGame17Root.Instance.SendGameStart())
			{
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK_SPIN));
			}
		}

		private void HandleFreeGameClick()
		{
			if (UIGame17Root.Instance.IsMyPlayNow)
			{
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
				UIGame17Root.Instance.HandleFreeGameButtonClick();
			}
		}

		private void HandleAutoTimeStop()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.StopAutoTime();
		}

		private void HandleAutoTimeRestart()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.RestartAutoTimeWithSetButton();
		}

		private void HandleAutoButtonClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.PasumeAutoTimeForButton();
		}

		/// <summary>
		/// If the root's CheckForChangeBet refuses, the menu is closed silently; otherwise a click
		/// sound plays and the menu toggles open or shut.
		/// </summary>
		private void HandleBetMenuButtonClick()
		{
			if (m_BetRootGo != null)
			{
				if (!UIGame17Root.Instance.CheckForChangeBet())
				{
					m_BetRootGo.SetActive(false);
					return;
				}
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
				if (m_BetRootGo.activeSelf)
				{
					m_BetRootGo.SetActive(false);
				}
				else
				{
					m_BetRootGo.SetActive(true);
				}
			}
		}

		private void HandleRuleOpenButtonClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
			UIGame17Root.Instance.OpenRulePage();
		}

		private void HandleSpecialButtonAtSceneClick()
		{
			if (UIGame17Root.Instance.IsMyPlayNow)
			{
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CLICK));
				UIGame17Root.Instance.HandleSpinSortClick();
			}
		}

		/// <summary>
		/// Updates the spin button first, then the auto controls, from the same auto state.
		/// </summary>
		internal void SetAutoStatus(bool isAuto, int autoTime, bool isTurnIcon)
		{
			SetSpinButton(isAuto, autoTime, isTurnIcon);
			SetAutoButton(isAuto, autoTime);
		}

		/// <summary>
		/// Toggles the auto menu; isMustHide true always closes it, whatever its current state.
		/// </summary>
		internal void SerAutoMenuStatus(bool isMustHide = false)
		{
			if (m_AutoRootGo != null)
			{
				if (m_AutoRootGo.activeSelf || isMustHide)
				{
					m_AutoRootGo.SetActive(false);
				}
				else
				{
					m_AutoRootGo.SetActive(true);
				}
			}
		}

		internal void HideBetMenu()
		{
			if (m_BetRootGo != null)
			{
				m_BetRootGo.SetActive(false);
			}
		}

		/// <summary>
		/// Child 0 is the sound-on image and child 1 the muted image, and each call enables one and
		/// disables the other. A missing child or button throws, and the exception is caught and
		/// logged.
		/// </summary>
		internal void SetMusicButtonShow(bool isMuteNow)
		{
			try
			{
				m_MusicButton.transform.GetChild(0).GetComponent<Image>().enabled = !isMuteNow;
				m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = isMuteNow;
			}
			catch (Exception ex)
			{
				Debug.LogError("change mute button image error ." + ex.Message);
			}
		}

		internal void SetBetMenuButtonShow(bool isShow)
		{
			if (m_BetMenuButton != null)
			{
				m_BetMenuButton.gameObject.SetActive(isShow);
			}
		}

		/// <summary>
		/// Shows the image_mask overlay and blocks clicks. If the child is missing, the exception
		/// is logged and interactable is left unchanged, since it is set after the Find.
		/// </summary>
		internal void SetSpinButtonGray()
		{
			if (!(m_SpinButton != null))
			{
				return;
			}
			try
			{
				m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
				m_SpinButton.interactable = false;
			}
			catch (Exception ex)
			{
				Debug.Log("spin button gray error !!!" + ex.Message);
			}
		}

		/// <summary>
		/// Reverse of SetSpinButtonGray: hides image_mask and allows clicks again.
		/// </summary>
		internal void SetSpinButtonNormal()
		{
			if (!(m_SpinButton != null))
			{
				return;
			}
			try
			{
				m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
				m_SpinButton.interactable = true;
			}
			catch (Exception ex)
			{
				Debug.Log("spin button gray error !!!" + ex.Message);
			}
		}

		private void SetSpinButton(bool isAuto, int auto, bool needAni)
		{
			try
			{
				if (_spinTurnTW != null)
				{
					// Kill(true) completes the old rotation before removing it, so the icon ends
					// at its final angle instead of stopping midway.
					_spinTurnTW.Kill(true);
					_spinTurnTW = null;
				}
				// A count of zero cancels auto mode here. Negative counts keep isAuto as passed,
				// though they still show the plain label below.
				if (auto == 0)
				{
					isAuto = false;
				}
				// With auto 3 the count text shows "3" with its icon; with auto 0 or less only
				// text_des is shown.
				m_SpinButton.transform.Find("text_des").gameObject.SetActive(auto <= 0);
				m_SpinButton.transform.Find("text_auto").gameObject.SetActive(auto > 0);
				m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(auto > 0);
				m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = auto.ToString();
				// Grey while auto-spinning or while the root reports IsWhirlingNow. For example,
				// isAuto true with auto 0 was turned false above, so the button is grey only if
				// whirling.
				if (isAuto || UIGame17Root.Instance.IsWhirlingNow)
				{
					SetSpinButtonGray();
				}
				else
				{
					SetSpinButtonNormal();
				}
				// Disabling the Button component stops clicks, separately from the interactable
				// flag set by the gray and normal methods.
				m_SpinButton.enabled = !isAuto;
				if (needAni)
				{
					// The new tween is kept so the next call can end it first.
					_spinTurnTW = UIGame17Config.DoTransfromTurnATurnZ(m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
				}
			}
			catch (Exception ex)
			{
				// Any Find that returns null lands here; steps that ran before the failure stay
				// applied.
				Debug.LogError("set spain button error! " + ex.Message);
			}
		}

		/// <summary>
		/// Stop and restart are shown only with a positive count, and the restart label shows the
		/// count in brackets: autoTime 37 gives "(37)". While isAuto is true, the auto button shows
		/// the localized stop text.
		/// </summary>
		private void SetAutoButton(bool isAuto, int autoTime = 0)
		{
			try
			{
				m_AutoStopButton.gameObject.SetActive(autoTime > 0);
				m_AutoStartButton.gameObject.SetActive(autoTime > 0);
				m_AutoStartButton.transform.Find("text_unknow").GetComponent<Text>().text = "(" + autoTime + ")";
				m_AutoButton.GetComponentInChildren<Text>().text = ((!isAuto) ? LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_AUTO) : LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_BUTTON_STOP));
			}
			catch (Exception ex)
			{
				Debug.LogError("set auto button error! " + ex.Message);
			}
		}

		private void ClearAllBetMenuButton()
		{
			// Collects every active Button under the menu root and destroys their objects. Built
			// stakes are always active, since SetBetMenuShow needs an active root to find their
			// Text. Destroy takes effect at the end of the frame.
			_BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
			if (_BetMenuButtons != null)
			{
				for (int i = 0; i < _BetMenuButtons.Length; i++)
				{
					UnityEngine.Object.Destroy(_BetMenuButtons[i].gameObject);
				}
			}
			_BetMenuButtons = null;
		}

		/// <summary>
		/// The three bet controls always share one interactable state; any unassigned one is
		/// skipped.
		/// </summary>
		private void SetBetChangeStatus(bool canWork)
		{
			if (m_BetMenuButton != null)
			{
				m_BetMenuButton.interactable = canWork;
			}
			if (m_BetCutButton != null)
			{
				m_BetCutButton.interactable = canWork;
			}
			if (m_BetAddButton != null)
			{
				m_BetAddButton.interactable = canWork;
			}
		}
	}
}
