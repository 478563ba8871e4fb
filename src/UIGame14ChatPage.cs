/*
 * Drives a chat page with two parallel layouts and keeps its move-history list in step with a live
 * queue. OpenChatPage takes the queue, builds emoji and quick-message buttons from the lobby
 * lists, slides the panels in and picks a tab. Every 10 frames, Update copies the queue into
 * mShowContentList when it has changed. It then redraws a window of rows from fixed pools of
 * pre-placed items, and shows the layout root that suits the screen orientation. Emoji and
 * quick-message clicks come back through HandleEmotionEvent and HandleShortMsgEvent, which close
 * the page and send the chat.
 */
using DG.Tweening;
using FenbeNex;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14ChatPage : MonoBehaviour
{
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
    private Button mTapBarChat;
    [SerializeField]
    private Button mTapBarGameMove;
    [SerializeField]
    private Text mGameMoveText;

    [SerializeField]
    private ScrollRect mGameMoveScroll;
    [SerializeField]
    private GameObject mHisObj;
    [SerializeField]
    private GameObject mPlayerRootObj;

    [SerializeField] private UIBig2GameMoveItem[] objItem;
    [SerializeField] private UIBig2CardItem[] cardItem;
        
    [SerializeField] private Scrollbar sBar;

    [SerializeField]
    private UnityEngine.Sprite[] mEmojItemSprite;

    /// <summary>
    /// The fields ending in S are a second copy of the same widgets. They use 110-unit rows and
    /// double-scale buttons, and every handler updates both copies together.
    /// </summary>
    [SerializeField]
    private Image mRootImageS;
    [SerializeField]
    private Button mCloseButtonS;
    [SerializeField]
    private Button mCloseMaskS;
    [SerializeField]
    private GameObject mEmotionRootObjS;
    [SerializeField]
    private GameObject mShorMsgRootObjS;
    [SerializeField]
    private GameObject mChatTransFatherS;
    [SerializeField]
    private GameObject mGameMoveTransFatherS;
    [SerializeField]
    private Button mTapBarChatS;
    [SerializeField]
    private Button mTapBarGameMoveS;
    [SerializeField]
    private Text mGameMoveTextS;

    [SerializeField]
    private ScrollRect mGameMoveScrollS;
    [SerializeField]
    private GameObject mHisObjS;
    [SerializeField]
    private GameObject mPlayerRootObjS;

    [SerializeField] private UIBig2GameMoveItem[] objItemS;
    [SerializeField] private UIBig2CardItem[] cardItemS;

    [SerializeField] private Scrollbar sBarS;

    /// <summary>
    /// Only one of these two roots is visible at a time. Update collapses the other to zero height
    /// instead of deactivating it.
    /// </summary>
    [SerializeField]
    private GameObject horizontalRoot;
    [SerializeField]
    private GameObject verticalRoot;

    /// <summary>
    /// Snapshot of mOriginalGameMoveList that the row writers index into. Entries containing "?"
    /// become card rows and all others become move rows.
    /// </summary>
    private List<string> mShowContentList = new List<string>();

    /// <summary>
    /// Rewritten by each Write* call to the y offset of the row it last placed, for example -210
    /// for row 3 in the 70-unit layout.
    /// </summary>
    private float startIdx = -70;

    /// <summary>
    /// Set alongside startIdx to that row's depth plus 100, for example 310 for row 3 in the
    /// 70-unit layout.
    /// </summary>
    private float maxHight = 400;

    public static int MAX_LENGTH = 90;

    private bool chatBtn;

    public enum enMoveListChange
    {
        UnDone = 0,
        Done = 1,
    }

    void Start()
    {

    }

    void Update()
    {
        // Refreshing the list and both row windows only every tenth frame keeps the pool scans and
        // string checks out of most frames.
        if (Time.frameCount % 10 == 0)
        {
            UpdateSetGameMoveContent();
            SetShowContentItem();
            SetShowContentItemS();
        }

        // Setting the Y scale to 0 hides a root visually while it and its listeners stay active.
        // This is why both layouts can be updated every pass.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3 (1,1,1);
            verticalRoot.transform.localScale = new Vector3 (1, 0, 1);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3 (1, 0, 1);
            verticalRoot.transform.localScale = new Vector3 (1, 1, 1);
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
        mRootImageS = null;
        mCloseButtonS = null;
        mCloseMaskS = null;
        mEmotionRootObjS = null;
        mShorMsgRootObjS = null;
        mTapBarChatS = null;
        mTapBarGameMoveS = null;
        mGameMoveTextS = null;
    }

    void OnEnable()
    {
        // Both layouts share the same handlers. OnDisable removes exactly these pairs, so enabling
        // the page again does not stack duplicate listeners.
        mCloseMask.onClick.AddListener(HandleCloseEvent);
        mCloseButton.onClick.AddListener(HandleCloseEvent);
        mTapBarChat.onClick.AddListener(ShowPlayerChat);
        mTapBarGameMove.onClick.AddListener(ShowGameMove);

        mCloseMaskS.onClick.AddListener(HandleCloseEvent);
        mCloseButtonS.onClick.AddListener(HandleCloseEvent);
        mTapBarChatS.onClick.AddListener(ShowPlayerChat);
        mTapBarGameMoveS.onClick.AddListener(ShowGameMove);
    }

    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(HandleCloseEvent);
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        mTapBarChat.onClick.RemoveListener(ShowPlayerChat);
        mTapBarGameMove.onClick.RemoveListener(ShowGameMove);

        mCloseMaskS.onClick.RemoveListener(HandleCloseEvent);
        mCloseButtonS.onClick.RemoveListener(HandleCloseEvent);
        mTapBarChatS.onClick.RemoveListener(ShowPlayerChat);
        mTapBarGameMoveS.onClick.RemoveListener(ShowGameMove);
    }

    public void ShowGameMove()//手动点击按钮
    {
        // The flag is kept in a field because HiddnBtnCheck reads it and OpenChatPage decides from
        // it which tab to open.
        chatBtn = false;
        mChatTransFather.gameObject.SetActive(false);
        mGameMoveTransFather.gameObject.SetActive(true);
        // A vertical normalized position of 0 is the bottom of a ScrollRect, so the history opens
        // at its newest end.
        mGameMoveScroll.verticalNormalizedPosition = 0;

        mChatTransFatherS.gameObject.SetActive(false);
        mGameMoveTransFatherS.gameObject.SetActive(true);
        mGameMoveScrollS.verticalNormalizedPosition = 0;

        HiddnBtnCheck(chatBtn);
    }

    void ShowPlayerChat()
    {
        chatBtn = true;
        mChatTransFather.gameObject.SetActive(true);
        mGameMoveTransFather.gameObject.SetActive(false);

        mChatTransFatherS.gameObject.SetActive(true);
        mGameMoveTransFatherS.gameObject.SetActive(false);

        HiddnBtnCheck(chatBtn);
    }

    void HiddnBtnCheck(bool isShow)
    {
        // Reports the active tab to the root controller, which reads the field, not the parameter.
        // Each tab button must have a child named Checkmark, because Find returns null otherwise.
        UIGame14Root.GetInstance().ChatPageIsChat(chatBtn);
        this.mTapBarChat.transform.Find("Checkmark").gameObject.SetActive(isShow);
        this.mTapBarChatS.transform.Find("Checkmark").gameObject.SetActive(isShow);
        this.mTapBarGameMove.transform.Find("Checkmark").gameObject.SetActive(!isShow);
        this.mTapBarGameMoveS.transform.Find("Checkmark").gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// Called with isCheck false, it always copies. With the default true, it copies only when the
    /// snapshot and the queue differ.
    /// </summary>
    void UpdateSetGameMoveContent(bool isCheck = true)
    {
        if (isCheck)
        {
            bool isNotEqul = false;
            // Any change in count marks the lists as different. When the counts match, the loop
            // decides by comparing the entries at index 0.
            if (mShowContentList.Count == mOriginalGameMoveList.Count)
            {
                for (int i = 0; i < mShowContentList.Count; i++)
                {
                    if (mShowContentList[0] != mOriginalGameMoveList.ToArray()[0])
                    {
                        isNotEqul = true;
                        break;
                    }
                }
            }
            else
            {
                isNotEqul = true;
            }
            if (!isNotEqul)
            {
                return;
            }
        }
        // Clear followed by AddRange copies the queue's items in order, oldest first, without
        // removing them from the queue.
        mShowContentList.Clear();
        mShowContentList.AddRange(mOriginalGameMoveList);
    }

    public void SetShowContentItem()
    {
        float maxY = mPlayerRootObj.transform.localPosition.y;
        // The cast applies to the clamped y before the integer division. For example, y = 215
        // gives 215 / 70 = 3, so rows 3 to 16 are drawn.
        int startIndex = (int)(maxY < 0 ? 0 : maxY) / 70;
        int endIndex = startIndex + 14;

        // Each of these passes hides at most one pooled item that is outside the window, because
        // of the break. Over several refreshes, stale rows are freed one at a time. All pool
        // arrays need at least 10 entries.
        for (int i = 0; i < 10; i++)
        {
            int index = objItem[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            int index = cardItem[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                cardItem[i].gameObject.SetActive(false);
                break;
            }
        }

        // From 100 entries on, both pools are fully reset every refresh, and the writers below
        // re-place the rows for the current window.
        if (mShowContentList.Count >= 100)   //最大值那边会反弹, 先这样处理
        {
            for (int i = 0; i < 10; i++)   //其实传入公用参数也显示不了局部的数据,还不如重置所有数据较好
            {
                cardItem[i].gameObject.SetActive(false);
                objItem[i].gameObject.SetActive(false);
            }
        }

        UIBig2GameMoveItem roomInfo = null;
        UIBig2CardItem roomInfo2 = null;
        string contentLabel = null;
        // The loop stops at whichever comes first, the end of the list or the 14-row window. The
        // roomInfo locals are passed only as placeholders, since both writers reset their argument
        // to null.
        for (int j = startIndex >= 0 ? startIndex : 0; j < mShowContentList.Count && j < endIndex; j++)
        {
            contentLabel = mShowContentList[j];

            if (contentLabel.Contains("?"))
            {
                WriteCardData(roomInfo2, j, contentLabel);
            }
            else
            {
                WriteHeadData(roomInfo, j, contentLabel);
            }
        }

        // Height is count × 70 + 10, with a floor of 563 once count × 70 + 100 falls below it. For
        // example, 5 rows give 563 and 10 rows give 710.
        this.mPlayerRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(300, mShowContentList.Count * 70 + 100 < 563 ? 563 : mShowContentList.Count * 70 + 10);
    }

    /// <summary>
    /// Places list entry i into a free move item unless an active item already shows index i. This
    /// keeps rows stable across refreshes and avoids duplicates.
    /// </summary>
    private void WriteHeadData(UIBig2GameMoveItem roomItem, int i, string roomInfo)
    {
        bool isExist = false;

        roomItem = null;

        for (int j = 0; j < objItem.Length; j++)
        {
            if (objItem[j].gameObject.activeSelf)
            {
                if (objItem[j].mCurNum == i)
                {
                    isExist = true;
                    break;
                }
            }
        }

        if (!isExist)
        {
            for (int j = 0; j < objItem.Length; j++)
            {
                if (!objItem[j].gameObject.activeSelf)
                {
                    roomItem = objItem[j];
                    break;
                }
            }

            // The row is skipped if the pool has no inactive item left, or if the entry is "0",
            // empty or null.
            if (roomItem != null && (roomInfo != "0" && roomInfo != string.Empty && roomInfo != null))
            {
                roomItem.gameObject.SetActive(true);
                // Rows stack downward 70 units apiece. For example, i = 3 gives y = -210 and
                // maxHight = 310.
                startIdx = i * -70;
                roomItem.SetDisplay(roomInfo, i);
                roomItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(60, startIdx);

                maxHight = startIdx * -1 + 100;
            }
        }
    }

    /// <summary>
    /// Works the same way as WriteHeadData, but for entries containing "?". It uses the card pool
    /// and places cards at x = 0 instead of 60.
    /// </summary>
    private void WriteCardData(UIBig2CardItem obj, int i, string roomInfo)
    {
        bool isExist = false;

        obj = null;

        for (int j = 0; j < cardItem.Length; j++)
        {
            if (cardItem[j].gameObject.activeSelf)
            {
                if (cardItem[j].mCurNum == i)
                {
                    isExist = true;
                    break;
                }
            }
        }

        if (!isExist)
        {
            for (int j = 0; j < cardItem.Length; j++)
            {
                if (!cardItem[j].gameObject.activeSelf)
                {
                    obj = cardItem[j];
                    break;
                }
            }

            if (obj != null && (roomInfo != "0" && roomInfo != string.Empty && roomInfo != null))
            {
                obj.gameObject.SetActive(true);
                startIdx = i * -70;
                obj.SetCardData(roomInfo, i);
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startIdx);

                maxHight = startIdx * -1 + 100;
            }
        }
    }

    public void SetShowContentItemS()
    {
        float maxY = mPlayerRootObjS.transform.localPosition.y;
        // The same windowing as SetShowContentItem with 110-unit rows. For example, y = 330 gives
        // a start of 3 and an end of 17.
        int startIndex = (int)(maxY < 0 ? 0 : maxY) / 110;
        int endIndex = startIndex + 14;

        for (int i = 0; i < 10; i++)
        {
            int index = objItemS[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                objItemS[i].gameObject.SetActive(false);
                break;
            }
        }

        for (int i = 0; i < 10; i++)
        {
            int index = cardItemS[i].mCurNum;
            if (index < startIndex || index >= endIndex)
            {
                cardItemS[i].gameObject.SetActive(false);
                break;
            }
        }

        if (mShowContentList.Count >= 100)   //最大值那边会反弹, 先这样处理
        {
            for (int i = 0; i < 10; i++)   //其实传入公用参数也显示不了局部的数据,还不如重置所有数据较好
            {
                cardItemS[i].gameObject.SetActive(false);
                objItemS[i].gameObject.SetActive(false);
            }
        }

        UIBig2GameMoveItem roomInfo = null;
        UIBig2CardItem roomInfo2 = null;
        string contentLabel = null;
        for (int j = startIndex >= 0 ? startIndex : 0; j < mShowContentList.Count && j < endIndex; j++)
        {
            contentLabel = mShowContentList[j];

            if (contentLabel.Contains("?"))
            {
                WriteCardDataS(roomInfo2, j, contentLabel);
            }
            else
            {
                WriteHeadDataS(roomInfo, j, contentLabel);
            }
        }
        // The minimum height here is 920. For example, 5 rows give 650 + 100 < 920, so 920, and 10
        // rows give 1110.
        this.mPlayerRootObjS.GetComponent<RectTransform>().sizeDelta = new Vector2(300, (mShowContentList.Count * 110 + 100) < 920 ? 920 : mShowContentList.Count * 110 + 10);
    }

    /// <summary>
    /// The 110-unit version of WriteHeadData, placing move rows at x = -150. For example, i = 2
    /// gives y = -220.
    /// </summary>
    private void WriteHeadDataS(UIBig2GameMoveItem roomItem, int i, string roomInfo)
    {
        bool isExist = false;

        roomItem = null;

        for (int j = 0; j < objItemS.Length; j++)
        {
            if (objItemS[j].gameObject.activeSelf)
            {
                if (objItemS[j].mCurNum == i)
                {
                    isExist = true;
                    break;
                }
            }
        }

        if (!isExist)
        {
            for (int j = 0; j < objItemS.Length; j++)
            {
                if (!objItemS[j].gameObject.activeSelf)
                {
                    roomItem = objItemS[j];
                    break;
                }
            }

            if (roomItem != null && (roomInfo != "0" && roomInfo != string.Empty && roomInfo != null))
            {
                roomItem.gameObject.SetActive(true);
                startIdx = i * -110;
                roomItem.SetDisplay(roomInfo, i);
                roomItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150, startIdx);

                maxHight = startIdx * -1 + 100;
            }
        }
    }

    /// <summary>
    /// The 110-unit version of WriteCardData, placing card rows at x = -310.
    /// </summary>
    private void WriteCardDataS(UIBig2CardItem obj, int i, string roomInfo)
    {
        bool isExist = false;

        obj = null;

        for (int j = 0; j < cardItemS.Length; j++)
        {
            if (cardItemS[j].gameObject.activeSelf)
            {
                if (cardItemS[j].mCurNum == i)
                {
                    isExist = true;
                    break;
                }
            }
        }

        if (!isExist)
        {
            for (int j = 0; j < cardItemS.Length; j++)
            {
                if (!cardItemS[j].gameObject.activeSelf)
                {
                    obj = cardItemS[j];
                    break;
                }
            }

            if (obj != null && (roomInfo != "0" && roomInfo != string.Empty && roomInfo != null))
            {
                obj.gameObject.SetActive(true);
                startIdx = i * -110;
                obj.SetCardData(roomInfo, i);
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-310, startIdx);

                maxHight = startIdx * -1 + 100;
            }
        }
    }

    /// <summary>
    /// Kept by reference, not copied, so entries added to the queue later are picked up by the
    /// periodic refresh.
    /// </summary>
    private Queue<string> mOriginalGameMoveList;

    private float lastStartIndex;

    /// <summary>
    /// Sets up the page each time it opens: it resets the pools, forces a fresh snapshot, builds
    /// the button lists, animates the panels and selects the starting tab.
    /// </summary>
    public void OpenChatPage(Queue<string> moveLists, bool isChat)
    {
        // When the login manager says chat is hidden, both chat tabs are removed and the game-move
        // tab is forced whatever isChat was.
        if (!LoginManager.GetInstance().GetIsShowChat())
        {
            isChat = false;
            this.mTapBarChat.gameObject.SetActive(false);
            this.mTapBarChatS.gameObject.SetActive(false);
        }
        chatBtn = isChat;
        mOriginalGameMoveList = moveLists;

        // The loop runs to objItem.Length and indexes the other three pools with the same index,
        // so they must be at least that long.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].gameObject.SetActive(false);
            cardItem[i].gameObject.SetActive(false);

            objItemS[i].gameObject.SetActive(false);
            cardItemS[i].gameObject.SetActive(false);
        }

        // Passing false skips the comparison, so the snapshot always matches the new queue before
        // any rows are drawn.
        UpdateSetGameMoveContent(false);

        List<ChatEmojItem> chatEmojList = LobbyManager.GetInstance().GetAllChatEmojList("4");
        for (int i = 0; i < chatEmojList.Count; i++)
        {
            // Two instances are made per emoji, one for each layout, and both get this page as
            // mFather so that clicks come back to HandleEmotionEvent.
            GameObject emotionObj = GameObject.Instantiate(mEmotionPrefabObj);

            GameObject emotionObjS = GameObject.Instantiate(mEmotionPrefabObj);
            // The second instance is parented only inside this check, so it depends on the first
            // instantiation succeeding.
            if (null != emotionObj)
            {
                emotionObj.transform.SetParent(mEmotionRootObj.transform);
                emotionObj.transform.localScale = new Vector3(1, 1, 1);
                emotionObj.transform.localPosition = Vector3.zero;
                UIGame14ChatEmotionItem emotionPanel = emotionObj.GetComponent<UIGame14ChatEmotionItem>();
                if (null != emotionPanel)
                {
                    emotionPanel.mFather = this;
                    emotionPanel.SetDisplay(chatEmojList[i],mEmojItemSprite);
                }

                emotionObjS.transform.SetParent(mEmotionRootObjS.transform);
                // The S layout's buttons are doubled in size, in line with its 110-unit rows.
                emotionObjS.transform.localScale = new Vector3(2, 2, 1);
                emotionObjS.transform.localPosition = Vector3.zero;
                UIGame14ChatEmotionItem emotionPanelS = emotionObjS.GetComponent<UIGame14ChatEmotionItem>();
                if (null != emotionPanelS)
                {
                    emotionPanelS.mFather = this;
                    emotionPanelS.SetDisplay(chatEmojList[i], mEmojItemSprite);
                }
            }
        }

        // Quick messages follow the same pattern as emojis. Each instance gets this page as
        // mFather so that clicks reach HandleShortMsgEvent.
        List<ChatCommonItem> chatCommonList = LobbyManager.GetInstance().GetAllChatCommonList("4");
        for (int i = 0; i < chatCommonList.Count; i++)
        {
            GameObject shortObj = GameObject.Instantiate(mShorMsgPrefabObj);
            if (null != shortObj)
            {
                shortObj.transform.SetParent(mShorMsgRootObj.transform);
                shortObj.transform.localScale = new Vector3(1, 1, 1);
                shortObj.transform.localPosition = Vector3.zero;
                UIGame14ChatShortMsgItem shortMsgPanel = shortObj.GetComponent<UIGame14ChatShortMsgItem>();
                if (null != shortMsgPanel)
                {
                    shortMsgPanel.mFather = this;
                    shortMsgPanel.SetDisplay(chatCommonList[i]);
                };
            }


            GameObject shortObjs = GameObject.Instantiate(mShorMsgPrefabObj);
            if (null != shortObjs)
            {
                shortObjs.transform.SetParent(mShorMsgRootObjS.transform);
                shortObjs.transform.localScale = new Vector3(2, 2, 1);
                shortObjs.transform.localPosition = Vector3.zero;
                UIGame14ChatShortMsgItem shortMsgPanel = shortObjs.GetComponent<UIGame14ChatShortMsgItem>();
                if (null != shortMsgPanel)
                {
                    shortMsgPanel.mFather = this;
                    shortMsgPanel.SetDisplay(chatCommonList[i]);
                };
            }
        }

        // Both panels slide in after a 0.1 s delay. The first takes 0.4 s to reach x = -337, and
        // the S panel takes 2 s to reach x = 1256.5.
        this.mRootImage.rectTransform.DOLocalMoveX(-337, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {

        });
        this.mRootImageS.rectTransform.DOLocalMoveX(1256.5f, 2).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {

        });

        // Opening a tab also refreshes the checkmarks and notifies the root controller of the
        // chosen tab.
        if (chatBtn)
        {
            ShowPlayerChat();
        }
        else
        {
            ShowGameMove();
        }
        // Delaying the scroll by 0.2 s lets the opening setup settle before the content is moved.
        Invoke("BottomContent", 0.2f);
    }

    void BottomContent()
    {
        // Scrolls so that the last 560 units of rows are in view. For example, 12 rows give 840 -
        // 560 = 280, and 8 rows or fewer give 0.
        mPlayerRootObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (mShowContentList.Count * 70 > 560 ? mShowContentList.Count * 70 - 560 : 0));

        // The S content is offset by the same value used for its height. For example, 5 rows give
        // 920 and 10 rows give 1110.
        mPlayerRootObjS.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (mShowContentList.Count * 110 + 100 < 920 ? 920 : mShowContentList.Count * 110 + 10));
    }

    /// <summary>
    /// Plays the close sound and slides both panels out. Each tween pops this page when it
    /// completes, the first after 0.25 s and the S one after 2 s.
    /// </summary>
    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));
        this.mRootImage.rectTransform.DOLocalMoveX(-800f, 0.25f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            UGUITools.Pop(UGUITools.S_GAME14_BIG2ChatPage);
        });

        this.mRootImageS.rectTransform.DOLocalMoveX(2015.25f, 2).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            UGUITools.Pop(UGUITools.S_GAME14_BIG2ChatPage);
        });
    }

    /// <summary>
    /// Closes the page at once and sends the emoji's content as chat with the flag true. Both
    /// layouts' emoji buttons call this.
    /// </summary>
    public void HandleEmotionEvent(GameObject obj, string content)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Close));
        UGUITools.Pop(UGUITools.S_GAME14_BIG2ChatPage);

        LobbyManager.GetInstance().SendChat(true, content);
    }

    /// <summary>
    /// Closes the page and sends the phrase with the flag false. Unlike the emoji path, it plays no
    /// sound.
    /// </summary>
    public void HandleShortMsgEvent(GameObject obj, string content)
    {
        UGUITools.Pop(UGUITools.S_GAME14_BIG2ChatPage);

        LobbyManager.GetInstance().SendChat(false, content);
    }
}
