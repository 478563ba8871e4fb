/*
 * Shows the game's odds table on a rule page that exists in a horizontal and a vertical layout,
 * and closes the page when either close button is clicked. OnEnable attaches the click handler to
 * both close buttons and subscribes to the whirl event, and OnDisable removes them again, so
 * repeated enable cycles do not stack listeners. OpenRulePage writes each received odds value into
 * the text slot indexed by its type and copies that text into the matching vertical slot. If
 * anything in that pass throws, each non-null slot in both arrays is reset to "0".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// UI game19 规则 页面。
    /// </summary>
    sealed class UIGame19RulePage : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField]
        Button m_RuleCloseButton;
        /// <summary>
        /// OpenRulePage uses GameOddsUnit.type directly as the index into this array, so it needs a
        /// slot for every type the server sends.
        /// </summary>
        [Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        Game18.UIGame18ImageNumberText[] m_OddsText;
        [Header("Vertical")]
        [SerializeField]
        Button m_RuleCloseButtonV;
        [Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        Game18.UIGame18ImageNumberText[] m_OddsTextV;

        [Header("Special")]
        [SerializeField]
        UIWhirlScp m_whirlScp;

        void OnEnable()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.AddListener(HandleRuleCloseButtonClick);
            }

            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.AddListener(HandleRuleCloseButtonClick);
            }

            if (m_whirlScp != null)
            {
                // Subscribed here and unsubscribed in OnDisable, so the handler is attached only
                // while the page is enabled.
                m_whirlScp.onWhirlChange += OnWhirlChange;
            }
        }

        void OnWhirlChange(UIWhirlScp.enForwardType tp)
        {
           
        }

        void OnDisable()
        {
            if (m_RuleCloseButton != null)
            {
                // RemoveAllListeners clears every listener on the button, not only
                // HandleRuleCloseButtonClick, so any listener added elsewhere to these buttons is
                // dropped too.
                m_RuleCloseButton.onClick.RemoveAllListeners();
            }

            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.RemoveAllListeners();
            }

            if (m_whirlScp != null)
            {
                m_whirlScp.onWhirlChange -= OnWhirlChange;
            }
        }

        void HandleRuleCloseButtonClick()
        {
            // The click sound is looked up through the localisation manager by sound id, then the
            // root closes the page.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.CloseRulePage();
        }

        internal void OpenRulePage(SuperDragonProto.GameOddsUnit[] gameOddsLst)
        {
            // Any exception in the fill loop, such as a null gameOddsLst or a type outside the
            // text arrays, sends control to the catch, which overwrites every slot with "0",
            // including slots already filled before the failure.
            try
            {
                for (int i = 0; i < gameOddsLst.Length; i++)
                {
                    // Null slots are skipped, so a layout can leave out a type without stopping
                    // the loop.
                    if (m_OddsText[gameOddsLst[i].type] != null)
                    {
                        //下发顺序不可靠,解决之前的问题。有些框已经被填充。又被默认值填充。
                        m_OddsText[gameOddsLst[i].type].text = gameOddsLst[i].odds.ToString();
                    }

                    if (m_OddsTextV[gameOddsLst[i].type] != null)
                    {
                        // The vertical slot takes the horizontal slot's text rather than
                        // formatting the odds again, so both layouts show the same string for a
                        // type.
                        m_OddsTextV[gameOddsLst[i].type].text = m_OddsText[gameOddsLst[i].type].text;
                    }
                    
                }
            }
            catch
            {
                if (m_OddsText != null)
                {
                    for (int i = 0; i < m_OddsText.Length; i++)
                    {
                        if (m_OddsText[i] != null)
                        {
                            m_OddsText[i].text = "0";
                        }
                    }
                }

                if (m_OddsTextV != null)
                {
                    for (int i = 0; i < m_OddsTextV.Length; i++)
                    {
                        if (m_OddsTextV[i] != null)
                        {
                            m_OddsTextV[i].text = "0";
                        }
                    }
                }
            }
        }
    }
}
