using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drop-down list: the open button shows or hides the option list, and picking an option writes
/// its text to mCurText, closes the list, and reports the choice to onItemEvent (its index) and
/// onValueChange (its text). Each option is a copy of the item template, a Button with a Text.
/// </summary>
public class UIDropDown : MonoBehaviour
{
    public delegate void HandleDropDelegate(int index);
    public delegate void HandleValueDelegate(string strValue);

    public Text mCurText;
    public HandleDropDelegate onItemEvent;
    public HandleValueDelegate onValueChange;

    [SerializeField]
    private Button m_OpenButton;
    [SerializeField]
    private GameObject m_ListRoot;
    [SerializeField]
    private GameObject m_ItemTemplate;

    private List<GameObject> mItemList = new List<GameObject>();

    /// <summary>
    /// The language tag saved by the language choice, "EN" until one is saved.
    /// </summary>
    public static string GetLanguageName()
    {
        return PlayerPrefs.GetString(GameConfig.LANGUAGE_TAG, "EN");
    }

    /// <summary>
    /// The saved language as the number the server takes: "TH" and "IN" give their own, anything
    /// else English.
    /// </summary>
    public static int GetLanguageType()
    {
        string strName = GetLanguageName();
        if (strName.Equals("TH"))
            return (int)ClientProto.enLanguageType.enLanguage_TH;
        if (strName.Equals("IN"))
            return (int)ClientProto.enLanguageType.enLanguage_IN;
        return (int)ClientProto.enLanguageType.enLanguage_EN;
    }

    private void Awake()
    {
        if (m_OpenButton != null)
        {
            m_OpenButton.onClick.AddListener(() =>
            {
                if (m_ListRoot != null)
                {
                    m_ListRoot.SetActive(!m_ListRoot.activeSelf);
                }
            });
        }
        if (m_ItemTemplate != null)
        {
            m_ItemTemplate.SetActive(false);
        }
    }

    /// <summary>
    /// Appends an option showing strText. Without an item template nothing is shown.
    /// </summary>
    public void AddOneOption(string strText)
    {
        if (m_ItemTemplate == null)
        {
            return;
        }
        int index = mItemList.Count;
        GameObject item = GameObject.Instantiate(m_ItemTemplate, m_ItemTemplate.transform.parent);
        item.SetActive(true);
        Text itemText = item.GetComponentInChildren<Text>(true);
        if (itemText != null)
        {
            itemText.text = strText;
        }
        Button button = item.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(() => SelectOption(index, strText));
        }
        mItemList.Add(item);
    }

    public void Clear()
    {
        for (int i = 0; i < mItemList.Count; i++)
        {
            GameObject.Destroy(mItemList[i]);
        }
        mItemList.Clear();
    }

    private void SelectOption(int index, string strText)
    {
        if (mCurText != null)
        {
            mCurText.text = strText;
        }
        if (m_ListRoot != null)
        {
            m_ListRoot.SetActive(false);
        }
        if (onItemEvent != null)
        {
            onItemEvent(index);
        }
        if (onValueChange != null)
        {
            onValueChange(strText);
        }
    }
}
