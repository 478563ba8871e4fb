/*
 * Shows a slide-in panel with two tabs, chat and a log of game moves, and sends the emoji or short
 * message the player picks. OpenChatPage stores the caller's move list and builds the move text.
 * It also adds one item per emoji and per common message, slides the root in and picks a tab.
 * While slot 0 of that list reads UnDone, Update rebuilds the text and marks it Done, so anyone
 * holding the same list can ask for a refresh. Closing or sending pops the page through
 * UGUIHelper.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FenbeNex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointChatPage : MonoBehaviour
	{
		private void Start()
		{
		}

		private void Update()
		{
			// Update indexes the stored list, so OpenChatPage must have supplied one first; the
			// flag is compared as the enum name string.
			if (this.mOriginalGameMoveList[0] == UIPointChatPage.enMoveListChange.UnDone.ToString())
			{
				this.UpdateSetGameMoveContent(true);
			}
		}

		private void OnDestroy()
		{
			this.mRootImage = null;
			this.mCloseButton = null;
			this.mCloseMask = null;
			this.mEmotionRootObj = null;
			this.mEmotionPrefabObj = null;
			this.mShorMsgRootObj = null;
			this.mShorMsgPrefabObj = null;
			this.mTapBarChat = null;
			this.mTapBarGameMove = null;
			this.mGameMoveText = null;
		}

		private void OnEnable()
		{
			this.mCloseMask.onClick.AddListener(new UnityAction(this.HandleCloseEvent));
			this.mCloseButton.onClick.AddListener(new UnityAction(this.HandleCloseEvent));
			this.mTapBarChat.onValueChanged.AddListener(new UnityAction<bool>(this.OnTapBarValueChanged));
		}

		private void OnDisable()
		{
			this.mCloseMask.onClick.RemoveListener(new UnityAction(this.HandleCloseEvent));
			this.mCloseButton.onClick.RemoveListener(new UnityAction(this.HandleCloseEvent));
			this.mTapBarChat.onValueChanged.RemoveListener(new UnityAction<bool>(this.OnTapBarValueChanged));
		}

		public void OnTapBarValueChanged(bool isSelect)
		{
			// Assumes this page and one sibling sit at indices 0 and 1 under the same parent, so
			// index 0 targets child 1 and the reverse. SendMessage reaches the other page's
			// private SetTapContentShow by name, so both pages refresh.
			int siblingIndex = base.gameObject.transform.GetSiblingIndex();
			base.transform.parent.GetChild(1 - siblingIndex).SendMessage("SetTapContentShow");
			this.SetTapContentShow();
		}

		private void SetTapContentShow()
		{
			// The chat toggle alone picks the panel. The select lines are swapped only while
			// mOnlyChatText is hidden; otherwise OpenChatPage has already switched both on.
			if (this.mTapBarChat.isOn)
			{
				RootForIxlaRio.GetInstance().ChatPageIsChat(true);
				this.mChatTransFather.gameObject.SetActive(true);
				this.mGameMoveTransFather.gameObject.SetActive(false);
				if (!this.mOnlyChatText.activeSelf)
				{
					this.selectLine[0].SetActive(false);
					this.selectLine[1].SetActive(true);
				}
			}
			else
			{
				RootForIxlaRio.GetInstance().ChatPageIsChat(false);
				this.mChatTransFather.gameObject.SetActive(false);
				this.mGameMoveTransFather.gameObject.SetActive(true);
				// A vertical normalized position of 0 is the bottom, so the newest moves are in
				// view when the tab opens.
				this.mGameMoveScroll.verticalNormalizedPosition = 0f;
				if (!this.mOnlyChatText.activeSelf)
				{
					this.selectLine[0].SetActive(true);
					this.selectLine[1].SetActive(false);
				}
			}
		}

		private void UpdateSetGameMoveContent(bool isCheck = true)
		{
			// Setting slot 0 to Done first keeps Update from rebuilding again on the next frame.
			this.mOriginalGameMoveList[0] = UIPointChatPage.enMoveListChange.Done.ToString();
			this.AddTextValue();
			this.ChangeTextPosition();
		}

		private void AddTextValue()
		{
			// The show list's previous size is how many lines the text already holds, so the short
			// branch appends only later lines. Example: 5 lines shown before and the list now
			// holds the flag plus 7 lines, so entries 5 and 6 are appended.
			int count = this.mShowContentList.Count;
			this.mShowContentList.Clear();
			int endIndex = 0;
			if (this.mOriginalGameMoveList.Count <= 190)
			{
				for (int i = 1; i < this.mOriginalGameMoveList.Count; i++)
				{
					this.mShowContentList.Add(this.mOriginalGameMoveList[i]);
				}
				endIndex = this.mShowContentList.Count;
			}
			else
			{
				// Past 190 entries, slot 190 is parsed as the start of a ring. Slots from that
				// start through 190, then 1 up to it, give 190 lines, and the whole text is
				// replaced. Example: a start of 50 gives slots 50–190, then 1–49.
				int ringStart = int.Parse(this.mOriginalGameMoveList[190]);
				for (int j = ringStart; j <= 190; j++)
				{
					this.mShowContentList.Add(this.mOriginalGameMoveList[j]);
				}
				for (int k = 1; k < ringStart; k++)
				{
					this.mShowContentList.Add(this.mOriginalGameMoveList[k]);
				}
				count = 0;
				endIndex = 190;
			}
			string newLines = string.Empty;
			for (int l = count; l < endIndex; l++)
			{
				newLines = newLines + this.mShowContentList[l] + "\n";
			}
			if (this.mOriginalGameMoveList.Count <= 190)
			{
				this.mGameMoveText.text += newLines;
			}
			else
			{
				this.mGameMoveText.text = newLines;
			}
		}

		private void ChangeTextPosition()
		{
			// Sizes the text rect to its preferred height, then lifts it by the overflow over the
			// scroll view. Example: 800 in a 500-high view puts the text at y = 300, while 400
			// leaves it in place.
			this.mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(this.mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, this.mGameMoveText.preferredHeight);
			float preferredHeight = this.mGameMoveText.preferredHeight;
			float y = this.mGameMoveScroll.GetComponent<RectTransform>().sizeDelta.y;
			this.mGameMoveTextHeight = preferredHeight - y;
			if (this.mGameMoveTextHeight > 0f)
			{
				this.mGameMoveText.GetComponent<RectTransform>().localPosition = new Vector3(this.mGameMoveText.GetComponent<RectTransform>().localPosition.x, this.mGameMoveTextHeight);
			}
		}

		public void OpenChatPage(List<string> moveLists, bool isChat)
		{
			// If the login manager says no, the page is forced to the moves tab and both toggles
			// and mShugang are hidden, with mOnlyChatText shown instead.
			if (!LMMonoSingleton<LoginManager>.GetInstance().GetIsShowChatGame5())
			{
				isChat = false;
				this.mTapBarChat.gameObject.SetActive(false);
				this.mShugang.SetActive(false);
				this.selectLine[0].SetActive(true);
				this.selectLine[1].SetActive(true);
				this.mOnlyChatText.SetActive(true);
				this.mTapBarGameMove.gameObject.SetActive(false);
			}
			else
			{
				this.mShugang.SetActive(true);
				this.mOnlyChatText.SetActive(false);
				this.mTapBarGameMove.gameObject.SetActive(true);
			}
			if (isChat)
			{
				this.mTapBarChat.isOn = true;
				this.mTapBarGameMove.isOn = false;
			}
			else
			{
				this.mTapBarChat.isOn = false;
				this.mTapBarGameMove.isOn = true;
			}
			// The list is kept by reference, so the caller's later writes, including setting slot
			// 0 back to UnDone, reach Update.
			this.mOriginalGameMoveList = moveLists;
			this.UpdateSetGameMoveContent(false);
			List<ChatEmojItem> allChatEmojList = LMMonoSingleton<LobbyManager>.GetInstance().GetAllChatEmojList("4");
			// One item per entry returned for key "4", each given the sprite array and a
			// back-reference in mFather.
			for (int i = 0; i < allChatEmojList.Count; i++)
			{
				GameObject emotionObj = UnityEngine.Object.Instantiate<GameObject>(this.mEmotionPrefabObj);
				if (emotionObj != null)
				{
					emotionObj.transform.SetParent(this.mEmotionRootObj.transform);
					emotionObj.transform.localScale = new Vector3(1f, 1f, 1f);
					emotionObj.transform.localPosition = Vector3.zero;
					UIPointChatEmotionItem emotionItem = emotionObj.GetComponent<UIPointChatEmotionItem>();
					if (emotionItem != null)
					{
						emotionItem.mFather = this;
						emotionItem.SetDisplay(allChatEmojList[i], this.mEmojItemSprite);
					}
				}
			}
			List<ChatCommonItem> allChatCommonList = LMMonoSingleton<LobbyManager>.GetInstance().GetAllChatCommonList("4");
			for (int j = 0; j < allChatCommonList.Count; j++)
			{
				GameObject shortMsgObj = UnityEngine.Object.Instantiate<GameObject>(this.mShorMsgPrefabObj);
				if (shortMsgObj != null)
				{
					shortMsgObj.transform.SetParent(this.mShorMsgRootObj.transform);
					shortMsgObj.transform.localScale = new Vector3(1f, 1f, 1f);
					shortMsgObj.transform.localPosition = Vector3.zero;
					UIPointChatShortMsgItem shortMsgItem = shortMsgObj.GetComponent<UIPointChatShortMsgItem>();
					if (shortMsgItem != null)
					{
						shortMsgItem.mFather = this;
						shortMsgItem.SetDisplay(allChatCommonList[j]);
					}
				}
			}
			// A name ending in v, in any case, slides the root along Y, and any other name slides
			// it along X. Either way the anchor moves to 0 over 0.4 s after a 0.1 s delay.
			if (base.gameObject.name.ToLower().EndsWith("v"))
			{
				ShortcutExtensions46.DOAnchorPosY(this.mRootImage.rectTransform, 0f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
				{
				});
			}
			else
			{
				ShortcutExtensions46.DOAnchorPosX(this.mRootImage.rectTransform, 0f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
				{
				});
			}
			this.SetTapContentShow();
		}

		private void HandleCloseEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
			// The slide-out target is minus the root's width for the v layout and minus its height
			// otherwise. The page is popped only when the tween completes.
			float x = this.mRootImage.rectTransform.sizeDelta.x;
			float y = this.mRootImage.rectTransform.sizeDelta.y;
			if (base.gameObject.name.ToLower().EndsWith("v"))
			{
				ShortcutExtensions46.DOAnchorPosY(this.mRootImage.rectTransform, -x, 0.4f, false).SetEase(Ease.OutQuad).OnComplete(delegate
				{
					UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CHATPAGE);
				});
			}
			else
			{
				ShortcutExtensions46.DOAnchorPosX(this.mRootImage.rectTransform, -y, 0.25f, false).SetEase(Ease.OutQuad).OnComplete(delegate
				{
					UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CHATPAGE);
				});
			}
		}

		public void HandleEmotionEvent(GameObject obj, string content)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
			// The page is popped before the chat is sent, and true marks an emoji.
			// HandleShortMsgEvent sends false and plays no sound.
			UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CHATPAGE);
			LMMonoSingleton<LobbyManager>.GetInstance().SendChat(true, content);
		}

		public void HandleShortMsgEvent(GameObject obj, string content)
		{
			UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_CHATPAGE);
			LMMonoSingleton<LobbyManager>.GetInstance().SendChat(false, content);
		}

		public static string[] CARD_TYPE_SHOW = new string[]
		{
			"♦",
			"♥",
			"♣",
			"♠"
		};

		[SerializeField]
		private Image mRootImage;

		[SerializeField]
		private Button mCloseButton;

		[SerializeField]
		private Button mCloseMask;

		[SerializeField]
		private GameObject mEmotionRootObj;

		[SerializeField]
		private GameObject mEmotionPrefabObj;

		[SerializeField]
		private GameObject mShorMsgRootObj;

		[SerializeField]
		private GameObject mShorMsgPrefabObj;

		[SerializeField]
		private GameObject mChatTransFather;

		[SerializeField]
		private GameObject mGameMoveTransFather;

		[SerializeField]
		private Toggle mTapBarChat;

		[SerializeField]
		private Toggle mTapBarGameMove;

		[SerializeField]
		private Text mGameMoveText;

		[SerializeField]
		private ScrollRect mGameMoveScroll;

		[SerializeField]
		private Sprite[] mEmojItemSprite;

		[SerializeField]
		private GameObject[] selectLine;

		[SerializeField]
		private GameObject mShugang;

		[SerializeField]
		private GameObject mOnlyChatText;

		/// <summary>
		/// Slot 0 holds an enMoveListChange name and later slots hold move lines. Once the list
		/// passes 190 entries, slot 190 is read as the ring start.
		/// </summary>
		private List<string> mOriginalGameMoveList;

		/// <summary>
		/// Holds the lines from the last rebuild in display order, and its size drives the append
		/// in AddTextValue.
		/// </summary>
		private List<string> mShowContentList = new List<string>();

		private float mGameMoveTextHeight;

		public enum enMoveListChange
		{
			UnDone,
			Done
		}
	}
}
