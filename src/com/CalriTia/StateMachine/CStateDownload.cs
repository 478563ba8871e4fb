/*
 * Game state that loads the Download scene asynchronously on entry. It hooks an empty sceneLoaded
 * handler on enter and removes it on leave, so entering again keeps a single subscription. While
 * hooked, the handler also fires for any other scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.CalriTia.StateMachine
{
    internal class CStateDownload : IState
    {
        public const string s_stateName = "CStateDownload";
        public const string s_sceneName = "Download";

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
