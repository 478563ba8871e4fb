using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    static UILoginPage LoginPage(string name, string password)
    {
        InputField user = LobbyWorld.Add<InputField>();
        InputField pass = LobbyWorld.Add<InputField>();
        user.text = name;
        pass.text = password;
        UIDropDown language = LobbyWorld.Add<UIDropDown>();
        language.mCurText = LobbyWorld.Add<Text>();
        return LobbyWorld.Page<UILoginPage>("mUserNameInputField", user, "mPasswordInputField", pass,
            "mRemembermeToggle", LobbyWorld.Add<Toggle>(), "mRegisterButton", LobbyWorld.Add<Button>(),
            "mLoginButton", LobbyWorld.Add<Button>("Login"), "mSettingDropdown", language, "mVersionText", LobbyWorld.Add<Text>());
    }

    // The form's button logs in; after the game list the announcement page shows the rules, and
    // its Yes enters the lobby, which asks the server for the room to rejoin.
    [Fact]
    public void LoggingInFromTheFormShowsTheRulesThenEntersTheLobby()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.Server.AddAccount("ann", "secret");
            LoginPage("Ann", "secret");
            Frames.Run(1);
            GameObject.Find("Login").GetComponent<Button>().onClick.Invoke();
            Assert.True(Frames.Until(() => LoginManager.GetInstance().GetGameListBody() != null));
            Assert.Equal("ann", LoginManager.GetInstance().GetAccountBaseInfo().name);

            Button yes = LobbyWorld.Add<Button>("Yes");
            Text content = LobbyWorld.Add<Text>();
            UIAnnouncementPage announcement = LobbyWorld.Page<UIAnnouncementPage>("mCloseButton", LobbyWorld.Add<Button>(), "mYesButton", yes, "mContentText", content);
            announcement.OpenAnnouncementPage(null);
            Assert.True(Frames.Until(() => yes.gameObject.activeSelf));
            Assert.Equal(world.Server.World.Announcement, content.text);

            yes.onClick.Invoke();
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Lobby"));
            Assert.Equal("CStateHome", CStateMachine.GetCurrentState());
            Assert.True(Frames.Until(() => world.Sent((int)ClientProto.command.CMD_QUERY_CURRENTFIXROOM).Length == 1));
        }
    }
}
