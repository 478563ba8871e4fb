/*
 * Drives a player's win presentation: InitPlayerWin hides the win text, light background, particle
 * and special-text objects, and PlaySingleWin or PlayJustSetWinWord turn them back on. Both play
 * paths pass a localized win-type string to ShowSpecialText. ShowSpecialText shows the
 * special-text object, enables at most one image from mWinTextImg by comparing that string with
 * LocManager texts, and then asks PlaySpecialWinSound for the matching sound. Matching is by
 * string equality with the current localized text, so callers must pass text obtained from the
 * same LocManager GetText lookups. GetWinType separately maps a numeric notice type to one of the
 * English constant labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
		public class UIPointPlayerResult : MonoBehaviour
		{
				/// <summary>
				/// Display labels returned by GetWinType; the numeric code that selects each one is
				/// in GetWinType's if chain.
				/// </summary>
				public const string TYPE_WIN_SINGLE = "Winner";
				public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";
				public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";
				public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";
				public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";
				public const string TYPE_WIN_MAIN = "Main Pot Winner";
				public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";


				/// <summary>
				/// Indexed by ShowSpecialText as 0 QIUQIU, 1 big series, 2 small series, 3 twin
				/// series, 4 six god, so it needs at least five entries.
				/// </summary>
				[SerializeField]
				private GameObject[] mWinTextImg; 
				[SerializeField]
				private GameObject mWinTextGameObject;
				[SerializeField]
				private GameObject mWinParticale;
				[SerializeField]
				private GameObject mSpecialWinTextGo;
				[SerializeField]
				private GameObject mLightBgGo;

				private int mOriginalWinTextSize = -1;
				private int mOriginalSpecialWinTextSize = -1;

				// Use this for initialization
				void Start ()
				{
					
				}

				void OnEnable ()
				{
				}
	
				void OnDisable ()
				{
				}

				void OnDestroy ()
				{
						// Only these four references are cleared; the show and hide methods test
						// each of them for null before use.
						mWinTextGameObject = null;
						mLightBgGo = null;
						mWinParticale = null;
						mSpecialWinTextGo = null;
				}

				public void InitPlayerWin ()
				{
					// Each reference is optional: a missing one is skipped rather than throwing.
					if (mWinTextGameObject != null) mWinTextGameObject.SetActive (false);
					if (mLightBgGo != null) mLightBgGo.SetActive (false);
					if (mWinParticale != null) mWinParticale.SetActive (false);
					if (mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive (false);
				}

		public void PlaySingleWin (int iWinNoticeType, string specialWinStr = null)
				{
						if (mWinTextGameObject != null) mWinTextGameObject.SetActive (true);
						if (mLightBgGo != null) mLightBgGo.SetActive (true);

			string winTypeText = string.Empty;
			// Only codes 2 to 5 carry a special win type. For example, iWinNoticeType 4 looks up
			// the twin-series text, which ShowSpecialText matches to mWinTextImg[3] and the
			// twin-series sound. Any other code yields an empty string, which hides the
			// special-text object.
			switch (iWinNoticeType) {
			case 2:winTypeText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES);
				break;
			case 3:winTypeText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
				break;
			case 4:winTypeText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
				break;
			case 5:winTypeText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD);
				break;
			default:
				winTypeText = string.Empty; 
				break;
			}

			ShowSpecialText(winTypeText);

						// The particle object is activated before Play so the ParticleSystem can
						// run; an object without a ParticleSystem is only shown.
						if (mWinParticale != null) {
								mWinParticale.SetActive (true);
								ParticleSystem particle = mWinParticale.GetComponent<ParticleSystem> ();
								if (particle != null) {
										particle.Play ();
								}
						}
				}


				public void PlayJustSetWinWord (bool isWin, string specialWinStr = null)
				{
				// A win shows the special text first (null or empty hides it), then the win text
				// and light background; a loss hides all three.
				if (isWin) {
					ShowSpecialText(specialWinStr);
					if (mWinTextGameObject != null)
						mWinTextGameObject.SetActive (true);
					if (mLightBgGo != null)
						mLightBgGo.SetActive (true);
				} else {
					if (mWinTextGameObject != null) mWinTextGameObject.SetActive (false);
					if (mLightBgGo != null) mLightBgGo.SetActive (false);
					if (mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive (false);
				}
				}

				private void ShowSpecialText (string specialWinStr)
				{
			// Null or empty input hides the special-text object without touching the images or
			// playing a sound.
			if (!string.IsNullOrEmpty (specialWinStr)) {
				if (mSpecialWinTextGo != null) {
					mSpecialWinTextGo.SetActive (true);

					// All images are hidden first, so at most one stays active after the
					// comparisons below. A string matching none leaves every image hidden while
					// the special-text object stays visible.
					for (int i = 0; i < mWinTextImg.Length; i++) {
						mWinTextImg [i].gameObject.SetActive (false);
					}

					if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_QIUQIU)) {
						mWinTextImg [0].gameObject.SetActive (true);
					}
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES)) {
						mWinTextImg [1].gameObject.SetActive (true);
					}
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES)) {
						mWinTextImg [2].gameObject.SetActive (true);
					}
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES)) {
						mWinTextImg [3].gameObject.SetActive (true);
					}
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD)) {
						mWinTextImg [4].gameObject.SetActive (true);
					}

					// The sound plays only when mSpecialWinTextGo is assigned, because this call
					// sits inside that null check.
					PlaySpecialWinSound(specialWinStr);
				}
			} else {
				if (mSpecialWinTextGo != null) {
					mSpecialWinTextGo.SetActive (false);
				}
			}
				}

				private void PlaySpecialWinSound(string specialWinStr)
				{
			// Each match plays one sound and returns. The QIUQIU text matches none of these four
			// checks, so it plays nothing.
			if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES)) {
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SMALL_SERIES));
				return;
			}
			if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES)) {
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BI_SERIES));
				return;
			}
			if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES)) {
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TWIN_SERIES));
				return;
			}
			if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD)) {
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SIX_GOD));
				return;
			}
		}


				/// <summary>
				/// by server WinType
				/// </summary>
				/// <returns>The win type.</returns>
				/// <param name="iWinNoticeType">I win notice type.</param>
				public static string GetWinType (int iWinNoticeType)
				{
						
						// Codes 1 to 7 map to labels; for example, 5 gives "Split Side Pot
						// Winner". Zero, negative codes and codes above 7 fall through to
						// TYPE_WIN_SINGLE, the same as 1.
						if (iWinNoticeType == 7) {
								return TYPE_WIN_SPLIT_MAIN_POT;	
						} else if (iWinNoticeType == 6) {
								return TYPE_WIN_MAIN;	
						} else if (iWinNoticeType == 5) {
								return TYPE_WIN_SPLIT_SIDE_POT;	
						} else if (iWinNoticeType == 4) {
								return TYPE_WIN_SIDE_POT;	
						} else if (iWinNoticeType == 3) {
								return TYPE_WIN_BIG_CHIP;	
						} else if (iWinNoticeType == 2) {
								return TYPE_WIN_SPLIT_POT;	
						} else if (iWinNoticeType == 1) {
								return TYPE_WIN_SINGLE;	
						} else {
								return TYPE_WIN_SINGLE;
						} 
				}

		}
}
