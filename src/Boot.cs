using System;
using UnityEngine;
using com.CalriTia.StateMachine;

/// <summary>
/// The root of the launch scene: starts the managers, the network and the state machine once, and
/// drives the state machine and the network each frame.
/// </summary>
public class Boot : LMMonoSingleton<Boot>
{
    [Serializable]
    public class HuanpiTable
    {
        public string gameId;
        public Sprite[] sprites;
    }

    /// <summary>
    /// Sent with the login; set by the push service of the device when there is one.
    /// </summary>
    public string deviceToken = string.Empty;

    /// <summary>
    /// The special skin art of each game (background, two tables, chair, vertical background).
    /// </summary>
    [SerializeField]
    private HuanpiTable[] mSpecialHuanpiTables = new HuanpiTable[0];

    private bool mStarted;

    private string mLastState;

    private void Start()
    {
        if (mStarted)
        {
            return;
        }
        mStarted = true;
        // The launch scene is left for Logo at once; Boot drives every frame after it.
        DontDestroyOnLoad(gameObject);
        // The launch scene's sound object: the music channel and the two effect channels, then its clips.
        SoundManager sound = SoundManager.GetInstance();
        if (sound.GetComponent<AudioSource>() == null)
        {
            for (int i = 0; i < 3; i++)
            {
                sound.gameObject.AddComponent<AudioSource>();
            }
        }
        sound.Init();
        GameManager.GetInstance().Init();
        NetworkManager.Init();
        NetworkManager.mConnectEvent += OnConnectResult;
        CStateMachine.Init();
    }

    private void Update()
    {
        CStateMachine.Update();
        NetworkManager.UpdateNetwork();
        string state = CStateMachine.GetCurrentState();
        if (state != mLastState)
        {
            Debug.Log("state: " + (mLastState ?? CStateLaunch.s_stateName) + " -> " + state);
            mLastState = state;
        }
    }

    private void OnDestroy()
    {
        NetworkManager.mConnectEvent -= OnConnectResult;
    }

    public void Connect(string ip, int port)
    {
        NetworkManager.Connect(ip, port);
    }

    /// <summary>
    /// Connects to the first server of the config that names an address.
    /// </summary>
    public void GetIPAndPort()
    {
        JosnConfigData config = LMMonoSingleton<GameManager>.GetInstance().josnConfigData;
        if (config != null && config.ip_data != null)
        {
            foreach (IPData ipData in config.ip_data)
            {
                if (!string.IsNullOrEmpty(ipData.ip))
                {
                    Connect(ipData.ip, ipData.port);
                    return;
                }
            }
        }
        Debug.LogError("no server address in the config");
    }

    /// <summary>
    /// Called when the unpacked games are ready: their bundles are loaded on demand by
    /// AssetBundleManager, so only the list of local games is read again.
    /// </summary>
    public void LoadAssetBundle()
    {
        LMMonoSingleton<GameManager>.GetInstance().RefreshLoaclGameListCache();
    }

    /// <summary>
    /// Five sprites for the game's skin; a null entry leaves that image as it is.
    /// </summary>
    public Sprite[] GetSpecialHuanpiTable(string gameId)
    {
        foreach (HuanpiTable table in mSpecialHuanpiTables)
        {
            if (table.gameId == gameId && table.sprites != null && table.sprites.Length >= 5)
            {
                return table.sprites;
            }
        }
        return new Sprite[5];
    }

    private void OnConnectResult(bool bSuccess)
    {
        Debug.Log("connect " + (bSuccess ? "ok" : "failed") + ": " + NetworkManager.mStrServerIp + ":" + NetworkManager.mServerPort);
        if (CStateMachine.GetCurrentState() == CStateLogin.s_stateName)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        }
    }
}
