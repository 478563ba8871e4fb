/*
 * Drives one symbol cell of a scrolling or whirling reel, where the root object's Image is the
 * background or win square and its first child's Image is the symbol. Both sprite properties read
 * lazily from their Image on first access and cache the result, while their setters write to the
 * Image and update the cache. Hiding only sets the color to fully transparent, so sprite and scale
 * stay in place. ReShowImageSprite and ReItemStatus then bring the images back by restoring white.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game18 {
    class UIGame18ScrollWhirlItem : MonoBehaviour {
        private Sprite _sprite;
        private Sprite _bgSprite;

        /// <summary>
        /// Uniform scale applied to the symbol after SetNativeSize, e.g. 0.8 makes a 100x100 sprite
        /// show at 80x80.
        /// </summary>
        [SerializeField] private float m_LocalScale = 1f;

        internal Sprite sprite {
            get {
                // The cache is only filled while null, so once read, later direct changes to the
                // child Image's sprite are not seen; if the lookup throws, the error is logged and
                // the cached value, possibly null, is returned.
                try {
                    if (_sprite == null) {
                        _sprite = transform.GetChild (0).GetComponent<Image> ().sprite;
                    }
                } catch (System.Exception e) {
                    Debug.Log ("error at " + this.name + " " + transform.parent.name + " " + e.Message);
                }
                return _sprite;
            }
            // A non-null sprite is shown opaque at native size times m_LocalScale; null clears the
            // sprite and makes the image fully transparent.
            set {
                Image img = transform.GetChild (0).GetComponent<Image> ();
                if (img != null) {
                    if (value != null) {
                        img.sprite = value;
                        img.color = Color.white;
                        img.SetNativeSize ();
                        img.gameObject.transform.localScale = Vector3.one * m_LocalScale;
                    } else {
                        img.color = new Color (0, 0, 0, 0);
                        img.sprite = null;
                    }
                }
                _sprite = value;
            }
        }

        internal Sprite bgSprite {
            get {
                try {
                    // Same lazy caching as the symbol sprite, but reading the Image on this object
                    // itself.
                    if (_bgSprite == null) {
                        _bgSprite = GetComponent<Image> ().sprite;
                    }
                } catch (System.Exception e) {
                    Debug.LogError ("get bg sprite error !" + e.Message);
                }

                return _bgSprite;
            }
            set {
                Image img = GetComponent<Image> ();
                if (img != null) {
                    img.sprite = value;
                }
                _bgSprite = value;
            }
        }

        /// <summary>
        /// Only the alpha changes, so ReShowImageSprite can restore the same sprite.
        /// </summary>
        internal void HideImageSprite () {
            Image img = transform.GetChild (0).GetComponent<Image> ();
            if (img != null) {
                img.color = new Color (0, 0, 0, 0);
            }
        }

        internal void ReShowImageSprite () {
            Image img = transform.GetChild (0).GetComponent<Image> ();
            if (img != null) {
                img.color = Color.white;
                img.gameObject.transform.localScale = Vector3.one * m_LocalScale;
            }
        }

        /// <summary>
        /// Makes both the symbol and the background opaque again, undoing HideImageSprite and
        /// HideWinSquare, but leaves the scale as it is.
        /// </summary>
        internal void ReItemStatus () {
            Image img = transform.GetChild (0).GetComponent<Image> ();
            if (img != null) {
                img.color = Color.white;
            }

            img = transform.GetComponent<Image> ();
            if (img != null) {
                img.color = Color.white;
            }
        }

        /// <summary>
        /// Hides the background image only; the symbol child stays visible.
        /// </summary>
        internal void HideWinSquare () {
            Image img = transform.GetComponent<Image> ();
            if (img != null) {
                img.color = new Color (0, 0, 0, 0);
            }
        }
    }
}
