/*
 * Shows one language entry in a selectable list. SetDisplay stores the language tag and a click
 * callback and shows the language description; a click passes this item to that callback, and
 * SetSelect toggles the mark image and text color. The button listener is attached only while the
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISettingPageItem : MonoBehaviour
{

    [SerializeField]
    private Button mItemButton;

    [SerializeField]
    private Text mLanguageText;

    [SerializeField]
    private Image mMarkImage;

    public HandleItemDelegate onItemEvent;
    private string mLanguageTag = string.Empty;
    // Use this for initialization
    void Start()
    {

    }

    private void OnDestroy()
    {
        onItemEvent = null;
        mItemButton = null;
        mLanguageText = null;
        mMarkImage = null;
    }

    void OnEnable()
    {
        mItemButton.onClick.AddListener(HandleItemEvent);
    }
    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(HandleItemEvent);
    }

    public void SetDisplay(FenbeNex.LocalizationItem localizationItem, HandleItemDelegate callback)
    {
        mLanguageTag = localizationItem.mLanguage;
        onItemEvent = callback;
        mLanguageText.text = localizationItem.mLanguageDes;
    }

    public string GetLanguageTag()
    {
        return mLanguageTag;
    }

    public void SetSelect(bool bSelect)
    {
        // Selected shows the mark with white text; unselected hides it and uses black text.
        mMarkImage.gameObject.SetActive(bSelect);
        if (bSelect)
        {
            mLanguageText.color = Color.white;
        }
        else
        {
            mLanguageText.color = Color.black;
        }
    }

    public delegate void HandleItemDelegate(UISettingPageItem item);

    private void HandleItemEvent()
    {
        // The null check means clicks before SetDisplay, or after OnDestroy clears the callback,
        // do nothing.
        if (onItemEvent != null)
        {
            onItemEvent(this);
        }
    }
}
