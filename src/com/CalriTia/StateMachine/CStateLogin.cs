/*
 * Login state that hooks an empty sceneLoaded handler and loads the Login scene asynchronously on
 * entry, then removes the handler on leave, so each entry keeps one subscription. CStateMachine
 * compares against this state's name to decide how a missing-game-scene error is shown.
 */
using UnityEngine.SceneManagement;

namespace com.CalriTia.StateMachine
{
    internal class CStateLogin : IState
    {
        public const string s_stateName = "CStateLogin";
        public const string s_sceneName = "Login";

        #region mono implements

        public void InitializeState()
        {
        }

        public void UninitializeState()
        {
        }

        public void UpdateState()
        {
        }

        #endregion mono implements

        public void OnStateEnter()
        {
            SceneManager.sceneLoaded += HandleSceneLoaded;
            SceneManager.LoadSceneAsync(s_sceneName);
        }

        private void HandleSceneLoaded(Scene scence, LoadSceneMode mod)
        {
        }

        public void OnStateLeave()
        {
            SceneManager.sceneLoaded -= HandleSceneLoaded;
        }

        public void OnStateOverride()
        {
        }

        public void OnStateResume()
        {
        }
    }
}
