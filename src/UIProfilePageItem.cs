/*
 * One avatar cell. It shows a sprite in a normal or selected style and reports clicks to the
 * callback set through SetDisplay, passing itself so the caller can read its id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIProfilePageItem : MonoBehaviour
{
	public delegate void HandleHeadItemDelegate(UIProfilePageItem item);

	[SerializeField]
	private Button mHeadItemButton;

	[SerializeField]
	private Image mIconImage;

	[SerializeField]
	private Image mIconMaskImage;

	[SerializeField]
	private Image mMarkImage;

	/// <summary>
	/// Index given by SetDisplay and returned by GetHeadID.
	/// </summary>
	private int mID;

	public UIProfilePageItem.HandleHeadItemDelegate onHeadItemEvent;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.mHeadItemButton = null;
		this.mIconImage = null;
		this.mIconMaskImage = null;
		this.mMarkImage = null;
		this.onHeadItemEvent = null;
	}

	private void OnEnable()
	{
		this.mHeadItemButton.onClick.AddListener(new UnityAction(this.HandleHeadItemEvent));
	}

	private void OnDisable()
	{
		this.mHeadItemButton.onClick.RemoveListener(new UnityAction(this.HandleHeadItemEvent));
	}

	public int GetHeadID()
	{
		return this.mID;
	}

	/// <summary>
	/// Both images get the same sprite, so SetDefault and SetMask only choose which one is visible.
	/// </summary>
	public void SetDisplay(Sprite sprite, int iID, UIProfilePageItem.HandleHeadItemDelegate callback)
	{
		this.onHeadItemEvent = callback;
		this.mID = iID;
		this.mIconImage.sprite = sprite;
		this.mIconMaskImage.sprite = sprite;
	}

	public void SetDefault()
	{
		this.mIconImage.gameObject.SetActive(true);
		this.mIconMaskImage.gameObject.SetActive(false);
		this.mMarkImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Selected style: the masked icon and the mark are shown, and the plain icon is hidden.
	/// </summary>
	public void SetMask()
	{
		this.mIconImage.gameObject.SetActive(false);
		this.mIconMaskImage.gameObject.SetActive(true);
		this.mMarkImage.gameObject.SetActive(true);
	}

	/// <summary>
	/// Plays the click sound even when no callback is set.
	/// </summary>
	private void HandleHeadItemEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		if (this.onHeadItemEvent != null)
		{
			this.onHeadItemEvent(this);
		}
	}
}
