/*
 * Runs a bonus screen with back and share buttons. Back plays the close sound and pops the bonus
 * page; share only plays the click sound and logs. Both listeners are added in OnEnable and
 * removed in OnDisable, so showing the screen again does not add duplicates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBonusPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private Button mShareButton;

    private void Start()
    {

    }

    /// <summary>
    /// Clears the button references once the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mBackButton = null;
		mShareButton = null;
    }

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(HandleCloseEvent);
        mShareButton.onClick.AddListener(HandleShareEvent);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(HandleCloseEvent);
		mShareButton.onClick.RemoveListener(HandleShareEvent);
    }

    public void OpenBonusPage()
    {

    }

    private void HandleCloseEvent()
    {
		Debug.Log("关闭Bonus");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_BOUNSPAGE);
    }

	private void HandleShareEvent()
    {
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

		Debug.Log("分享");
    }
}
