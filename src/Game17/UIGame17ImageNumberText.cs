/*
 * Draws a number as a row of digit images, choosing each image's sprite by the digit value of its
 * character. SetTextValue fills the images left to right and pads with '0', so a fixed-width
 * counter shows leading zeros. SetTextValueWithoutLeftZero right-aligns the digits, hides unused
 * leading images and switches two comma objects by digit count. The text property goes through the
 * unpadded path, and textWithPadZero through the padded one.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17
{
    internal sealed class UIGame17ImageNumberText : MonoBehaviour
    {
        /// <summary>
        /// Digit image slots, ordered left to right; both display methods index them by position.
        /// </summary>
        [SerializeField] private Image[] m_TextImgChilds;
        /// <summary>
        /// Sprites indexed by digit value, so entry 0 is drawn for '0' and entry 9 for '9'.
        /// </summary>
        [SerializeField] private Sprite[] m_TextImageSpts;
        [SerializeField] private GameObject m_CommaLeftGo;
        [SerializeField] private GameObject m_CommaRightGo;
        
        
        private string _text = string.Empty;
        internal string text
        {
            get { return _text;}
            set
            {
                // The images are updated before the string is stored, and the getter returns the
                // value as given, including a leading '-' that the display blanks.
                SetTextValueWithoutLeftZero(value);
                _text = value;
                
            }
        }

        internal string textWithPadZero
        {
            get { return _text;}
            set
            {
                SetTextValue(value);
            }
        }
        
        internal void SetTextValue(long value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null)
            {
                return;
            }

            // Negative numbers are ignored, leaving the current images unchanged.
            if (value < 0)
            {
                return;
            }
            
            string showValueStr = value.ToString();
            
            SetTextValue(showValueStr);
        }

        internal void SetTextValue(string showValueStr)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null)
            {
                return;
            }
            
            if (string.IsNullOrEmpty(showValueStr))
            {
                return;
            }

            // A negative string is replaced by an empty one, which PadLeft then turns into all
            // zeros.
            if (showValueStr.StartsWith("-"))
            {
                showValueStr = string.Empty;
            }

            int totalLength = m_TextImgChilds.Length;
            // PadLeft never truncates: with 3 images, "7" becomes "007", but "12345" keeps its
            // length and only "123" is drawn.
            showValueStr = showValueStr.PadLeft(totalLength, '0');
            for (int i = 0; i < totalLength; i++)
            {
                // Subtracting 48, the code of '0', gives the digit value; a non-digit falls
                // outside the sprite range and that image keeps its previous sprite.
                int curNum = (int)showValueStr[i] - 48;
                if (0 <= curNum && curNum < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[curNum];
                }
            }
        }
        
        internal void SetTextValueWithoutLeftZero(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            
            if (m_TextImgChilds == null || m_TextImageSpts == null)
            {
                return;
            }

            // A negative value becomes empty, so every digit image is hidden and both commas are
            // switched off.
            if (value.StartsWith("-"))
            {
                value = string.Empty;
            }

            string newStr = $"{value}";

            int count = m_TextImgChilds.Length;
            int nJ = newStr.Length;

            if (m_CommaLeftGo != null)
            {
                // Commas follow the length: "1234" turns on only the right comma, and "1234567"
                // turns on both.
                m_CommaLeftGo.SetActive(value.Length >= 7);
            }

            if (m_CommaRightGo != null)
            {
                m_CommaRightGo.SetActive(value.Length >= 4);
            }
            
            // Images are walked right to left while nJ walks the string from its end, so the last
            // digit lands in the last image; "123" in 5 images shows images 2 to 4 and hides 0 and
            // 1.
            for (int i = count - 1; i >= 0; --i)
            {
                if (nJ <= 0)
                {
                    m_TextImgChilds[i].gameObject.SetActive(false);
                }
                else
                {
                    m_TextImgChilds[i].gameObject.SetActive(true);
                    int curNum = (int)newStr[nJ - 1] - 48;
                    if (0 <= curNum && curNum < m_TextImageSpts.Length)
                    {
                        m_TextImgChilds[i].sprite = m_TextImageSpts[curNum];
                    }
                    nJ--;
                }
            }
        }
    }
}
