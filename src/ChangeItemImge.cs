/*
 * Watches the CenterView's CenterItem from FixedUpdate and reacts whenever a different
 * RectTransform becomes the center. On each change the previous center gets the unselected sprite
 * and the new one gets the selected sprite. ChangeObject then switches four groups of GameObjects
 * so that only the group tied to the new center's name is in its shown state. mCurCenterTF holds
 * the last center seen and is the only state carried between frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeItemImge : MonoBehaviour
{


    [SerializeField]
    private Sprite mSelectImg;
    [SerializeField]
    private Sprite mUnSelectImg;
    [SerializeField]
    private CenterView mCV;
    /// <summary>
    /// Last center item handled; null until CenterView first reports one, and set back to null
    /// whenever CenterItem becomes null.
    /// </summary>
    private RectTransform mCurCenterTF;

    [System.Serializable]
    public class PrefabGo
    {
        public GameObject Go;
        /// <summary>
        /// Which value of the shared show flag makes Go active; see GameObjectHideOrShow.
        /// </summary>
        public bool isShow;
    }

    [SerializeField]
    private List<PrefabGo> mGame4PreformGo = new List<PrefabGo>
    {
        new PrefabGo{Go = null,isShow =true }
    };
    [SerializeField]
    private List<PrefabGo> mGame5PreformGo = new List<PrefabGo>
    {
        new PrefabGo{Go = null,isShow =true }
    };

    [SerializeField]
    private List<PrefabGo> mGame6PreformGo = new List<PrefabGo>
    {
        new PrefabGo{Go = null,isShow =true }
    };

    [SerializeField]
    private List<PrefabGo> mGame7PreformGo = new List<PrefabGo>
    {
        new PrefabGo{Go = null,isShow =true }
    };




    private void FixedUpdate()
    {
        if (mCurCenterTF == null)
        {
            mCurCenterTF = mCV.CenterItem;
            if (mCurCenterTF != null)
            {
                // Sprites are swapped only when both are assigned, so leaving either empty turns
                // off the highlight but not the group switching.
                if (mSelectImg != null && mUnSelectImg != null)
                {
                    mCurCenterTF.GetComponent<Image>().sprite = mSelectImg;
                }
                ChangeObject(mCurCenterTF);
            }
        }
        else if (mCurCenterTF != mCV.CenterItem)
        {
            var lastTransform = mCurCenterTF;
            mCurCenterTF = mCV.CenterItem;
            if (mSelectImg != null && mUnSelectImg != null)
            {
                lastTransform.GetComponent<Image>().sprite = mUnSelectImg;
                if (mCurCenterTF != null)
                {
                    mCurCenterTF.GetComponent<Image>().sprite = mSelectImg;
                }
            }
            // Also runs when the center becomes null, which leaves every group in its hidden
            // state.
            ChangeObject(mCurCenterTF);
        }
    }

    private void ChangeObject(Transform curCenterTF)
    {
        // Does nothing unless all four lists exist and hold at least one entry; the default
        // initializers give each list a single entry.
        if (mGame4PreformGo != null && mGame4PreformGo.Count > 0 && mGame5PreformGo != null && mGame5PreformGo.Count > 0 && mGame6PreformGo != null && mGame6PreformGo.Count > 0 && mGame7PreformGo != null && mGame7PreformGo.Count > 0)
        {
            // Every group is first put in its hidden state so that the group chosen below is the
            // only one shown.
            GameObjectHideOrShow(mGame4PreformGo, false);
            GameObjectHideOrShow(mGame5PreformGo, false);
            GameObjectHideOrShow(mGame6PreformGo, false);
            GameObjectHideOrShow(mGame7PreformGo, false);
            if (mCurCenterTF != null)
            {
                // Item names "4" to "7" pick the matching list; any other name leaves all groups
                // hidden.
                switch (curCenterTF.gameObject.name)
                {
                    case "4":
                        GameObjectHideOrShow(mGame4PreformGo, true);
                        break;
                    case "5":
                        GameObjectHideOrShow(mGame5PreformGo, true);
                        break;
                    case "6":
                        GameObjectHideOrShow(mGame6PreformGo, true);
                        break;
                    case "7":
                        GameObjectHideOrShow(mGame7PreformGo, true);
                        break;
                }
            }
        }
    }

    private void GameObjectHideOrShow(List<PrefabGo> go, bool isShow)
    {
        for (int i = 0; i < go.Count; i++)
        {
            // Stops at the first entry without a GameObject, leaving that entry and all later ones
            // as they were.
            if (go[i].Go == null)
            {
                return;
            }
            // Active when isShow equals the entry's flag: with isShow false an entry flagged true
            // is hidden and one flagged false is shown, and with isShow true the reverse.
            bool tempBool = isShow ^ go[i].isShow;
            go[i].Go.SetActive(!tempBool);
        }
    }


}
