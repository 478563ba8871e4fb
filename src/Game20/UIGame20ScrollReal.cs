/*
 * Animates three slot reels of dragon symbols by stepping each reel along a strip of symbol ids
 * and per-symbol sprite frames, drawing the result into paired horizontal and vertical images.
 * MyStart must run first, because it sizes the per-reel arrays and shows a random start. A spin is
 * SetWinDragonData, which supplies the final symbols, followed by StartWhrill, which builds the
 * strip and starts playback. Update moves each playing reel along an animation curve, reports
 * speed phases through onStatusChange, and snaps the reel to the win symbols at the strip's end.
 * StopWhirl shortens a reel's remaining run.
 */
namespace Game20 {
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Events;
internal sealed class UIGame20ScrollReal : MonoBehaviour {
#region PublicOrPrivateField
	#pragma warning disable 0649

	[Header("Resource")]
	[SerializeField]
	private Sprite[] m_DragonSptGold;
	[SerializeField]
	private Sprite[] m_DragonSptBlue;
	[SerializeField]
	private Sprite[] m_DragonSptGray;
	[SerializeField]
	private Sprite[] m_DragonSptRed;

	[Header("Target")]
	[Tooltip("index bot to up")]
	[SerializeField]
	private Image[] m_ScrollImg;
	[SerializeField]
	private Image[] m_ScrollImgV;
	/// <summary>
	/// Raised with the reel index and its new phase; Update raises it only when the phase actually
	/// changes.
	/// </summary>
	internal Action<int,ReelStatus> onStatusChange;
	ReelStatus[] _curRealStatus;
	private float _curCurveValue;
	private float _AC_DEFAULT_VALUE_ = 0.0f;
	/// <summary>
	/// Per reel, the Time.time after which Update may step it again; set to -1 when the reel stops.
	/// </summary>
	public float[] _curScrollTime;
	private int[] _scrollStopDataIndex;
	private int[] _scrollStopFrameIndex;
	private int[][] _curShowDataScroll;
	private int[][] _curWinDataScroll;
	/// <summary>
	/// Per reel, the strip of symbol ids 1 to 4 that the reel scrolls over; entries not yet filled
	/// hold 0.
	/// </summary>
	private int[][] _fakeDataScroll;//process be made
	private int[][] _curDataIndex;
	private int[][] _curFrameIndex;
	private int _dragonIndexInterval;
	private bool[] _isPlaying;

	private System.Random _rdmNum;
	private int tempFps;
	#pragma warning restore 0649
#endregion

#region Config
	[SerializeField]
	private int m_PerScrollImgCount = 3;
	[Header("Config")]
	[Tooltip("It can't more than 45")]
	[SerializeField]
	private int m_TotalFakeCount = 45;
	/// <summary>
	/// second
	/// </summary>
	private float m_TotalWhrilTime = 10.0f;
	/// <summary>
	/// second
	/// </summary>
	[SerializeField]
	private float[] m_EachWhirlTime = new float[] { 16.0f, 16.0f, 16.0f };
	[SerializeField]
	private float[] m_EachWhrilInterval = new float[3]{ 0.1f,0.1f,0.1f};
	[SerializeField]
	private int[] m_EachWhrilFPS = new int[3]{ 3, 3, 3 };

	[SerializeField]
	private AnimationCurve m_ScrollTimeClipAC = new AnimationCurve(new Keyframe(0.0f, 1.0f),new Keyframe(1.0f, 1.0f));
	/// <summary>
	/// Update maps curve values in (0, 0.085] to accelerating, (0.085, 0.85] to full speed and
	/// (0.85, 1) to slowing down.
	/// </summary>
	private float _AC_START_ACCELE_VALUE_ = 0.085f;
	private float _AC_START_SLOW_VALUE_ = 0.85f;
	private float _AC_STOP_VALUE_ = 1.0f;

	private int _totalScrollCount = 3;

	///// <summary>
	///// 1-blue ; 2-gray ; 3-red ; 4-gold
	///// </summary>
	private int[][] _SYMBOL_IN_CONFIG_ = new int[][] { new int[] { 7, 13, 23, 3 }, new int[] { 6, 14, 22, 4 }, new int[] { 8, 15, 20, 2 } };

#endregion

#region Monobehaviour
	internal void MyStart(){
		_isPlaying = new bool[_totalScrollCount];
		_curScrollTime = new float[_totalScrollCount];
		_scrollStopDataIndex = new int[_totalScrollCount];
		_scrollStopFrameIndex = new int[_totalScrollCount];
		_curShowDataScroll = new int[_totalScrollCount][];
		_curWinDataScroll = new int[_totalScrollCount][];
		_fakeDataScroll = new int[_totalScrollCount][];
		_curDataIndex = new int[_totalScrollCount][];
		_curFrameIndex = new int[_totalScrollCount][];
		_curRealStatus = new ReelStatus[_totalScrollCount];

		for(int i = 0 ; i < _totalScrollCount ; i ++){
			_curDataIndex[i] = new int[m_PerScrollImgCount];
			_curFrameIndex[i]  = new int[m_PerScrollImgCount];
			_isPlaying[i] = false;
			_curRealStatus[i] = ReelStatus.Default;
		}
		_rdmNum = new System.Random(BitConverter.ToInt32(Guid.NewGuid().ToByteArray(),0));
		// Frames per strip step: for example, 30 blue sprites and 3 visible slots give 10. The
		// blue array alone sets this for all colours.
		_dragonIndexInterval = m_DragonSptBlue.Length / m_PerScrollImgCount;
		CreateDefaultShowInStart();
		for(int i = 0; i < _totalScrollCount;i++){
			MoveToStartFrame(i);
		}
	}
	/// <summary>
	/// completed function
	/// </summary>
	private void CreateDefaultShowInStart(){
		for(int scrollIndex = 0 ; scrollIndex < _totalScrollCount ; scrollIndex ++){
			// Only the first m_PerScrollImgCount entries get random ids 1 to 4, because Next's
			// upper bound is exclusive; the rest stay 0 until CreateFakaData.
			_fakeDataScroll[scrollIndex] = new int[m_TotalFakeCount];
			_curShowDataScroll[scrollIndex] = new int[m_PerScrollImgCount];

			for(int i = 0 ; i < m_PerScrollImgCount ; i ++){
				_fakeDataScroll[scrollIndex][i] = _rdmNum.Next(1,5);
				_curShowDataScroll[scrollIndex][i] = _fakeDataScroll[scrollIndex][i];
			}
		}
	}
	/// <summary>
	/// completed function
	/// </summary>
	private void CreateFakaData(){
		// With 45 entries and 3 slots, the random middle is indices 3 to 41 and the win symbols
		// take 42 to 44.
		int dataLastIndex = m_TotalFakeCount - m_PerScrollImgCount;
		int tempLastData = -1;
		int tempNewData = -1;
		int[] tempSymbol = null;

		for(int scrollIndex = 0 ; scrollIndex < _totalScrollCount ; scrollIndex ++){
			tempSymbol = _SYMBOL_IN_CONFIG_[scrollIndex].Clone() as int[];

			tempLastData = _curShowDataScroll[scrollIndex][m_PerScrollImgCount-1];
			for(int i = 3 ; i < dataLastIndex ; i ++){
				// Next(0,101) yields 0 to 100. About 80 draws in 101 pick an id different from the
				// previous one, and the rest repeat it, which gives runs of one colour. The loop
				// repeats while the chosen id's config entry is not positive.
				do{
					tempNewData = _rdmNum.Next(0,101);
					if(tempNewData < 80){
						do{
							_fakeDataScroll[scrollIndex][i] = _rdmNum.Next(1,5);
						}while(_fakeDataScroll[scrollIndex][i] == tempLastData);
					}else{
						_fakeDataScroll[scrollIndex][i] = tempLastData;
					}
				}while(tempSymbol[_fakeDataScroll[scrollIndex][i] - 1] <= 0);

				tempLastData = _fakeDataScroll[scrollIndex][i];
			}
			// The head repeats the symbols now shown, so the spin starts without a visual jump.
			// The tail takes the win symbols, so SetWinDragonData must already have supplied at
			// least m_PerScrollImgCount per reel.
			Array.ConstrainedCopy(_curShowDataScroll[scrollIndex],0,_fakeDataScroll[scrollIndex],0,m_PerScrollImgCount);
			Array.ConstrainedCopy(_curWinDataScroll[scrollIndex],0,_fakeDataScroll[scrollIndex],dataLastIndex,m_PerScrollImgCount);
		}
	}

	private void Update()
	{
		if(_isPlaying != null){
			for(int scrollIndex = 0; scrollIndex < _totalScrollCount; scrollIndex ++){
				if(_isPlaying[scrollIndex] == true && _curScrollTime[scrollIndex] < Time.time){
	                // Progress is slot 0's strip index over the stop index; for example, 21 of 42
	                // evaluates the curve at 0.5.
	                _curCurveValue = m_ScrollTimeClipAC.Evaluate((float)_curDataIndex[scrollIndex][0] / (float)_scrollStopDataIndex[scrollIndex]);
					if(_AC_DEFAULT_VALUE_ < _curCurveValue && _curCurveValue <= _AC_START_ACCELE_VALUE_){
						if(_curRealStatus[scrollIndex] != ReelStatus.StartAccelerate){
							_curRealStatus[scrollIndex] = ReelStatus.StartAccelerate;
							if(onStatusChange != null){
								onStatusChange(scrollIndex,_curRealStatus[scrollIndex]);
							}
						}
					}else if(_AC_START_ACCELE_VALUE_ < _curCurveValue && _curCurveValue <= _AC_START_SLOW_VALUE_){
						if(_curRealStatus[scrollIndex] != ReelStatus.FullSpeed){
							_curRealStatus[scrollIndex] = ReelStatus.FullSpeed;
							if(onStatusChange != null){
								onStatusChange(scrollIndex,_curRealStatus[scrollIndex]);
							}
						}
					}else if(_AC_START_SLOW_VALUE_ < _curCurveValue && _curCurveValue < _AC_STOP_VALUE_){
						if(_curRealStatus[scrollIndex] != ReelStatus.StartSlowdown){
							_curRealStatus[scrollIndex] = ReelStatus.StartSlowdown;
							if(onStatusChange != null){
								onStatusChange(scrollIndex,_curRealStatus[scrollIndex]);
							}
						}
					}

					// Fewer frames per step as the curve rises. With 3 FPS, a value of 0.5 gives 3
					// - 1 = 2 and 0.9 gives 1. The default flat curve at 1.0 gives 0, which the
					// next line raises to 1.
					tempFps = m_EachWhrilFPS[scrollIndex] - (int)(_curCurveValue * m_EachWhrilFPS[scrollIndex]);
					tempFps = tempFps > 0 ? tempFps : 1;
					MoveToNextFrame(scrollIndex,tempFps);
	                // The wait before the next step scales with the curve: 0.5 times an interval
	                // of 0.1 waits 0.05 seconds.
	                _curScrollTime[scrollIndex] = Time.time + _curCurveValue * m_EachWhrilInterval[scrollIndex];
	                // The reel stops once slot 0 reaches both the stop index and the stop frame.
	                // MoveToEndFrame then puts the win symbols at the strip head and shows them.
	                if(_curDataIndex[scrollIndex][0] >= _scrollStopDataIndex[scrollIndex] && _curFrameIndex[scrollIndex][0] >= _scrollStopFrameIndex[scrollIndex]){
	                    MoveToEndFrame(scrollIndex);
	        			_isPlaying[scrollIndex] = false;
	        			_curScrollTime[scrollIndex] = -1;
	                }
				}
			}
		}
	}

#endregion

#region ControllerKit

	#region 瞬间显示
	/// <summary>
	/// 瞬间跳转显示用于滚动开始
	/// completed function
	/// </summary>
	private void MoveToStartFrame(int scrollIndex){
		// Slots show strip indices 0 upward at the reel's stop frame offsets; from MyStart those
		// offsets are 0, interval and twice the interval.
		for(int i = 0; i < m_PerScrollImgCount ; i ++){
			_curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(i, 0, _fakeDataScroll[scrollIndex].Length);
			_curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
		}
		RefreshImageShow(scrollIndex);
		
		_curRealStatus[scrollIndex] = ReelStatus.Default;
		if(onStatusChange != null){
			onStatusChange(scrollIndex,_curRealStatus[scrollIndex]);
		}
	}
	/// <summary>
	/// only do change frame/dataindex,not do curving
	/// completed function
	/// </summary>
	private void MoveToTargetFrame(int scrollIndex,int targetFrame){
		for(int i = 0; i < m_PerScrollImgCount ; i ++){
			// targetFrame is a strip index wrapped once, so StartWhrill's maximum of 45 on a
			// 45-entry strip maps to 0.
			_curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(targetFrame + i, 0, _fakeDataScroll[scrollIndex].Length);
			_curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
		}
		RefreshImageShow(scrollIndex);
	}
	#endregion
	#region 移动一帧
	private void MoveToPreviousFrame(int scrollIndex){
		int tempData = 0;
		int tempFrame = 0;

		tempData = _curDataIndex[scrollIndex][0];
		tempFrame = _curFrameIndex[scrollIndex][0];

		// Stepping back past frame 0 borrows one strip index, and index 0 wraps to the strip's
		// last entry.
		if((tempFrame -= 1) < 0){
			tempFrame += _dragonIndexInterval;
			if((tempData -= 1) < 0){
				tempData += _fakeDataScroll[scrollIndex].Length;
			}
		}

		for(int i = 0; i < m_PerScrollImgCount ; i ++){
			_curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(tempData+i, 0, _fakeDataScroll[scrollIndex].Length);
			_curFrameIndex[scrollIndex][i] = tempFrame + _dragonIndexInterval * i;
		}
		RefreshImageShow(scrollIndex);
	}

	private void MoveToNextFrame(int scrollIndex,int frameChange = 1){
		int tempData = 0;
		int tempFrame = 0;

		tempData = _curDataIndex[scrollIndex][0];
		tempFrame = _curFrameIndex[scrollIndex][0];

		tempFrame += frameChange;
		// Only one wrap happens, so frameChange must stay below the interval. For example, with an
		// interval of 10, frame 9 plus 2 becomes frame 1 on the next strip index.
		if(tempFrame >= _dragonIndexInterval){
			tempFrame -= _dragonIndexInterval;
			if((tempData += 1) >= _fakeDataScroll[scrollIndex].Length){
				tempData -= _fakeDataScroll[scrollIndex].Length;
			}
		}

		for(int i = 0; i < m_PerScrollImgCount ; i ++){
			_curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(tempData+i, 0, _fakeDataScroll[scrollIndex].Length);
			_curFrameIndex[scrollIndex][i] = tempFrame + _dragonIndexInterval * i;
		}
		RefreshImageShow(scrollIndex);
	}
	#endregion
	
	/// <summary>
	/// 
	/// completed function
	/// </summary>
	private void MoveToEndFrame(int scrollIndex){
		// Cloning the win symbols into the strip head and parking the reel at index 0 shows the
		// final symbols without scrolling further.
		_curShowDataScroll[scrollIndex] = _curWinDataScroll[scrollIndex].Clone() as int[];
		Array.ConstrainedCopy(_curShowDataScroll[scrollIndex],0,_fakeDataScroll[scrollIndex],0,m_PerScrollImgCount);

		for(int i = 0; i < m_PerScrollImgCount ; i ++){
			_curDataIndex[scrollIndex][i] = CheckAndGetAvailableData(i, 0, _fakeDataScroll[scrollIndex].Length);
			_curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
		}
		RefreshImageShow(scrollIndex);
	
		_curRealStatus[scrollIndex] = ReelStatus.ScrollEnd;
		if(onStatusChange != null){
			onStatusChange(scrollIndex,_curRealStatus[scrollIndex]);
		}
		
		Debug.Log("stop time " + Time.time);
	}

	/// <summary>
	/// when change data/frame,refresh the picture by data/frame
	/// </summary>
	private void RefreshImageShow(int scrollIndex){
		ClearImageShow(scrollIndex);
		try{
			int[] dataScroll = null;
			int dataSubscpt = 0;
			int frameSubscpt = 0;
			dataScroll = _fakeDataScroll[scrollIndex];
			for (int i = 0; i < m_PerScrollImgCount; i ++){
				dataSubscpt = _curDataIndex[scrollIndex][i];
				// Frame offsets are read in reverse slot order, so slot 0 takes the largest
				// offset.
				frameSubscpt = _curFrameIndex[scrollIndex][m_PerScrollImgCount - 1 - i];
				var dataTuple = GetDragonSpt(dataScroll[dataSubscpt],frameSubscpt);
				// Images are indexed slot + reel × _totalScrollCount, so each reel owns three
				// consecutive images; for example, reel 1 uses 3 to 5.
				m_ScrollImg[i + _totalScrollCount*scrollIndex].sprite = dataTuple.Item1;
				m_ScrollImg[i + _totalScrollCount*scrollIndex].enabled = (dataTuple.Item1 != null);
				m_ScrollImgV[i + _totalScrollCount*scrollIndex].sprite = dataTuple.Item1;
				m_ScrollImgV[i + _totalScrollCount*scrollIndex].enabled = (dataTuple.Item1 != null);
			}
		}catch(Exception e){
			Debug.Log("Error : " + e.Message);
			ClearImageShow(scrollIndex);
		}
	}

	private Tuple<Sprite,int> GetDragonSpt(int dragonType,int frameIndex){
		Sprite[] sptArr = null;
		// Ids 1 to 4 select blue, gray, red and gold. Any other id, such as an unfilled 0, or a
		// frame outside the array yields a null sprite, which RefreshImageShow shows as a disabled
		// image.
		switch(dragonType){
		case 1:
			sptArr = m_DragonSptBlue;
			break;
		case 2:
			sptArr = m_DragonSptGray;
			break;
		case 3:
			sptArr = m_DragonSptRed;
			break;
		case 4:
			sptArr = m_DragonSptGold;
			break;
		default:
			sptArr =  null;
			break;
		}
		if(sptArr != null && 0 <= frameIndex && frameIndex < sptArr.Length){
			return new Tuple<Sprite,int>(sptArr[frameIndex],sptArr.Length);
		}else{
			return new Tuple<Sprite,int>(null,0);
		}
	}

	/// <summary>
	/// Wraps by one period only: with a max of 45, 46 gives 1 and -1 gives 44, but 91 stays out of
	/// range.
	/// </summary>
	private int CheckAndGetAvailableData(int targetData,int minValue,int maxValue){
		if(targetData < minValue){
			targetData = maxValue - (minValue - targetData);
		}else if(targetData >= maxValue){
			targetData = (targetData - maxValue + minValue);
		}
		return targetData;
	}

	private void ClearImageShow(int scrollIndex){
		if(scrollIndex < 0 || m_ScrollImg.Length <= scrollIndex){
			return;
		}
		int imgIndex = 0;
		for(int i = 0 ; i < m_PerScrollImgCount ; i ++){
			imgIndex = i + _totalScrollCount*scrollIndex;
			if(m_ScrollImg != null && m_ScrollImg[imgIndex] != null){
				m_ScrollImg[imgIndex].enabled = false;
			}

			if(m_ScrollImgV != null && m_ScrollImgV[imgIndex] != null){
				m_ScrollImgV[imgIndex].enabled = false;
			}
		}
	}
#endregion
	
#region PublicMethod

	/// <summary>
	/// 通过后台信息实例化后面滚出来的三个图
	/// </summary>
	internal void SetWinDragonData(int[][] winSymbol){
		// Keeps the caller's arrays instead of copying them, and Array.Reverse reorders them in
		// place, so {a, b, c} becomes {c, b, a} for the caller too.
		_curWinDataScroll = winSymbol;
		for(int i = 0 ; i < _curWinDataScroll.Length ; i ++){
			Array.Reverse(_curWinDataScroll[i]);
		}
	}

	internal void StartWhrill(float scrollLastTime){
		// Elapsed time as a share of the fixed 10 seconds picks the start index: 4 seconds gives
		// floor(0.4 × 45) = 18, and 10 or more seconds gives 45.
		int targetFrame = Mathf.FloorToInt(Mathf.Clamp01(scrollLastTime / m_TotalWhrilTime) * m_TotalFakeCount);
		CreateFakaData();
		int index = 0;
		for(int i = 0; i < _totalScrollCount; i ++){
			// This uses the stop frame left from the previous spin, because the loop sets the new
			// one afterwards.
			MoveToTargetFrame(i,targetFrame);
			_curScrollTime[i] = Time.time;

			_scrollStopDataIndex[i] = _fakeDataScroll[i].Length - m_PerScrollImgCount;

			// Index length - 2 holds the middle win symbol. When it is 0, it is replaced by the
			// entry before it, the reel stops half a step offset, and the middle win symbol copies
			// the first, so the final display matches.
			index = _fakeDataScroll[i].Length-2;
			if(_fakeDataScroll[i][index] == 0){
				_fakeDataScroll[i][index] = _fakeDataScroll[i][index-1];
				_scrollStopFrameIndex[i] = _dragonIndexInterval / 2;
				_curWinDataScroll[i][1] = _curWinDataScroll[i][0];
			}else{
				_scrollStopFrameIndex[i] = 0;
			}
			_isPlaying[i] = true;
		}
	}

	internal void StopWhirl(int scrollIndex){
		if(scrollIndex < 0 || _totalScrollCount <= scrollIndex){
			return;
		}
		if(!_isPlaying[scrollIndex]){
			return;
		}
		// When slot 0 is more than three entries before the stop index, the three visible symbols
		// are copied just ahead of it and slot 0 jumps there. For example, with a stop index of 42
		// and slot 0 at 10, entries 10 to 12 go to 39 to 41. The view is unchanged, but progress
		// leaps to 39/42. The other slots follow at the next step.
		int curData = _curDataIndex[scrollIndex][0];

		int tempLastIndex = _scrollStopDataIndex[scrollIndex] - 3;
		if(curData < tempLastIndex){
			_fakeDataScroll[scrollIndex][tempLastIndex] 	= _fakeDataScroll[scrollIndex][curData];
			_fakeDataScroll[scrollIndex][tempLastIndex+1] 	= _fakeDataScroll[scrollIndex][curData + 1];
			_fakeDataScroll[scrollIndex][tempLastIndex+2] 	= _fakeDataScroll[scrollIndex][curData + 2];
			_curDataIndex[scrollIndex][0] = CheckAndGetAvailableData(tempLastIndex, 0, _fakeDataScroll[scrollIndex].Length);
		}
	}

	internal GameObject[][] GetMidThreeDragon(){
		// Indices 1, 4 and 7 are slot 1 of each reel under the three-images-per-reel layout; row 0
		// is horizontal and row 1 is vertical.
		GameObject[][] arr = new GameObject[][]{new GameObject[]{m_ScrollImg[1].gameObject,m_ScrollImg[4].gameObject,m_ScrollImg[7].gameObject},
			new GameObject[]{m_ScrollImgV[1].gameObject,m_ScrollImgV[4].gameObject,m_ScrollImgV[7].gameObject}};
		return arr;
	}
#endregion

	/// <summary>
	/// Update raises the three middle phases from curve bands, MoveToStartFrame raises Default and
	/// MoveToEndFrame raises ScrollEnd.
	/// </summary>
	internal enum ReelStatus{
		Default				= 0,
		StartAccelerate		= 1,
		FullSpeed			= 2,
		StartSlowdown		= 3,
		ScrollEnd			= 4,
	}
}
}
