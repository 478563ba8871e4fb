/*
 * Shows one room slot in a slot-machine lobby: either a game panel with a player count and two
 * animated jackpot counters, or an empty state. The owner calls SetItemHaveGame or SetItemNoGame.
 * For the game whose id matches UIRoomSlotMachine.GameDragonId, the JSON in privateData supplies
 * the two jackpot targets, and LetTextJump counts toward them with DOTween. When m_IsNeedUseFake
 * is set, OnEnable instead starts endless random counting loops tracked in _countJumpTweenLst;
 * OnDisable kills those, and OnDestroy kills the real counter tweens.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    sealed class UIRoomSlotMachineItem : MonoBehaviour
    {
        [SerializeField]
        string m_CurGameId = "-1";
        [SerializeField]
        GameObject m_HaveGameAndShowRoot;
        [SerializeField]
        GameObject m_NoGameAndHideRoot;
        [SerializeField]
        GameObject m_HaveGamePSRootGo;
        [SerializeField]
        UIGame17ImageNumberText m_TopImgText;
        [SerializeField]
        UIGame17ImageNumberText m_BotImgText;
        [SerializeField]
        Text m_TotalPlayerText;
        [SerializeField]
        bool m_IsNeedUseFake;

        /// <summary>
        /// Live counter tweens for the real jackpot values; LetTextJump kills the previous one
        /// before starting a replacement, so each text has at most one running.
        /// </summary>
        DG.Tweening.Tweener _topTextTweener;
        DG.Tweening.Tweener _botTextTweener;
        /// <summary>
        /// Running fake-mode tweens. This is non-null only between a fake-mode OnEnable and
        /// OnDisable, and PlayFakeTextJump treats null as the signal to stop its loop.
        /// </summary>
        List<DG.Tweening.Tween> _countJumpTweenLst;


        internal string CurGameId { get { return m_CurGameId; } }


        void OnEnable()
        {
            // Each enable restarts the fake counters from fixed starting figures, and the same
            // figure is passed as the centre value that the random walk stays near.
            if (m_IsNeedUseFake == true)
            {
                _countJumpTweenLst = new List<DG.Tweening.Tween>();

                if (m_TopImgText != null)
                {
                    m_TopImgText.text = "876354290";
                    PlayFakeTextJump(m_TopImgText, 876354290);
                }

                if (m_BotImgText != null)
                {
                    m_BotImgText.text = "53214795";
                    PlayFakeTextJump(m_BotImgText, 53214795);
                }
            }
        }

        void OnDisable()
        {
            // DOTween's Kill does not run OnComplete by default, so no new fake step is scheduled;
            // clearing the list also makes any later PlayFakeTextJump call return at once.
            if (_countJumpTweenLst != null)
            {
                foreach (var v in _countJumpTweenLst)
                {
                    v.Kill();
                }

                _countJumpTweenLst = null;
            }
        }

        void OnDestroy()
        {
            // Only the real-value tweens are killed here, since the fake ones are handled in
            // OnDisable.
            if (_topTextTweener != null)
            {
                _topTextTweener.Kill();
                _topTextTweener = null;
            }

            if (_botTextTweener != null)
            {
                _botTextTweener.Kill();
                _botTextTweener = null;
            }
        }

        internal void SetItemHaveGame(ClientProto.SoltUnitInfo gameInfo)
        {
            // A null info is treated the same as no game.
            if (gameInfo == null)
            {
                SetItemStatus(false);
                return;
            }
            SetItemStatus(true);

            if (m_TotalPlayerText != null)
            {
                m_TotalPlayerText.text = gameInfo.playerCnt.ToString();
            }

            // Only the dragon game carries jackpot data in privateData; other games show just the
            // player count.
            if (gameInfo.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0)
            {
                SetDragonGameInfo(gameInfo.privateData);
            }
        }

        internal void SetItemNoGame()
        {
            SetItemStatus(false);
        }

        void SetItemStatus(bool haveGame)
        {
            if (m_NoGameAndHideRoot != null)
            {
                // The no-game root is kept in the opposite state to the have-game root, and the
                // third root follows the have-game root.
                m_NoGameAndHideRoot.SetActive(!haveGame);
            }

            if (m_HaveGameAndShowRoot != null)
            {
                m_HaveGameAndShowRoot.SetActive(haveGame);
            }

            if (m_HaveGamePSRootGo != null)
            {
                m_HaveGamePSRootGo.SetActive(haveGame);
            }
        }

        void SetDragonGameInfo(string gameInfo)
        {
            // privateData is parsed with Unity's JsonUtility into ClientProto.Dragon5SoltInfo;
            // grandJackpot drives the top text and majorJackPot drives the bottom one.
            var tempInfo = JsonUtility.FromJson<ClientProto.Dragon5SoltInfo>(gameInfo);

            // In fake mode the real jackpots are ignored, so the random counters are not
            // interrupted.
            if (m_IsNeedUseFake == false)
            {
                if (m_TopImgText != null)
                {
                    LetTextJump(m_TopImgText, tempInfo.grandJackpot, _topTextTweener);
                }

                if (m_BotImgText != null)
                {
                    LetTextJump(m_BotImgText, tempInfo.majorJackPot, _botTextTweener);
                }
            }
        }

        void LetTextJump(UIGame17ImageNumberText target, long targetValue, DG.Tweening.Tweener targetTw)
        {
            // targetTw is a by-value copy of the field, so the new tween is stored back into
            // _topTextTweener or _botTextTweener below.
            if (targetTw != null)
            {
                targetTw.Kill();
            }

            // Counting starts from whatever is displayed now, so repeated updates continue from
            // the last shown figure, and unparsable text starts from 0. Example: shown 1000 with
            // target 1500 counts 1000 to 1500 over UIGame17Config._TEXT_JUMP_TIME_DEFALUT_
            // seconds, flooring each step.
            long tempValue = 0;
            long.TryParse(target.text, out tempValue);
            targetTw = DG.Tweening.DOTween.To((float value) =>
            {
                long tempCount = (long)Mathf.Floor(value);
                target.text = tempCount.ToString();
            }, tempValue, targetValue, UIGame17Config._TEXT_JUMP_TIME_DEFALUT_).OnComplete(() =>
            {
                targetTw = null;
            });

            // The field to update is picked by comparing the target with the top text, so any
            // other text is stored as the bottom tweener.
            if (target == m_TopImgText)
            {
                _topTextTweener = targetTw;
            }
            else
            {
                _botTextTweener = targetTw;
            }
        }

        void PlayFakeTextJump(UIGame17ImageNumberText targetText, int mindValue)
        {
            if (_countJumpTweenLst == null)
            {
                return;
            }

            // One fake step walks from the shown value by a random amount below 7777777, then
            // schedules the next step from its OnComplete, so the loop runs until
            // _countJumpTweenLst is cleared.
            int counTemptValue = 0;
            int maxSeqRange = 7777777;
            int.TryParse(targetText.text, out counTemptValue);

            int posOrNeg = 0;
            int targetRange = Random.Range(1, maxSeqRange);
            float tempWaitTime = Random.Range(0f, 1f);

            // Once the shown value drifts more than maxSeqRange from mindValue, the step is forced
            // back toward it. Example: shown 8000000 with mindValue 0 gives a positive difference
            // over 7777777, so the step becomes negative.
            if (Mathf.Abs(counTemptValue - mindValue) > maxSeqRange)
            {
                targetRange *= (counTemptValue - mindValue) > 0 ? -1 : 1;
            }
            else
            {
                // Random.Range(-3, 7) on ints yields -3 to 6, so 7 of 10 outcomes (0 to 6) make
                // the step upward and 3 make it downward.
                posOrNeg = UnityEngine.Random.Range(-3, 7);
                posOrNeg = posOrNeg >= 0 ? 1 : -1;
                targetRange *= posOrNeg;
            }



            int targetCount = counTemptValue + targetRange;
            DG.Tweening.Tween tempTween = null;
            // This is a linear count with a random 0 to 1 second start delay, so the two counters
            // do not move in step.
            tempTween = DG.Tweening.DOTween.To((float value) =>
            {
                targetText.text = Mathf.RoundToInt(value).ToString();
            }, counTemptValue, targetCount, UIGame17Config._TEXT_JUMP_TIME_DEFALUT_).SetEase(Ease.Linear).SetDelay(tempWaitTime).OnComplete(() =>
            {
                // The exact end figure is written before the next step reads the text back as its
                // starting value.
                targetText.text = Mathf.RoundToInt(targetCount).ToString();

                _countJumpTweenLst.Remove(tempTween);
                PlayFakeTextJump(targetText, mindValue);
            });

            _countJumpTweenLst.Add(tempTween);
        }
    }
}
