/*
 * Represents one item in a scrolling display with two images: an icon on the Image of its first
 * child and a background on its own Image. Each sprite property caches its sprite, reading it from
 * the Image on first get and writing both Image and cache on set. HideImageSprite and
 * ReShowImageSprite change only the icon's colour and scale, so the icon sprite stays assigned
 * while hidden.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    class UIGame17ScrollWhirlItem : MonoBehaviour
    {
        private Sprite _sprite;
        private Sprite _bgSprite;

        internal Sprite sprite
        {
            get
            {
                try
                {
                    // The cache is refilled from the child Image only while it is null. A getter
                    // call after setting null therefore reads the child's sprite, which the setter
                    // also cleared.
                    if (_sprite == null)
                        _sprite = transform.GetChild(0).GetComponent<Image>().sprite;
                }
                catch (System.Exception err)
                {
                    // On failure the error is logged and the cached value, possibly null, is still
                    // returned.
                    Debug.Log("error at " + name + " " + transform.parent.name + " " + err.Message);
                }
                return _sprite;
            }
            set
            {
                Image img = transform.GetChild(0).GetComponent<Image>();
                if (img != null)
                {
                    // A real sprite gets a white tint, its native size and unit scale. Null makes
                    // the Image fully transparent so nothing is drawn.
                    if (value != null)
                    {
                        img.sprite = value;
                        img.color = Color.white;
                        img.SetNativeSize();
                        img.gameObject.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        img.color = new Color(0, 0, 0, 0);
                        img.sprite = null;
                    }
                }
                // The cache is updated even when the first child has no Image.
                _sprite = value;
            }
        }

        internal Sprite bgSprite
        {
            get
            {
                try
                {
                    if (_bgSprite == null)
                        _bgSprite = GetComponent<Image>().sprite;
                }
                catch (System.Exception err)
                {
                    Debug.LogError("get bg sprite error !" + err.Message);
                }
                return _bgSprite;
            }
            set
            {
                Image img = GetComponent<Image>();
                if (img != null)
                {
                    // Unlike the icon setter, this leaves colour and size as they are.
                    img.sprite = value;
                }
               _bgSprite = value;
            }
        }

        internal void HideImageSprite()
        {
            Image img = transform.GetChild(0).GetComponent<Image>();
            if (img != null)
            {
                // Only alpha drops to zero; the sprite stays assigned for ReShowImageSprite to
                // reveal.
                img.color = new Color(0, 0, 0, 0);
            }
        }

        internal void ReShowImageSprite()
        {
            Image img = transform.GetChild(0).GetComponent<Image>();
            if (img != null)
            {
                img.color = Color.white;
                img.gameObject.transform.localScale = Vector3.one;
            }
        }
    }
}
