/*
 * Applies a fixed sorting order once, in Start. UI objects get it through a Canvas with
 * overrideSorting, and the Canvas is added if missing.
 */
using UnityEngine;


/// <summary>
/// 多人對戰大廳 進入遊戲畫面 用
/// </summary>
public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    // Use this for initialization
    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = this.gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            // Otherwise every Renderer found on this object and its active children gets the same
            // order. Later changes to order are not reapplied.
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in renderers)
            {
                renderer.sortingOrder = order;
            }
        }
    }
}
