/*
 * Switches the game UI between a horizontal and a vertical layout by tweening named nodes under
 * this transform toward reference transforms. mHorizontalTf and mVerticalTf each hold three groups
 * (top, middle, bottom), and each group's children are matched by order to hard-coded node paths.
 * A switch kills the previous tweens, moves and rotates nodes over 0.5 s while copying size and
 * scale at once, repositions the jackpot text column, and then raises onWhirlEvent. The button
 * toggles between the two layouts.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game6
{
	public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
	{
		public enum enPositionType
		{
			HorizontalScreen,
			VerticalScreen
		}

		public delegate void HandleUIWhirlDelegate();

		/// <summary>
		/// Local starting point of the jackpot text column, from which ResetJackpotTextColumn
		/// offsets the second column.
		/// </summary>
		private const int FIRST_JACKPOT_TEXT_POSITION_X = -156;

		private const int FIRST_JACKPOT_TEXT_POSITION_Y = 95;

		private const float TIME_DOTWEEN = 0.5f;

		[SerializeField]
		private Button mChangeButton;

		[SerializeField]
		private Transform mHorizontalTf;

		[SerializeField]
		private Transform mVerticalTf;

		public UIGame6PositionChange.HandleUIWhirlDelegate onWhirlEvent;

		/// <summary>
		/// Starts as HorizontalScreen, the enum default, so a first request for HorizontalScreen
		/// changes nothing.
		/// </summary>
		private UIGame6PositionChange.enPositionType curPositionType;

		private List<Tweener> tweenerLst = new List<Tweener>();

		public UIGame6PositionChange.enPositionType CurPositionType
		{
			get
			{
				return this.curPositionType;
			}
		}

		/// <summary>
		/// Same 0.5 s used as the duration of every tween here.
		/// </summary>
		public float DotweenTime
		{
			get
			{
				return 0.5f;
			}
		}

		private void Start()
		{
		}

		private void OnEnable()
		{
			this.mChangeButton.onClick.AddListener(new UnityAction(this.HandleChangeButtonClick));
			// Finishes leftover tweens on re-enable, so nodes sit on their last targets.
			this.StopTween();
		}

		private void OnDisable()
		{
			this.mChangeButton.onClick.RemoveListener(new UnityAction(this.HandleChangeButtonClick));
		}

		private void OnDestroy()
		{
			this.mChangeButton = null;
			this.mHorizontalTf = null;
			this.mVerticalTf = null;
			this.onWhirlEvent = null;
		}

		/// <summary>
		/// Paths that are not found are skipped silently. Position and rotation tween over 0.5 s,
		/// and OnComplete snaps to the exact target. Size and scale are copied immediately rather
		/// than tweened. The tweeners are kept so StopTween can finish them.
		/// </summary>
		private void DoPositionChange(string pathStr, Transform targetTf)
		{
			Transform curTf = base.transform.Find(pathStr);
			if (curTf == null)
			{
				return;
			}
			this.tweenerLst.Add(curTf.DOMove(targetTf.position, 0.5f, false).OnComplete(delegate
			{
				curTf.position = targetTf.position;
			}));
			this.tweenerLst.Add(curTf.DORotate(targetTf.rotation.eulerAngles, 0.5f, RotateMode.Fast).OnComplete(delegate
			{
				curTf.rotation = targetTf.rotation;
			}));
			curTf.GetComponent<RectTransform>().sizeDelta = targetTf.GetComponent<RectTransform>().sizeDelta;
			curTf.localScale = targetTf.localScale;
		}

		private void DoLocalPositionChange(Transform curTf, Vector3 targetPosition)
		{
			this.tweenerLst.Add(curTf.DOLocalMove(targetPosition, 0.5f, false).OnComplete(delegate
			{
				curTf.localPosition = targetPosition;
			}));
		}

		/// <summary>
		/// Children 5 to 9 of JackpotText form a second column, stacked one row height apart. In
		/// vertical layout it sits below the first column, starting at y = 95 − 5·height; otherwise
		/// it sits beside it at x = −156 + width. For example, with height 20 in vertical layout,
		/// child 5 lands at y −5 and child 9 at y −85.
		/// </summary>
		private void ResetJackpotTextColumn()
		{
			Transform jackpotText = base.transform.Find("Mid/BetAndJackpotText/JackpotText");
			Vector2 sizeDelta = jackpotText.GetChild(0).GetComponent<RectTransform>().sizeDelta;
			Vector3 targetPosition;
			if (this.curPositionType == UIGame6PositionChange.enPositionType.VerticalScreen)
			{
				targetPosition = new Vector3(-156f, 95f - sizeDelta.y * 5f);
			}
			else
			{
				targetPosition = new Vector3(-156f + sizeDelta.x, 95f);
			}
			this.DoLocalPositionChange(jackpotText.GetChild(5), targetPosition);
			for (int i = 6; i < 10; i++)
			{
				this.DoLocalPositionChange(jackpotText.GetChild(i), targetPosition - new Vector3(0f, sizeDelta.y * (i - 5)));
			}
		}

		private void StopTween()
		{
			if (this.tweenerLst.Count > 0)
			{
				for (int i = 0; i < this.tweenerLst.Count; i++)
				{
					// Kill(true) completes each tween first, so a node ends on its target instead
					// of stopping midway.
					this.tweenerLst[i].Kill(true);
				}
				this.tweenerLst.Clear();
			}
		}

		/// <summary>
		/// Requesting the current type returns without raising the event. The type is stored before
		/// anything moves, because ResetJackpotTextColumn reads it.
		/// </summary>
		public void UIPositionChange(UIGame6PositionChange.enPositionType positionType)
		{
			if (positionType == this.curPositionType)
			{
				return;
			}
			this.StopTween();
			Transform layoutTf = null;
			this.curPositionType = positionType;
			switch (positionType)
			{
			case UIGame6PositionChange.enPositionType.HorizontalScreen:
				layoutTf = this.mHorizontalTf;
				break;
			case UIGame6PositionChange.enPositionType.VerticalScreen:
				layoutTf = this.mVerticalTf;
				break;
			default:
				layoutTf = this.mHorizontalTf;
				Debug.LogError("positon change error! cur position tye is " + positionType);
				break;
			}
			this.UITopPositionChange(layoutTf);
			this.UIMidPositionChange(layoutTf);
			this.UIDownPositionChange(layoutTf);
			if (this.onWhirlEvent != null)
			{
				this.onWhirlEvent();
			}
		}

		private void UITopPositionChange(Transform target)
		{
			// The child order in each layout group must match the order of paths passed below.
			Transform child = target.GetChild(0);
			this.DoPositionChange("Top", child.GetChild(0));
			this.DoPositionChange("Top/Broadcast/Icon", child.GetChild(1));
		}

		private void UIMidPositionChange(Transform target)
		{
			Transform child = target.GetChild(1);
			this.DoPositionChange("Mid/BetAndJackpotText/BetText", child.GetChild(0));
			this.DoPositionChange("Mid/BetAndJackpotText/JackpotText", child.GetChild(1));
			this.ResetJackpotTextColumn();
			this.DoPositionChange("Mid/Center", child.GetChild(2));
		}

		private void UIDownPositionChange(Transform target)
		{
			Transform child = target.GetChild(2);
			this.DoPositionChange("Down/DoubleButton", child.GetChild(0));
			this.DoPositionChange("Down/CoinButton", child.GetChild(1));
			this.DoPositionChange("Down/DownBar/DownBg", child.GetChild(2));
			this.DoPositionChange("Down/DownBar/RoomIdText", child.GetChild(3));
			this.DoPositionChange("Down/DownBar/PlayerNameText", child.GetChild(4));
			this.DoPositionChange("Down/DownBar/CashText", child.GetChild(5));
			this.DoPositionChange("Down/DownBar/RoomUniqueIdText", child.GetChild(6));
			this.DoPositionChange("Down/GameButton", child.GetChild(7));
		}

		private void HandleChangeButtonClick()
		{
			if (this.curPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen)
			{
				this.UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
			}
			else
			{
				this.UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
			}
		}
	}
}
