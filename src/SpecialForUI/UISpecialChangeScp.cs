using UnityEngine;

namespace SpecialForUI
{
    /// <summary>
    /// Base of the parts that look different in chips mode: Start records in _isChange whether
    /// chips mode is on and calls Change, which a subclass overrides to apply its look.
    /// </summary>
    public class UISpecialChangeScp : MonoBehaviour
    {
        protected bool _isChange = false;

        /// <summary>
        /// Chips mode is on when the stored flag equals VAL_TRUE; a missing key counts as on.
        /// </summary>
        protected virtual void Start()
        {
            this._isChange = PlayerPrefs.GetInt(GameConfig.LOGIN_ISCHIPS, GameConfig.VAL_TRUE) == GameConfig.VAL_TRUE;
            this.Change();
        }

        protected virtual void Change()
        {
        }
    }
}
