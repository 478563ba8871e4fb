/*
 * Fills the rule page's odds texts from server odds entries, and closes the page through the game
 * root when either close button is clicked. Each entry's type indexes both the horizontal and the
 * vertical text arrays. The horizontal text is written first and then copied to the vertical one.
 * Listeners are attached in OnEnable and detached in OnDisable, so they exist only while the page
 * is active.
 */
namespace Game20 {
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
internal sealed class UIGame20RulePage : MonoBehaviour
{
#region PublicOrPrivateField
#pragma warning disable 0649

	[Header("Horizontal")]
	[SerializeField]
	private Button m_RuleCloseButton;


	[Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
	[SerializeField]
	private Text[] m_OddsText;

	[Header("Vertical")]
	[SerializeField]
	private Button m_RuleCloseButtonV;

	[Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
	[SerializeField]
	private Text[] m_OddsTextV;

	[Header("Special")]
	[SerializeField]
	private UIWhirlScp m_whirlScp;

#pragma warning restore 0649
#endregion

#region Monobehaviour

	private void OnEnable()
	{
		if(m_RuleCloseButton != null){
			m_RuleCloseButton.onClick.AddListener(HandleRuleCloseButtonClick);
        }

		if(m_RuleCloseButtonV != null){
			m_RuleCloseButtonV.onClick.AddListener(HandleRuleCloseButtonClick);
        }

		if(m_whirlScp != null){
			m_whirlScp.onWhirlChange += OnWhirlChange;
		}
	}
	private void OnWhirlChange(UIWhirlScp.enForwardType tp){

	}
	private void OnDisable()
	{
		if(m_RuleCloseButton != null){
			// RemoveAllListeners drops every click listener on the button, not only the one added
			// in OnEnable.
			m_RuleCloseButton.onClick.RemoveAllListeners();
        }

		if(m_RuleCloseButtonV != null){
			m_RuleCloseButtonV.onClick.RemoveAllListeners();
		}

		if(m_whirlScp != null){
			m_whirlScp.onWhirlChange -= OnWhirlChange;
		}
	}

#endregion

#region PrivateMethod

	private void HandleRuleCloseButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_CLICK));
		UIGame20Root.Instance.CloseRulePage();
	}
#endregion

#region PublicMethod
	internal void OpenRulePage(SuperDragonDeluxeProto.GameOddsUnit[] gameOddsLst){
		try{
			string oddsDesriptTemplate = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SDDELUXE.KEY_GAME20_RULE_ODDS);
			for(int i =0; i < gameOddsLst.Length;i++){
				// The type is used directly as an array index. A type outside either array's
				// range, a null list or a null text array throws and lands in the catch below.
				if(m_OddsText[gameOddsLst[i].type]!= null){
					m_OddsText[gameOddsLst[i].type].text = string.Format(oddsDesriptTemplate,3,gameOddsLst[i].odds);
				}
				if(m_OddsTextV[gameOddsLst[i].type]!=null){
					// The vertical text copies the horizontal one, so it needs a horizontal text
					// at the same index; otherwise the catch runs.
					m_OddsTextV[gameOddsLst[i].type].text = (m_OddsText[gameOddsLst[i].type].text);
				}
			}
		}
		catch{
			if(m_OddsText != null){
				for(int i =0; i < m_OddsText.Length;i++){
					if(m_OddsText[i] != null){
						m_OddsText[i].text = "-1";
					}
				}
			}
			if(m_OddsTextV != null){
				for(int i = 0 ; i < m_OddsTextV.Length;i++){
					if(m_OddsTextV[i] != null){
						m_OddsTextV[i].text = "-1";
					}
				}
			}
		}
	}
#endregion
}
}
