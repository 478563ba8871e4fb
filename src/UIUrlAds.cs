/*
 * Shows an image downloaded from a URL in a popup; the loading circle is hidden once the request
 * returns, and the close button or the mask pops S_URLADS.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIUrlAds : MonoBehaviour
{
	[SerializeField]
	private RawImage mShowImg;

	[SerializeField]
	private Button mCloseBtn;

	[SerializeField]
	private Button mCloseMask;

	[SerializeField]
	private GameObject mCircle;

	private float mClosePageTime;

	private float mCanCloseTime;

	private void Start()
	{
		this.mCloseBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.ClosePage));
		this.mCloseMask.onClick.AddListener(new UnityEngine.Events.UnityAction(this.ClosePage));
	}

	private void Update()
	{
	}

	public void OpenPage(string url)
	{
		// Both times are measured on realtimeSinceStartup, which keeps counting even when
		// timeScale is zero.
		this.mClosePageTime = Time.realtimeSinceStartup + 3f;
		this.mCanCloseTime = Time.realtimeSinceStartup + 2f;
		base.StartCoroutine(this.DownloadImage(url));
	}

	private IEnumerator DownloadImage(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		// The texture is assigned whether or not the request reported an error.
		this.mShowImg.texture = www.texture;
		this.mCircle.gameObject.SetActive(false);
		yield break;
	}

	private void ClosePage()
	{
		UGUITools.Pop(UGUITools.S_URLADS);
	}
}
