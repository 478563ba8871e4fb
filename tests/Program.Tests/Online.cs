using UnityEngine;
using Xunit;

/// <summary>
/// Puts the client online as the program does: Boot starts the managers, Boot.Connect reaches the
/// game server stand-in started here on a free port, and LoginManager logs in.
/// </summary>
static class Online
{
    public static GameServer.Server Start()
    {
        EngineLoop.Reset();
        GameServer.Server server = new GameServer.Server(0).Start();
        new GameObject("Boot").AddComponent<Boot>();
        Frames.Run(1);
        // NetworkManager keeps the first address it was given; each test's server has its own port.
        NetworkManager.mStrServerIp = string.Empty;
        // Its heartbeat clock too: the engine's time starts again at 0 in each test.
        NetworkManager.SetSendHeartBeatTime(-1);
        LMMonoSingleton<Boot>.GetInstance().Connect("127.0.0.1", server.Port);
        Assert.True(Frames.Until(() => NetworkManager.GetNetStatus() == enConnectStatus.enConnectStatus_Connected));
        return server;
    }

    public static void LogIn(GameServer.Server server, string name = "player1", string password = "secret1")
    {
        server.AddAccount(name, password);
        LoginManager login = LMMonoSingleton<LoginManager>.GetInstance();
        login.mGameListBody = null;
        login.SendLoginReq(name, password);
        Assert.True(Frames.Until(() => login.mGameListBody != null));
    }
}
