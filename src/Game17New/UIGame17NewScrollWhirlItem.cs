/*
 * Keeps two sprites for one item: the item's own Image holds the background, and the Image on its
 * first child holds the foreground. Both getters read their sprite from the Image only while the
 * cache is empty, and both setters write the Image and the cache together. Hiding and reshowing
 * change only the child Image's colour, so its sprite stays assigned while it is invisible.
 */
using UnityEngine;

namespace Game17New
{
    using UnityEngine.UI;

    class UIGame17NewScrollWhirlItem : MonoBehaviour
    {
        private Sprite _sprite;
        internal Sprite sprite
        {
            get
            {
                // A missing first child or a child without an Image throws here. The error is
                // logged, and whatever is cached, possibly null, is returned.
                try
                {
                    // Because the cache only fills while it is empty, later changes made directly
                    // to the child Image are not seen by this getter.
                    if (_sprite == null)
                    {
                        _sprite = transform.GetChild(0).GetComponent<Image>().sprite;
                    }
                }
                catch(System.Exception ex)
                {
                    UnityEngine.Debug.Log("error at " + this.name + " " + transform.parent.name + " " + ex.Message);                
                }
                return _sprite;
            }
            set
            {
                var im = transform.GetChild(0).GetComponent<Image>();
                if (im != null)
                {   
                    // A non-null sprite is shown opaque white at its native pixel size with unit
                    // scale. Null makes the child Image fully transparent and clears its sprite.
                    if (value != null)
                    {
                        im.sprite = value;
                        im.color = Color.white;
                        im.SetNativeSize();
                        im.gameObject.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        im.color = new Color(0, 0, 0, 0);
                        im.sprite = null;
                    }
                }
                // The cache is updated even when no child Image was found.
                _sprite = value;
            }
        }
        private Sprite _bgSprite;
        internal Sprite bgSprite
        {
            get
            {
                try
                {
                    if (_bgSprite == null)
                    {
                        _bgSprite = GetComponent<Image>().sprite;
                    }
                }
                catch (System.Exception ex)
                {
                    UnityEngine.Debug.LogError("get bg sprite error !" + ex.Message);
                }
                return _bgSprite;
            }
            set
            {
                var im = GetComponent<Image>();
                if (im != null)
                {
                    // Unlike the foreground setter, this leaves colour and size untouched, also
                    // when the value is null.
                    im.sprite = value;
                }
                _bgSprite = value;
            }
        }

        internal void HideImageSprite()
        {
            var im = transform.GetChild(0).GetComponent<Image>();
            if (im != null)
            {
                // Only the alpha drops to zero and the sprite stays, so ReShowImageSprite can
                // restore the image without assigning the sprite again.
                im.color = new Color(0, 0, 0, 0);
            }
        }

        internal void ReShowImageSprite()
        {
            var im = transform.GetChild(0).GetComponent<Image>();
            if (im != null)
            {
                // This restores opaque white and unit scale, undoing HideImageSprite and any
                // scaling applied in the meantime.
                im.color = Color.white;
            }
            im.gameObject.transform.localScale = Vector3.one;
        }
    }
}
