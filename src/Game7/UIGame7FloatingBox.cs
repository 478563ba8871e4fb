/*
 * A small panel showing minimum bet, maximum bet and odds next to a clicked point. It hides itself
 * in Awake. Each Show repositions, rotates, fills and widens it before making it visible, and
 * Close just hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    [RequireComponent (typeof (RectTransform))]
	internal sealed class UIGame7FloatingBox :MonoBehaviour
    {
		[SerializeField] 
		private Text m_MinbetValue;
		[SerializeField] 
		private Text m_MaxbetValue;
		[SerializeField] 
		private Text m_ODDSValue;

		private RectTransform _rectTF;

        void Awake()
        {
            // Caches the RectTransform that Show uses for position, rotation and size.
            _rectTF = GetComponent<RectTransform>();
			gameObject.SetActive (false);
        }

		/// <summary>
		/// Shifts the click by three fifths of the panel height, to the left in vertical mode and
		/// upward otherwise, then clamps to fixed bounds. With a height of 100, a horizontal click
		/// at (0, 200) moves to (0, 260) and is clamped to 255.
		/// </summary>
		internal void Show(Vector3 clickPosition, long minBet, long maxBet, float odds, bool isVertical)
        {
			Vector3 fixOffsetValue = Vector3.zero;
			float clampX = 0;
			float clampY = 0;
			//vertical xy are revert
			if (isVertical) 
			{
				fixOffsetValue = clickPosition - new Vector3 (_rectTF.sizeDelta.y * 3f / 5f, 0);
				clampX = Mathf.Clamp (fixOffsetValue.x, -510f, 510f);
				clampY = Mathf.Clamp (fixOffsetValue.y, -157f, 157f);
			} 
			else 
			{
				fixOffsetValue = clickPosition + new Vector3 (0, _rectTF.sizeDelta.y * 3f / 5f);
				clampX = Mathf.Clamp (fixOffsetValue.x, -400f, 400f);
				clampY = Mathf.Clamp (fixOffsetValue.y, -255f, 255f);
			}

			// Keeps the parent's z so the panel stays on its parent's plane.
			_rectTF.position = new Vector3 (clampX, clampY, this.transform.parent.position.z);

			_rectTF.localRotation = Quaternion.Euler (0, 0, isVertical ? 90 : 0);

			if (m_MinbetValue) {
				m_MinbetValue.text = MoneyConvert.GetThousandsSeparator (minBet);
			}

			if (m_MaxbetValue) {
				m_MaxbetValue.text = MoneyConvert.GetThousandsSeparator (maxBet);
			}

			if (m_ODDSValue) {
				m_ODDSValue.text = "x " + odds;
			}

			gameObject.SetActive (true);
			// Width becomes the widest of the three texts plus 230, so a widest text of 80 gives
			// 310; the height is left as it was.
			float maxWidth = Mathf.Max(m_MinbetValue.preferredWidth,m_MaxbetValue.preferredWidth,m_ODDSValue.preferredWidth);
			maxWidth = maxWidth + 120f;
			Vector2 newSize = new Vector2(maxWidth + 110, _rectTF.sizeDelta.y);
			_rectTF.sizeDelta = newSize;
        }

		internal void Close()
        {
			gameObject.SetActive(false);
        }
    }
}
