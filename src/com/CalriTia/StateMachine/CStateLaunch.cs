/*
 * Entry state pushed by CStateMachine.Init. On enter it requests the Logo state, which takes
 * effect on a later Update. On leave it clears loaded asset bundles and unloads unused assets.
 */
using UnityEngine;

namespace com.CalriTia.StateMachine
{
    public class CStateLaunch : IState
    {
        public const string s_stateName = "CStateLaunch";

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
            CStateMachine.ChangeState(CStateLogo.s_stateName);
        }

        public void OnStateLeave()
        {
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
