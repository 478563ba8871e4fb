/*
 * Loads the startup configuration, either by fetching JSON from NetworkConfig.JSON_CONFIG or from
 * a local TextAsset in Resources, and parses it with JsonUtility into JosnConfigData. When the
 * result has at least one IP entry, it is stored on GameManager and the state machine moves to
 * CStateDownload. Any other outcome is logged and the state does not change. The serializable
 * classes define the JSON shapes; their field names must match the JSON keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.CalriTia.StateMachine;

/// <summary>
/// JsonUtility matches JSON keys to these public field names exactly, so renaming a field makes
/// that key go unread.
/// </summary>
[Serializable]
public class IPData
{
	[SerializeField]
	public string ip;

	[SerializeField]
	public int port;
}

[Serializable]
public class JosnConfigData
{
	[SerializeField]
	public string version;

	[SerializeField]
	public string build_mode;

	[SerializeField]
	public string manifest_url;

	[SerializeField]
	public string asserts_url;

	[SerializeField]
	public string assetbundle_url;

	[SerializeField]
	public List<IPData> ip_data;
}

[Serializable]
public class AssetBundleJson
{
	public AssetBundleJsonBody[] GameList;
}

[Serializable]
public class AssetBundleJsonBody
{
	[SerializeField]
	public string game_id;

	[SerializeField]
	public string version;

	[SerializeField]
	public bool dowload_limit;

	[SerializeField]
	public string manifest_url;

	[SerializeField]
	public string asserts_url;
}

public class UILogo : MonoBehaviour
{
	private void Start()
	{
		if (NetworkConfig.UN_LOCAL_NET)
		{
			// Treats 1970-01-01 as UTC and converts it to local time, so the difference from
			// DateTime.Now gives seconds since the Unix epoch, and each request URL is different.
			double secondsSinceEpoch = (DateTime.Now - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
			string url = NetworkConfig.JSON_CONFIG + "?time=" + secondsSinceEpoch;
			base.StartCoroutine(this.Get(url));
		}
		else
		{
			string path = NetworkConfig.LOCAL_JSON_CONFIG;
			TextAsset textAsset = Resources.Load(path) as TextAsset;
			if (textAsset != null)
			{
				this.SaveJsonData(textAsset.text);
			}
			else
			{
				Debug.Log(" Local data is null !!! ");
			}
		}
	}

	private void OnDestroy()
	{
	}

	private IEnumerator Get(string url)
	{
		WWW data = new WWW(url);
		yield return data;
		// A transport error is logged and no state change happens.
		if (data != null && data.isDone)
		{
			if (data.error != null)
			{
				Debug.LogError(data.error);
			}
			else
			{
				this.SaveJsonData(data.text);
			}
		}
		else
		{
			Debug.LogError(" postData is null !!! ");
		}
		yield break;
	}

	private void SaveJsonData(string strText)
	{
		if (strText != null && strText.Length > 0)
		{
			JosnConfigData josnConfigData = JsonUtility.FromJson<JosnConfigData>(strText);
			// A config is accepted only if it parses and lists at least one IP entry.
			if (josnConfigData != null && josnConfigData.ip_data.Count > 0)
			{
				LMMonoSingleton<GameManager>.GetInstance().josnConfigData = josnConfigData;
				CStateMachine.ChangeState("CStateDownload", false);
			}
			else
			{
				Debug.LogError(" JosnConfigData parse error !!! ");
			}
		}
		else
		{
			Debug.LogError(" postData.text is null !!! ");
		}
	}
}
