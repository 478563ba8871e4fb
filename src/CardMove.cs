/*
 * Relays pointer input on a card to UIGame14Root's card manager: a press adds the card outright,
 * while entering it offers it to a drag selection. SetBlack shows or hides the card's first child
 * as an overlay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardMove : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    private Transform blackGo;
    private void Start()
    {
        blackGo = transform.GetChild(0);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.ClickAddCards(transform);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.SmoothAddCards(transform);
    }

    public void SetBlack(bool isblack)
    {
        // The manager may call this before Start has run, so the first child is also looked up
        // here.
        if(blackGo == null)
        {
            blackGo = transform.GetChild(0);
        }
        blackGo.gameObject.SetActive(isblack);
    }
}
