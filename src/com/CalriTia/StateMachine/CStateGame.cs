/*
 * Game state that, when entered, hooks scene load and unload events and loads the scene named by
 * the lobby's roomEnterBody.gameid.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.CalriTia.StateMachine
{
    public class CStateGame : IState
    {
        public const string s_stateName = "CStateGame";
        public void InitializeState()
        {
        }

        public void UninitializeState()
        {
        }

        public void UpdateState()
        {
        }

        public void OnStateEnter()
        {
            SceneManager.sceneLoaded += HandleSceneLoaded;
            SceneManager.sceneUnloaded += HandleSceneUnLoaded;
            var game = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            // With no roomEnterBody there is no scene name, so it logs the error and starts no
            // load.
            if (game == null)
            {
                Debug.LogError("Invalid roomEnterBody");
                return;
            }
            SceneManager.LoadSceneAsync(game.gameid);
        }

        /// <summary>
        /// Runs on the first scene unload after entry, such as the previous scene being dropped by
        /// the single-mode load, and then unsubscribes itself. Bundles and unused assets are
        /// therefore cleared once per entry.
        /// </summary>
        private void HandleSceneUnLoaded(Scene arg0)
        {
            SceneManager.sceneUnloaded -= HandleSceneUnLoaded;
            AssetBundleManager.ClearAssetBundle();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 进入游戏get到label时，执行该函数
        /// </summary>
        /// <param name="scence"></param>
        /// <param name="mod"></param>
        private void HandleSceneLoaded(Scene scence, LoadSceneMode mod)
        {
        }

        public void OnStateLeave()
        {
            Debug.Log(GameConfig.GetColorContent(10, "--------------game scene leave--------------"));
        }

        public void OnStateOverride()
        {
        }

        public void OnStateResume()
        {
        }
    }
}
