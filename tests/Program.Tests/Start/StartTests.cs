/*
 * Boots the program on a reset engine loop and checks the state machine it drives: it reaches the
 * Logo state and scene with localized text loaded, ChangeState takes effect only at the next
 * Update, and entering a game without its scene falls back to Login with a reason.
 */
using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    static void Start()
    {
        EngineLoop.Reset();
        new GameObject("Boot").AddComponent<Boot>();
        Frames.Run(3);
    }

    [Fact]
    public void Boot_drives_the_state_machine_from_Launch_to_Logo()
    {
        Start();
        Assert.Equal(CStateLogo.s_stateName, CStateMachine.GetCurrentState());
        Assert.Equal(CStateLogo.s_sceneName, SceneManager.GetActiveScene().name);
        Assert.NotEmpty(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE));
    }

    [Fact]
    public void ChangeState_waits_for_the_next_Update()
    {
        Start();
        CStateMachine.ChangeState("CStateLogin");
        // Still Logo here, because the change only happens once Update runs.
        Assert.Equal(CStateLogo.s_stateName, CStateMachine.GetCurrentState());
        CStateMachine.Update();
        Assert.Equal("CStateLogin", CStateMachine.GetCurrentState());
    }

    [Fact]
    public void Entering_a_game_without_its_scene_goes_to_Login()
    {
        Start();
        // A room-enter body naming a game id whose scene is absent.
        LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody = new ClientProto.SC_CMD_ROOM_ENTER_body { gameid = "999" };
        CStateMachine.ChangeState(CStateGame.s_stateName, true);
        CStateMachine.Update();
        Assert.Equal("CStateLogin", CStateMachine.GetCurrentState());
        Assert.NotEmpty(LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason);
    }
}
