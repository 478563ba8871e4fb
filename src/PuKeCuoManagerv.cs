/*
 * Drives a card-peeking drag in which a shader on the front and back child renderers curls the
 * card. Show(int) must run first: Init finds those children, then the face-down texture and shader
 * properties are reset. Update reads the pointer each frame and hands scaled deltas to moveCard,
 * which picks one of six drag directions and moves nowDis, the value written to _MyDis on both
 * materials. On release the card eases back to rest or, once a drag has passed a threshold, runs
 * on to a limit where the face texture is swapped in and the end card is shown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PuKeCuoManagerv : MonoBehaviour {
	private GameObject front;
	private GameObject back;
	private Renderer frontRender;
	private Renderer backRender;
	/// <summary>
	/// touchOk is true while the current press is tracked; oldTouchOk holds its value from the
	/// previous frame, so a delta reaches moveCard only from the second tracked frame onward.
	/// </summary>
	private bool oldTouchOk;
	private bool touchOk;
	/// <summary>
	/// oldTouchx actually stores the pointer's screen y and oldTouchy its screen x; they are passed
	/// to ScreenToWorldPoint in that order.
	/// </summary>
	private float oldTouchx;
	private float oldTouchy;
	private Vector3 oldTouchPotint;
	/// <summary>
	/// Set by moveCard once a drag passes its state's threshold and cleared only by Show(int), so
	/// any later release runs the card on to the reveal instead of easing it back, even if the drag
	/// has returned.
	/// </summary>
	private bool willStartDongHua;
	/// <summary>
	/// True while the reveal run-on plays; Update checks it before the ease-back branch.
	/// </summary>
	private bool isStartDongHua;
	/// <summary>
	/// True while the card eases back toward its rest nowDis after a release; a fresh press cancels
	/// it.
	/// </summary>
	private bool isCoverBack;
	private bool isEnd;
	/// <summary>
	/// oblique and isLeft are set by the edge buttons and read by moveCard in state 0 to start
	/// state 5 (left button) or 6; oblique is cleared on release.
	/// </summary>
	private bool oblique;
	private bool isLeft;
	/// <summary>
	/// Time the current ease-back or run-on began; it is not advanced while the motion runs, so
	/// each frame's step grows with elapsed time.
	/// </summary>
	private float startDongHuaTime;

	private Texture[] Font;
	private Texture[] Back;
	/// <summary>
	/// Face textures indexed 0–51 by GetPokerSprite; PokerCuo is indexed the same way and supplies
	/// the texture shown before the reveal.
	/// </summary>
	[SerializeField]
	private Texture[] Poker;
	[SerializeField]
	private Texture[] PokerCuo;

	[SerializeField]
	private GameObject[] arrowM;
	[SerializeField]
	private GameObject buttonL;
	[SerializeField]
	private GameObject buttonR;

	private int Num;
	/// <summary>
	/// Value written to the shader's _MyDis; its sign and range depend on nowStates, for example
	/// from 200 down to -240 in state 1.
	/// </summary>
	private float nowDis;
	private int nowStates;                   // 当前状态   1  2  3  4  5    1 是从左往右搓牌垂直   2 是从下往上 垂直  3是从右往左搓牌    4是从上往下搓牌    5是从左往右搓斜边     6 是从右往左搓牌

	/// <summary>
	/// Runs on every Show(int) call, looking the children up again and restarting the arrow fades
	/// before showing the arrows.
	/// </summary>
	void Init() {
		front = transform.Find ("front").gameObject;
		frontRender = front.GetComponent<Renderer> ();
		back = transform.Find ("back").gameObject;
		backRender = back.GetComponent<Renderer> ();
		Show ();
		ShowArrow (true);
	}

	void Start () {
		
	}

	/// <summary>
	/// 监听左右斜边搓牌
	/// </summary>
	void OnEnable() {
		EventTriggerListener.Get (buttonL).onDown += OnButtonDown;
		EventTriggerListener.Get (buttonR).onDown += OnButtonDown;
	}

	void OnDisable() {
		EventTriggerListener.Get (buttonL).onDown -= OnButtonDown;
		EventTriggerListener.Get (buttonR).onDown -= OnButtonDown;
	}

	public void  Show(int num) {
		Init ();
		Num = num;
		Debug.Log ("当前翻牌的数字为" + num);
		frontRender.material.mainTexture = GetPokerSprite (num,false);
		gameObject.SetActive (true);
		// Both materials get the state-1 layout with _MyDis 200, and every motion flag is cleared,
		// so a reused component starts with no drag, ease-back or run-on pending.
		frontRender.material.SetFloat ("_isHeng", 1);
		frontRender.material.SetFloat ("_MyDis", 200);
		nowDis = 200;
		frontRender.material.SetFloat ("_MyR", 20);
		backRender.material.SetFloat ("_isHeng", 1);
		backRender.material.SetFloat ("_MyDis", 200);
		backRender.material.SetFloat ("_MyR", 20);
		nowStates = 0;
		isStartDongHua = false;
		isEnd = false;
		isCoverBack = false;
		willStartDongHua = false;
	}

	void Update() {
		// Once set, ShowEndCard is called every frame while enabled until Show(int) resets the
		// flag.
		if (isEnd) {
			Debug.Log ("结束偷看牌");
			UIGame11Root.GetInstance ().ShowEndCard ();
			return;
		}
		if (!isStartDongHua) {
			if (isCoverBack) {                                     //  是否可以翻盖起来
				if (Input.GetMouseButton (0)) {                    //  当前触屏的时候禁止掀盖
					isCoverBack = false;
				} else {
					// Ease-back speed is per state and its sign moves nowDis back toward the value
					// the state started at; state 0 has nothing to ease, so the flag is just
					// cleared.
					float speed = 140;
					if (nowStates == 1) {
						speed = 280;
					} else if (nowStates == 2) {
						speed = 400;
					} else if (nowStates == 3) {
						speed = -280;
					} else if (nowStates == 4) {
						speed = -400;
					} else if (nowStates == 5) {
						speed = 220;
					} else if (nowStates == 6) {
						speed = 220;
					} else {
						isCoverBack = false;
						return;
					}
					// Because startDongHuaTime stays fixed, the step grows each frame: in state 1
					// released at -40, a frame 0.1 s later adds 28 (to -12) and one at 0.2 s adds
					// 56 (to 44).
					float offset = (Time.time - startDongHuaTime) * speed;
					nowDis += offset;
					if (nowStates == 1) {
						if (nowDis >= 200) {
							nowDis = 200;
							isCoverBack = false;
							nowStates = 0;
						}
					} else if (nowStates == 2) {
						if (nowDis >= 140) {
							nowDis = 140;
							isCoverBack = false;
							nowStates = 0;
						}
					} else if (nowStates == 3) {
						if (nowDis <= -200) {
							nowDis = -200;
							isCoverBack = false;
							nowStates = 0;
						}
					} else if (nowStates == 4) {
						if (nowDis <= -140) {
							nowDis = -140;
							isCoverBack = false;
							nowStates = 0;
						}
					} else if (nowStates == 5) {
						// Diagonal states snap to 200 once past 180, not back to the 220 they
						// started at.
						if (nowDis > 180) {
							nowDis = 200;
							isCoverBack = false;
							nowStates = 0;
						}
					} else if (nowStates == 6) {
						if (nowDis > 180) {
							nowDis = 200;
							isCoverBack = false;
							nowStates = 0;
						}
					}
					frontRender.material.SetFloat ("_MyDis", nowDis);
					backRender.material.SetFloat ("_MyDis", nowDis);
					ShowArrow (true);
				}
			} else {
				// While held, oldTouchOk takes last frame's touchOk, so it is false on the first
				// frame of a press and on the frame after a press rejected by the area test below.
				if (Input.GetMouseButton (0)) {                                       // 目前触屏
					if (touchOk) {
						oldTouchOk = true;
					} else {
						oldTouchOk = false;
						Debug.Log ("oldTouchOk" + oldTouchOk);
					}
					isCoverBack = false;
					touchOk = true;
					oldTouchx = Input.mousePosition.y;
					oldTouchy = Input.mousePosition.x;	
				} else if (Input.GetMouseButtonUp (0)) {                               // 离开屏幕
					touchOk = false;
					oblique = false;
					oldTouchx = Input.mousePosition.y;
					oldTouchy = Input.mousePosition.x;
					if (nowDis != 0) {
						isCoverBack = true;
						startDongHuaTime = Time.time;
						if (willStartDongHua) {
							isStartDongHua = true;
							startDongHuaTime = Time.time;
						}
					}
				} else {
					touchOk = false;
					if (nowDis != 0) {
						isCoverBack = true;
						startDongHuaTime = Time.time;
						if (willStartDongHua) {
							isStartDongHua = true;
							startDongHuaTime = Time.time;
						}
					}
				}

				Vector3  piont;
				piont = new Vector3 ();
				if (touchOk) {
					// The screen point is built as (mouse y, mouse x), so the world point comes
					// from swapped axes.
					piont = Camera.main.ScreenToWorldPoint (new Vector3 (oldTouchx, oldTouchy, Camera.main.nearClipPlane));    // 实际坐标

					if (oldTouchOk) {                                        // 有效滑动触屏       
						// Deltas are scaled by 1.3 and y is negated; a world move of (10, 5) gives
						// moveCard(13, -6.5).
						moveCard ((piont.x - oldTouchPotint.x) * 1.3f, (piont.y - oldTouchPotint.y) * 1.3f * -1);        //   搓牌实现
					} else {               
						// The first frame of a press is kept only if its world point has x below
						// 320 and y between 23 and 485; otherwise touchOk is cleared and the test
						// repeats on the next held frame.
						if (piont.x < 320 && piont.y < 485 && piont.y > 23) {                           
						} else {
							touchOk = false;
						}
					}
					oldTouchPotint = piont;
				}
			}
		} else {
			// The run-on moves opposite to the ease-back, for example state 1 now lowers nowDis
			// toward -240; in state 0 the face is revealed at once.
			float speed = 100;
			if (nowStates == 1) {
				speed = 280;
			} else if (nowStates == 2) {
				speed = 400;
			} else if (nowStates == 3) {
				speed = -280;
			}else if (nowStates == 4) {
				speed = -400;
			} else if (nowStates == 5) {
				speed = 480;
			} else if (nowStates == 6) {
				speed = 480;
			} else {
				frontRender.material.mainTexture = GetPokerSprite (Num,true);
				isEnd = true;
				return;
			}
			float offset = (Time.time - startDongHuaTime) * speed;
			nowDis -= offset;
			if (nowStates == 1) {
				if (nowDis < -240) {
					nowDis = -240;
					frontRender.material.mainTexture = GetPokerSprite (Num,true);
					isEnd = true;
					nowStates = 0;
				}
			} else if (nowStates == 2) {
				if (nowDis < -180) {
					nowDis = -180;
					frontRender.material.mainTexture = GetPokerSprite (Num,true);
					isEnd = true;
					nowStates = 0;
				}
			} else if (nowStates == 3) {
				if (nowDis > 240) {
					nowDis = 240;
					frontRender.material.mainTexture = GetPokerSprite (Num,true);
					isEnd = true;
					nowStates = 0;
				}
			} else if (nowStates == 4) {
				if (nowDis > 180) {
					nowDis = 180;
					frontRender.material.mainTexture = GetPokerSprite (Num,true);
					isEnd = true;
					nowStates = 0;
				}
			} else if (nowStates == 5) {
				if (nowDis < -240) {
					// States 5 and 6 finish at -260 once below -240; in every state, reaching the
					// limit swaps in the face texture, sets isEnd and resets the state to 0.
					nowDis = -260;
					frontRender.material.mainTexture = GetPokerSprite (Num,true);
					isEnd = true;
					nowStates = 0;
				}
			} else if (nowStates == 6) {
				if (nowDis < -240) {
					nowDis = -260;
					frontRender.material.mainTexture = GetPokerSprite (Num,true);
					isEnd = true;
					nowStates = 0;
				}
			}
			frontRender.material.SetFloat ("_MyDis", nowDis);
			backRender.material.SetFloat ("_MyDis", nowDis);
		}
	}

	/// <summary>
	/// Turns a drag delta into changes of nowDis. In state 0 it picks a state and its starting
	/// shader layout; in states 1–4 the matching axis moves nowDis, and passing the starting value
	/// flips to the opposite state with the excess carried over. Passing a per-state threshold sets
	/// willStartDongHua.
	/// </summary>
	public void moveCard(float x, float y) {                 //  y为负数    x  为负数
		if (nowStates == 0) {
			if (x == 0 && y == 0) {
				return;
			}
			Debug.Log (oblique);
			// An edge-button press overrides the direction test, and the delta that selects the
			// diagonal state is not applied to nowDis.
			if (oblique) {
				Debug.Log ("此时是斜的++++++++++++++++");
				if (!isLeft) {                                                                                                                //  false的时候 是 --------------------搓牌
					Debug.Log (" X是小于0的 此时从右往左---------------" + x);
					nowStates = 6;
					nowDis = 220;
					frontRender.material.SetFloat ("_isHeng", 5);
					frontRender.material.SetFloat ("_MyDis", nowDis);
					frontRender.material.SetFloat ("_MyR", 20);
					frontRender.material.SetFloat ("_flipPos", 70);
					backRender.material.SetFloat ("_isHeng", 5);
					backRender.material.SetFloat ("_MyDis", nowDis);
					backRender.material.SetFloat ("_flipPos", 70);
					backRender.material.SetFloat ("_MyR", 20);
				} else {
					Debug.Log (" X是大于0的 此时从左往右++++++++++++++" + x);
					nowStates = 5;
					nowDis = 220;
					frontRender.material.SetFloat ("_isHeng", 4);
					frontRender.material.SetFloat ("_MyDis", nowDis);
					frontRender.material.SetFloat ("_MyR", 20);
					frontRender.material.SetFloat ("_flipPos", 70);
					backRender.material.SetFloat ("_isHeng", 4);
					backRender.material.SetFloat ("_MyDis", nowDis);
					backRender.material.SetFloat ("_flipPos", 70);
					backRender.material.SetFloat ("_MyR", 20);
				}
				ShowArrow (false);
				return;
			}
			ShowArrow (false);
			// The larger component picks the axis and ties go to y. An x of zero or less gives
			// state 1 at 200, a positive x state 3 at -200; a y of zero or more gives state 2 at
			// 140, a negative y state 4 at -140.
			if (Mathf.Abs (x) > Mathf.Abs (y)) {
				Debug.Log ("沿着X轴滑动");
				if (x <= 0) {
					nowStates = 1;
					frontRender.material.SetFloat ("_isHeng", 1);
					frontRender.material.SetFloat ("_MyDis", 200);
					nowDis = 200;
					frontRender.material.SetFloat ("_MyR", 20);
					frontRender.material.SetFloat ("_flipPos", 100);
					backRender.material.SetFloat ("_isHeng", 1);
					backRender.material.SetFloat ("_MyDis", 200);
					backRender.material.SetFloat ("_flipPos", 100);
					backRender.material.SetFloat ("_MyR", 20);
				} else {
					nowStates = 3;
					nowDis = -200;
					frontRender.material.SetFloat ("_isHeng", 3);
					frontRender.material.SetFloat ("_MyDis", nowDis);
					frontRender.material.SetFloat ("_MyR", 20);
					frontRender.material.SetFloat ("_flipPos", -100);
					backRender.material.SetFloat ("_isHeng", 3);
					backRender.material.SetFloat ("_MyDis", nowDis);
					backRender.material.SetFloat ("_flipPos", -100);
					backRender.material.SetFloat ("_MyR", 20);
				}
			} else {
				Debug.Log ("沿着Y轴滑动");
				if (y >= 0) {
					nowStates = 2;
					nowDis = 140;
					frontRender.material.SetFloat ("_isHeng", 0);
					frontRender.material.SetFloat ("_MyDis", 140);
					frontRender.material.SetFloat ("_MyR", 20);
					frontRender.material.SetFloat ("_flipPos", 70);
					backRender.material.SetFloat ("_isHeng", 0);
					backRender.material.SetFloat ("_MyDis", 140);
					backRender.material.SetFloat ("_flipPos", 70);
					backRender.material.SetFloat ("_MyR", 20);
				} else {
					nowStates = 4;
					nowDis = -140;
					frontRender.material.SetFloat ("_isHeng", 2);
					frontRender.material.SetFloat ("_MyDis", nowDis);
					frontRender.material.SetFloat ("_MyR", 20);
					frontRender.material.SetFloat ("_flipPos", -70);
					backRender.material.SetFloat ("_isHeng", 2);
					backRender.material.SetFloat ("_MyDis", nowDis);
					backRender.material.SetFloat ("_flipPos", -70);
					backRender.material.SetFloat ("_MyR", 20);
				}
			}
		} else if (nowStates == 1) {
			// At 190 with x = 30, nowDis becomes 220, past 200, so the card flips to state 3 at
			// -200 + 20 = -180.
			nowDis = nowDis + x;
			if (nowDis > 200) {
				nowStates = 3;
				nowDis = (-200) + (nowDis - 200);
				if (nowDis > 240) {
					nowDis = 240;
				}
				frontRender.material.SetFloat ("_isHeng", 3);
				frontRender.material.SetFloat ("_MyDis", nowDis);
				frontRender.material.SetFloat ("_flipPos", -100);
				backRender.material.SetFloat ("_flipPos", -100);
				backRender.material.SetFloat ("_isHeng", 3);
				backRender.material.SetFloat ("_MyDis", nowDis);
			} else {
				if (nowDis < -240) {
					nowDis = -240;
				}
				frontRender.material.SetFloat ("_MyDis", nowDis);
				backRender.material.SetFloat ("_MyDis", nowDis);
				if (nowDis < -40) {
					willStartDongHua = true;
				}
			}
		} else if (nowStates == 2) {
			// A positive y lowers nowDis here; rising past 140 flips to state 4 at -140 plus the
			// excess, capped at 180, and going below -40 sets the run-on flag.
			nowDis = nowDis - y;
			if (nowDis > 140) {                                 
				nowStates = 4;
				nowDis = (-140) + (nowDis - 140);
				if (nowDis > 180) {
					nowDis = 180;
				}
				frontRender.material.SetFloat ("_isHeng", 2);
				frontRender.material.SetFloat ("_MyDis", nowDis);
				frontRender.material.SetFloat ("_flipPos", -70);
				backRender.material.SetFloat ("_flipPos", -70);
				backRender.material.SetFloat ("_isHeng", 2);
				backRender.material.SetFloat ("_MyDis", nowDis);
			} else {
				if (nowDis < -180) {
					nowDis = -180;
				} 
				if (nowDis < -40) {
					willStartDongHua = true;
				}
				frontRender.material.SetFloat ("_MyDis", nowDis);
				backRender.material.SetFloat ("_MyDis", nowDis);
			}
		} else if (nowStates == 3) {
			nowDis = nowDis + x;
			if (nowDis < -200) {                                 
				nowStates = 1;
				// Mirror of state 1: at -195 with x = -15, nowDis is -210, so the card flips to
				// state 1 at 200 - 10 = 190.
				nowDis = 200 - (-200 - nowDis);
				if (nowDis < -240) {
					nowDis = -240;
				}
				frontRender.material.SetFloat ("_isHeng", 1);
				frontRender.material.SetFloat ("_MyDis", nowDis);
				frontRender.material.SetFloat ("_flipPos", 100);
				backRender.material.SetFloat ("_flipPos", 100);
				backRender.material.SetFloat ("_isHeng", 1);
				backRender.material.SetFloat ("_MyDis", nowDis);
			} else {
				if (nowDis > 240) {
					nowDis = 240;
				}
				frontRender.material.SetFloat ("_MyDis", nowDis);
				backRender.material.SetFloat ("_MyDis", nowDis);
				if (nowDis > 40) {
					willStartDongHua = true;
				}
			}
		} else if (nowStates == 4) {
			nowDis = nowDis - y;
			// Falling below -140 flips to state 2 at 140 minus the excess, floored at -180; going
			// above 40 sets the run-on flag.
			if (nowDis < -140) {                                 
				nowStates = 2;
				nowDis = 140 - (-140 - nowDis);
				if (nowDis < -180) {
					nowDis = -180;
				}
				frontRender.material.SetFloat ("_isHeng", 0);
				frontRender.material.SetFloat ("_MyDis", nowDis);
				frontRender.material.SetFloat ("_flipPos", 70);
				backRender.material.SetFloat ("_flipPos", 70);
				backRender.material.SetFloat ("_isHeng", 0);
				backRender.material.SetFloat ("_MyDis", nowDis);
			} else {
				if (nowDis > 180) {
					nowDis = 180;
				} 
				if (nowDis > 40) {
					willStartDongHua = true;
				}
				frontRender.material.SetFloat ("_MyDis", nowDis);
				backRender.material.SetFloat ("_MyDis", nowDis);
			}

		} else if (nowStates == 5) {
			float valueX;
			// Uses whichever component is larger in magnitude, with ties going to y; rising past
			// 220 switches to state 6 pinned at 220, and going below -25 sets the run-on flag.
			if (Mathf.Abs (x) > Mathf.Abs (y)) {
				valueX = x;
			} else {
				valueX = y;
			}
			nowDis = nowDis - valueX;
			if (nowDis > 220) {
				nowStates = 6;
				nowDis = 220;
				if (nowDis < -260) {
					nowDis = -260;
				}
				frontRender.material.SetFloat ("_isHeng", 5);
				frontRender.material.SetFloat ("_MyDis", nowDis);
				frontRender.material.SetFloat ("_flipPos", 70);
				backRender.material.SetFloat ("_flipPos", 70);
				backRender.material.SetFloat ("_isHeng", 5);
				backRender.material.SetFloat ("_MyDis", nowDis);
			} else {
				if (nowDis < -260) {
					nowDis = -260;
				}
				if (nowDis < -25) {
					willStartDongHua = true;
				}
				frontRender.material.SetFloat ("_MyDis", nowDis);
				backRender.material.SetFloat ("_MyDis", nowDis);
			}
		} else if (nowStates == 6) {                        
			float valueX;
			if (Mathf.Abs (x) > Mathf.Abs (y)) {
				valueX = x;
			} else {
				valueX = y;
			}
			// This test is true exactly when y was chosen, because x is picked only when |x| >
			// |y|; so y is subtracted but x is added, unlike in state 5.
			if (valueX == y) {
				nowDis = nowDis - valueX;		
			} else {
				nowDis = nowDis + valueX;		
			}
			if (nowDis > 220) {
				nowStates = 5;
				nowDis = 220;
				if (nowDis < -260) {
					nowDis = -260;
				}
				frontRender.material.SetFloat ("_isHeng", 4);
				frontRender.material.SetFloat ("_MyDis", nowDis);
				frontRender.material.SetFloat ("_flipPos", 70);
				backRender.material.SetFloat ("_flipPos", 70);
				backRender.material.SetFloat ("_isHeng", 4);
				backRender.material.SetFloat ("_MyDis", nowDis);
			} else {
				if (nowDis < -260) {
					nowDis = -260;
				}
				if (nowDis < -25) {
					willStartDongHua = true;
				}
				frontRender.material.SetFloat ("_MyDis", nowDis);
				backRender.material.SetFloat ("_MyDis", nowDis);
			}
		}
	}

	/// <summary>
	/// Maps server card ids in four blocks of 13 onto indices 0–51 of Poker (show true) or
	/// PokerCuo: 1–13 to 0–12, 17–29 to 13–25, 33–45 to 26–38 and 49–61 to 39–51. For example, 17
	/// gives 1 + 12 = 13 and 61 gives 13 + 38 = 51. Any other id is logged as an error and yields
	/// null.
	/// </summary>
	private Texture GetPokerSprite(int iServerPokerID,bool show)
	{
		int TempPokerID = 0;
		if (iServerPokerID >= 1 && iServerPokerID <= 13)
		{
			TempPokerID = iServerPokerID-1 ;
			if (show) {
				return Poker[TempPokerID];
			} else {
				return PokerCuo[TempPokerID];
			}
		}
		else if (iServerPokerID >= 17 && iServerPokerID <= 29)
		{                                                            //  梅花
			TempPokerID = iServerPokerID-16;
			if (show) {
				return Poker[TempPokerID + 12];
			} else {
				return PokerCuo[TempPokerID + 12];
			}
		}
		else if (iServerPokerID >= 33 && iServerPokerID <= 45)
		{                                                            //  方块
			TempPokerID = iServerPokerID-32;
			if (show) {
				return Poker[TempPokerID+25];
			} else {
				return PokerCuo[TempPokerID + 25];
			}
		}
		else if (iServerPokerID >= 49 && iServerPokerID <= 61)
		{                                                            // 黑桃
			TempPokerID = iServerPokerID-48;
			if (show) {
				return Poker[TempPokerID + 38];
			} else {
				return PokerCuo[TempPokerID + 38];
			}
		}
		Debug.LogError ("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
		return null;
	}

	private void ShowArrow(bool isT) {
		for (int  i = 0; i < arrowM.Length; i++) {
			arrowM [i].SetActive (isT);
		}
	}

	/// <summary>
	/// Starts an endless yoyo fade of each arrow image toward full alpha over 1 s.
	/// </summary>
	void Show() {
		for (int i = 0; i < arrowM.Length; i++) {
			arrowM [i].GetComponent<Image> ().DOFade (1, 1).SetLoops (-1, LoopType.Yoyo);
		}
	}

    /// <summary>
    /// Any object other than buttonL counts as the right button; the flags take effect only when
    /// moveCard next runs in state 0.
    /// </summary>
    public void OnButtonDown(GameObject obj,PointerEventData eventData)
    {
		oblique = true;
		Debug.Log ("点击了斜边按钮了" + oldTouchOk);
		if (obj == buttonL) {
			isLeft = true;
			Debug.Log ("+++++++++++++");
		} else {
			isLeft = false;
			Debug.Log ("------------");
		}
    }
}
