/*
 * Reports presses on one chip button. Pointer down fires onTableChipsPress and opens the root's
 * float box at the touch point; pointer up fires onTableChipsExit and closes the box. IsClick
 * stops repeated downs from firing the press callback again before an up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game7;

public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler  //每一个chips 都要挂载这个脚本  通知UIGAME资源加载的脚本 显示出来
{

    public delegate void OnTableChipsPress(int index);

    public OnTableChipsPress onTableChipsPress;
    public OnTableChipsPress onTableChipsExit;
    private bool IsClick = false;

    public int CurButtonIndex { get; set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!IsClick)
        {
            if (onTableChipsPress != null)
                onTableChipsPress(CurButtonIndex);
            IsClick = true;
        }
        
        if (UIGame7Root.Instance)
        {
            Vector3 WorldPoint = new Vector3();
            // The screen point is mapped onto the parent's rectangle plane using the event's
            // camera. If that mapping fails, no float box opens.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out WorldPoint))
            {
                UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(CurButtonIndex, CurIsExternalButton, CUrIsVerticalButton, WorldPoint);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsClick = false;
        if (onTableChipsExit != null)
            onTableChipsExit(CurButtonIndex);

        if (UIGame7Root.Instance)
        {
            UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
        }
    }

    internal bool CurIsExternalButton { get; set; }
    internal bool CUrIsVerticalButton { get; set; }
}
