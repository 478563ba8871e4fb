/*
 * Drives one reel slot whose own Image is the background and whose first child's Image shows the
 * symbol. It sets sprites on these two layers and hides or restores either one through its colour.
 */
namespace Game20 {
using UnityEngine;
using UnityEngine.UI;
using System;

internal sealed class UIGame20ScrollWhirlItem : MonoBehaviour {
	#region Field
	private Sprite _sprite;
	private Sprite _bgSprite;
	#endregion

	#region PublicMethod
	/// <summary>
	/// The getter caches the child's sprite on first use and then returns the cache while it is
	/// non-null, so sprites set on the Image directly are not seen. Errors are logged and the
	/// cached value is returned.
	/// </summary>
	internal Sprite sprite{
		get{
			try{
				if(_sprite == null){
					_sprite = transform.GetChild(0).GetComponent<Image>().sprite;
				}
			}catch(Exception e){
				Debug.Log("error at " + name +" " + transform.parent.name + " " + e.Message);
			}
			return _sprite;
		}
		set{
			Image symbolImage = transform.GetChild(0).GetComponent<Image>();
			if(symbolImage != null){
				if(value != null){
					symbolImage.sprite = value;
					symbolImage.color = Color.white;
					symbolImage.SetNativeSize();
					symbolImage.gameObject.transform.localScale = Vector3.one;
				}else{
					symbolImage.color = new Color(0,0,0,0);
					symbolImage.sprite = null;
				}
			}
			_sprite = value;
		}
	}

	internal Sprite bgSprite{
		get{
			try{
				if(_bgSprite == null){
					_bgSprite = GetComponent<Image>().sprite;
				}
			}catch(Exception e){
				Debug.LogError("get bg sprite error !" + e.Message);
			}
			return _bgSprite;
		}
		set{
			Image bgImage = GetComponent<Image>();
			if(bgImage != null){
				bgImage.sprite = value;
			}
			_bgSprite = value;
		}
	}

	internal void HideImageSprite(){
		Image symbolImage = transform.GetChild(0).GetComponent<Image>();
		if(symbolImage != null){
			// Only the colour becomes transparent and the sprite is kept, so ReShowImageSprite or
			// ReItemStatus can show it again.
			symbolImage.color = new Color(0,0,0,0);
		}
	}

	internal void ReShowImageSprite(){
		Image symbolImage = transform.GetChild(0).GetComponent<Image>();
		if(symbolImage != null){
			symbolImage.color = UnityEngine.Color.white;
		}

		symbolImage.gameObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Setting both layers to white undoes HideImageSprite and HideWinSquare.
	/// </summary>
	internal void ReItemStatus(){
		Image image = transform.GetChild(0).GetComponent<Image>();
		if(image != null){
			image.color = UnityEngine.Color.white;
		}
		image = transform.GetComponent<Image>();
		if(image != null){
			image.color = UnityEngine.Color.white;
		}
	}

	internal void HideWinSquare(){
		Image bgImage = transform.GetComponent<Image>();
		if(bgImage != null){
			bgImage.color = new Color(0,0,0,0);
		}
	}
	#endregion

}
}
