/*
 * Times how long the spin or stop button is held and turns that into a command on UIGame25Root. A
 * press held for 3 seconds or more toggles auto play, and on "ButtonSpin" it also starts a game
 * with the auto-start sound. A shorter press on "ButtonSpin" starts one game; on any other button
 * it sends a stop, but only while the root's stop state is click. SetGameAuto runs after every
 * release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIGame25AutoSpin : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
	/// <summary>
	/// -1 means no press is being timed; Update clears it back to -1 once 3 seconds have passed.
	/// </summary>
	private float clickStartTime = -1;
	private float clickDuringTime = -1;
	/// <summary>
	/// Keeps the press start after clickStartTime is cleared, so the stop branch can still check
	/// the 3 second window.
	/// </summary>
	private float clickStart1Time = -1;

	void Start () {
		
	}

	void Update () {
		if (clickStartTime != -1) {
			clickDuringTime = Time.time - clickStartTime;
			// Timing stops at the first frame past 3 s, so clickDuringTime stays at 3 or more
			// until the release reads it.
			if (clickDuringTime >= 3f) {
				clickStartTime = -1f;
			}
		}
	}

	public  void  OnPointerDown(PointerEventData eventData){
		clickStartTime = Time.time;
		clickStart1Time = Time.time;
	}

	public  void  OnPointerUp(PointerEventData eventData){
		clickStartTime = -1f;
		if (clickDuringTime >= 3f) {
			if (this.name == "ButtonSpin") {
				 UIGame25Root.GetInstance().SendGameStart ();
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_AUTOSTART));
			}
			if (UIGame25Root.GetInstance().getAutoPlay) {
				UIGame25Root.GetInstance().getAutoPlay = false;
			} else {
				UIGame25Root.GetInstance().getAutoPlay = true;
			}
			// Cleared only after a long press; a short press leaves a value below 3, which does
			// not trigger the long-press branch.
			clickDuringTime = -1f;

		} else {
			if (this.name == "ButtonSpin") {
				UIGame25Root.GetInstance().SendGameStart ();
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_NostrumGems.NostrumGems_GAME_START));
			} else {
				if (UIGame25Root.GetInstance ().stop == UIGame25Root.stopState.click && Time.time - clickStart1Time <= 3f) {
					UIGame25Root.GetInstance ().stop = UIGame25Root.stopState.noClick;
					UIGame25Root.GetInstance ().SendBtnStop ();
				}
			}

		}
		UIGame25Root.GetInstance ().SetGameAuto ();
	}
}
