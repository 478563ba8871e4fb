using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using command = ClientProto.command;

public class ProfileTests
{
    /// <summary>
    /// Looks the button up by its private field name and fires its click listeners directly, so no
    /// pointer event is needed.
    /// </summary>
    static void Click(object page, string button)
    {
        ((Button)LobbyWorld.Get(page, button)).onClick.Invoke();
    }

    // The setting page turns the sound and the music off, chooses Thai and tells the server,
    // and its confirmed logout tells the server and returns to the login page.
    [Fact]
    public void SettingsSwitchSoundMusicAndLanguageAndLogOut()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("max");
            UISettingPage page = LobbyWorld.Page<UISettingPage>();
            page.OpenSettingPage();
            Click(page, "mSoundButton");
            Click(page, "mMusicButton");
            // A stored 1 marks each setting as switched off after its first tap.
            Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.SETTING_SOUND));
            Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC));
            Assert.False(SoundManager.GetInstance().GetComponent<AudioSource>().isPlaying);

            // Await runs the handler and returns the request sent under the choose-language
            // command; index 1 is Thai, as the two checks after it show.
            var choice = world.Await((int)command.CMD_QUERY_CHOOSE_LANGUAGE, () => LobbyWorld.Call(page, "HandleChangeLanguage", 1));
            Assert.Equal("TH", PlayerPrefs.GetString(GameConfig.LANGUAGE_TAG));
            Assert.Equal((int)ClientProto.enLanguageType.enLanguage_TH, (int)choice["language"]);

            // Passing OK stands for the player confirming the logout box, and Await requires the
            // logout request to go out while the handler runs.
            world.Await((int)command.CMD_LOGIN_OUT, () => LobbyWorld.Call(page, "HandleMessageBoxEvent", enBoxType.OK));
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Login"));
        }
    }

    // The profile page renames the player, changes the head and the password; the new password
    // is remembered for the next login.
    [Fact]
    public void TheProfilePageChangesNameHeadAndPassword()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("ned");
            // Taken before the edits: the checks below poll this same object, so they pass only if
            // the client updates it in place.
            ClientProto.AccountBaseInfo me = LoginManager.GetInstance().GetAccountBaseInfo();
            UIProfilePage page = LobbyWorld.Page<UIProfilePage>();
            InputField name = (InputField)LobbyWorld.Get(page, "mNameInputField");
            name.text = "neddy";
            // Setting text alone does not raise onEndEdit, so the end of the edit is raised by
            // hand to submit the name.
            name.onEndEdit.Invoke(name.text);
            Assert.True(Frames.Until(() => me.name == "neddy"));

            UIProfilePageItem head = LobbyWorld.Page<UIProfilePageItem>();
            head.SetDisplay(null, 3, null);
            LobbyWorld.Call(page, "HandleHeadItemEvent", head);
            Assert.True(Frames.Until(() => me.icon == "3"));

            ((InputField)LobbyWorld.Get(page, "mOldPasswordInputField")).text = "pw";
            ((InputField)LobbyWorld.Get(page, "mNewPasswordInputField")).text = "pw2";
            ((InputField)LobbyWorld.Get(page, "mConfirmPasswordInputField")).text = "pw2";
            Click(page, "mSubmitButton");
            Assert.True(Frames.Until(() => world.Server.World.Accounts["ned"].Password == "pw2"));
            Assert.True(Frames.Until(() => PlayerPrefs.GetString(GameConfig.LOGIN_PASSWORD) == "pw2"));
        }
    }

    // A player without a nickname names himself on the first entry's page.
    [Fact]
    public void TheFirstEntryPageSetsTheNickname()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            // The empty nickname is what sends this login to the name page instead of the lobby.
            world.Server.AddAccount("oz", "pw").NickName = "";
            world.LogIn("oz");
            UIInputNamePage page = LobbyWorld.Page<UIInputNamePage>();
            ((InputField)LobbyWorld.Get(page, "mNameInputField")).text = "ozzy";
            Click(page, "mSubmitButton");
            Assert.True(Frames.Until(() => LoginManager.GetInstance().GetAccountBaseInfo().name == "ozzy"));
        }
    }
}
