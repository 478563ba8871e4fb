/*
 * Shows a chat panel with two tabs: one holds emoji and common-phrase buttons, the other a
 * scrolling log of game moves. OpenChatPage checks a LoginManager flag to decide whether the chat
 * tab is offered, sets the toggles and keeps a reference to the caller's move list. It then builds
 * one item per emoji and phrase from LobbyManager, slides the panel in with DOTween and syncs
 * which tab content is visible. Element 0 of the shared move list is a status string, and Update
 * re-renders the log whenever it reads "UnDone", writing "Done" back. Closing slides the panel out
 * before popping it, while picking an emoji or phrase pops it at once and sends the chat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FenbeNex;
using DG.Tweening;
using System;

namespace Game5
{
	public class UIGame5ChatPage : MonoBehaviour {
		/// <summary>
		/// Suit symbols, indexed 0 to 3.
		/// </summary>
		public static string[] CARD_TYPE_SHOW = new string[]{"♦","♥","♣","♠"};

		[SerializeField]
       
        private Image           mRootImage;
		[SerializeField]
		private Button          mCloseButton;
		[SerializeField]
		private Button          mCloseMask;
		
        [SerializeField]
		private GameObject      mEmotionRootObj;
		[SerializeField]
		private GameObject          mEmotionPrefabObj;

		[SerializeField]
		private GameObject      mShorMsgRootObj;
		[SerializeField]
		private GameObject          mShorMsgPrefabObj;

		[SerializeField]
		private GameObject mChatTransFather;
		[SerializeField]
		private GameObject mGameMoveTransFather;

		[SerializeField]
		private Toggle    mTapBarChat;
		[SerializeField]
		private Toggle    mTapBarGameMove;

		[SerializeField]
		private Text      mGameMoveText;

		[SerializeField]
		private ScrollRect mGameMoveScroll;

		/// <summary>
		/// Move entries as last rendered, in display order; its count before clearing tells
		/// AddTextValue how many were already written to the text.
		/// </summary>
		private List<string> mShowContentList = new List<string>();
		[SerializeField]
		private Sprite[] mEmojItemSprite;

		[SerializeField]
		private GameObject[] selectLine;

		[SerializeField]
		private GameObject mShugang;

		[SerializeField]
		private GameObject mOnlyChatText;

		/// <summary>
		/// Caller-owned list: index 0 is the enMoveListChange status string and move entries start
		/// at index 1; once it has more than 190 elements, index 190 is parsed as an integer start
		/// index.
		/// </summary>
		private List<string>  mOriginalGameMoveList;
		/// <summary>
		/// Amount by which the text is taller than the scroll view; positive only when the text
		/// overflows.
		/// </summary>
		private float         mGameMoveTextHeight;
		/// <summary>
		/// Compared by ToString name against mOriginalGameMoveList[0], so the stored strings must
		/// be exactly "UnDone" or "Done".
		/// </summary>
		public enum enMoveListChange{
			UnDone = 0,
			Done = 1,
		}
		// Use this for initialization
		void Start () {

		}
		
		void Update()  {	
			
			// Polls the shared flag every frame; mOriginalGameMoveList is only assigned in
			// OpenChatPage, so that call must come before the page updates.
			if(mOriginalGameMoveList[0] == enMoveListChange.UnDone.ToString()){
			
				UpdateSetGameMoveContent();
			}
		}
		
		void OnDestroy()
		{
            mRootImage = null;
			mCloseButton = null;
			mCloseMask = null;
			mEmotionRootObj = null;
			mEmotionPrefabObj = null;
			mShorMsgRootObj = null;
			mShorMsgPrefabObj = null;

			mTapBarChat = null;
			mTapBarGameMove = null;
			mGameMoveText = null;

		}
		void  OnEnable()
		{	
			// The close button and mask listeners added here are removed in OnDisable, so
			// re-enabling does not stack duplicate close handlers.
			mCloseMask.onClick.AddListener (HandleCloseEvent);
			mCloseButton.onClick.AddListener (HandleCloseEvent);
			mTapBarChat.onValueChanged.AddListener (OnTapBarValueChanged);

		}
		
		void  OnDisable() {

			mCloseMask.onClick.RemoveListener (HandleCloseEvent);
			mCloseButton.onClick.RemoveListener (HandleCloseEvent);
		}

		public void OnTapBarValueChanged(bool isSelect)
		{
		
			// Index of this page among its parent's children; 1 - selectIndex only addresses the
			// other page when there are exactly two siblings at indices 0 and 1.
			int selectIndex = gameObject.transform.GetSiblingIndex ();
			//传入未选择的东西
			transform.parent.GetChild (1 - selectIndex).SendMessage ("SetTapContentShow");
			// SendMessage calls SetTapContentShow by name, private or not, on the other sibling so
			// both pages reflect the toggle, then this page refreshes itself.
			SetTapContentShow ();
		}
		private void SetTapContentShow()
		{
		
			// The selectLine markers are only switched when mOnlyChatText is hidden; in
			// chat-disabled mode OpenChatPage leaves both lines on.
			if (mTapBarChat.isOn) {

                UIGame5Root.GetInstance().ChatPageIsChat(true);
				mChatTransFather.gameObject.SetActive (true);
				mGameMoveTransFather.gameObject.SetActive (false);
				if (!mOnlyChatText.activeSelf) {

					selectLine [0].SetActive (false);
					selectLine [1].SetActive (true);
				}

			} else {

                UIGame5Root.GetInstance().ChatPageIsChat(false);
                mChatTransFather.gameObject.SetActive (false);
				// Normalized position 0 scrolls to the bottom, the end of the move log.
				mGameMoveTransFather.gameObject.SetActive (true);

				//移动到最底下
				mGameMoveScroll.verticalNormalizedPosition = 0f;
				if(!mOnlyChatText.activeSelf){
					selectLine [0].SetActive (true);
					selectLine [1].SetActive (false);
				}

			}
		
		}

		private  void   UpdateSetGameMoveContent(bool isCheck = true)
		{
				// Marks the shared list as rendered before rebuilding, so Update does not redo the
				// work next frame; isCheck is not read.
				mOriginalGameMoveList[0] = enMoveListChange.Done.ToString();
				AddTextValue();
				ChangeTextPosition ();
		}

		private void AddTextValue ()
		{

			// Count from the previous render, used as the first index to append while the log is
			// short.
			int beginIndex = mShowContentList.Count;
			mShowContentList.Clear ();


			string movesText = string.Empty;
			int endIndex = 0;

			// Short list: copy every entry from index 1, then append to the text only those at or
			// past beginIndex. Example: 5 entries shown before and 9 elements now, so entries 1–8
			// are copied and show-list indices 5–7 (original 6–8) are appended.
			if (mOriginalGameMoveList.Count <= 190) {

				//从1开始的
				for (int i = 1; i < mOriginalGameMoveList.Count; i ++ ) {
					mShowContentList.Add (mOriginalGameMoveList[i]);
				}

				endIndex = mShowContentList.Count;

			} else {


				// Long list: element 190 gives the start index m; entries m..190 are copied, then
				// 1..m-1, giving 190 entries. Example: m = 50 yields 141 entries from 50–190
				// followed by 49 from 1–49.
				int movelistIndex = int.Parse (mOriginalGameMoveList [190]);

				for (int i = movelistIndex; i <= 190; i ++ ) {
					mShowContentList.Add (mOriginalGameMoveList[i]);
				}
			
				for(int j = 1;j < movelistIndex;j ++)
				{
					mShowContentList.Add (mOriginalGameMoveList[j]);
				}
				// The reordered list is written in full, replacing the text rather than appending.
				beginIndex = 0;
				endIndex = 190;
			}


			#region
			for (int i = beginIndex; i < endIndex; i ++ ) {
				
				movesText += mShowContentList [i] + "\n";

			}

			if (mOriginalGameMoveList.Count <= 190) {
			
				mGameMoveText.text += movesText;
			
			} else {
			
				mGameMoveText.text = movesText;
			}
			
			#endregion
		}


		/// <summary>
		/// Fits the text rect height to its content, then shifts it so its top aligns with the
		/// scroll view when it overflows. Example: preferred height 900 in a 600-high scroll view
		/// gives mGameMoveTextHeight 300 and a local y of 300; no shift when the text fits.
		/// </summary>
		private void ChangeTextPosition() {
			
			//设置文本的大小
			mGameMoveText.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (mGameMoveText.gameObject.GetComponent<RectTransform> ().sizeDelta.x, mGameMoveText.preferredHeight);
			
			float gameMoveTextPreferredHeight = mGameMoveText.preferredHeight;
			float fatherRectTransformHeight = mGameMoveScroll.gameObject.GetComponent<RectTransform> ().sizeDelta.y;
			
			mGameMoveTextHeight = gameMoveTextPreferredHeight - fatherRectTransformHeight;
			//移动到最顶端  值为正
			if (mGameMoveTextHeight > 0) {
				
				mGameMoveText.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (mGameMoveText.gameObject.GetComponent<RectTransform> ().localPosition.x, mGameMoveTextHeight);
			}
			
		}
		
		
		public  void  OpenChatPage(List<string> moveLists, bool isChat)
		{
			// When chat is not allowed, the chat toggle, mShugang and the move toggle are hidden,
			// both select lines are shown and the move log is forced on.
			if (!LMMonoSingleton<LoginManager> .GetInstance().GetIsShowChatGame5 ()) {
				isChat = false;
				mTapBarChat.gameObject.SetActive(false);
				mShugang.SetActive(false);
				selectLine [0].SetActive (true);
				selectLine [1].SetActive (true);
				mOnlyChatText.SetActive (true);
				mTapBarGameMove.gameObject.SetActive(false);
			}
			else {
				mShugang.SetActive(true);
				mOnlyChatText.SetActive (false);
				mTapBarGameMove.gameObject.SetActive(true);
			}

			
			if(isChat){
				mTapBarChat.isOn = true;
				mTapBarGameMove.isOn = false;
			}else{
				mTapBarChat.isOn = false;
				mTapBarGameMove.isOn = true;
			}
			
			// Keeps the caller's list by reference so later changes to element 0 reach Update; the
			// render right after happens whatever that element holds.
			mOriginalGameMoveList = moveLists;
			UpdateSetGameMoveContent (false);


			//表情
			List<ChatEmojItem> chatEmojList = LMMonoSingleton<LobbyManager> .GetInstance ().GetAllChatEmojList ("4");
			
			// One item per emoji entry is instantiated under mEmotionRootObj; repeated calls add
			// further items without removing earlier ones.
			for (int i = 0; i < chatEmojList.Count; i ++ ) {
				
				
				GameObject newObj = GameObject.Instantiate (mEmotionPrefabObj);
				
				if (newObj != null) {
					
					newObj.transform.SetParent (mEmotionRootObj.transform);
					newObj.transform.localScale = new Vector3 (1f, 1f, 1f);
					newObj.transform.localPosition = Vector3.zero;
					
					
					UIGame5ChatEmotionItem newEmotionItem = newObj.GetComponent<UIGame5ChatEmotionItem> ();
					
					if (newEmotionItem != null) {
						
						// Each item gets this page as mFather along with its data and the shared
						// sprite array.
						newEmotionItem.mFather = this;
						newEmotionItem.SetDisplay (chatEmojList [i],mEmojItemSprite);
					}
				}
			}

			//常用语的
			List<ChatCommonItem> chatCommonItem = LMMonoSingleton<LobbyManager> .GetInstance ().GetAllChatCommonList ("4");
			for (int i = 0; i < chatCommonItem.Count; i ++ ) {
				
				GameObject newObj = GameObject.Instantiate (mShorMsgPrefabObj);
				
				if (newObj != null) {
					
					newObj.transform.SetParent (mShorMsgRootObj.transform);
					newObj.transform.localScale = new Vector3 (1f, 1f, 1f);
					newObj.transform.localPosition = Vector3.zero;
					
					
					UIGame5ChatShortMsgItem newShortMsg = newObj.GetComponent<UIGame5ChatShortMsgItem> ();
					
					if (newShortMsg != null) {
						
						newShortMsg.mFather = this;
						newShortMsg.SetDisplay (chatCommonItem [i]);
					}
				}
			}
			

			// The name suffix chooses the slide axis: a name ending in v, in any case, slides
			// vertically to y 244, otherwise horizontally to x -358, each over 0.4 s after a 0.1 s
			// delay with OutBack easing.
			if (this.gameObject.name.ToLower().EndsWith("v"))
			{
				mRootImage.rectTransform.DOAnchorPosY(244, 0.4f,false)
					.SetDelay(0.1f)
					.SetEase(Ease.OutBack)
					.OnComplete(()=>{});	
			}
			else
			{
				mRootImage.rectTransform.DOAnchorPosX(-358, 0.4f,false)   
					.SetDelay(0.1f)
					.SetEase(Ease.OutBack)
					.OnComplete(()=>{});
			}

			
			// Runs last so panel and select-line visibility match the toggle states set above.
			SetTapContentShow ();
		}
		
		
		private void HandleCloseEvent()
		{
			
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
			
			// Slides the opposite way from the open tween and pops the page only when the slide
			// completes.
			if (this.gameObject.name.ToLower().EndsWith("v"))
			{
				mRootImage.rectTransform.DOAnchorPosY(-244, 0.4f,false)   
					.SetEase(Ease.OutBack)
					.OnComplete(()=>{UGUITools.Pop(UGUITools.S_GAME5_CHATPAGE);});
			}
			else
			{
				mRootImage.rectTransform.DOAnchorPosX(-778, 0.25f,false)   
					.SetEase(Ease.OutBack)
					.OnComplete(()=>{UGUITools.Pop(UGUITools.S_GAME5_CHATPAGE);});
			}
			
		}


		public  void HandleEmotionEvent(GameObject obj, string content)
		{
			// Pops the page immediately, without a close tween, then sends the content with the
			// first argument true; the phrase handler below does the same with false and no sound.
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));

			UGUITools.Pop(UGUITools.S_GAME5_CHATPAGE);
			LMMonoSingleton<LobbyManager>.GetInstance().SendChat( true, content);
		}

		public  void HandleShortMsgEvent(GameObject obj, string content)
		{
			UGUITools.Pop(UGUITools.S_GAME5_CHATPAGE);
			LMMonoSingleton<LobbyManager>.GetInstance().SendChat(false, content);
		}
	}

}
