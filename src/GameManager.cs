/*
 * Keeps session-wide client state in a singleton, turns reason codes into localized message boxes
 * or tips, and answers whether a game id is available on this install. Init starts the
 * localisation, login and lobby managers and then picks this package's scene list by matching the
 * application identifier against the Build10 and BuildNormal tables. CheckGameSceneHave reads that
 * list, so Init must run before it. CheckForGameHave instead uses a list from AssetBundleManager
 * that is fetched lazily and replaced only by RefreshLoaclGameListCache.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class GameManager : LMMonoSingleton<GameManager>
{
    /// <summary>
    /// Chooses between a titled modal box and a short tip page in ShowReasonType.
    /// </summary>
    public enum enMessageType
    {
        enType_Box,
        enType_Tip
    }
    public bool mFirstLogin;
    public bool firstLogin
    {
        get { return mFirstLogin; }
        set { mFirstLogin = value; }
    }

    string mGameID = string.Empty;
    public string gameID
    {
        get { return mGameID; }
        set { mGameID = value; }
    }

    enFunc mFunc;
    public enFunc func
    {
        get { return mFunc; }
        set { mFunc = value; }
    }

    int _backRoomType = 2;
    public int backRoomType
    {
        get { return _backRoomType; }
        set { _backRoomType = value; }
    }

    JosnConfigData mJosnConfigData;
    public JosnConfigData josnConfigData
    {
        get { return mJosnConfigData; }
        set { mJosnConfigData = value; }
    }

    AssetBundleJson mAssetBundleJsonData;
    public AssetBundleJson assetBundleJsonData
    {
        get { return mAssetBundleJsonData; }
        set { mAssetBundleJsonData = value; }
    }



    bool mCurNumberSceneIsHorizontal = true;
    public bool curNumberSceneIsHorizontal
    {
        get { return mCurNumberSceneIsHorizontal; }
        set { mCurNumberSceneIsHorizontal = value; }
    }

    /// <summary>
    /// The scene list is filled last; until then ScenesHave is null and CheckGameSceneHave throws.
    /// </summary>
    public void Init()
    {
        LocManager.GetInstance().Init(); //多语言	
        LoginManager.GetInstance().Init();//登录
        LobbyManager.GetInstance().Init();//大厅
        CalcLocalGameSceneHave();

    }
   
    /// <summary>
    /// Resolves a reason into display text: a numeric reason is cast to enLanguage and looked up,
    /// e.g. "12" gives the text for key 12, while "Timeout" is returned as is. Null, empty and "0"
    /// all give an empty string.
    /// </summary>
    public static string GetLocalTextByReason(string reason)
    {
        if (string.IsNullOrEmpty(reason))
        {
            return string.Empty;
        }
        string content = string.Empty;
        if (reason != "0")
        {
            int langKey = 0;
            if (int.TryParse(reason, out langKey))
            {
                content = LocManager.GetInstance().GetText((enLanguage)langKey);
            }
            else
            {
                content = reason;
            }
        }
        return content;
    }

    /// <summary>
    /// Only a page of the same kind that is on top of the UI stack is closed first, so a new
    /// message replaces it instead of stacking above it.
    /// </summary>
    public static void ShowReasonType(string reason, GameManager.enMessageType messageType = GameManager.enMessageType.enType_Box, string prefix = "")
    {
        switch (messageType)
        {
            case GameManager.enMessageType.enType_Box:
                if (UGUITools.GetTopStackName().CompareTo(UGUITools.S_MESSAGEBOX) == 0)
                {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                }
                break;
            case GameManager.enMessageType.enType_Tip:
                if (UGUITools.GetTopStackName().CompareTo(UGUITools.S_TIPSPAGE) == 0)
                {
                    UGUITools.Pop(UGUITools.S_TIPSPAGE);
                }
                break;
            default:
                break;
        }
        string title = LocManager.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);
		string content = string.Empty;
		// Same resolution as GetLocalTextByReason, except that a null reason fails TryParse and
		// leaves content null, so only the prefix is shown.
		if (reason != "0")
		{
			int langKey = 0;
			if (int.TryParse(reason, out langKey))
			{
				content = LocManager.GetInstance().GetText((enLanguage)langKey);
			}
			else
			{
				content = reason;
			}
		}
		// The prefix is prepended, e.g. prefix "Error: " and reason "abc" give "Error: abc".
		if (!string.IsNullOrEmpty(prefix))
		{
			content = prefix+content;
		}
		switch (messageType)
        {
            case GameManager.enMessageType.enType_Box:
                ShowMessageBox(title, content);
                break;
            case GameManager.enMessageType.enType_Tip:
                ShowMessageTips(content);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Pops any existing box again before pushing, then opens it as an OK box whose callback closes
    /// it whatever button value is passed.
    /// </summary>
    private static void ShowMessageBox(string title, string content)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        GameObject go = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if(go != null)
        {
            UIMessageBoxPage page = go.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, title, content, delegate (enBoxType x)
                {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                });
            }
        }

    }
    private static HandleMessageBoxDelegate messageBoxHandler;

    /// <summary>
    /// Tips are pushed without popping here, so only ShowReasonType's check of the top of the stack
    /// removes an older tip.
    /// </summary>
    private static void ShowMessageTips(string content)
    {
        GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if(go != null)
        {
            UITipsPage page = go.GetComponent<UITipsPage>();
            if (page != null)
            {
                page.OpenTipsPage(content, 1f);
            }
        }
    }



    string[] _localScenesHave;

    internal string[] ScenesHave { get { return _localScenesHave; } }

    /// <summary>
    /// Tries four identifier tables in a fixed order and stops at the first match. The matching
    /// index picks a row of the scene table, e.g. an identifier at index 2 of
    /// BuildNormal.packageName2 selects BuildNormal.skinShouldHaveScene[2].
    /// </summary>
    void CalcLocalGameSceneHave()
    {
        string pn = Application.identifier;
        int PackIndex = 0;
        for (int i = 0; i < Build10.packageName.Length; i++)
        {
            if (Build10.packageName[i].CompareTo(pn) == 0)
            {
                PackIndex = i;
                SaveScenesData(PackIndex, Build10.skinShouldHaveScene);
                return;
            }
        }
        // An index found in packageNameChangeId is still applied to Build10.skinShouldHaveScene.
        for (int i = 0; i < Build10.packageNameChangeId.Length; i++)
        {
            if (Build10.packageNameChangeId[i].CompareTo(pn) == 0)
            {
                PackIndex = i;
                SaveScenesData(PackIndex, Build10.skinShouldHaveScene);
                return;
            }
        }

        for (int i = 0; i < BuildNormal.packageName.Length; i++)
        {
            if (BuildNormal.packageName[i].CompareTo(pn) == 0)
            {
                PackIndex = i;
                SaveScenesData(PackIndex, BuildNormal.skinShouldHaveScene);
                return;
            }
        }
        for (int i = 0; i < BuildNormal.packageName2.Length; i++)
        {
            if (BuildNormal.packageName2[i].CompareTo(pn) == 0)
            {
                PackIndex = i;
                SaveScenesData(PackIndex, BuildNormal.skinShouldHaveScene);
                return;
            }
        }

        // An identifier that is in no table falls back to row 0 of
        // BuildNormal.skinShouldHaveScene.
        PackIndex = 0;
        SaveScenesData(PackIndex, BuildNormal.skinShouldHaveScene);
    }

    /// <summary>
    /// Stores a reference to the row rather than a copy, and throws IndexOutOfRangeException if the
    /// table has fewer rows than the index.
    /// </summary>
    void SaveScenesData(int index, string[][] iconString)
    {
        _localScenesHave = iconString[index];
    }

    /// <summary>
    /// Scans the scene list from Init for an exact string match and logs the result on every call.
    /// </summary>
    internal bool CheckGameSceneHave(string gameId)
    {
        bool bret = false;
        for (int i = 0; i < _localScenesHave.Length; i++)
        {
            if (_localScenesHave[i].CompareTo(gameId) == 0)
            {
                bret = true;
                break;
            }
        }
        Debug.Log("----------------have game --------" + bret);
        return bret;
    }

    string[] _localGameList;
    /// <summary>
    /// Fetched on first access and then reused; a null result is fetched again on the next access.
    /// </summary>
    internal string[] LocalGameList {
        get
        {
            if(_localGameList == null)
            {
                _localGameList = AssetBundleManager.GetCurAllGameIndex();
            }
            return _localGameList;
        }
    }

    /// <summary>
    /// Replaces the cached list, because LocalGameList otherwise keeps returning the first non-null
    /// result.
    /// </summary>
    internal void RefreshLoaclGameListCache() {
        _localGameList = AssetBundleManager.GetCurAllGameIndex();
    }

    internal bool CheckForGameHave(string gameId)
    {
        string[] curAllGameIndex = LocalGameList;
        // LocalGameList may be null when GetCurAllGameIndex finds nothing; then len is 0 and
        // the method returns false.
        int len = curAllGameIndex != null ? curAllGameIndex.Length : 0;
        bool isFind = false;
        if (curAllGameIndex != null)
        {
            for (int i = 0; i < curAllGameIndex.Length; i++)
            {
                // Equals is an exact ordinal match, so "Game1" and "game1" differ.
                if (curAllGameIndex[i].Equals(gameId))
                {
                    isFind = true;
                    break;
                }
            }
        }
        return isFind;
    }
}
