/*
 * Logo state. Entering resets m_sceneLoaded, hooks sceneLoaded and starts loading the Logo scene,
 * and the handler sets the flag once a load finishes. Leaving resets the flag, unhooks the handler
 * and frees asset bundles and unused assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.CalriTia.StateMachine
{
    public class CStateLogo : IState
    {
        public const string s_stateName = "CStateLogo";
        public const string s_sceneName = "Logo";

        private bool m_sceneLoaded;

        public void InitializeState()
        {
            m_sceneLoaded = false;
        }

        public void UninitializeState()
        {
        }

        public void UpdateState()
        {
        }

        public void OnStateEnter()
        {
            m_sceneLoaded = false;
            SceneManager.sceneLoaded += HandleSceneLoaded;
            SceneManager.LoadSceneAsync(s_sceneName);
        }

        private void HandleSceneLoaded(Scene scence, LoadSceneMode mod)
        {
            // Any scene load while the handler is subscribed sets this flag, not only the Logo
            // scene, since the handler does not check which scene loaded.
            m_sceneLoaded = true;
        }

        public void OnStateLeave()
        {
            m_sceneLoaded = false;
            SceneManager.sceneLoaded -= HandleSceneLoaded;
            AssetBundleManager.ClearAssetBundle();
            Resources.UnloadUnusedAssets();
        }

        public void OnStateOverride()
        {
        }

        public void OnStateResume()
        {
        }
    }
}
