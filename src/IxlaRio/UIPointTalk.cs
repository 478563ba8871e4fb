/*
 * Shows a player's chat bubble for a limited time. SetShow fills in either a text message or an
 * animated emotion and activates the object. Update deactivates it once real time passes
 * showUntilTime, which is 3 seconds for text and 4 for emotions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace IxlaRio
{
		public class UIPointTalk : MonoBehaviour
		{
				/// <summary>
				/// Deadline in Time.realtimeSinceStartup seconds; it is checked only while the
				/// object is active, since an inactive object gets no Update.
				/// </summary>
				private float showUntilTime = 0;
				[SerializeField]
				private Image mContentBack;
				[SerializeField]
				private Text mContentWord;
				[SerializeField]
				private Image mContentEmotion;

				void Update ()
				{
						if (Time.realtimeSinceStartup > showUntilTime) {
								gameObject.SetActive (false);
						}
				}

				public void SetShow (bool isEmotion, string showContent, Sprite[] allSpriteLists)
				{
						showUntilTime = Time.realtimeSinceStartup + 3.0f;
						if (isEmotion) {
								showUntilTime = Time.realtimeSinceStartup + 4.0f;
								mContentBack.gameObject.SetActive (false);
								mContentWord.gameObject.SetActive (false);
								mContentEmotion.gameObject.SetActive (true);
								mContentBack.rectTransform.sizeDelta = new Vector2 (100, mContentBack.rectTransform.sizeDelta.y);

				Sprite mTalkSprite = null;
								UISpriteAnimation mEmotionImage = mContentEmotion.GetComponent<UISpriteAnimation> ();
								List<Sprite> spriteList = new List<Sprite> ();
								// Collects frames named showContent + "_" + a two-digit index,
								// starting at 01 and stopping at the first missing number, so a
								// gap ends the sequence. For example, "smile" loads smile_01,
								// smile_02 and onward, up to smile_99 at most. Each index scans
								// the whole array.
								for (int i = 1; i < 100; i++) {
									mTalkSprite = null;
										for (int j = 0; j < allSpriteLists.Length; j++) {
												if (allSpriteLists [j].name == showContent + "_" + i.ToString ().PadLeft (2, '0')) {
														mTalkSprite = allSpriteLists [j];
														break;
												}
										}

										if (mTalkSprite != null) {
												spriteList.Add (mTalkSprite);
										} else {
												break;
										}
								}

								// If no frames are found, the image keeps its previous sprite and
								// the animator receives an empty list.
								if (spriteList.Count > 0) {
										mContentEmotion.sprite = spriteList [0];
								}

								mEmotionImage.SpriteFrames = spriteList;
								mEmotionImage.Loop = true;
								mEmotionImage.FPS = 6;
								mEmotionImage.PlayFromStart (false);
						} else {
								mContentBack.gameObject.SetActive (true);
								mContentWord.gameObject.SetActive (true);
								mContentEmotion.gameObject.SetActive (false);

								mContentWord.text = showContent;
								// The background width is 75% of the text's preferred width plus
								// 30. For example, a preferred width of 200 gives 150, so the text
								// box is 201 wide and the background 180. At 70 or below (a
								// preferred width up to about 93), both widths are fixed at 100.
								float width = mContentWord.preferredWidth * 0.75f;
								if (width > 70) {
										mContentWord.GetComponent<RectTransform> ().sizeDelta = new Vector2 (mContentWord.preferredWidth + 1, mContentWord.GetComponent<RectTransform> ().sizeDelta.y);
										mContentBack.GetComponent<RectTransform> ().sizeDelta = new Vector2 (30 + width, mContentBack.GetComponent<RectTransform> ().sizeDelta.y);
								} else {
										mContentWord.GetComponent<RectTransform> ().sizeDelta = new Vector2 (100, mContentWord.GetComponent<RectTransform> ().sizeDelta.y);
										mContentBack.GetComponent<RectTransform> ().sizeDelta = new Vector2 (100, mContentBack.GetComponent<RectTransform> ().sizeDelta.y);
								}

								
						}
						// The object is activated only after its content is set; from here Update
						// counts toward showUntilTime.
						gameObject.SetActive (true);
				}
		}
}
