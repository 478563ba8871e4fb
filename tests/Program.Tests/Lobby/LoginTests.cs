/*
 * Runs the login flow inside a LobbyWorld. Each test builds pages whose private fields are given
 * by name, clicks their private buttons through reflection, and polls frames until the
 * LoginManager, the state machine, the active scene or the messages the world recorded as sent
 * show the result. Accounts are added to world.Server before the form is used, and each test's
 * world is disposed when its using block ends.
 */
using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Builds a login page with both input fields filled, passing its fields as name and value
    /// pairs; the logos and the register page's other face are given null.
    /// </summary>
    static UILoginPage LoginPage(string name, string password, UIRegisterPage register = null)
    {
        InputField user = LobbyWorld.Add<InputField>();
        InputField pass = LobbyWorld.Add<InputField>();
        user.text = name;
        pass.text = password;
        return LobbyWorld.Page<UILoginPage>("mUserNameInputField", user, "mPasswordInputField", pass, "mRegisterPage", register,
            "mRegisterPageOtherFace", null, "mGLXLogoImg", null, "mOldLogoImg", null, "m_URLLogo", null);
    }

    /// <summary>
    /// The field is read from UILoginPage, so page must be a UILoginPage or the reflection call
    /// fails.
    /// </summary>
    static void Click(Component page, string button)
    {
        ((Button)typeof(UILoginPage).GetField(button, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page)).onClick.Invoke();
    }

    // The form's button logs in; after the game list the announcement page shows the rules, and
    // its Yes enters the lobby, which asks the server for the room to rejoin.
    [Fact]
    public void LoggingInFromTheFormShowsTheRulesThenEntersTheLobby()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            // The account is added as "ann" while the form below types "Ann", and the account info
            // is then expected to be named "ann".
            world.Server.AddAccount("ann", "secret");
            Click(LoginPage("Ann", "secret"), "mLoginButton");
            Assert.True(Frames.Until(() => LoginManager.GetInstance().GetGameListBody() != null));
            Assert.Equal("ann", LoginManager.GetInstance().GetAccountBaseInfo().name);

            UIAnnouncementPage announcement = LobbyWorld.Page<UIAnnouncementPage>();
            announcement.OpenAnnouncementPage(null);
            Button yes = (Button)typeof(UIAnnouncementPage).GetField("mYesButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(announcement);
            Assert.True(Frames.Until(() => yes.gameObject.activeSelf));

            // The wait page is kept across the scene load with DontDestroyOnLoad so it is still on
            // the stack when the Lobby scene is active.
            Object.DontDestroyOnLoad(LobbyWorld.OnStack(UGUITools.S_WAITPAGE, LobbyWorld.Add<Image>()).gameObject);
            yes.onClick.Invoke();
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Lobby"));
            Assert.Equal("CStateHome", CStateMachine.GetCurrentState());
            // Exactly one room query is expected; a second one sent would keep the condition
            // false.
            Assert.True(Frames.Until(() => world.Sent((int)ClientProto.command.CMD_QUERY_CURRENTFIXROOM).Length == 1));
            // The room query's wait page goes with the reply, leaving the lobby free.
            Assert.True(Frames.Until(() => !UGUITools.IsExist(UGUITools.S_WAITPAGE)));
        }
    }

    // An empty field is refused before anything is sent; the server's refusal of a wrong
    // password leaves the player at the login page without an account.
    [Fact]
    public void AnEmptyFieldOrAWrongPasswordDoesNotLogIn()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.Server.AddAccount("bob", "right");
            Click(LoginPage("bob", ""), "mLoginButton");
            // Nothing marks a refused empty field, so the test waits a fixed 30 frames and then
            // checks that no login message went out.
            Frames.Run(30);
            Assert.Empty(world.Sent((int)ClientProto.command.CMD_LOGIN));

            // A new page is built for the second try, this time with a non-empty but wrong
            // password.
            Click(LoginPage("bob", "wrong"), "mLoginButton");
            Assert.True(Frames.Until(() => world.Sent((int)ClientProto.command.CMD_LOGIN).Length == 1));
            // Thirty more frames give the refusal time to arrive before the checks that no account
            // was stored and the state is still CStateLogin.
            Frames.Run(30);
            Assert.Null(LoginManager.GetInstance().GetAccountBaseInfo());
            Assert.Equal("CStateLogin", CStateMachine.GetCurrentState());
        }
    }

    // The register page's account is created, and the login page logs in with it at once.
    [Fact]
    public void RegisteringLogsTheNewAccountIn()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            UIRegisterPage register = LobbyWorld.Page<UIRegisterPage>();
            // The login page is built only to link the register page; its empty fields take no
            // part.
            LoginPage("", "", register);
            register.OpenRegisterPage(null);
            // The code shown on the page is read back and typed into the code field below.
            string code = ((Text)typeof(UIRegisterPage).GetField("mCodeText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(register)).text;
            string[] values = { "mUserNameInputField", "carol1", "mPasswordInputField", "pw", "mConfirmPasswordInputField", "pw",
                "mEmailInputField", "c@x", "mPhoneInputField", "1", "mEnterTheCodeShowInputField", code };
            // values holds field name and text pairs, so the loop steps by two.
            for (int i = 0; i < values.Length; i += 2)
            {
                ((InputField)typeof(UIRegisterPage).GetField(values[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(register)).text = values[i + 1];
            }
            ((Button)typeof(UIRegisterPage).GetField("mCreateButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(register)).onClick.Invoke();

            Assert.True(Frames.Until(() => LoginManager.GetInstance().GetAccountBaseInfo() != null));
            Assert.Equal("carol1", LoginManager.GetInstance().GetAccountBaseInfo().name);
            Assert.False(register.gameObject.activeSelf);
            // The new account's name is also stored in PlayerPrefs under the login user name key.
            Assert.Equal("carol1", PlayerPrefs.GetString(GameConfig.LOGIN_USERNAME));
        }
    }
}
