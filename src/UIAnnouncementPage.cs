/*
 * Shows a rules announcement from the server. OpenAnnouncementPage hides both buttons, starts a
 * five-second timer, registers HandRulesEvent and sends the query behind a wait page. A successful
 * reply fills the text and reveals Yes, while a failed one reveals Close. Update reveals Close
 * when the timer runs out while Yes is still hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIAnnouncementPage : MonoBehaviour
{
	[SerializeField]
	private Button mCloseButton;
    [SerializeField]
	private Button mYesButton;
	[SerializeField]
	private Text mContentText;

    /// <summary>
    /// Time.time deadline for revealing the close button; any value at or below zero means no
    /// deadline is pending.
    /// </summary>
    private float showCloseButtonTime = -1f;

    void Start () 
	{
		
	}

    void Update()
    {
        // Once Yes is visible the deadline is ignored. If the page opens at 12.0, the deadline is
        // 17.0; the first frame past it shows Close and resets the deadline to -1, so this fires
        // only once.
        if(showCloseButtonTime > 0f && !mYesButton.gameObject.activeSelf)
        {
            //超过限定时间，显示关闭按钮
            if(Time.time > showCloseButtonTime)
            {
                mCloseButton.gameObject.SetActive(true);

                showCloseButtonTime = -1f;
            }
        }
    }
	
	void OnDestroy()
	{
		NetworkManager.RemoveListerner(command.CMD_QUERY_RULES_NEWS, HandRulesEvent);
		
		mYesButton = null;
		mCloseButton = null;
		mContentText = null;
	}
	
	void OnEnable()
	{
		mYesButton.onClick.AddListener(HandleYesEvent);
		mCloseButton.onClick.AddListener(HandleCloseEvent);
	}
	
	void OnDisable()
	{
		mYesButton.onClick.RemoveListener(HandleYesEvent);
		mCloseButton.onClick.RemoveListener(HandleCloseEvent);
	}
	
	public void SendQueryRules()
	{
		UGUITools.Push(UGUITools.S_WAITPAGE, false);
		
		CS_CMD_RULES_NEWS request = new CS_CMD_RULES_NEWS();
        request.cmd = (int)command.CMD_QUERY_RULES_NEWS;
		request.body = new CS_CMD_RULES_NEWS_body();
		request.body.isRules = true;
		string jsonData = JsonUtility.ToJson(request);
		NetworkManager.Send(jsonData, false);
	}
	
	public void OpenAnnouncementPage(string strContent)
	{
        NetworkManager.AddListerner(command.CMD_QUERY_RULES_NEWS, HandRulesEvent);

        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        showCloseButtonTime = Time.time + 5;

        SendQueryRules();
    }
	
	public void HandRulesEvent(JsonMessage jsonMsg)
	{
		// Popped before the null check, so the wait page pushed by SendQueryRules goes away even
		// for a null message.
		UGUITools.Pop(UGUITools.S_WAITPAGE);
		
		if(jsonMsg != null)
		{
			SC_CMD_RULES_NEWS response = jsonMsg.Parse<SC_CMD_RULES_NEWS>();
			if(response.body.result)
			{
				if(response.body.isRules)
				{
					mContentText.text = response.body.content;
					mYesButton.gameObject.SetActive(true);
				}
			}
            else
            {
                mCloseButton.gameObject.SetActive(true);
            }
		}
	}

    private void HandleYesEvent()
	{
		Debug.Log("关闭公告");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		UGUITools.Pop(UGUITools.S_ANNOUNCEMENTPAGE);

        UGUITools.Push(UGUITools.S_WAITPAGE);

        // Saved room-entry data sends the player into the game state; without it, to the lobby.
        if (LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody != null)
        {
            com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateGame", false);
        }
        else
        {
            LMMonoSingleton<LoginManager>.GetInstance().GoToLobby();
        }
    }

    private void HandleCloseEvent()
	{
		Debug.Log("关闭公告");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		UGUITools.Pop(UGUITools.S_ANNOUNCEMENTPAGE);
	}
}
