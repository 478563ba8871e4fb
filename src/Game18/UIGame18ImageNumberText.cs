/*
 * Shows a number as a row of digit images, using one Image per digit position and m_TextImageSpts
 * indexed by digit value. SetTextValue pads the left with zeros to fill every slot, while
 * SetTextValueWithoutLeftZero fills from the right, hides unused slots and switches two comma
 * objects by digit count. The text property stores the string it renders; textWithPadZero renders
 * padded but leaves the stored string unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
    internal sealed class UIGame18ImageNumberText : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_TextImgChilds;
        [SerializeField]
        private Sprite[] m_TextImageSpts;
        [SerializeField]
        private GameObject m_CommaLeftGo;
        [SerializeField]
        private GameObject m_CommaRightGo;

        private string _text = string.Empty;

        internal string text
        {
            get { return _text; }
            // Renders without leading zeros and then stores the value, so the getter returns what
            // was last set here.
            set
            {
                SetTextValueWithoutLeftZero(value);
                _text = value;
            }
        }

        internal string textWithPadZero
        {
            get { return _text; }
            // Renders the value padded with zeros; the getter still returns the string last set
            // through text.
            set
            {
                SetTextValue(value);
            }
        }

        internal void SetTextValue(long value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null) { return; }
            // Negative numbers are ignored and the display keeps its previous digits.
            if (value < 0) { return; }

            string strValue = value.ToString();
            SetTextValue(strValue);
        }

        internal void SetTextValue(string showValueStr)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null) { return; }

            if (string.IsNullOrEmpty(showValueStr)) { return; }

            // A leading minus turns the string into an empty one, which the padding below turns
            // into all zeros.
            if (showValueStr.StartsWith("-")) { showValueStr = string.Empty; }

            int textImgChildLength = m_TextImgChilds.Length;
            // PadLeft never shortens, so a value longer than the slot count shows only its
            // leftmost digits; with four slots "57" becomes "0057" and "12345" shows "1234".
            showValueStr = showValueStr.PadLeft(textImgChildLength, '0');

            for (int i = 0; i < textImgChildLength; i++)
            {
                int number = showValueStr[i] - '0';

                // Characters that are not digits fall outside the sprite range and leave that
                // slot's sprite unchanged.
                if (0 <= number && number < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[number];
                }
            }
        }

        internal void SetTextValueWithoutLeftZero(string value)
        {
            if (string.IsNullOrEmpty(value)) { return; }

            if (m_TextImgChilds == null || m_TextImageSpts == null) { return; }

            // A leading minus empties the value, which hides every slot and both commas below.
            if (value.StartsWith("-")) { value = string.Empty; }

            string strValue = string.Format("{0}", value);

            int textImgChildLength = m_TextImgChilds.Length;
            int valueCharLength = strValue.Length;

            if(m_CommaLeftGo != null)
            {
                // The commas follow the digit count: four or more digits shows the right comma,
                // seven or more shows the left one as well.
                m_CommaLeftGo.SetActive(value.Length >= 7);
            }

            if(m_CommaRightGo != null)
            {
                m_CommaRightGo.SetActive(value.Length >= 4);
            }

            // Digits are placed from the rightmost slot leftward; with six slots, "1234" fills
            // slots 5 to 2 with 4, 3, 2 and 1 and hides slots 1 and 0. Extra leading digits that
            // don't fit are dropped.
            for (int i = textImgChildLength - 1; i >= 0; i--)
            {
                if (valueCharLength <= 0)
                {
                    m_TextImgChilds[i].gameObject.SetActive(false);
                }
                else
                {
                    m_TextImgChilds[i].gameObject.SetActive(true);
                    int number = strValue[valueCharLength - 1] - '0';

                    if (0 <= number && number < m_TextImageSpts.Length)
                    {
                        m_TextImgChilds[i].sprite = m_TextImageSpts[number];
                    }

                    valueCharLength--;
                }
            }
        }
    }
}
