/*
 * Static state machine that drives the client's scenes through a name-keyed registry of IState
 * objects and a stack. Init registers six states and pushes Launch. After that, ChangeState only
 * records the wanted name, and Update, or the changeImmediately flag, swaps the stack top for that
 * state, calling OnStateLeave on the old state and OnStateEnter on the new one. All fields are
 * static, so every caller shares one registry, one stack and one pending name, and ChangeState
 * finds no state until Init has run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.CalriTia.StateMachine
{
    public class CStateMachine
    {
        /// <summary>
        /// A non-null value means the next Update will switch to this state. A later ChangeState
        /// before that Update overwrites it, so only the last request wins.
        /// </summary>
        private static string s_nextStateName;
        /// <summary>
        /// ExecuteChangeState sets this to the requested name even when that name is not registered
        /// or is already on top.
        /// </summary>
        private static string s_curruntStateName;
        private static Dictionary<string, IState> s_registedStates = new Dictionary<string, IState>();
        private static Stack<IState> s_stateStack = new Stack<IState>();

        /// <summary>
        /// Null arguments and names already registered are ignored, so the first instance for a
        /// name is kept and only that instance gets InitializeState.
        /// </summary>
        private static void RegisterState(string name, IState state)
        {
            if (name == null || state == null)
            {
                return;
            }
            if (s_registedStates.ContainsKey(name))
            {
                return;
            }

            state.InitializeState();
            s_registedStates.Add(name, state);
        }

        /// <summary>
        /// Uninitializes and removes the state from the registry, but leaves it on the stack if it
        /// is there.
        /// </summary>
        private static IState UnRegisterState(string name)
        {
            if (name == null)
            {
                return null;
            }
            IState state;
            if (s_registedStates.TryGetValue(name, out state) == false)
            {
                return null;
            }
            state.UninitializeState();
            s_registedStates.Remove(name);
            return state;
        }

        /// <summary>
        /// The current top gets OnStateOverride before the new state is pushed, and the new state
        /// gets OnStateEnter only once it is already the top.
        /// </summary>
        private static void Push(IState state)
        {
            if (state == null)
            {
                return;
            }

            if (s_stateStack.Count > 0)
            {
                s_stateStack.Peek().OnStateOverride();
            }

            s_stateStack.Push(state);
            state.OnStateEnter();
        }

        private static void Push(string name)
        {
            if (name == null)
            {
                return;
            }
            IState state;
            if (s_registedStates.TryGetValue(name, out state) == false)
            {
                return;
            }
            Push(state);
        }

        /// <summary>
        /// The popped state leaves before the one beneath it resumes; with one state on the stack,
        /// nothing is resumed.
        /// </summary>
        private static IState PopState()
        {
            if (s_stateStack.Count == 0)
            {
                return null;
            }
            IState result = s_stateStack.Pop();
            result.OnStateLeave();
            if (s_stateStack.Count > 0)
            {
                s_stateStack.Peek().OnStateResume();
            }
            return result;
        }

        /// <summary>
        /// 返回当前栈顶元素
        /// </summary>
        /// <returns></returns>
        private static IState TopState()
        {
            if (s_stateStack.Count <= 0)
            {
                return null;
            }

            return s_stateStack.Peek();
        }

        /// <summary>
        /// Each state's InitializeState runs at registration. Launch's OnStateEnter then requests
        /// Logo, which runs on the next Update: Init gives stack [Launch], and the next Update
        /// turns it into [Logo].
        /// </summary>
        public static void Init()
        {
            RegisterState(CStateLaunch.s_stateName, new CStateLaunch());
            RegisterState(CStateLogo.s_stateName, new CStateLogo());
            RegisterState(CStateDownload.s_stateName, new CStateDownload());
            RegisterState(CStateLogin.s_stateName, new CStateLogin());
            RegisterState(CStateLobby.s_stateName, new CStateLobby());
            RegisterState(CStateGame.s_stateName, new CStateGame());

            Push(CStateLaunch.s_stateName); //启动状态机
        }

        /// <summary>
        /// Uninitializes and drops all six registrations but leaves the stack as it is; Clear is
        /// what fires OnStateLeave on the stacked states.
        /// </summary>
        public static void Clean()
        {
            UnRegisterState(CStateLaunch.s_stateName);
            UnRegisterState(CStateLogo.s_stateName);
            UnRegisterState(CStateDownload.s_stateName);
            UnRegisterState(CStateLogin.s_stateName);
            UnRegisterState(CStateLobby.s_stateName);
            UnRegisterState(CStateGame.s_stateName);
        }

        /// <summary>
        /// 清空整个栈
        /// </summary>
        public static void Clear()
        {
            // Leaves each state from the top down without resuming the ones below, and keeps any
            // pending s_nextStateName, so the next Update can still push.
            while (s_stateStack.Count > 0)
            {
                s_stateStack.Pop().OnStateLeave();
            }
        }

        public static void ChangeState(string nextStateName, bool changeImmediately = false)
        {
            if (nextStateName == null)
            {
                return;
            }

            // Stored before the game-scene check so that the check can overwrite it with Login.
            s_nextStateName = nextStateName;

            //检查是否有该游戏的场景
            if (nextStateName == CStateGame.s_stateName)
            {
                //进入游戏场景前检查下是否有场景文件,没有的话返回登陆界面
                var game = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                if (game != null)
                {
                    string s = game.gameid;
                    // A missing game scene turns this request into a switch to Login. If Login is
                    // current, the error box shows now; otherwise the text is stored in
                    // LoginManager.mBackLoginReason.
                    if (LMMonoSingleton<GameManager>.GetInstance().CheckGameSceneHave(s) == false)
                    {
                        UGUITools.Pop(UGUITools.S_WAITPAGE);
                        string err_msg = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_LOAD_SCENE_ERROR);
                        // {GAMENAME} is replaced with the game's name and {HC} with a line break.
                        // For example, "{GAMENAME} failed{HC}Retry" for a game named X becomes "X
                        // failed" and "Retry" on two lines.
                        err_msg = err_msg.Replace("{GAMENAME}", GameConfig.GetGameNameByGameId(s));
                        err_msg = err_msg.Replace("{HC}", "\n");

                        if (s_curruntStateName == CStateLogin.s_stateName)
                        {//在登陆界面的话直接弹box
                            GameManager.ShowReasonType(err_msg, GameManager.enMessageType.enType_Box, string.Empty);
                        }
                        else
                        {//不在登陆界面的就返回登陆界面后再以box显示
                            LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = err_msg;
                        }
                        s_nextStateName = CStateLogin.s_stateName;
                        // Returning here skips the changeImmediately branch, so the redirect to
                        // Login waits for the next Update.
                        return;
                    }
                }
            }
            if (changeImmediately)
            {
                // Without this flag, the switch waits for the next Update.
                ExecuteChangeState();
            }
        }

        public static void Update()
        {
            // The pending switch runs before UpdateState, so a newly entered state gets its first
            // UpdateState in the same call.
            if (s_nextStateName != null)
            {
                ExecuteChangeState();
            }
            var topState = TopState();
            if (topState != null)
            {
                topState.UpdateState();
            }
        }

        private static void ExecuteChangeState()
        {
            // The pending name is cleared before any early return, so an unknown name, or a
            // request for the state already on top, is dropped rather than retried.
            IState state = null;
            s_registedStates.TryGetValue(s_nextStateName, out state);
            s_curruntStateName = s_nextStateName;
            s_nextStateName = null;

            if (state == null)
            {
                return;
            }
            // Requesting the state already on top does nothing, so it is not left and entered
            // again.
            if (s_stateStack.Count > 0 && state == s_stateStack.Peek())
            {
                return;
            }
            // This replaces the top rather than stacking. For example, stack [Logo] becomes []
            // after PopState and then [Login] after Push, so the stack holds one state while only
            // Init and ChangeState are used.
            PopState();
            Push(state);
        }

        /// <summary>
        /// Returns the last name that ExecuteChangeState processed, not the state on the stack top,
        /// and null before the first switch, since Init pushes Launch without setting it.
        /// </summary>
        public static string GetCurrentState()
        {
            return s_curruntStateName;
        }
    }
}
