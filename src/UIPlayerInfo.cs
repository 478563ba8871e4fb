/*
 * Shows the logged-in player's name, coin count and head icon from LoginManager's account info,
 * and refreshes them when global events report a change. Start fills all three once. The
 * head-change event refreshes the icon and name, and the chips event refreshes only the coin text.
 * Subscriptions and the head-button listener are added in OnEnable and removed in OnDisable.
 * Pressing the head button pushes the profile page and opens it.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private Button mHeadButton;
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipsText;
    /// <summary>
    /// When set to 6, the shown coin count is divided by 100 with integer division; for example,
    /// 12345 shows as 123 before thousands separators are added.
    /// </summary>
    [SerializeField]
    private int CurId = 0;

    void Start()
    {
        AccountBaseInfo baseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (baseInfo != null)
        {
            string strName = baseInfo.name;
            mNameText.text = strName;
            
            long nCount = baseInfo.coin;
            if(CurId == 6)
            {
                nCount = nCount/100;
            }
            mChipsText.text = MoneyConvert.GetThousandsSeparator(nCount);

            //赋值头像
            int index = 0;
            string strIndex = baseInfo.icon;

            // An empty or missing icon falls back to head 0; any other value must parse as an
            // integer, or int.Parse throws.
            if (string.IsNullOrEmpty(strIndex))
            {
                index = 0;
            }
            else
            {
                index = int.Parse(strIndex);
            }
            var head = UGUITools.GetHeadSprite(index);
            if (head != null)
            {
                mHeadImage.sprite = head;
            }
        }
    }
    void OnDestroy()
    {
        mHeadButton = null;
        mHeadImage = null;
        mNameText = null;
        mChipsText = null;
    }
    void OnEnable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, HandleChangeHeadEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, HandleChangeHeadChipsEvent);
        mHeadButton.onClick.AddListener(HandleHeadEvent);

    }
    void OnDisable()
    {
        // Unsubscribes only from an event hub that already exists, using GetInstanceWithoutCreate
        // rather than the GetInstance call used in OnEnable.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, HandleChangeHeadEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, HandleChangeHeadChipsEvent);
        }
        mHeadButton.onClick.RemoveListener(HandleHeadEvent);
    }
    private void HandleHeadEvent()
    {
        Debug.Log("弹出用户详情");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        var tTarget = UGUITools.Push(UGUITools.S_PRPFILEPAGE,false);
        if (tTarget != null)
        {
            UIProfilePage page = tTarget.GetComponent<UIProfilePage>();
            if (page != null)
            {
                page.OpenProfilePage();
            }
        }
    }
    private void HandleChangeHeadChipsEvent(int iEventID, object args)
    {
        AccountBaseInfo baseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (baseInfo != null)
        {
            long nCount = baseInfo.coin;
            if(CurId == 6)
            {
                nCount = nCount/100;
            }
            mChipsText.text = MoneyConvert.GetThousandsSeparator(nCount);
        }
    }
    private void HandleChangeHeadEvent(int iEventID, object args)
    {
        int index = 0;
        AccountBaseInfo baseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (baseInfo != null)
        {
            string strIndex = baseInfo.icon;
            if (string.IsNullOrEmpty(strIndex))
            {
                index = 0;
            }
            else
            {
                index = int.Parse(strIndex);
            }
        }
        // Runs even without account info, in which case index stays 0 and head 0 is shown.
        var head = UGUITools.GetHeadSprite(index);

        if (head != null && mHeadImage != null)
        {
            mHeadImage.sprite = head;
        }
        if (baseInfo != null)
        {
            mNameText.text = baseInfo.name;
        }
    }
}
