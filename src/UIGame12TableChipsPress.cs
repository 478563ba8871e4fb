/*
 * Reports press and release on one table button. A press fires onTableChipsPress only once until
 * the next release, and every press opens UIGame12Root's float box at the pointer's world point in
 * the parent rect. A release fires onTableChipsExit and closes the box.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame12TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void OnTableChipsPress(int index);
    public OnTableChipsPress onTableChipsPress;
    public OnTableChipsPress onTableChipsExit;

    public int CurButtonIndex { get; set; }
    internal bool CUrIsVerticalButton { get; set; }

    private bool IsClick;

    #region 长按
    public void OnPointerDown(PointerEventData eventData)
    {
        // IsClick blocks a second press callback until OnPointerUp clears it.
        if (IsClick == false)
        {
            if (onTableChipsPress != null)
            {
                onTableChipsPress(CurButtonIndex);
            }
            IsClick = true;
        }

        if (Game12.UIGame12Root.Instance)
        {
            Vector3 tempVec3 = new Vector3();
            // The box opens only when the screen point maps onto the parent rect's plane.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out tempVec3))
            {
                Game12.UIGame12Root.Instance.OpenFLoatBoxWillChipsPressDown(CurButtonIndex, false, this.CUrIsVerticalButton, tempVec3);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsClick = false;
        if (onTableChipsExit != null)
        {
            onTableChipsExit(CurButtonIndex);
        }

        if (Game12.UIGame12Root.Instance)
        {
            Game12.UIGame12Root.Instance.CloseFLoatBoxWillChipsPressUp();
        }
    }
    #endregion
}
