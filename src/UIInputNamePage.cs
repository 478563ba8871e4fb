/*
 * Runs the name-and-avatar entry page: opening it subscribes to the head-change event, builds one
 * selectable item per avatar sprite and fills the name field from the account. The name field is
 * forced to lowercase, both on edits and in Update while unfocused, with mValueChangeFrameCount
 * marking the frame of a programmatic text write so the change callback skips that write. Picking
 * an avatar sends a head-change request; when the head-change event then finds an account with a
 * non-empty name, the page closes itself. Submitting lowercases and checks the name length, sends
 * a valid name and otherwise shows a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
public class UIInputNamePage : MonoBehaviour
{
    [SerializeField] private Button mSubmitButton;

    [SerializeField] private Image mHeadImage;

    [SerializeField] private GameObject mRootObject;

    /// <summary>
    /// Template for avatar items; it may sit under mRootObject, which is why InitHead skips it when
    /// clearing.
    /// </summary>
    [SerializeField] private GameObject mHeadItemPrefab;

    [SerializeField] private InputField mNameInputField;

    /// <summary>
    /// Frame of the last programmatic write to the name field; -1 means none has happened yet.
    /// </summary>
    private int mValueChangeFrameCount = -1;

    private void Start()
    {
        mNameInputField.onValueChanged.AddListener(OnInputValueChange);
    }

    void Update()
    {
        // Lowercases text that the change callback skipped, such as the account name loaded on
        // open, once the field is no longer focused.
        if (!mNameInputField.isFocused)
        {
            CheckLowerCase();
        }
    }

    private void OnDestroy()
    {
        mSubmitButton = null;
        mRootObject = null;
        mHeadItemPrefab = null;
        mHeadImage = null;
        mNameInputField = null;
        // Unsubscribes here as well because the page can be destroyed without HandleCloseEvent
        // running.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, HandleChangeHeadEvent);
    }

    private void OnEnable()
    {
        mSubmitButton.onClick.AddListener(HandleSubmitEvent);
    }

    private void OnDisable()
    {
        mSubmitButton.onClick.RemoveListener(HandleSubmitEvent);
    }

    private void OnInputValueChange(string value)
    {
        // Skips the check for a write made this frame, otherwise assigning the lowercased text
        // would re-enter this callback.
        if (Time.frameCount != mValueChangeFrameCount)
        {
            CheckLowerCase();
        }
    }
    private void CheckLowerCase()
    {
        string content = mNameInputField.text;
        if (content.ToLower() != content)
        {
            // The frame is recorded before assigning so the onValueChanged raised by that
            // assignment in the same frame is ignored.
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = content.ToLower();
        }
    }

    public void OpenInputNamePage()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, HandleChangeHeadEvent);
        InitHead();

        AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            // Suppresses the lowercase check for this load; Update lowercases the name later while
            // the field is unfocused.
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = accountInfo.name;
        }
    }

    /// <summary>
    /// Each call removes the existing avatar items under mRootObject and creates one item per
    /// avatar. A non-numeric icon string makes int.Parse throw.
    /// </summary>
    private void InitHead()
    {
        int iIcon = 0;
        AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string strIcon = accountInfo.icon;
            // A null or empty icon string falls back to avatar 0.
            if (strIcon == null || (strIcon != null && strIcon.Length == 0))
            {
                iIcon = 0;
            }
            else
            {
                iIcon = int.Parse(strIcon);
            }
        }

        Sprite headSprite = UGUITools.GetHeadSprite(iIcon);
        if (headSprite != null)
        {
            mHeadImage.sprite = headSprite;
        }
        Sprite[] headSpriteAray = UGUITools.GetAllHead();
        for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = mRootObject.transform.GetChild(i).gameObject;
            // The template is kept so later calls can still instantiate from it.
            if (child != mHeadItemPrefab)
            {
                GameObject.Destroy(child);
            }
        }
        for (int i = 0; i < headSpriteAray.Length; i++)
        {
            GameObject item = GameObject.Instantiate(mHeadItemPrefab) as GameObject;
            if (item != null)
            {
                item.SetActive(true);
                // Setting parent keeps the world transform, so local scale and position are reset
                // to sit cleanly under the root.
                item.transform.parent = mRootObject.transform;
                item.transform.localScale = new Vector3(1, 1, 1);
                item.transform.localPosition = Vector3.zero;
                UIProfilePageItem profilePageItem = item.GetComponent<UIProfilePageItem>();
                if (profilePageItem != null)
                {
                    profilePageItem.SetDisplay(headSpriteAray[i], i, HandleHeadItemEvent);
                    // The icon number is used as an index into the GetAllHead array; the matching
                    // item gets the mask highlight.
                    if (iIcon == i)
                    {
                        profilePageItem.SetMask();
                    }
                    else
                    {
                        profilePageItem.SetDefault();
                    }
                }
            }
        }
    }

    private void HandleChangeHeadEvent(int iEventID, System.Object args)
    {
        int iIcon = 0;
        AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string strIcon = accountInfo.icon;

            if (strIcon == null || (strIcon != null && strIcon.Length == 0))
            {
                iIcon = 0;
            }
            else
            {
                iIcon = int.Parse(strIcon);
            }

            // A non-empty account name closes the page instead of updating the head image.
            if(accountInfo.name!=null && !accountInfo.name.Equals(string.Empty))
            {
                HandleCloseEvent();
                return;
            }
        }
        
        Sprite headSprite = UGUITools.GetHeadSprite(iIcon);
        if (headSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = headSprite;
        }
    }

    private void HandleHeadItemEvent(UIProfilePageItem item)
    {
        for (int i = 0; i < mRootObject.transform.childCount; i++)
        {
            // Every child is reset before the clicked item is marked, so only one item shows the
            // mask.
            mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().SetDefault();
        }
        item.SetMask();

        // The head image itself is updated by HandleChangeHeadEvent, not here.
        LMMonoSingleton<LobbyManager>.GetInstance().SendChangeHead(item.GetHeadID().ToString());
    }

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, HandleChangeHeadEvent);
        }

        // The mail-read query is sent only when IsShowStore is false.
        if(!LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
        {
            CS_SUBS_QUERY_MAIL_ISREAD allMainIsRead = new CS_SUBS_QUERY_MAIL_ISREAD();
            allMainIsRead.cmd = (int)ClientProto.command.CMD_LOBBY_QUERY_MAIL_ISREAD;
            string strData = JsonUtility.ToJson(allMainIsRead);
            NetworkManager.Send(strData, false);
        }
       

        UGUITools.Pop(UGUITools.S_INPUTNAMEPAGE);
    }

    private void HandleSubmitEvent()
    {
        // Lowercases first so the length check and the sent name use the final text.
        CheckLowerCase();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("提交");

        string strContent = string.Empty;
        if (mNameInputField.text != null && mNameInputField.text.Length > 0)
        {
            // Accepts 3 to 12 characters: "ab" gets the minimum-length tip, a 13-character name
            // gets the maximum-length tip, an empty field gets the not-empty tip.
            if (mNameInputField.text != null && mNameInputField.text.Length < 13 && mNameInputField.text.Length >= 3)
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendChangeName(mNameInputField.text);
                return;
            }
            else
            {
                if (mNameInputField.text.Length >= 13)
                {
                    strContent = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH);
                }
                else
                {
                    strContent = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN);
                }
            }
        }
        else
        {
            strContent = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_INPUTNAME_CHECK_NAME_NOT_NULL);
        }

        // Reached only for rejected names, since a valid name returns right after sending.
        GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (tipsObj != null)
        {
            UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
            if (tipsPage != null)
            {
                tipsPage.OpenTipsPage(strContent, 1.0f);
            }
        }
        
    }
}
