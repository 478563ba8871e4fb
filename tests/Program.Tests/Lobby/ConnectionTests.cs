using System.Reflection;
using com.CalriTia.StateMachine;
using UnityEngine.SceneManagement;
using Xunit;

public class ConnectionTests
{
    // In the lobby the client beats every 2.5 s; when nothing arrives for 5 s it reconnects and
    // logs in again with its token, and the server binds the new connection to the account.
    [Fact]
    public void HeartbeatsFlowAndSilenceReconnectsAndLogsInAgain()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("dan");
            int beats = world.Sent((int)ClientProto.command.CMD_HEARTBEAT).Length;
            Assert.True(Frames.Until(() => world.Sent((int)ClientProto.command.CMD_HEARTBEAT).Length > beats));

            NetworkManager.ReSetIsGetData();
            var relogin = world.Await((int)ClientProto.command.CMD_RECONNECT_LOGIN, () => Frames.Run(360));
            Assert.Equal(LoginManager.GetInstance().GetAccountBaseInfo().token, (string)relogin["body"]["token"]);
            // The relogin's answer is handled before the frames below run past its 3 s time-out.
            FieldInfo awaitingRelogin = typeof(NetworkManager).GetField("needReconnectBack", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True(Frames.Until(() => NetworkManager.GetNetStatus() == enConnectStatus.enConnectStatus_Connected && !NetworkManager.mIsStartReconnect && !(bool)awaitingRelogin.GetValue(null)));
            Frames.Run(400);
            Assert.Equal("CStateHome", CStateMachine.GetCurrentState());
        }
    }

    // The server's kick sends the player back to the login page with its reason.
    [Fact]
    public void AKickReturnsToTheLoginPage()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("eve");
            world.Server.Push("{\"cmd\":55,\"reason\":0,\"reasonStr\":\"logged in elsewhere\"}");
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Login"));
            Assert.Equal("logged in elsewhere", LoginManager.GetInstance().mBackLoginReason);
        }
    }
}
