/*
 * Tutorial page with two buttons. Back plays the close sound and pops this page from the UI stack.
 * Play plays the click sound and opens a fixed external URL through the platform.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UITutorialPage : MonoBehaviour
{
	[SerializeField]
	private Button mBackButton;
	[SerializeField]
	private Button mPlayButton;
	[SerializeField]
	private GameObject mRootObj;
	[SerializeField]
	private GameObject mItemPrefab;
	
	void Start () 
	{
		
	}
	
	void OnDestroy()
	{
		mBackButton = null;
		mPlayButton = null;
		mRootObj = null;
		mItemPrefab = null;
	}

	/// <summary>
	/// Listeners are added here and removed in OnDisable, so hiding and showing the page again does
	/// not stack handlers.
	/// </summary>
	void OnEnable()
	{
		mBackButton.onClick.AddListener(HandleCloseEvent);
		mPlayButton.onClick.AddListener(HandlePlayEvent);
	}
	
	void OnDisable()
	{
		mBackButton.onClick.RemoveListener(HandleCloseEvent);
		mPlayButton.onClick.RemoveListener(HandlePlayEvent);
	}
	
    public void OpenTutorialPage()
    {
        SC_CMD_GAMELIST_body gameListBody = LMMonoSingleton<LoginManager>.GetInstance().GetGameListBody();
        if(gameListBody != null && gameListBody.gamelist != null)
        {
            for(int i = 0; i < gameListBody.gamelist.Length; ++i)
            {
                GameDefineInfo info = gameListBody.gamelist[i];
                string name = info.name;
            }
        }
        
    }
	
	private void HandleCloseEvent()
	{
		Debug.Log("关闭邮件");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		UGUITools.Pop(UGUITools.S_TUTORIALPAGE);
	}
	
	private void HandlePlayEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		Debug.Log("打开教程链接");
		// Application.OpenURL hands the address to the platform and leaves this page open on the
		// UI stack.
		Application.OpenURL("https://youtu.be/FEnRBKoZjcc");
	}
}
