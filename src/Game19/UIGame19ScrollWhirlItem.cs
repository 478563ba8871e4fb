/*
 * Wraps one reel cell made of a background Image on this object and a symbol Image on its first
 * child. The sprite and bgSprite properties cache the last sprite read or written and push any new
 * sprite to the matching image. The hide and restore methods change only image colours, so the
 * objects and their sprites stay in place and a cell can be hidden and shown again without
 * reloading anything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    sealed class UIGame19ScrollWhirlItem : MonoBehaviour
    {
        Sprite _sprite, _bgSprite;
        
        internal Sprite sprite
        {
            get
            {
                try
                {
                    // The child image is read only while the cache is null, so a sprite later set
                    // directly on that Image is not seen here; a missing child or Image is logged
                    // and the cached value is returned.
                    if (_sprite == null)
                    {
                        _sprite = transform.GetChild(0).GetComponent<Image>().sprite;
                    }
                }
                catch(Exception e)
                {
                    Debug.Log("error at " + name + " " + transform.parent.name + " " + e.Message);
                }
                return _sprite;
            }
            set
            {
                var img = transform.GetChild(0).GetComponent<Image>();
                if (img != null)
                {
                    // A non-null sprite makes the symbol opaque white at native size and unit
                    // scale; null hides it by setting a transparent colour and clearing the
                    // sprite.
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
                // The cache is updated even when the child has no Image component.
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
                    {
                        // Like the symbol getter, this reads the component only while the cache is
                        // null, but it logs failures as errors.
                        _bgSprite = GetComponent<Image>().sprite;
                    }
                }
                catch(Exception e)
                {
                    Debug.LogError("get bg sprite error !" + e.Message);
                }
                return _bgSprite;
            }
            set
            {
                var img = GetComponent<Image>();
                if (img != null)
                {
                    img.sprite = value;
                }
                _bgSprite = value;
            }
        }

        /// <summary>
        /// Hides only the symbol by making it transparent; its sprite is kept, so ReShowImageSprite
        /// can bring it back.
        /// </summary>
        internal void HideImageSprite()
        {
            Image img = transform.GetChild(0).GetComponent<Image>();
            if (img != null)
            {
                img.color = new Color(0, 0, 0, 0);
            }
        }

        internal void ReShowImageSprite()
        {
            Image img = transform.GetChild(0).GetComponent<Image>();
            if (img != null)
            {
                img.color = Color.white;
            }
            img.gameObject.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Restores both symbol and background to white, undoing HideImageSprite and HideWinSquare.
        /// </summary>
        internal void ReItemStatus()
        {
            Image img = transform.GetChild(0).GetComponent<Image>();
            if (img != null)
            {
                img.color = Color.white;
            }

            img = transform.GetComponent<Image>();
            if (img != null)
            {
                img.color = Color.white;
            }
        }

        /// <summary>
        /// Hides only the background image and leaves the symbol visible.
        /// </summary>
        internal void HideWinSquare()
        {
            Image img = transform.GetComponent<Image>();
            if (img != null)
            {
                img.color = new Color(0, 0, 0, 0);
            }
        }

    }
}
