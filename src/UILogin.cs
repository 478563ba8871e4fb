/*
 * On start, gives LoginManager the lobby and game music clips and plays background music when the
 * music setting is 0. It then connects using the first server entry of the loaded config. A
 * non-empty IP connects directly and shows "Test Mode", while an empty one asks NetworkManager for
 * the address.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILogin : MonoBehaviour {

	[SerializeField]
	private Text showTestWord;
    
    [SerializeField]
    private AudioClip mLobbyBGMClip;
    [SerializeField]
    private AudioClip mGameBGMClip;

    void Start ()
    {
		LMMonoSingleton<LoginManager>.GetInstance().SetGameBGM(mLobbyBGMClip, mGameBGMClip);

        // A missing setting reads as 0, so music plays on first launch.
        int bgm = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
        if (bgm == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(SoundConfig.BGM, false);
        }
		DoConnect();
	}
	
	private void DoConnect()
	{
		JosnConfigData josnConfigData = LMMonoSingleton<GameManager>.GetInstance().josnConfigData;
        if (josnConfigData != null)
        {
            var serverList = josnConfigData.ip_data;
            // With no config or an empty server list, no text is set, no network page is pushed
            // and no connection starts.
            if (serverList != null && serverList.Count > 0)
            {
                IPData ipData = serverList[0];
                if (ipData.ip != null && ipData.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }
                UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
                if (ipData.ip == null || ipData.ip == string.Empty)
                {
                    NetworkManager.GetIPAndPort();
                }
                else
                {   
                    LMMonoSingleton<Boot>.GetInstance().Connect(ipData.ip, ipData.port);
                }
            }
        }
    }
}
