/*
 * Drives a paged CenterView found among this object's children. The left and right buttons step
 * one page when a neighbour page exists. Selecting the centered item opens a lobby page chosen by
 * that item's name. Setup runs in a Start coroutine after the end of the first frame, while button
 * listeners are added on enable and cleared on disable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CenterViewPanel : MonoBehaviour
{
    [SerializeField]
    private Button mLeftButton;

    [SerializeField]
    private Button mRightButton;

    public int initPageIndex;

    private CenterView _centerView;

    /// <summary>
    /// Runs as a coroutine, so the child lookup, Init and the first GotoPage all happen after the
    /// frame ends; Init is called on the found CenterView before GotoPage.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        _centerView = GetComponentInChildren<CenterView>();
        _centerView.Init();

        _centerView.GotoPage(initPageIndex, true);
    }

    private void OnEnable()
    {
        if (mLeftButton)
        {
            // The lambda reads _centerView when the button is clicked, not when the listener is
            // added, so it uses the instance that Start assigned.
            mLeftButton.onClick.AddListener(() =>
            {
                if(_centerView.HasPrevPage())
                {
                    _centerView.PrevPage();
                }
            });
        }

        if (mRightButton)
        {
            mRightButton.onClick.AddListener(() =>
            {
                if(_centerView.HasNextPage())
                {
                    _centerView.NextPage();
                }
            });
        }
    }

    private void OnDisable()
    {
        if (mLeftButton)
        {
            // RemoveAllListeners drops every runtime listener on the button, so the next OnEnable
            // does not stack a second copy of each handler.
            mLeftButton.onClick.RemoveAllListeners();
        }

        if (mRightButton)
        {
            mRightButton.onClick.RemoveAllListeners();
        }
    }

    public void OnSelectItem()
    {   
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The click sound plays for every selection. A centered item whose name matches none of
        // these strings opens nothing, and each branch does nothing when UILobby has no instance.
        if (_centerView.CenterItem.name == "4")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OpenRoomPage(-10);
            }
        }
        else if (_centerView.CenterItem.name == "5")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OpenDominoRoomPage(-10);
            }
        }
        else if (_centerView.CenterItem.name == "100")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OpenDownLoadOldApk();
            }
        }
        else if (_centerView.CenterItem.name == "6")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OpenSevenRoomPage(-10);
            }
        }
        else if (_centerView.CenterItem.name == "7")
        {
            if (UILobby.GetInstance() != null)
            {
                UILobby.GetInstance().OpenNumberGameRoomPage(-10);
            }
        }
    }
}
