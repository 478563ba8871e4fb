/*
 * Shows the winner label and particle effect over a seat. The label's original font size is read
 * once, on first use, so every later resize is measured from that size. PlaySingleWin maps a
 * server notice type to a label through GetWinType, and PlayJustSetWinWord shows the plain winner
 * label for history records.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame4PlayerResult : MonoBehaviour
{
	[SerializeField]
	private GameObject mWinTextGameObject;
	[SerializeField]
	private Text mWinText;
	[SerializeField]
	private GameObject mWinParticale;

	/// <summary>
	/// -1 means the size has not been read yet; GetOriginalWinTextSize sets it from mWinText on
	/// first use.
	/// </summary>
	private int m_iOriginalWinTextSize = -1;

	public const string TYPE_WIN_SINGLE = "Winner";
	public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";
	public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";
	public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";
	public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";
	public const string TYPE_WIN_MAIN = "Main Pot Winner";
	public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";

	void Start()
	{
		GetOriginalWinTextSize();
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		mWinTextGameObject = null;
		mWinText = null;
		mWinParticale = null;
	}

	/// <summary>
	/// 获取获胜字体的大小，用于后期调整
	/// </summary>
	void GetOriginalWinTextSize()
	{
		// Only the first read counts, so a shrunk size is not taken as the original.
		if (m_iOriginalWinTextSize < 0)
		{
			m_iOriginalWinTextSize = mWinText.fontSize;
		}
	}

	/// <summary>
	/// 初始化玩家赢钱的状态
	/// </summary>
	public void InitPlayerWin()
	{
		GetOriginalWinTextSize();
		if (mWinTextGameObject != null)
		{
			mWinTextGameObject.SetActive(false);
		}
		if (mWinParticale != null)
		{
			mWinParticale.SetActive(false);
		}
	}

	/// <summary>
	/// 显示玩家赢钱的状态
	/// </summary>
	/// <param name="iWinNoticeType">显示的类型</param>
	public void PlaySingleWin(int iWinNoticeType)
	{
		string win_type = GetWinType(iWinNoticeType);
		// Read before fontSize is changed below, so the first call records the unshrunk size.
		GetOriginalWinTextSize();
		if (mWinTextGameObject != null)
		{
			mWinTextGameObject.SetActive(true);
		}
		if (mWinText != null)
		{
			mWinText.text = win_type;
			// Labels over 20 characters shrink by 12 and labels of 11 to 20 shrink by 8, so "Split
			// Main Pot Winner" (21 characters) is drawn smaller than "Main Pot Winner" (15).
			if (win_type.Length > 20)
			{
				mWinText.fontSize = m_iOriginalWinTextSize - 12;
			}
			else if (win_type.Length > 10)
			{
				mWinText.fontSize = m_iOriginalWinTextSize - 8;
			}
			else
			{
				mWinText.fontSize = m_iOriginalWinTextSize;
			}
		}
		if (mWinParticale != null)
		{
			mWinParticale.SetActive(true);
			ParticleSystem ps = mWinParticale.GetComponent<ParticleSystem>();
			if (ps != null)
			{
				ps.Play();
			}
		}
	}

	/// <summary>
	/// 游戏未开始前就获胜的标志
	/// </summary>
	/// <param name="isWin">是否显示</param>
	public void PlayJustSetWinWord(bool isWin)
	{
		if (isWin)
		{
			string win_type = TYPE_WIN_SINGLE;
			GetOriginalWinTextSize();
			if (mWinTextGameObject != null)
			{
				mWinTextGameObject.SetActive(true);
			}
			if (mWinText != null)
			{
				mWinText.text = win_type;
				// Winner has 6 characters, so only the last branch runs and the original size is
				// restored.
				if (win_type.Length > 20)
				{
					mWinText.fontSize = m_iOriginalWinTextSize - 12;
				}
				else if (win_type.Length > 10)
				{
					mWinText.fontSize = m_iOriginalWinTextSize - 8;
				}
				else
				{
					mWinText.fontSize = m_iOriginalWinTextSize;
				}
			}
		}
		else
		{
			if (mWinTextGameObject != null)
			{
				mWinTextGameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Notice types 1 to 7 map to the labels, and any other value, including 0, falls back to the
	/// single winner label. For example, 6 gives Main Pot Winner and 2 gives Split Pot Winner.
	/// </summary>
	public static string GetWinType(int iWinNoticeType)
	{
		switch (iWinNoticeType)
		{
			case 7:
				return TYPE_WIN_SPLIT_MAIN_POT;
			case 6:
				return TYPE_WIN_MAIN;
			case 5:
				return TYPE_WIN_SPLIT_SIDE_POT;
			case 4:
				return TYPE_WIN_SIDE_POT;
			case 3:
				return TYPE_WIN_BIG_CHIP;
			case 2:
				return TYPE_WIN_SPLIT_POT;
			case 1:
				return TYPE_WIN_SINGLE;
		}
		return TYPE_WIN_SINGLE;
	}
}
