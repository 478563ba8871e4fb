/*
 * Lobby state, registered under the name "CStateHome". On entry it unloads unused assets, hooks
 * scene load and unload events, and starts loading the Lobby scene asynchronously.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace com.CalriTia.StateMachine
{
    internal class CStateLobby : IState
    {
        public const string s_stateName = "CStateHome";
        public const string s_sceneName = "Lobby";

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
            Resources.UnloadUnusedAssets();
            SceneManager.sceneLoaded += HandleSceneLoaded;
            SceneManager.sceneUnloaded += HandleSceneUnLoaded;
            SceneManager.LoadSceneAsync(s_sceneName);
        }

        /// <summary>
        /// Fires on the first scene unload after entry, such as the previous scene being replaced
        /// by the single-mode load. It then detaches itself and releases asset bundles and unused
        /// assets.
        /// </summary>
        private void HandleSceneUnLoaded(Scene arg0)
        {
            SceneManager.sceneUnloaded -= HandleSceneUnLoaded;
            AssetBundleManager.ClearAssetBundle();
            Resources.UnloadUnusedAssets();
        }

        private void HandleSceneLoaded(Scene scence, LoadSceneMode mod)
        {
        }

        public void OnStateLeave()
        {
        }

        public void OnStateOverride()
        {
        }

        public void OnStateResume()
        {
        }
    }
}
