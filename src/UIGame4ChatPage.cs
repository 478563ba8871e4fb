using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenbeNex;

/// <summary>
/// The Texas table's chat page: the game's emoji and stock phrases, one item each; a tap sends it
/// to the table and closes the page.
/// </summary>
public class UIGame4ChatPage : MonoBehaviour
{
    /// <summary>
    /// The suit signs by index: 0 diamond, 1 heart, 2 club, 3 spade (a card string ends in D, H, C
    /// or S).
    /// </summary>
    public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private GameObject mEmotionRootObj;
    [SerializeField]
    private GameObject mEmotionPrefabObj;
    [SerializeField]
    private GameObject mShorMsgRootObj;
    [SerializeField]
    private GameObject mShorMsgPrefabObj;
    [SerializeField]
    private Sprite[] mEmojItemSprite;

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(HandleCloseEvent);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
    }

    /// <summary>
    /// Fills the page with the Texas ("4") emoji and phrases; the page is pushed new each time.
    /// </summary>
    public void OpenChatPage()
    {
        List<ChatEmojItem> chatEmojList = LMMonoSingleton<LobbyManager>.GetInstance().GetAllChatEmojList("4");
        for (int i = 0; i < chatEmojList.Count; i++)
        {
            GameObject newObj = (GameObject)GameObject.Instantiate(mEmotionPrefabObj);
            newObj.transform.SetParent(mEmotionRootObj.transform);
            UIGame4ChatEmotionItem newEmotionItem = newObj.GetComponent<UIGame4ChatEmotionItem>();
            if (newEmotionItem != null)
            {
                newEmotionItem.mFather = this;
                newEmotionItem.SetDisplay(chatEmojList[i], mEmojItemSprite);
            }
        }

        List<ChatCommonItem> chatCommonList = LMMonoSingleton<LobbyManager>.GetInstance().GetAllChatCommonList("4");
        for (int i = 0; i < chatCommonList.Count; i++)
        {
            GameObject newObj = (GameObject)GameObject.Instantiate(mShorMsgPrefabObj);
            newObj.transform.SetParent(mShorMsgRootObj.transform);
            UIGame4ChatShortMsgItem newShortMsg = newObj.GetComponent<UIGame4ChatShortMsgItem>();
            if (newShortMsg != null)
            {
                newShortMsg.mFather = this;
                newShortMsg.SetDisplay(chatCommonList[i]);
            }
        }
    }

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        UGUITools.Pop(UGUITools.S_GAMECHATPAGE);
    }

    public void HandleEmotionEvent(GameObject obj, string content)
    {
        UGUITools.Pop(UGUITools.S_GAMECHATPAGE);
        LMMonoSingleton<LobbyManager>.GetInstance().SendChat(true, content);
    }

    public void HandleShortMsgEvent(GameObject obj, string content)
    {
        UGUITools.Pop(UGUITools.S_GAMECHATPAGE);
        LMMonoSingleton<LobbyManager>.GetInstance().SendChat(false, content);
    }
}
