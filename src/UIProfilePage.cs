/*
 * Shows the player's avatar and name, a grid of selectable avatars, and a password change form.
 * Avatar and name come from LoginManager's account info. Changes go out through LobbyManager, and
 * the page refreshes itself when the global change-head event fires. OpenProfilePage subscribes to
 * that event and HandleCloseEvent unsubscribes, so each open pairs with a close through the back
 * button. The name field is locked until the edit button unlocks it, and finishing the edit locks
 * it again and sends the new name.
 */
using ClientProto;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIProfilePage : MonoBehaviour
{
	[SerializeField]
	private Button mBackButton;

	[SerializeField]
	private Button mEditButton;

	[SerializeField]
	private Button mSubmitButton;

	[SerializeField]
	private InputField mOldPasswordInputField;

	[SerializeField]
	private InputField mNewPasswordInputField;

	[SerializeField]
	private InputField mConfirmPasswordInputField;

	[SerializeField]
	private Image mHeadImage;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private GameObject mRootObject;

	[SerializeField]
	private GameObject mHeadItemPrefab;

	[SerializeField]
	private InputField mNameInputField;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.mBackButton = null;
		this.mEditButton = null;
		this.mSubmitButton = null;
		this.mOldPasswordInputField = null;
		this.mNewPasswordInputField = null;
		this.mConfirmPasswordInputField = null;
		this.mRootObject = null;
		this.mHeadItemPrefab = null;
		this.mHeadImage = null;
		this.mNameText = null;
		this.mNameInputField = null;
	}

	private void OnEnable()
	{
		this.mBackButton.onClick.AddListener(new UnityAction(this.HandleCloseEvent));
		this.mEditButton.onClick.AddListener(new UnityAction(this.HandleEditEvent));
		this.mSubmitButton.onClick.AddListener(new UnityAction(this.HandleSubmitEvent));
		this.mNameInputField.onEndEdit.AddListener(new UnityAction<string>(this.HandleEndEditEvent));
	}

	private void OnDisable()
	{
		this.mBackButton.onClick.RemoveListener(new UnityAction(this.HandleCloseEvent));
		this.mEditButton.onClick.RemoveListener(new UnityAction(this.HandleEditEvent));
		this.mSubmitButton.onClick.RemoveListener(new UnityAction(this.HandleSubmitEvent));
		this.mNameInputField.onEndEdit.RemoveListener(new UnityAction<string>(this.HandleEndEditEvent));
	}

	/// <summary>
	/// Call this each time the page is shown. It subscribes to the change-head event, rebuilds the
	/// avatar grid and fills the name field.
	/// </summary>
	public void OpenProfilePage()
	{
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, new EventNotify(this.HandleChangeHeadEvent));
		this.InitHead();
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountBaseInfo != null)
		{
			this.mNameInputField.text = accountBaseInfo.name;
		}
	}

	/// <summary>
	/// The account's icon string holds an avatar index, and a null or empty string means 0.
	/// Example: icon "3" gives index 3, so the fourth cell built below is masked as selected and
	/// all the others are set to default.
	/// </summary>
	private void InitHead()
	{
		int headIndex = 0;
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountBaseInfo != null)
		{
			string icon = accountBaseInfo.icon;
			if (icon == null || (icon != null && icon.Length == 0))
			{
				headIndex = 0;
			}
			else
			{
				headIndex = int.Parse(icon);
			}
		}
		Sprite headSprite = UGUITools.GetHeadSprite(headIndex);
		// If no sprite exists for the index, the image keeps its previous sprite.
		if (headSprite != null)
		{
			this.mHeadImage.sprite = headSprite;
		}
		UnityEngine.Debug.Log("MyHead:" + headSprite + ":" + this.mHeadImage.sprite);
		UnityEngine.Debug.Log("MyheadTexure:" + this.mHeadImage.sprite.texture);
		UnityEngine.Debug.Log("MyheadTexure2:" + this.mHeadImage.sprite.texture.name);
		// The cells of an earlier call are removed first, so opening the page again does not add
		// another full set of avatars to mRootObject.
		Sprite[] allHead = UGUITools.GetAllHead();
		for (int i = this.mRootObject.transform.childCount - 1; i >= 0; i--)
		{
			GameObject child = this.mRootObject.transform.GetChild(i).gameObject;
			// Skips the prefab itself when it sits under mRootObject, so it stays available for
			// Instantiate.
			if (child != this.mHeadItemPrefab)
			{
				UnityEngine.Object.Destroy(child);
			}
		}
		for (int i = 0; i < allHead.Length; i++)
		{
			GameObject headItemObj = UnityEngine.Object.Instantiate<GameObject>(this.mHeadItemPrefab);
			if (headItemObj != null)
			{
				headItemObj.SetActive(true);
				headItemObj.transform.SetParent(this.mRootObject.transform);
				headItemObj.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				headItemObj.transform.localPosition = UnityEngine.Vector3.zero;
				UIProfilePageItem headItem = headItemObj.GetComponent<UIProfilePageItem>();
				if (headItem != null)
				{
					// Cell ids are positions in GetAllHead, the same index space the icon string
					// is parsed into.
					headItem.SetDisplay(allHead[i], i, new UIProfilePageItem.HandleHeadItemDelegate(this.HandleHeadItemEvent));
					if (headIndex == i)
					{
						headItem.SetMask();
					}
					else
					{
						headItem.SetDefault();
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs when editing ends. It locks the field again and sends whatever text is there, even if
	/// it is unchanged.
	/// </summary>
	private void HandleEndEditEvent(string content)
	{
		this.mNameInputField.interactable = false;
		this.mNameInputField.readOnly = true;
		LMMonoSingleton<LobbyManager>.GetInstance().SendChangeName(this.mNameInputField.text);
	}

	/// <summary>
	/// Runs on the global change-head event and reads icon and name again from account info. The
	/// null check on mHeadImage covers a call after OnDestroy has cleared it.
	/// </summary>
	private void HandleChangeHeadEvent(int iEventID, object args)
	{
		int headIndex = 0;
		AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountBaseInfo != null)
		{
			string icon = accountBaseInfo.icon;
			if (icon == null || (icon != null && icon.Length == 0))
			{
				headIndex = 0;
			}
			else
			{
				headIndex = int.Parse(icon);
			}
			this.mNameInputField.text = accountBaseInfo.name;
		}
		Sprite headSprite = UGUITools.GetHeadSprite(headIndex);
		if (headSprite != null && this.mHeadImage != null)
		{
			this.mHeadImage.sprite = headSprite;
		}
	}

	/// <summary>
	/// Resets every child under mRootObject, then marks the clicked cell and sends its index as a
	/// string, which matches how InitHead parses the icon.
	/// </summary>
	private void HandleHeadItemEvent(UIProfilePageItem item)
	{
		for (int i = 0; i < this.mRootObject.transform.childCount; i++)
		{
			this.mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().SetDefault();
		}
		item.SetMask();
		LMMonoSingleton<LobbyManager>.GetInstance().SendChangeHead(item.GetHeadID().ToString());
	}

	private void HandleCloseEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
		UnityEngine.Debug.Log("关闭用户详情");
		// GetInstanceWithoutCreate keeps closing from creating the event singleton just to
		// unsubscribe.
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD, new EventNotify(this.HandleChangeHeadEvent));
		}
		UGUITools.Pop(UGUITools.S_PRPFILEPAGE);
	}

	private void HandleEditEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		UnityEngine.Debug.Log("编辑用户名");
		this.mNameInputField.interactable = true;
		this.mNameInputField.readOnly = false;
	}

	/// <summary>
	/// Checks run in order: old, new, confirm, then whether confirm matches new. The first failing
	/// check picks the tip text. Only when all pass is the request sent, and the method returns
	/// before any tip is shown. Example: old "a", new "b", confirm "c" fails only the match check
	/// and shows the old-and-new tip.
	/// </summary>
	private void HandleSubmitEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		UnityEngine.Debug.Log("提交密码修改");
		string tipText = string.Empty;
		if (this.mOldPasswordInputField.text != null && this.mOldPasswordInputField.text.Length > 0)
		{
			if (this.mNewPasswordInputField.text != null && this.mNewPasswordInputField.text.Length > 0)
			{
				if (this.mConfirmPasswordInputField.text != null && this.mConfirmPasswordInputField.text.Length > 0)
				{
					if (this.mConfirmPasswordInputField.text.Equals(this.mNewPasswordInputField.text))
					{
						LMMonoSingleton<LobbyManager>.GetInstance().SendModidyPassword(this.mOldPasswordInputField.text, this.mNewPasswordInputField.text);
						return;
					}
					tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_PROFILE_CHECK_OLD_AND_NEW);
				}
				else
				{
					tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_PROFILE_CHECK_CONFIRMPASS);
				}
			}
			else
			{
				tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_PROFILE_CHECK_NEWPASS);
			}
		}
		else
		{
			tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_PROFILE_CHECK_OLDPASS);
		}
		GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
		if (tipsObj != null)
		{
			UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
			if (tipsPage != null)
			{
				tipsPage.OpenTipsPage(tipText, 1f);
			}
		}
	}
}
