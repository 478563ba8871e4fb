/*
 * Animates one seat's set of 3D card meshes through a round: a repeated swap of cards 0 and 3 for
 * the shuffle, dealing from a stack to recorded home slots, flipping face up or down, a scripted
 * fourth-card peek and throw, and gathering back into a stack. Almost every public entry point
 * first calls StopBothTween, which kills every tween and coroutine, and then builds new DOTween
 * moves through DoCardTurnAndMoveLocal. That method returns the tween that ends last, and an
 * OnComplete hook on it snaps the cards to their final pose. Init must run first, because it
 * captures the home positions and allocates the per-card tween arrays. The shared controller
 * supplies meshes and materials and is told when to show or hide its fake stack cards.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace IxlaRio
{
	sealed class Point3DCard : MonoBehaviour
	{
		#region Inspector控制
		[SerializeField] UIPointDragCard m_CardDragScp;
		/// <summary>
		/// Face-up pose is local euler (0,0,0); the face-down default below turns the card 180
		/// degrees about Y.
		/// </summary>
		[SerializeField] Vector3 m_CardOpenRotation = new Vector3(0, 0, 0);

		[SerializeField] Vector3 m_CardClosRotation = new Vector3(0, -180, 0);

		/// <summary>
		/// Added to card 0's start and subtracted from card 3's start to form each swap's arc
		/// midpoint; m_CardXipaiTime is the length of one swap.
		/// </summary>
		[SerializeField] Vector3 m_CardXipaiOffsetPst = Vector3.zero;
		[SerializeField] float m_CardXipaiTime = 1.0f;


		[Header("CardPoint")]
		[SerializeField] GameObject m_CircleRootGo;

		[SerializeField] TextMesh m_CircleLeftText;
		[SerializeField] TextMesh m_CircleRightText;

		[Header("Card")]
		[SerializeField] GameObject[] m_Cards;

		[Header("CardPeek")]

		[SerializeField] Transform m_CardFourthFlyToMeTf;
		[SerializeField] Transform m_CardFourthFlyToMeCloseTf;
		[SerializeField] Transform m_CardFourthFlyBackTf;
		[SerializeField] Transform m_CardFourthFlyOtherPlayerTf;
		[SerializeField] bool m_bIsPlayer;

		[Header("CardEffect")]
		[SerializeField] ParticleSystem m_CardFlyTableEffect;
		#endregion
		#region 固定配置参数
		static float _CARD_TURN_DELAYTIME_ = 0.2f;
		static float _CARD_TURN_TIME_ = 0.25f;
		static float _CARD_FLY_TIME_ = 0.5f;

		/// <summary>
		/// Hop point for flips: x is added to a card's home x, but y and z are used as absolute
		/// local coordinates, not offsets.
		/// </summary>
		static float _CARD_TURN_AXIS_X_ = -0.06f;
		static float _CARD_TURN_AXIS_Y_ = -0.06f;
		static float _CARD_TURN_AXIS_Z_ = -0.06f;
		static float _CARD_OFFSET_AXIS_Z_ = -0.0023f;

		/// <summary>
		/// Doubled to -0.7 to lift arc midpoints on z.
		/// </summary>
		static float _CARD_FLY_OFFSET_AXIS_Z_ = -0.35f;
		static float _CARD_SORT_OFFSET_AXIS_Z_ = -0.02f; 

		//剩余牌检查时连续点击时检查
		static float _CARD_FOURTH_FLY_CACHE_TIME_ = 0.2f;
		//剩余牌检查时飞牌放大动画时间
		static float _CARD_FOURTH_FLY_FACE_TIME_ = 0.5f;
		//金蟾后等待两秒
		static float _CARD_FOURTH_WAIT_CLICK_TIME_ = 2.0f;
		//点击后等待飞牌放大时间
		static float _CARD_FOURTH_WAIT_FOR_FLY_TIME_ = 0.3f;
		//剩余牌检查时飞牌到桌面的时间
		static float _CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_ = 0.1f;
		//剩余牌检查牌到桌面后停留时间
		static float _CARD_FOURTH_CLICK_SHOW_IN_TABLE_TIME_ = 1.0f;
		//剩余牌检查时从桌面飞回来的时间
		static float _CARD_FOURTH_CLICK_FLY_BACK_TIME_ = 0.5f;

		static float _CARD_XIPAI_COUNT_ = 4f;
		#endregion
		/// <summary>
		/// Number of leading slots counted as dealt; StopSendCard uses it to choose between
		/// finishing the deal and gathering the cards.
		/// </summary>
		int _curSendedCard;
		/// <summary>
		/// -1 until Init runs; it also scales the gather stack depth, so each seat's stack sits at
		/// its own z.
		/// </summary>
		int _index = -1;
		/// <summary>
		/// Card values in their real order; it is null after a gather.
		/// </summary>
		int[] _cardHandCache;
		/// <summary>
		/// Maps each display slot to a source slot, built by ConfuseCard; null means CardHoming has
		/// nothing to do.
		/// </summary>
		int[] _cardFakeIndex;

		/// <summary>
		/// True from the start of SendCard until its last card lands.
		/// </summary>
		bool _bIsSendingCardNow;

		Point3DController _3Dctr;

		
		/// <summary>
		/// Home local positions captured in Init; deals, flips and homing all end at these
		/// positions.
		/// </summary>
		Vector3[] _cardOriginPosition;

		
		Tweener[] _cardTurnTWs;
		Tweener[] _cardJumpTWs;
		Tweener[] _cardJumpDelayTWs;

		Coroutine _cardFourthCor;

		/// <summary>
		/// Set by a fourth-card click and read by IEOpenFourthCard to skip the fly-back.
		/// </summary>
		bool _bIsDragCardClick;

		Tweener[] _cardXipaiTWs;
		Coroutine _cardXipaiCor;


		/// <summary>
		/// Runs only once: once _index is not -1, later calls return early, even with a different
		/// controller. Home positions are read from the cards' current local positions, so the
		/// cards must sit in their home slots on the first call. Clearing onClick first drops any
		/// handler already attached to the drag script.
		/// </summary>
		internal void Init(int index, Point3DController ctr)
		{
			if (_index != -1)
			{
				return;
			}
			_index = index;

			_cardOriginPosition = new Vector3[m_Cards.Length];

			_cardTurnTWs = new Tweener[m_Cards.Length];
			_cardJumpTWs = new Tweener[m_Cards.Length];
			_cardJumpDelayTWs = new Tweener[m_Cards.Length];

			_curSendedCard = 0;

			_3Dctr = ctr;
			for (int i = 0; i < _cardOriginPosition.Length; i++)
			{
				_cardOriginPosition[i] = m_Cards[i].transform.localPosition;
			}
			if (m_CardDragScp != null)
			{
				m_CardDragScp.StopDrag();
				m_CardDragScp.onClick = null;
				m_CardDragScp.onClick += HandleDragCardClick;
			}
			_bIsDragCardClick = false;
		}

		/// <summary>
		/// Changes only the index used for the gather stack depth; it allocates nothing and
		/// captures no positions. Any value other than -1 also makes a later Init return early.
		/// </summary>
		internal void SetIndexByHistory(int index)
		{
			_index = index;
		}

		/// <summary>
		/// Records the click so IEOpenFourthCard skips its fly-back, stops the running fourth-card
		/// coroutine without clearing its handle, and leaves the response to the controller.
		/// </summary>
		void HandleDragCardClick()
		{
			_bIsDragCardClick = true;
			if (_cardFourthCor != null)
			{
				StopCoroutine(_cardFourthCor);
			}
			_3Dctr.SendFourthCardClick();
		}

		/// <summary>
		/// Brings the card set to rest before a new animation: dragging is disabled, the
		/// fourth-card and shuffle coroutines are stopped, every stored tween is killed and the
		/// table effect is hidden. Killing a tween does not fire its OnComplete, so the
		/// snap-to-final step of an interrupted animation is dropped and the caller must set the
		/// final pose.
		/// </summary>
		internal void StopBothTween()
		{
			_bIsDragCardClick = false;
			if (m_CardDragScp != null)
			{
				m_CardDragScp.StopDrag();
			}
			if (_cardFourthCor != null)
			{
				StopCoroutine(_cardFourthCor);
				_cardFourthCor = null;
			}
			if (_cardTurnTWs != null)
			{
				for (int i = 0; i < _cardTurnTWs.Length; i++)
				{
					if (_cardTurnTWs[i] != null)
					{
						_cardTurnTWs[i].Kill();
						_cardTurnTWs[i] = null;
					}
				}
			}
			if (_cardJumpTWs != null)
			{
				for (int i = 0; i < _cardJumpTWs.Length; i++)
				{
					if (_cardJumpTWs[i] != null)
					{
						_cardJumpTWs[i].Kill();
						_cardJumpTWs[i] = null;
					}
				}
			}
			if (_cardJumpDelayTWs != null)
			{
				for (int i = 0; i < _cardJumpDelayTWs.Length; i++)
				{
					if (_cardJumpDelayTWs[i] != null)
					{
						_cardJumpDelayTWs[i].Kill();
						_cardJumpDelayTWs[i] = null;
					}
				}
			}

			if (_cardXipaiCor != null)
			{
				StopCoroutine(_cardXipaiCor);
				_cardXipaiCor = null;
			}
			if (_cardXipaiTWs != null)
			{
				for (int i = 0; i < _cardXipaiTWs.Length; i++)
				{
					
					if (_cardXipaiTWs[i] != null)
					{
						_cardXipaiTWs[i].Kill();
						_cardXipaiTWs[i] = null;
					}
				}
			}
			if (m_CardFlyTableEffect != null)
			{
                m_CardFlyTableEffect.Stop();
                m_CardFlyTableEffect.gameObject.SetActive(false);
            }
			
		}

		internal void Open()
		{
			gameObject.SetActive(true);
		}

		internal void Close()
		{
			gameObject.SetActive(false);
		}

		internal void ShowBothCard()
		{
			if (m_Cards != null)
			{
				for (int i = 0; i < m_Cards.Length; i++)
				{
					m_Cards[i].SetActive(true);
				}
			}
		}

		internal void HideBothCard()
		{
			if (m_Cards != null)
			{
				for (int i = 0; i < m_Cards.Length; i++)
				{
					m_Cards[i].SetActive(false);
				}
			}
		}

		#region 洗牌
		/// <summary>
		/// Requires exactly four cards, because the shuffle indexes cards 0 and 3 directly. Unity
		/// cannot start a coroutine on an inactive object, so on a hidden object this call only
		/// stops the current animations.
		/// </summary>
		internal void StartXipai()
		{
			if (m_Cards == null || m_Cards.Length != 4)
			{
				return;
			}
			StopBothTween();
			if (gameObject.activeSelf)
			{
				_cardXipaiCor = StartCoroutine(IEXipai());
			}
		}

		/// <summary>
		/// Timeline: the cards appear, then a 3 s pause (0.5 × 6) and a 0.1 s pause, then four swap
		/// rounds of m_CardXipaiTime each. In each round card 0 arcs to card 3's spot while card 3
		/// goes the other way. Both are then snapped back to their captured poses, so every round
		/// starts from the same place. At the end all four cards are hidden and the controller
		/// shows four fake cards.
		/// </summary>
		IEnumerator IEXipai()
		{
			for (int i = 0; i < 4; i++)
			{
				m_Cards[i].SetActive(true);
			}
			yield return new WaitForSeconds(_CARD_FLY_TIME_ * 6.0f);
			Vector3 localRot0 = m_Cards[0].transform.localRotation.eulerAngles;
			Vector3 localRot3 = m_Cards[3].transform.localRotation.eulerAngles;
			Vector3 cardPst0 = m_Cards[0].transform.localPosition;
			Vector3 cardPst3 = m_Cards[3].transform.localPosition;
			float clipZVal = (cardPst0.y + cardPst3.y) / 2.0f;
			yield return new WaitForSeconds(0.1f);


			Vector3 cardMidPst0 = cardPst0 + m_CardXipaiOffsetPst;
			Vector3 cardMidPst3 = cardPst3 - m_CardXipaiOffsetPst;
			for (int i = 0; i < _CARD_XIPAI_COUNT_; i++)
			{
				DoCardTurnAndMoveLocal(0, false, cardMidPst0, cardPst3, localRot0, m_CardXipaiTime, 0.0f);
				DoCardTurnAndMoveLocal(3, false, cardMidPst3, cardPst0, localRot3, m_CardXipaiTime, 0.0f);

				yield return new WaitForSeconds(m_CardXipaiTime);
				m_Cards[0].transform.localRotation = Quaternion.Euler(localRot0);
				m_Cards[3].transform.localRotation = Quaternion.Euler(localRot3);
				m_Cards[0].transform.localPosition = cardPst0;
				m_Cards[3].transform.localPosition = cardPst3;
			}
			for (int i = 0; i < 4; i++)
			{
				m_Cards[i].SetActive(false);
			}

			_3Dctr.ShowFakeCard(4);
		}
		#endregion

		#region 发牌
		/// <summary>
		/// Interrupts an ongoing deal. If any slot is already counted as dealt, the hand jumps
		/// straight to its laid-out state and false is returned. If none is, the cards are gathered
		/// at midPst without animation and true is returned. When no deal is running, nothing
		/// happens and false is returned.
		/// </summary>
		internal bool StopSendCard(int availableIndex, Vector3 midPst)
		{
			if (_bIsSendingCardNow)
			{
				StopBothTween();
				if (_curSendedCard > 0)
				{
					SendCardWithoutAni(_cardHandCache, _curSendedCard);
					return false;
				}
				else
				{
					CollectCard(availableIndex, midPst, false);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Deals count cards starting at startIndex. With four cards, startIndex 3 and count 5
		/// clamp to 3 and 1, which makes _curSendedCard 4. When animated, batch card k starts after
		/// startDelayTime + intervals × k, hides one fake stack card as it is queued, and arcs face
		/// down from where it lies to its home. The last card queued ends last, so its completion
		/// finishes the batch.
		/// </summary>
		internal void SendCard(bool isFirstSend, int startIndex, int count, bool needAni, float startDelayTime, float intervals, bool needOpenCard = false, bool needPlayMyFourthCard = false)
		{
			StopBothTween();

			// A later deal first places slots 0 to 2 instantly, so only the new cards animate.
			if (!isFirstSend)
			{
				SendCardWithoutAni(_cardHandCache, 3);
			}

			_bIsSendingCardNow = true;
			startIndex = Mathf.Clamp(startIndex, 0, m_Cards.Length - 1);
			count = Mathf.Clamp(count, 0, m_Cards.Length - startIndex);
			_curSendedCard = startIndex + count;

			if (needAni)
			{

				float delayC = 0;
				Tweener endTw = null;
				Vector3 tempPst = Vector3.zero;
				for (int i = startIndex; i < startIndex + count; i++)
				{
					// The arc peak lies halfway between the card's current spot and its home,
					// lifted by -0.7 on z.
					tempPst = (m_Cards[i].gameObject.transform.localPosition + _cardOriginPosition[i]) / 2.0f;

					tempPst.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2.0f;

					float delay = intervals * delayC + startDelayTime;
					_3Dctr.HideFakeCard(1);
					endTw = DoCardTurnAndMoveLocal(i, true, tempPst, _cardOriginPosition[i], m_CardClosRotation, _CARD_TURN_TIME_, delay, enDominoSound.DOMINO_SEND_CARD);
					delayC += 1f;
				}
				endTw.OnComplete(() =>
				{
					// The completion step acts on a whole group: a batch not starting at slot 3
					// reveals or closes slots 0 to 2, and a batch at slot 3 acts on that slot
					// alone. needPlayMyFourthCard becomes the peek flag, which sends slot 3 into
					// IEOpenFourthCard.
					if (startIndex != 3)//先发牌
	                {
						startIndex = 0;
						count = 3;
					}else{//再发第四张
						startIndex = 3;
						count = 1;
					}
					

					if (needOpenCard)
					{
						
						OpenCard(startIndex, count, needAni, needPlayMyFourthCard);
					}
					else
					{
						CloseCard(startIndex, count);
						
					}
					
					_bIsSendingCardNow = false;
					
				});

			}
			else
			{
				// Without animation, the fake cards for the whole batch are hidden at once.
				_3Dctr.HideFakeCard(count);
				if (needOpenCard)
				{
					OpenCard(startIndex, count);
				}
				else
				{
					CloseCard(startIndex, count);
				}
				_bIsSendingCardNow = false;
			}
		}
		#endregion

		#region 理牌整牌
		/// <summary>
		/// Shows cardList in a mixed order while keeping the real order, so CardHoming can later
		/// slide each card to its true slot. With cardList [a,b,c,d] and permutation [2,0,3,1], the
		/// slots show c, a, d, b. With no cached hand the permutation is random. Otherwise each new
		/// value found in the previous hand swaps its slot with that value's old slot, so an
		/// unchanged hand of distinct values keeps the identity order. cardList must not be longer
		/// than m_Cards.
		/// </summary>
		internal void ConfuseCard(int[] cardList)
		{
			int length = cardList.Length;
			_cardFakeIndex = new int[length];
			for (int i = 0; i < length; i++)
			{
				_cardFakeIndex[i] = i;
			}
			if (_cardHandCache == null)
			{
				int randomIndex = 0;
				int tempCache = 0;
				for (int i = 0; i < length; i++)
				{
					randomIndex = Random.Range(0, length);
					tempCache = _cardFakeIndex[randomIndex];
					_cardFakeIndex[randomIndex] = _cardFakeIndex[i];
					_cardFakeIndex[i] = tempCache;
				}
			}
			else
			{
				int tempCache = 0;
				for (int i = 0; i < length; i++)
				{
					for (int j = 0; j < _cardHandCache.Length; j++)
					{
						if (_cardHandCache[j] == cardList[i])
						{
							tempCache = _cardFakeIndex[i];
							_cardFakeIndex[i] = _cardFakeIndex[j];
							_cardFakeIndex[j] = tempCache;
							break;
						}
					}
				}
			}

			int[] tempListCache = new int[length];
			for (int i = 0; i < length; i++)
			{
				tempListCache[i] = cardList[_cardFakeIndex[i]];
			}
			SetCard(tempListCache);

			// The real order is cached only after display; ShowCardPoint and CardHoming read it.
			_cardHandCache = cardList.Clone() as int[];



		}

		/// <summary>
		/// Gathers all cards into a face-down stack at the world point targetPst, converted into
		/// the parent's space. Each card gets a z step of -0.0023 × (_index × 4 + i); for index 2,
		/// card 3 this is 11 steps, -0.0253. Cards within 0.0357 of their spot snap there, and the
		/// others arc with a 0.2 × i delay. The loop runs from the last card down, so the first
		/// tween kept belongs to the highest moving card, which has the longest delay and ends
		/// last.
		/// </summary>
		internal void CollectCard(int availableValue, Vector3 targetPst, bool needAni)
		{
			StopBothTween();
			_cardFakeIndex = null;
			_cardHandCache = null;
			Transform parentTrans = m_Cards[0].transform.parent;
			Vector3 localPst = parentTrans.InverseTransformPoint(targetPst);
			// The stack takes the parent's local rotation, with y forced to the face-down angle.
			Vector3 localRot = parentTrans.localRotation.eulerAngles;
			localRot.y = m_CardClosRotation.y;
			if (needAni)
			{
				Vector3 midPst = localPst;
				Tweener endTw = null;
				Tweener tempTw;
				for (int i = m_Cards.Length - 1; i >= 0; i--)
				{
					midPst = localPst;
					midPst.z += _CARD_OFFSET_AXIS_Z_ * (_index * 4 + i);



					Vector3 currentMidPst = m_Cards[i].transform.localPosition - midPst;
					if (Vector3.Distance(m_Cards[i].transform.localPosition, midPst) > 0.0357f)
					{
						currentMidPst = (m_Cards[i].transform.localPosition + midPst) / 2.0f;

						currentMidPst.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2.0f;
					}
					else
					{
						m_Cards[i].transform.localPosition = midPst;
						continue;
					}




					float delay = _CARD_TURN_DELAYTIME_ * i;
					tempTw = DoCardTurnAndMoveLocal(i, true, currentMidPst, midPst, localRot, _CARD_FLY_TIME_, delay);
					if (endTw == null)
					{
						endTw = tempTw;
					}
				}
				if (endTw != null)
				{
					endTw.OnComplete(() =>
					{
						CollectCard(availableValue, localPst, localRot);
					});
				}
				else
				{
					// When every card was close enough to snap, nothing animates and the final
					// layout is applied at once.
					CollectCard(availableValue, localPst, localRot);
				}
			}
			else
			{
				CollectCard(availableValue, localPst, localRot);
			}
			_curSendedCard = 0;
			_cardHandCache = null;

		}

		/// <summary>
		/// Final gather layout: every card is stacked at its depth step, rotated, reset to unit
		/// scale on objects whose name ends in "0", and hidden. The controller then shows four fake
		/// cards and the point circles are hidden.
		/// </summary>
		void CollectCard(int availableIndex, Vector3 targetPosition, Vector3 targetRotation)
		{
			Vector3 temp = targetPosition;
			for (int i = m_Cards.Length - 1; i >= 0; i--)
			{
				temp = targetPosition;
				temp.z += _CARD_OFFSET_AXIS_Z_ * (_index * 4 + i);
				m_Cards[i].transform.localPosition = temp;
				m_Cards[i].transform.localRotation = Quaternion.Euler(targetRotation);
				if (name.EndsWith("0"))
				{
					m_Cards[i].transform.localScale = Vector3.one;
				}
				m_Cards[i].SetActive(false);
			}

			_3Dctr.ShowFakeCard(4);
			HideCardPoint();
		}

		/// <summary>
		/// Gives each slot the mesh for the value at the same index; slots beyond cardList's length
		/// keep their current mesh.
		/// </summary>
		void SetCard(int[] cardList)
		{
			for (int i = 0; i < cardList.Length; i++)
			{
				m_Cards[i].GetComponent<MeshFilter>().mesh = _3Dctr.GetCardMesh(cardList[i]);
			}
		}

		/// <summary>
		/// Lays out a hand instantly. cardCount is clamped to the card count, and fake cards are
		/// hidden only when that number differs from the current dealt count. With a null list, the
		/// first cardCount slots show the cached hand face up if there is one, and are face down
		/// otherwise. A given list replaces the cache, and all of its cards are opened regardless
		/// of cardCount.
		/// </summary>
		internal void SendCardWithoutAni(int[] cardLst, int cardCount)
		{
			cardCount = Mathf.Clamp(cardCount, 0, m_Cards.Length);
			if (_curSendedCard != cardCount)
			{
				_3Dctr.HideFakeCard(cardCount);
				_curSendedCard = cardCount;
			}

			if (cardLst == null)
			{
				if (_cardHandCache != null)
				{
					SetCard(_cardHandCache);
					OpenCard(0, cardCount);
				}
				else
				{
					CloseCard(0, cardCount);
				}
			}
			else
			{
				_cardHandCache = cardLst.Clone() as int[];
				if (cardLst != null)
				{
					SetCard(cardLst);
					OpenCard(0, cardLst.Length);
				}
				else
				{
					CloseCard(0, cardCount);
				}
			}
		}

		/// <summary>
		/// Reveals slot 3. With no cached hand, an array holding cardVal only in its last entry is
		/// applied, so slots 0 to 2 get the mesh for value 0; with a cached hand, cardVal is not
		/// used. With needCardFly the drag state is reset and the throw coroutine runs, and for
		/// other players the card first jumps to m_CardFourthFlyOtherPlayerTf's pose.
		/// </summary>
		internal void OpenLastCard(int cardVal, bool needAni, bool needCardFly, bool isMe)
		{
			if (_cardHandCache == null || _cardHandCache.Length == 0)
			{
				int[] cacheInt = new int[4];
				cacheInt[3] = cardVal;
				SetCard(cacheInt);
			}

			if (needCardFly)
			{
				
				if (m_CardDragScp != null)
				{
					m_CardDragScp.StopDrag();
				}
				_bIsDragCardClick = false;
				if (_cardFourthCor != null)
				{
					StopCoroutine(_cardFourthCor);
				}
				if (!isMe)
				{
					m_Cards[3].transform.localPosition = m_CardFourthFlyOtherPlayerTf.localPosition;
					m_Cards[3].transform.localRotation = m_CardFourthFlyOtherPlayerTf.localRotation;
				}
				_cardFourthCor = StartCoroutine(IEDoFourthCardClick());
			}
			else
			{
				OpenCard(3, 1, needAni);
			}
		}

		internal void OpenCard(int[] cardList, bool needAni)
		{
			StopBothTween();
			_cardHandCache = cardList.Clone() as int[];
			SetCard(_cardHandCache);
			OpenCard(0, _cardHandCache.Length, needAni);
		}

		/// <summary>
		/// Flips cards face up. Each card hops to (home x - 0.06, -0.06, -0.06) and back home while
		/// rotating, delayed 0.2 × slot index, so slot 3 alone still waits 0.6 s. On completion the
		/// cards are snapped face up and CardHoming restores the real order. A peek request for a
		/// batch not starting at slot 0 runs IEOpenFourthCard instead.
		/// </summary>
		internal void OpenCard(int startIndex, int count, bool needAni, bool needCardPeep = false)
		{
			StopBothTween();
			startIndex = Mathf.Clamp(startIndex, 0, m_Cards.Length - 1);
			count = Mathf.Clamp(count, 0, m_Cards.Length - startIndex);
			_curSendedCard = startIndex + count;
			if (needAni)
			{


				if (startIndex == 0 || (!needCardPeep))
				{
					LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_FLIPPING_CARDS));
					
					Vector3 jumpPst = Vector3.zero;
					Tweener endTw = null;
					for (int i = startIndex; i < (startIndex + count); i++)
					{
						jumpPst = new Vector3(_cardOriginPosition[i].x + _CARD_TURN_AXIS_X_,
							_CARD_TURN_AXIS_Y_,
							_CARD_TURN_AXIS_Z_);
						float delay = _CARD_TURN_DELAYTIME_ * i;
						endTw = DoCardTurnAndMoveLocal(i, true, jumpPst, _cardOriginPosition[i], m_CardOpenRotation, _CARD_TURN_TIME_, delay);
					}
					endTw.OnComplete(() =>
					{
						OpenCard(startIndex, count);
						CardHoming();
					});
				}
				else
				{
					//第四张
					if (_cardFourthCor != null)
					{
						StopCoroutine(_cardFourthCor);
					}
					_cardFourthCor = StartCoroutine(IEOpenFourthCard());
				}

			}
			else
			{
				OpenCard(startIndex, count);
			}
		}
		#endregion

		/// <summary>
		/// Face-down counterpart of the animated open, with no homing. _curSendedCard takes the
		/// count before clamping.
		/// </summary>
		internal void CloseCard(int startIndex, int count, bool needAni)
		{
			StopBothTween();
			_curSendedCard = count;
			startIndex = Mathf.Clamp(startIndex, 0, m_Cards.Length - 1);
			count = Mathf.Clamp(count, 0, m_Cards.Length - startIndex);
			
			if (needAni)
			{
				Vector3 jumpPst = Vector3.zero;
				Tweener endTw = null;
				for (int i = startIndex; i < (startIndex + count); i++)
				{
					jumpPst = new Vector3(_cardOriginPosition[i].x + _CARD_TURN_AXIS_X_,
						_CARD_TURN_AXIS_Y_,
						_CARD_TURN_AXIS_Z_);
					float delay = _CARD_TURN_DELAYTIME_ * i;
					endTw = DoCardTurnAndMoveLocal(i, true, jumpPst, _cardOriginPosition[i], m_CardClosRotation, _CARD_TURN_TIME_, delay);
				}
				endTw.OnComplete(() =>
				{
					CloseCard(startIndex, count);

				});
			}
			else
			{
				CloseCard(startIndex, count);
			}
		}

		/// <summary>
		/// Final face-up pose: active, open rotation, home position and 1.3 scale on objects whose
		/// name ends in "0". The point circles are refreshed afterwards.
		/// </summary>
		void OpenCard(int startIndex, int count)
		{
			if (m_Cards != null)
			{
				for (int i = startIndex; i < startIndex + count; i++)
				{
					m_Cards[i].SetActive(true);
					m_Cards[i].GetComponent<Transform>().localRotation = Quaternion.Euler(m_CardOpenRotation);
					m_Cards[i].GetComponent<Transform>().localPosition = _cardOriginPosition[i];
					if (name.EndsWith("0"))
					{
						m_Cards[i].GetComponent<Transform>().localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
				}
				ShowCardPoint();
			}
		}

		/// <summary>
		/// Face-down pose with the same position and scale rules; the point circles are hidden.
		/// </summary>
		void CloseCard(int startIndex, int count)
		{
			if (m_Cards != null)
			{
				for (int i = startIndex; i < startIndex + count; i++)
				{
					m_Cards[i].SetActive(true);
					m_Cards[i].GetComponent<Transform>().localRotation = Quaternion.Euler(m_CardClosRotation);
					m_Cards[i].GetComponent<Transform>().localPosition = _cardOriginPosition[i];
					if (name.EndsWith("0"))
					{
						m_Cards[i].GetComponent<Transform>().localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
				}
				HideCardPoint();
			}
		}

		/// <summary>
		/// Display slot i holds the value from source slot _cardFakeIndex[i], so it slides to that
		/// slot's home; with [2,0,...], slot 0 moves to slot 2's home. An extra -0.02 × i on z
		/// keeps moving cards apart. Because the transition and final points match, the returned
		/// tween is the 0.5 s rotation. On completion the meshes return to the real order and each
		/// card snaps to its own home, which looks the same.
		/// </summary>
		void CardHoming()
		{
			if (_cardFakeIndex == null)
			{
				return;
			}
			Vector3 temp = Vector3.zero;
			Tweener endTw = null;
			for (int i = 0; i < _cardFakeIndex.Length; i++)
			{
				temp = _cardOriginPosition[_cardFakeIndex[i]];
				temp.z += _CARD_SORT_OFFSET_AXIS_Z_ * i;
				endTw = DoCardTurnAndMoveLocal(i, true, temp, temp, m_CardOpenRotation, _CARD_FLY_TIME_, 0);
			}
			endTw.OnComplete(() =>
			{
				SetCard(_cardHandCache);
				OpenCard(0, _cardFakeIndex.Length);
			});

		}

		/// <summary>
		/// Needs at least three cached values. Each value adds its tens digit plus its units digit.
		/// The left circle sums the first two cards and the right circle sums the rest, each taken
		/// mod 10; for example, 46 and 23 give 4+6+2+3 = 15, shown as 5.
		/// </summary>
		void ShowCardPoint()
		{
			if (_cardHandCache == null || _cardHandCache.Length < 3)
			{
				return;
			}
			if (m_CircleRootGo != null)
			{
				m_CircleRootGo.SetActive(true);
			}

			int cardRealPoint = 0;
			if (m_CircleLeftText != null)
			{
				for (int i = 0; i < 2; i++)
				{
					cardRealPoint += ((_cardHandCache[i] / 10 + _cardHandCache[i] % 10));
				}
				cardRealPoint %= 10;
				m_CircleLeftText.gameObject.transform.parent.GetComponent<MeshRenderer>().material = _3Dctr.GetCardPointCircleMaterial(cardRealPoint);
				m_CircleLeftText.text = cardRealPoint.ToString();
			}
			cardRealPoint = 0;
			if (m_CircleRightText != null)
			{
				for (int i = 2; i < _cardHandCache.Length; i++)
				{
					cardRealPoint += ((_cardHandCache[i] / 10 + _cardHandCache[i] % 10));
				}
				cardRealPoint %= 10;
				m_CircleRightText.gameObject.transform.parent.GetComponent<MeshRenderer>().material = _3Dctr.GetCardPointCircleMaterial(cardRealPoint);
				m_CircleRightText.text = cardRealPoint.ToString();
			}
		}

		void HideCardPoint()
		{
			if (m_CircleRootGo != null)
			{
				m_CircleRootGo.SetActive(false);
			}
		}

		/// <summary>
		/// Rotation runs for the whole duration. The card moves to transitionPst in the first half
		/// and, if finalPst differs, to finalPst in the second half. With a duration of 0.5 and a
		/// delay of 0.2, rotation runs 0.2–0.7 s, the first move 0.2–0.45 s and the second move
		/// 0.45–0.7 s. The returned tween ends last. Stored slots are overwritten, so callers stop
		/// earlier tweens first.
		/// </summary>
		Tweener DoCardTurnAndMoveLocal(int cardIndex, bool needBig, Vector3 transitionPst, Vector3 finalPst, Vector3 rotation, float duringTime, float delayTime = 0, enDominoSound soundType = enDominoSound.DOMINO_NONE)
		{
			float halfTime = duringTime / 2.0f;
			Ease tweenEase = Ease.InOutQuad;
			m_Cards[cardIndex].SetActive(true);
			_cardTurnTWs[cardIndex] = m_Cards[cardIndex].transform.DOLocalRotate(rotation, duringTime, RotateMode.Fast).SetEase(tweenEase).SetDelay(delayTime);

			_cardJumpTWs[cardIndex] = m_Cards[cardIndex].transform.DOLocalMove(transitionPst, halfTime, false).SetEase(tweenEase).SetDelay(delayTime).OnStart(() =>
			{
				// Scale and sound fire when the first move actually starts, after the delay, not
				// when it is queued.
				if (needBig && name.EndsWith("0"))
				{
					m_Cards[cardIndex].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
				}
				if (soundType != enDominoSound.DOMINO_NONE)
				{
					LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundType));
				}
			});

			if (transitionPst != finalPst)
			{
				_cardJumpDelayTWs[cardIndex] = m_Cards[cardIndex].transform.DOLocalMove(finalPst, halfTime, false).SetEase(tweenEase).SetDelay(delayTime + halfTime);
				return _cardJumpDelayTWs[cardIndex];
			}
			else
			{
				return _cardTurnTWs[cardIndex];
			}
		}

		/// <summary>
		/// Only runs the peek when the near pose is set. After 0.2 s, slot 3 turns to the close
		/// pose over 0.5 s, then jumps to the near pose with a zero-length tween and stays
		/// draggable for 2 s. A click in that window runs HandleDragCardClick, which stops this
		/// coroutine; without a click the card flies back home.
		/// </summary>
		IEnumerator IEOpenFourthCard()
		{
			yield return new WaitForSeconds(_CARD_FOURTH_FLY_CACHE_TIME_);
			
			if (m_CardFourthFlyToMeTf != null)
			{
				DoCardTurnAndMoveLocal(3, true, m_CardFourthFlyToMeCloseTf.localPosition, m_CardFourthFlyToMeCloseTf.localPosition, m_CardFourthFlyToMeCloseTf.localRotation.eulerAngles, _CARD_FOURTH_FLY_FACE_TIME_);
				yield return new WaitForSeconds(_CARD_FOURTH_FLY_FACE_TIME_);//开
				DoCardTurnAndMoveLocal(3, true, m_CardFourthFlyToMeTf.localPosition, m_CardFourthFlyToMeTf.localPosition, m_CardFourthFlyToMeTf.localRotation.eulerAngles, 0);
				
				if (m_CardDragScp != null)
				{
					
					m_CardDragScp.StartDrag();
				}
				yield return new WaitForSeconds(_CARD_FOURTH_WAIT_CLICK_TIME_);//等待点击
				if (m_CardDragScp != null)
				{
					m_CardDragScp.StopDrag();
				}

				if (!_bIsDragCardClick)
				{
					yield return IEDoFourthCardFlyBack();
				}	
			}
			_cardFourthCor = null;
		}

		/// <summary>
		/// After 0.1 s the card arcs from where it is to m_CardFourthFlyBackTf's pose in 0.1 s. The
		/// next wait is 0.1 - 0.4 = -0.3 s, so the effect starts within a frame of the throw. The
		/// card then rests 0.4 + 1.0 s before the effect stops and the card flies back.
		/// </summary>
		IEnumerator IEDoFourthCardClick()
		{
			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_);//收到消息后
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_THROW_CARD));
			Vector3 midPst = (m_CardFourthFlyBackTf.localPosition + m_Cards[3].transform.localPosition) / 2.0f;
			DoCardTurnAndMoveLocal(3, true, midPst, m_CardFourthFlyBackTf.localPosition, m_CardFourthFlyBackTf.localRotation.eulerAngles, _CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_);



			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_ - 0.4f);
			if (m_CardFlyTableEffect != null)
			{
                m_CardFlyTableEffect.Play();
            }
			if (m_CardFlyTableEffect != null)
			{
                m_CardFlyTableEffect.gameObject.SetActive(true);
            }
			yield return new WaitForSeconds(0.4f);//落地
			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_SHOW_IN_TABLE_TIME_);
			if (m_CardFlyTableEffect != null)
			{
                m_CardFlyTableEffect.Stop();
                m_CardFlyTableEffect.gameObject.SetActive(false);
            }
			yield return IEDoFourthCardFlyBack();
			_cardFourthCor = null;
		}

		/// <summary>
		/// Arcs through the midpoint between the fly-back pose and the card's current spot, ending
		/// at slot 3's home with zero rotation after 0.5 s. The card is then snapped face up and
		/// CardHoming runs.
		/// </summary>
		IEnumerator IEDoFourthCardFlyBack()
		{
            Vector3 midPst = (m_CardFourthFlyBackTf.localPosition + m_Cards[3].transform.localPosition) / 2.0f;
			DoCardTurnAndMoveLocal(3, true, midPst, _cardOriginPosition[3], Vector3.zero, _CARD_FOURTH_CLICK_FLY_BACK_TIME_);
			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_BACK_TIME_);//落地
			OpenCard(3, 1);
			CardHoming();
        }
	}
}
