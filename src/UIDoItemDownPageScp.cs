/*
 * Shows a single shared loading page that is created from a prefab on first use and referenced
 * through a static field. Open pushes the page and keeps its component, and Close pops it and
 * clears that reference. SetItemDisplay and SetProcess both open the page first if needed. To
 * place an item, the code walks up the item's ancestors to choose the horizontal or the vertical
 * area. It then clones that item's display root into the chosen area and resets the progress bar,
 * which is written to both areas.
 */
using UnityEngine;
using UnityEngine.UI;


//加载游戏显示页
class UIDoItemDownPageScp : MonoBehaviour
{


    /// <summary>
    /// The live page instance; null means the page is not open, and Open and Close both test it.
    /// </summary>
    static private UIDoItemDownPageScp _ptr = null;
    /// <summary>
    /// Both Push and Pop use this same path, so it must name the pushed page.
    /// </summary>
    static private string _path = "Prefabs/Special/UIDoItemDownPage";


    /// <summary>
    /// H and V are parallel sets: progress goes to both, but an item is shown only in the area that
    /// GetItemStayRoot picks.
    /// </summary>
    [SerializeField] private RectTransform      m_DisareaTfH;
    [SerializeField] private Slider             m_SliderH;
    [SerializeField] private Text               m_ProcessTxtH;
    [SerializeField] private RectTransform      m_DisareaTfV;
    [SerializeField] private Slider             m_SliderV;
    [SerializeField] private Text               m_ProcessTxtV;

    #region ExternalInterface

    /// <summary>
    /// If Push returns null or the prefab lacks this component, _ptr stays null and the method
    /// returns false, so the next call tries again.
    /// </summary>
    internal static bool Open()
    {
        if (null == _ptr)
        {
            GameObject goPool = UGUITools.Push(_path, false);
            if (null != goPool)
            {
                _ptr = goPool.GetComponent<UIDoItemDownPageScp>();
            }
        }

        return (null != _ptr);
    }

    internal static void Close()
    {
        if (null != _ptr)
        {
            UGUITools.Pop(_path);
            // Clearing the reference makes the next Open push the page again.
            _ptr = null;
        }
    }

    internal static void SetItemDisplay(GameObject item)
    {
        if (null == item)
            return;

        // Showing an item opens the page if it is closed.
        if (!Open())
            return;

        _ptr._setItemDisplay(item);
    }

    internal static void SetProcess(float progress)
    {
        // A progress update also opens the page if it is closed.
        if (!Open())
            return;

        _ptr._setProcess(progress);
    }
    #endregion

    //设置进度条进度
    private void _setProcess(float progress)
    {
        // Out-of-range values are pinned, so 1.3 becomes 1 and -0.2 becomes 0.
        progress = Mathf.Clamp01(progress);

        if (null != m_SliderH)
            m_SliderH.value = progress;
        if (null != m_SliderV)
            m_SliderV.value = progress;

        // The int cast truncates, so 0.456 gives "45% loading...".
        string str = ((int)(progress * 100)).ToString() + "% loading...";
        if (null != m_ProcessTxtH)
            m_ProcessTxtH.text = str;
        if (null != m_ProcessTxtV)
            m_ProcessTxtV.text = str;
    }

    //设置每个item资源显示区域资源
    private void _setItemDisplay(GameObject item)
    {
        RectTransform rootTf = null;
        UIWhirlScp.enForwardType EnforwardType = GetItemStayRoot(item);
        if (UIWhirlScp.enForwardType.Horizontal == EnforwardType)
        {
            rootTf = m_DisareaTfH;
        }
        else if (UIWhirlScp.enForwardType.Vertical == EnforwardType)
        {
            rootTf = m_DisareaTfV;
        }

        if (null == rootTf)
            return;

        //只显示一个
        if (rootTf.childCount > 0)
            return;
        
        //实例化预制体并添加到指定区域
        GameObject goNew = null;
        // On any exception, such as a child with no UIDoItemDownpageDispayItem, the partial clone
        // is destroyed and the area stays empty, so a later call can try again.
        try
        {
            UIDoItemDownpageDispayItem showItem = item.GetComponentInChildren<UIDoItemDownpageDispayItem>();
            goNew = Object.Instantiate(showItem.GetDisplayRoot(), rootTf);
            goNew.SetActive(true);
            UIDoItemDownpageDispayItem goNewItem = goNew.GetComponent<UIDoItemDownpageDispayItem>();
            goNewItem.ShowInPage();

            // A newly shown item starts from 0%.
            _setProcess(0f);
        }
        catch (System.Exception e)
        {
            if (null != goNew)
                Destroy(goNew);

            Debug.LogError("download page : " + e.Message);
        }
    }

    private UIWhirlScp.enForwardType GetItemStayRoot(GameObject item)
    {
        // The search starts at the parent, not at the item, and the nearest match wins: a parent
        // "list_v" under "root_h" gives Vertical.
        Transform tfNode = item.transform.parent;
        int i = 0;
        // Stops after 50 ancestors; with no "_h" or "_v" match the result stays Horizontal.
        int max = 50;
        UIWhirlScp.enForwardType EnForwordType = UIWhirlScp.enForwardType.Horizontal;
        while (null != tfNode && i++ < max)
        {
            if (tfNode.name.EndsWith("_h"))
            {
                EnForwordType = UIWhirlScp.enForwardType.Horizontal;
                break;
            }
            else if (tfNode.name.EndsWith("_v"))
            {
                EnForwordType = UIWhirlScp.enForwardType.Vertical;
                break;
            }

            tfNode = tfNode.parent;
        }

        return EnForwordType;
    }

    private void DeleteNew(GameObject newGo)
    {
        //新建图片
        Image[] images = newGo.transform.GetComponentsInChildren<Image>();
        Transform newImgTf = null;
        for (int i = 0; i < images.Length; i++)
        {
            // Only the first Image whose sprite is named "new" is removed.
            if ("new" == images[i].sprite.name)
            {
                newImgTf = images[i].transform;
                break;
            }
        }

        if (null != newImgTf)
            Destroy(newImgTf.gameObject);
    }

    private void AdaptForHp0(GameObject newGo, RectTransform parentTf, float yOffset)
    {
        RectTransform newTf = newGo.transform as RectTransform;
        Vector2 localPos = newTf.anchoredPosition;
        // Size minus twice the offset: size (200,100) with offset (10,5) gives (180,90). The
        // larger axis, x, sets the factor, so a parent of width 360 gives 2.
        Vector2 sizeDelta = newTf.sizeDelta - localPos * 2f;
        float factor = sizeDelta.x > sizeDelta.y ?
            (parentTf as RectTransform).sizeDelta.x / sizeDelta.x :
            (parentTf as RectTransform).sizeDelta.y / sizeDelta.y;
        // A nonzero yOffset shrinks the factor to three quarters, so 2 becomes 1.5, and x becomes
        // 10*1.5=15.
        factor = factor * (yOffset != 0 ? 0.75f : 1f);
        newTf.localScale = Vector3.one * factor;

        localPos.x *= factor;
        localPos.y = yOffset;
        newTf.anchoredPosition = localPos;
    }
    

    private void AdaptForOthers(GameObject newGo, RectTransform parentTf)
    {
        RectTransform ItemTf = newGo.transform as RectTransform;
        Vector2 localPos = Vector2.zero;
        Vector2 sizeDelta = Vector2.zero;

        // Offsets the item from its anchorMin to the parent's centre: anchorMin (0,0) in a 400x300
        // parent gives (200,150).
        localPos.x = (0.5f - ItemTf.anchorMin.x) * parentTf.sizeDelta.x;
        localPos.y = (0.5f - ItemTf.anchorMin.y) * parentTf.sizeDelta.y;
        ItemTf.anchoredPosition = localPos;

        sizeDelta = ItemTf.sizeDelta;
        // Scales along the item's larger side so that side matches the parent's.
        float factor = sizeDelta.x > sizeDelta.y ?
            (parentTf as RectTransform).sizeDelta.x / sizeDelta.x :
            (parentTf as RectTransform).sizeDelta.y / sizeDelta.y;

        (newGo.transform as RectTransform).localScale = Vector3.one * factor;
    }
}
