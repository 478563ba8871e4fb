/*
 * Drives a player's win display: the win text, a light background, a particle effect and an
 * optional special-hand banner. InitPlayerWin hides all of them and stops the particles.
 * PlaySingleWin or PlayJustSetWinWord turns them back on. Both route a localized special-hand
 * string through ShowSpecialText, which picks one banner image by comparing that string with
 * LocManager texts and then plays the matching sound. GetWinType is a separate static lookup from
 * a win notice number to a fixed English label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5PlayerResult : MonoBehaviour
    {
        /// <summary>
        /// Fixed English labels returned only by GetWinType; they are not looked up through
        /// LocManager.
        /// </summary>
        public const string TYPE_WIN_SINGLE = "Winner";
        public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";
        public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";
        public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";
        public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";
        public const string TYPE_WIN_MAIN = "Main Pot Winner";
        public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";

        /// <summary>
        /// Banner images by special hand: 0 QIUQIU, 1 big series, 2 small series, 3 twin series, 4
        /// six god. ShowSpecialText indexes up to 4, so the array needs at least five entries.
        /// </summary>
        [SerializeField]
        private Image[] mWinTextImg;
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

        private void Start()
        {
        }

        void OnEnable()
        {

        }

        void OnDisable()
        {
        }

        void OnDestroy()
        {
            // Clearing these makes the null guards in the public methods skip these objects after
            // destruction; mWinTextImg is not cleared.
            mWinTextGameObject = null;
            mLightBgGo = null;
            mWinParticale = null;
            mSpecialWinTextGo = null;
        }

        public void InitPlayerWin()
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(false);
            }
            if (mWinParticale != null)
            {
                // GetComponent is not null-checked here, so the particle object must carry a
                // ParticleSystem.
                mWinParticale.GetComponent<ParticleSystem>().Stop();
                mWinParticale.SetActive(false);
            }
            if (mSpecialWinTextGo != null)
            {
                mSpecialWinTextGo.SetActive(false);
            }
        }

        public void PlaySingleWin(int iWinNoticeType, string specialWinStr = null)
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(true);
            }
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(true);
            }

            string showText = string.Empty;
            // Notice numbers 2 to 5 become the localized big series, small series, twin series and
            // six god texts. For example, 3 gives the small series text, which ShowSpecialText
            // turns into banner image 2 and the small series sound.
            switch (iWinNoticeType)
            {
                case 2:
                    showText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case 3:
                    showText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case 4:
                    showText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
                case 5:
                    showText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                // Any other number, including 1, leaves the text empty, so ShowSpecialText hides
                // the banner and plays no sound.
                default:
                    showText = string.Empty;
                    break;
            }

			ShowSpecialText(showText);

            // Only this method starts the particles; PlayJustSetWinWord never touches them.
            if (mWinParticale != null)
            {
                mWinParticale.SetActive(true);
                ParticleSystem particalSystem = mWinParticale.GetComponent<ParticleSystem>();
                if (particalSystem != null)
                {
                    particalSystem.Play();
                }
            }
        }

        /// <summary>
        /// With isWin false, the win text, light background and banner are hidden but the particle
        /// object keeps its current state. With isWin true, specialWinStr must already be a
        /// localized text for a banner to show.
        /// </summary>
        public void PlayJustSetWinWord(bool isWin, string specialWinStr = null)
        {
			if (isWin)
			{
				ShowSpecialText(specialWinStr);

				if (mWinTextGameObject != null)
				{
					mWinTextGameObject.SetActive(true);
				}
				if (mLightBgGo != null)
				{
					mLightBgGo.SetActive(true);
				}
			}
			else
			{
				if (mWinTextGameObject != null)
				{
					mWinTextGameObject.SetActive(false);
				}
				if (mLightBgGo != null)
				{
					mLightBgGo.SetActive(false);
				}
				if (mSpecialWinTextGo != null)
				{
					mSpecialWinTextGo.SetActive(false);
				}
			}
        }

        private void ShowSpecialText(string specialWinStr)
        {
            // A null or empty string hides the banner and plays nothing.
            if (!String.IsNullOrEmpty(specialWinStr))
            {
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(true);
                    // Every image is hidden first so at most one shows. A string matching no key
                    // leaves the banner object active with no image visible.
                    for (int i = 0; i < mWinTextImg.Length; ++i)
                    {                  
                        mWinTextImg[i].gameObject.SetActive(false);
                    }

                    // Matching is by exact equality with the current localized text, so the
                    // caller's string must come from the same LocManager language.
                    if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_QIUQIU))
                    {
                        mWinTextImg [0].gameObject.SetActive (true);
                    }
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES))
                    {
						mWinTextImg [1].gameObject.SetActive (true);
                    }
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
                    {
						mWinTextImg [2].gameObject.SetActive (true);
                    }
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
                    {
						mWinTextImg [3].gameObject.SetActive (true);
                    }
					else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD))
                    {
						mWinTextImg [4].gameObject.SetActive (true);
                    }

                    // The sound check runs whenever the banner object exists. QIUQIU gets an image
                    // but has no sound branch in PlaySpecialWinSound.
                    this.PlaySpecialWinSound(specialWinStr);
                }
            }
            else
            {
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Uses the same localized-text comparisons as ShowSpecialText; a string that matches none
        /// plays nothing.
        /// </summary>
        private void PlaySpecialWinSound(string specialWinStr)
        {
			if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SMALL_SERIES));
            } 
			else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_BIG_SERIES))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BI_SERIES));
            } 
			else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TWIN_SERIES));
            }
			else if (specialWinStr == LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_WIN_TYPE_SIX_GOD))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SIX_GOD));
            }
        }

        /// <summary>
        /// Maps 1 to 7 onto the labels, and any other value falls back to the single winner label.
        /// For example, 5 gives "Split Side Pot Winner" here, while PlaySingleWin reads 5 as six
        /// god.
        /// </summary>
        public static string GetWinType(int iWinNoticeType)
        {
            if (iWinNoticeType == 7)
            {
                return TYPE_WIN_SPLIT_MAIN_POT;
            }
            if (iWinNoticeType == 6)
            {
                return TYPE_WIN_MAIN;
            }
            if (iWinNoticeType == 5)
            {
                return TYPE_WIN_SPLIT_SIDE_POT;
            }
            if (iWinNoticeType == 4)
            {
                return TYPE_WIN_SIDE_POT;
            }
            if (iWinNoticeType == 3)
            {
                return TYPE_WIN_BIG_CHIP;
            }
            if (iWinNoticeType == 2)
            {
                return TYPE_WIN_SPLIT_POT;
            }
            if (iWinNoticeType == 1)
            {
                return TYPE_WIN_SINGLE;
            }
            return TYPE_WIN_SINGLE;
        }
    }
}
