/*
 * Copies the text of the m_TxtFrom labels into the m_TxtShow labels 0.1 s after each enable. A
 * source label that is disabled or inactive is copied as an empty string. The first child stays
 * hidden until ShowInPage resets the transform and reveals it.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 次功能用于在一个滚动框中动态显示Item，类同详情
 */
public class UIDoItemDownpageDispayItem : MonoBehaviour
{
	public struct ItemData{
		public string[] TextData;
	} 

	void Start(){
		if (!_isInPage) {
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	void OnEnable(){
		// Invoke finds the method by its name string, so renaming UpdateDataDisplay would break
		// this call without any compile error.
		this.Invoke ("UpdateDataDisplay", 0.1f);        
	}

	internal GameObject GetDisplayRoot ()
	{
		return gameObject;
	}

	ItemData GetData(){
		var it = new ItemData ();
		it.TextData = GetTextData ();
		return it;
	}

	void UpdateDataDisplay(){
		var iData = GetData ();
		SetTextData (iData.TextData);
	}

	string[] GetTextData(){
		string[] txts = new string[m_TxtFrom.Length];
		for (int i = 0; i < m_TxtFrom.Length; i++) {
			var lab = m_TxtFrom [i];
			txts [i] = (lab.enabled && lab.gameObject.activeSelf) ? lab.text : string.Empty;
		}
		return txts;
	}

	/// <summary>
	/// Fills and shows only the first min(txt, show) labels and hides the rest; 3 texts and 5 show
	/// labels leave 2 hidden.
	/// </summary>
	void SetTextData(string[] txt){
		int texmn=Mathf.Min(txt.Length,m_TxtShow.Length);
		for (int i = 0; i < texmn; i++) {
			var lab = m_TxtShow [i];
			lab.text = txt [i];
			lab.gameObject.SetActive (true);
		}
		for (int j = texmn;j < m_TxtShow.Length; j++) {
			var lab = m_TxtShow [j];
			lab.gameObject.SetActive (false);
		}
	}

	internal void ShowInPage ()
	{
		_isInPage = true;
		(transform as RectTransform).anchoredPosition3D = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		transform.GetChild (0).gameObject.SetActive (true);
	}
	[Header("Data From")]
	[SerializeField]
	Text[] m_TxtFrom;

	[Header("Data Show")]
	[SerializeField]
	Text[] m_TxtShow;


	bool _isInPage;
}
