/*
 * Keeps a table from clip names to audio clips and drives three audio channels, one for background
 * music and two for short effects. Init builds the table from clips under the Resources folder and
 * collects the AudioSource components. The per-game and generic loaders then add entries from
 * asset bundles or overwrite existing ones. The generic loader also records which clip name each
 * enum member maps to, so the generic play and stop methods can take an enum value. Looping
 * effects are counted in a static counter that StopLoopSound counts down, and every play path
 * reads its on or off state from PlayerPrefs, where 0 means enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 统一管理声音管理器
/// 播放背景音乐
/// 播放音效
/// 播放音效可以同时播放两个，如果第一个正在播放，新的声音会替换第二个
/// 停止所有音效
/// 通过名称停止音效的播放，如果以AudioSource方式播放，需要在声音播放完回调时手动停止音效
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
    /// <summary>
    /// Counts PlaySoundLoop starts not yet matched by StopLoopSound. It is static, so every
    /// instance shares it, and StopSound() with no arguments sets it back to 0.
    /// </summary>
    private static int PlayCount = 0;
    /// <summary>
	/// 存储声音名称的字典,key为声音的枚举类型名称，value为声音的名称 從AB讀取可供選擇的音檔
	/// </summary>
	System.Collections.Generic.Dictionary<string, string> mSoundNameDictionaryByTypeFromAB;

	/// <summary>
	/// 現用音檔key와聲音clip數值
	/// </summary>
	System.Collections.Generic.Dictionary<string, AudioClip> mSoundDictionary;

    /// <summary>
    /// Filled by Init. Index 0 carries music and indexes 1 and 2 carry effects, so at least three
    /// AudioSource components must be found, or the play and stop methods throw
    /// IndexOutOfRangeException.
    /// </summary>
    private AudioSource[] mAudioSourcesArray;

	// 有前場指定用音檔時為0
	int BGMSpecialJudge = -1;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
		// Both tables are created anew here, so a second Init call drops every clip and enum
		// mapping that was loaded from asset bundles.
		mSoundNameDictionaryByTypeFromAB = new Dictionary<string, string>();
		mSoundDictionary = new System.Collections.Generic.Dictionary<string, AudioClip>();

       // Loads every AudioClip under a Resources folder named AudioClip. These are the defaults
       // that the bundle loaders may later overwrite under the same name.
       AudioClip[] allSounds = Resources.LoadAll<AudioClip>(@"AudioClip");
        for (int i = 0; i < allSounds.Length; i++)
        {
            try
            {
                // Keys are clip names. A second clip with a name already present makes Add throw;
                // the exception is logged, the first clip is kept, and the loop carries on with
                // the rest.
                mSoundDictionary.Add(allSounds[i].name, allSounds[i]);
            }
            catch(Exception e)
            {
                Debug.Log(e);
            }
        }

        // GetComponentsInParent searches this GameObject first and then its ancestors, so which
        // source becomes channel 0, 1 or 2 depends on where the AudioSources sit in that
        // hierarchy.
        mAudioSourcesArray = GetComponentsInParent<AudioSource>();
    }

    /// <summary>
    /// 读取AB里面声音
    /// </summary>
    public void LoadSoundFromAssetBundle()
    {

		// Runs the eight loaders listed here in this order. Each one returns at once when its game
		// id is missing from the local game list, so with no games installed this changes nothing.
		LoadNumberGameSoundFromAssetBundle();
		LoadSevenPokerSoundFromAssetBundle();
		LoadBandarDaDuSoundFromAssetBundle();
		LoadBandarQSoundFromAssetBundle();
        LoadBandarADuQSoundFromAssetBundle();
        LoadBandarSKSoundFromAssetBundle();
        LoadBig2SoundFromAssetBundle();
        LoadFiveJokerSoundFromAssetBundle();

    }


    void OnDestroy()
    {
    }


	/// <summary>
	/// Returns true only when gameStr equals a whole entry of the local game list, so "1" does not
	/// match "17". A null list yields false.
	/// </summary>
	bool IsHaveGame(string gameStr)
	{
		string[] localGameList =GameManager.GetInstance().LocalGameList;
		int start=0;
		int len=(null!=localGameList) ? localGameList.Length : 0;
		bool result=false;
		if(null!=localGameList)
		for(int j=0;j<localGameList.Length;j++)
		{
			if(localGameList[j].CompareTo(gameStr)==0)
			{
				result=true;
				break;
			}
		}
		return result;
	}


    /// <summary>
    /// Shares its pattern with the per-game loaders below. It returns unless game id 7 is
    /// installed, casts each integer in an inclusive range (here 1 to 8) to the game's sound enum,
    /// asks LocManager for the clip name and loads that clip from the named bundle.
    /// </summary>
    public void LoadOGLOKSoundFromAssetBundle()
    {
        // The try wraps the whole loop, so one exception, such as a null name reaching the
        // dictionary, ends the remaining iterations of this loader only and is logged by its
        // message.
        try
        {
			if(!IsHaveGame("7"))return ;

            for (int i = 1; i <= 8; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_OGLOK)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_NUMBERGAME) as AudioClip;
                // The UnityEngine.Object bool conversion treats both null and destroyed clips as
                // false. A found clip overwrites any entry of the same name, so a bundle clip
                // replaces a Resources default, while a missing one is logged and the loop moves
                // to the next value.
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests enum values 1 to 64 for game id 7, which is 64 names, from the same bundle constant
    /// as the loader above.
    /// </summary>
    public void LoadNumberGameSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("7"))return ;
            for (int i = 1; i <= 64; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_Roulette)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_NUMBERGAME) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 25, which is 25 names, for game id 6.
    /// </summary>
    public void LoadSevenPokerSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("6"))return ;
            for (int i = 1; i <= 25; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_SevenPoker)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_SEVENPOKER) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 7 for game id 8.
    /// </summary>
    public void LoadBandarDaDuSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("8"))return ;
            for (int i = 1; i <= 7; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_BanderDaDu)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_BANDARDADU) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }


    /// <summary>
    /// Requests values 1 to 9 for game id 9, from the same bundle constant as the loader above.
    /// </summary>
    public void LoadBandarQSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("9"))return ;
            for (int i = 1; i <= 9; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_BanderQ)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_BANDARDADU) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 9 for game id 10, again from that bundle constant.
    /// </summary>
    public void LoadBandarADuQSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("10"))return ;
            for (int i = 1; i <= 9; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_BanderADuQ)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_BANDARDADU) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 7 for game id 11.
    /// </summary>
    public void LoadBandarSKSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("11"))return ;
            for (int i = 1; i <= 7; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_WelmeTor)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_BANDARDADU) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 20 for game id 14.
    /// </summary>
    public void LoadBig2SoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("14"))return ;
            for (int i = 1; i <= 20; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_BigTwo)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_BIG2) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// This range starts at 0, so enum value 0 is requested too, which makes 31 names in all. The
    /// explicit null test also catches destroyed clips, through UnityEngine's overloaded equality
    /// operator.
    /// </summary>
    public void LoadSlotMachineSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("17"))return ;
            for (int i = 0; i <= 30; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_FiveDragon)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_SLOTMACHINE) as AudioClip;
                if (clip != null)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 19 for game id 18. Here and in the next loaders, the bundle name is the
    /// member name of GameConfig.enGameName rather than a string constant.
    /// </summary>
    public void LoadCashCoveSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("18"))return ;
            for (int i = 1; i <= 19; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_CashCove)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.enGameName.CashCove.ToString()) as AudioClip;
                if (clip != null)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Starts at 0 and requests 12 names for game id 19.
    /// </summary>
    public void LoadSuperDragonSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("19"))return ;
            for (int i = 0; i <= 11; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_SuperDragon)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.enGameName.SuperDragon.ToString()) as AudioClip;
                if (clip != null)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Starts at 0 and requests 12 names for game id 20.
    /// </summary>
    public void LoadSDDeluxeSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("20"))return ;
            for (int i = 0; i <= 11; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_SDDeluxe)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.enGameName.SuperDragonDeluxe.ToString()) as AudioClip;
                if (clip != null)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 14 for game id 21.
    /// </summary>
    public void LoadBirdPartySoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("21"))return ;
            for (int i = 1; i <= 14; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_BirdsParty)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.enGameName.BirdsParty.ToString()) as AudioClip;
                if (clip != null)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Requests values 1 to 12 for game id 25.
    /// </summary>
    public void LoadNostrumGemsSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("25"))return ;
            for (int i = 1; i <= 12; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_NostrumGems)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.enGameName.NostrumGems.ToString()) as AudioClip;
                if (clip != null)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }


    /// <summary>
    /// Starts at 0 and requests 21 names for game id 30.
    /// </summary>
    public void LoadFiveJokerSoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("30"))return ;
            for (int i = 0; i <= 20; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_FivePoker)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_FiveJoker) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Starts at 0 and requests 5 names for game id 40.
    /// </summary>
    public void LoadLotterySoundFromAssetBundle()
    {
        try
        {
			if(!IsHaveGame("40"))return ;
            for (int i = 0; i <= 4; i++)
            {
                string soundName = LocManager.GetInstance().GetSoundName((enSound_Lottery)i);
                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, GameConfig.GAME_NAME_LOTTERY) as AudioClip;
                if (clip)
                {
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }



    #region new loadSound fen
    /// <summary>
    /// Walks every member that Enum.GetValues returns for soundType, so it needs no fixed range,
    /// and it does not consult the local game list. For each clip found in the bundle named after
    /// gameType, it writes member name to clip name and clip name to clip, overwriting earlier
    /// entries in both tables.
    /// </summary>
    internal void LoadSoundFromAssetBundle(GameConfig.enGameName gameType, Type soundType)
    {
        try
        {
            Array soundConfigTypeArr = Enum.GetValues(soundType);

            for (int i = 0; i < soundConfigTypeArr.Length; ++i)
            {
                object enumValue = soundConfigTypeArr.GetValue(i);
                // The key is the bare member name without its enum type. A member with the same
                // name in another enum loaded later therefore replaces this mapping. The generic
                // play methods look keys up with T.ToString(), which yields the same bare name.
                string type = enumValue.ToString();

                // (int)enumValue unboxes the boxed enum, which works only for int-backed enums.
                // Any other underlying type throws InvalidCastException, which ends the loop and
                // is logged by the catch below.
                string soundName = LocManager.GetInstance().GetSoundNameByGameID(gameType, (int)enumValue);

                AudioClip clip = AssetBundleManager.GetAssetObject(enResType.enResType_Sound, soundName, gameType.ToString()) as AudioClip;

                if (clip)
                {

                    // The mapping is written only when the clip loaded. A member whose clip is
                    // missing keeps its earlier mapping or has none, and generic play calls for it
                    // then do nothing.
                    if (mSoundNameDictionaryByTypeFromAB.ContainsKey(type))
                    {
                        mSoundNameDictionaryByTypeFromAB[type] = soundName;
                    }
                    else
                    {
                        mSoundNameDictionaryByTypeFromAB.Add(type, soundName);
                    }

                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary[soundName] = clip;
                    }
                    else
                    {
                        mSoundDictionary.Add(soundName, clip);
                    }

                }
                else
                {
                    Debug.LogErrorFormat("Can't load sound {0} form assetbundle!!!", soundName);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Reverses the generic loader for one enum. For each member with a recorded mapping, it
    /// removes the clip under that name and then the mapping itself, and it skips members that were
    /// never mapped. Loading had overwritten any Resources default of the same name, so afterwards
    /// the name is absent entirely, and PlaySound by that name logs that it does not exist.
    /// </summary>
    internal void UnLoadSoundFromAssetBundle(GameConfig.enGameName gameType, Type enumType)
    {
        try
        {
            Array soundConfigTypeArr = Enum.GetValues(enumType);

            for (int i = 0; i < soundConfigTypeArr.Length; ++i)
            {
                string type = soundConfigTypeArr.GetValue(i).ToString();

                if (mSoundNameDictionaryByTypeFromAB.ContainsKey(type))
                {
                    string soundName = mSoundNameDictionaryByTypeFromAB[type];
                    if (mSoundDictionary.ContainsKey(soundName))
                    {
                        mSoundDictionary.Remove(soundName);
                    }

                    mSoundNameDictionaryByTypeFromAB.Remove(type);

                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    #endregion



    /// <summary>
    /// Re-reads the music setting and applies it to channel 0 only: 0 unmutes and any other value
    /// mutes. The clip and the play position stay as they are.
    /// </summary>
    public void BGMude()
	{
        int musicSetting = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
        mAudioSourcesArray[0].mute = (musicSetting == 0 ? false : true);
	}



	/// <summary>
	/// type 为声音的枚举类型，用此类型可以从字典mSoundNameDictionaryByTypeFromAB得到声音的名字，进而播放声音
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="type"></param>
	/// <param name="isInGame">是否在游戏中</param>
	internal void PlayBG<T>(T type, bool isInGame=false)
	{
		// T.ToString() gives the enum member name, which must match a key written by the generic
		// loader. An unmapped value is ignored without a log.
		string typeName = type.ToString();
		if (mSoundNameDictionaryByTypeFromAB.ContainsKey(typeName))
		{
			PlayBG(mSoundNameDictionaryByTypeFromAB[typeName],isInGame);
		}
	}

	/// <summary>
	/// 播放一个bgm,一个音频同时只能播放一个
	/// </summary>
	/// <param name="bgName"></param>
	public void PlayBG(string bgName,bool isInGame = false)
	{
		//BGMの場所ごとに探して欲しい音声を使わせる用
		AudioClip bgmClip = null;

		// 初次判斷
		if (BGMSpecialJudge == -1)
		{
			// 讀到appID字串
            var appID = UnityEngine.Application.identifier;
			// 預設為1，不是會落地的PKG
			BGMSpecialJudge = 1;
			// The package check runs once. The flag starts at -1, is set to 1, and becomes 0 if
			// LoginManager reports the name in the package name; later calls reuse the cached
			// value.
			if(LoginManager.GetInstance().IsNameInPackageName == true)
			{
				BGMSpecialJudge = 0;
			}
		}

		// The LoginManager lobby clip is used when that check gave 0 or the app runs in the
		// Windows editor, and only when isInGame is false. With isInGame true, the clip stays null
		// and the lookup by bgName below runs.
		if (BGMSpecialJudge == 0 || Application.platform == RuntimePlatform.WindowsEditor)
		{
			bgmClip = isInGame ? null : LoginManager.GetInstance().BGMLobbyClip;
		}

		// Setting 0 plays audibly. Any other stored value still starts playback but muted, so
		// switching music on later through BGMude makes it heard at once.
		int musicSetting = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);

		// A null lobby clip falls through to the lookup by name, so the lobby path still plays
		// bgName when the table holds it.
		if (bgmClip != null)
		{
			mAudioSourcesArray[0].clip = bgmClip;
			mAudioSourcesArray[0].loop = true;
			mAudioSourcesArray[0].mute = (musicSetting == 0 ? false : true);
			mAudioSourcesArray[0].Play();
		}
		else
		{
			// Returns quietly when Init has not yet built the table.
			if (mSoundDictionary == null)
			{
				return;
			}

			if (mSoundDictionary.ContainsKey(bgName))
			{
				mAudioSourcesArray[0].clip = mSoundDictionary[bgName];
				mAudioSourcesArray[0].loop = true;
				mAudioSourcesArray[0].mute = (musicSetting == 0 ? false : true);
				mAudioSourcesArray[0].Play();
			}
			else
			{
				// An unknown name is only logged, and channel 0 keeps whatever clip it was already
				// playing.
				Debug.LogError("bgName : " + bgName + " is not exist !!!");
			}
		}





	}

	/// <summary>
	/// 停止背景音乐
	/// </summary>
	public void StopBG()
	{
		// Stop resets playback to the start, whereas PauseBG keeps the position so that UnPauseBG
		// can continue from it.
		mAudioSourcesArray[0].Stop();
	}

	/// <summary>
	/// 暂停背景音乐
	/// </summary>
	public void PauseBG()
	{
		mAudioSourcesArray[0].Pause();
	}

	/// <summary>
	/// 背景音乐是否还在播放
	/// </summary>
	/// <returns></returns>
	public bool IsBGPlaying()
	{
		// True while channel 0 plays, even when muted, and false while it is paused or stopped.
		return mAudioSourcesArray[0].isPlaying;
	}



	/// <summary>
	/// 取消音乐暂停
	/// </summary>
	public void UnPauseBG()
	{
		mAudioSourcesArray[0].UnPause();
	}

	/// <summary>
	///通过声音的类型播放一个声音，可以同时播放两个
	/// </summary>
	/// <param name="type"></param>
	public void PlaySound<T>(T type)
	{
		// Same lookup as PlayBG<T>: the member name must have a mapping, or nothing is played and
		// nothing is logged.
		string typeName = type.ToString();
		if (mSoundNameDictionaryByTypeFromAB.ContainsKey(typeName))
		{
			PlaySound(mSoundNameDictionaryByTypeFromAB[typeName]);
		}
	}



	/// <summary>
	/// 指定AudioSource播放声音
	/// </summary>
	/// <param name="player"></param>
	/// <param name="soundName"></param>
	public void PlaySound(AudioSource player, string soundName)
	{
        // When the effects setting is nonzero, nothing happens, not even the log for a missing
        // name. Inside this branch the setting is 0, so the mute expression evaluates to false.
        int soundSetting = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        if (soundSetting == 0)
        {
			if (mSoundDictionary.ContainsKey(soundName))
			{
				// The caller's source plays once without looping. Stopping it is left to the
				// caller, because StopSound and StopLoopSound touch only channels 1 and 2.
				player.clip = mSoundDictionary[soundName];
				player.loop = false;
				player.mute = (soundSetting > 0 ? true : false);
				player.Play();
			}
			else
			{
				Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
        } 
	}

	/// <summary>
	/// 使用先前的AudioSource播放
	/// </summary>
	/// <param name="soundName"></param>
	public void PlaySound(string soundName)
	{
        // Uses the same setting check as the overload above: nonzero skips everything.
        int soundSetting = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        if (soundSetting == 0)
        {
			// Picks a channel. An idle channel 1 takes the clip; otherwise channel 2 takes it and
			// cuts off whatever it held, looping or not. Example: A starts on 1 and B on 2; C then
			// arrives while both play and replaces B, while A continues.
			if (mSoundDictionary.ContainsKey(soundName))
			{
				//最多同时播放两个声音
				if (!mAudioSourcesArray[1].isPlaying)
				{
					mAudioSourcesArray[1].clip = mSoundDictionary[soundName];
					mAudioSourcesArray[1].loop = false;
					mAudioSourcesArray[1].mute = (soundSetting > 0 ? true : false);
					mAudioSourcesArray[1].Play();
				}
				else
				{
					mAudioSourcesArray[2].clip = mSoundDictionary[soundName];
					mAudioSourcesArray[2].loop = false;
                    mAudioSourcesArray[2].mute = (soundSetting > 0 ? true : false);
					mAudioSourcesArray[2].Play();
				}
			}
			else
			{
				Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
        } 
	}

	/// <summary>
	///通过名字来指定停止的声音，不超过两个声音同时播放
	/// </summary>
	public void StopSound(string soundName)
	{
		// Matches by clip reference, not by name. Each effect channel is stopped and cleared only
		// if it is playing exactly the clip now stored under soundName. An unknown name does
		// nothing, and the loop flags and PlayCount are left unchanged.
		if (mSoundDictionary.ContainsKey(soundName))
		{
			//最多同时播放两个声音
			if (mAudioSourcesArray[1].isPlaying && mAudioSourcesArray[1].clip == mSoundDictionary[soundName])
			{
				mAudioSourcesArray[1].Stop();
				mAudioSourcesArray[1].clip = null;
			}

			if (mAudioSourcesArray[2].isPlaying && mAudioSourcesArray[2].clip == mSoundDictionary[soundName])
			{
				mAudioSourcesArray[2].Stop();
				mAudioSourcesArray[2].clip = null;
			}
		}
	}


    //-----------------------------loop

    /// <summary>
    /// 循环播放声音
    /// </summary>
    /// <param name="type"></param>
    public void PlaySoundLoop<T>(T type)
	{
        // Goes through the same enum-name lookup as PlaySound<T>, and an unmapped value is
        // ignored.
        string typeName = type.ToString();
        if (mSoundNameDictionaryByTypeFromAB.ContainsKey(typeName))
        {
            PlaySoundLoop(mSoundNameDictionaryByTypeFromAB[typeName]);
        }
	}
	/// <summary>
	/// 使用先前的AudioSource——Loop播放
	/// </summary>
    public void PlaySoundLoop(string soundName)
    {
        int soundSetting = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND, 0);
        if (soundSetting == 0)
        {
			// Chooses a channel the same way as PlaySound, but sets loop and raises PlayCount by
			// one on either channel. Example: two loops started while channel 1 is busy both land
			// on channel 2, the second replaces the first, and PlayCount still rises by 2.
			if (mSoundDictionary.ContainsKey(soundName))
			{
				//最多同时播放两个声音
				if (!mAudioSourcesArray[1].isPlaying)
				{
					mAudioSourcesArray[1].clip = mSoundDictionary[soundName];
                    mAudioSourcesArray[1].loop = true;
                    mAudioSourcesArray[1].mute = (soundSetting > 0 ? true : false);
					mAudioSourcesArray[1].Play();
					PlayCount++;
				}
				else
				{
					mAudioSourcesArray[2].clip = mSoundDictionary[soundName];
					mAudioSourcesArray[2].loop = true;
                    mAudioSourcesArray[2].mute = (soundSetting > 0 ? true : false);
					mAudioSourcesArray[2].Play();
					PlayCount++;
				}
			}
			else
			{
				Debug.LogError("soundName : " + soundName + " is not exist !!!");
			}
        } 
    }
	/// <summary>
	/// 通过类型来指定停止的声音
	/// </summary>
	public void StopSound<T>(T type)
    {
        // Resolves the member name and then stops by clip reference through StopSound(string), so
        // the loop count is not changed.
        string typeName = type.ToString();
        if (mSoundNameDictionaryByTypeFromAB.ContainsKey(typeName))
        {
            StopSound(mSoundNameDictionaryByTypeFromAB[typeName]);
        }
    }
	/// <summary>
	/// 停止所有音效
	/// </summary>
	public void StopSound()
	{

		// This clears loop as well, so StopLoopSound will not treat these channels as looping
		// afterwards. PlayCount is reset here too.
		PlayCount = 0;
		// Stopping and clearing both channels leaves them idle, so the next PlaySound or
		// PlaySoundLoop lands on channel 1.
		mAudioSourcesArray[1].Stop();
		mAudioSourcesArray[1].clip = null;
		mAudioSourcesArray[1].loop = false;

		mAudioSourcesArray[2].Stop();
		mAudioSourcesArray[2].clip = null;
		mAudioSourcesArray[2].loop = false;
	}

	/// <summary>
	/// Decrements the counter and acts only when it reaches zero or below. It then stops and clears
	/// each effect channel that still has loop set, leaving one-shot effects playing. Example:
	/// after two PlaySoundLoop calls the count is 2; the first call here leaves it at 1 and stops
	/// nothing, and the second brings it to 0 and stops both loops.
	/// </summary>
	public void StopLoopSound()
	{
		PlayCount--;
		if (PlayCount <= 0)
		{
			if (mAudioSourcesArray[1].loop)
			{
				mAudioSourcesArray[1].Stop();
				mAudioSourcesArray[1].clip = null;
				mAudioSourcesArray[1].loop = false;
			}

			if (mAudioSourcesArray[2].loop)
			{
				mAudioSourcesArray[2].Stop();
				mAudioSourcesArray[2].clip = null;
				mAudioSourcesArray[2].loop = false;
			}
			// Calling with a count of 0 drives it to -1, which still enters this branch. Setting
			// it back to 0 means the next PlaySoundLoop counts from 1 again.
			PlayCount = 0;
		}
	}

    //切换声音
    public void ChangeTheBgmButNotTheStatus<T>(T type)
    {
        // Resolves the enum member name through the generic loader's mapping. An unmapped value
        // changes nothing.
        string typeName = type.ToString();
        if (mSoundNameDictionaryByTypeFromAB.ContainsKey(typeName))
        {
            ChangeTheBgmButNotTheStatus(mSoundNameDictionaryByTypeFromAB[typeName]);
        }
    }

    /// <summary>
    /// 只切换声音，不切换该声音是否正在播放的状态
    /// </summary>
    /// <param name="bgName"></param>
    public void ChangeTheBgmButNotTheStatus(string bgName)
    {
        // Empty names and names missing from the table return without a log, unlike PlayBG.
        if (string.IsNullOrEmpty(bgName))
        {
            return;
        }

        if (!mSoundDictionary.ContainsKey(bgName))
        {
            return;
        }

        // When the same clip reference is already set, nothing changes, including the playing or
        // paused state.
        if (mAudioSourcesArray[0].clip != mSoundDictionary[bgName])
        {
            // The play state is captured before the swap, because Play below always starts the new
            // clip.
            bool isPlaying = mAudioSourcesArray[0].isPlaying;
            int musicSetting = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC, 0);
            mAudioSourcesArray[0].clip = mSoundDictionary[bgName];
            mAudioSourcesArray[0].loop = true;
            mAudioSourcesArray[0].mute = (musicSetting == 0 ? false : true);
            mAudioSourcesArray[0].Play();

            // If music was not playing before, Play followed by Pause leaves the new clip loaded
            // at its start but paused, and UnPauseBG starts it later. If music was playing,
            // UnPause after Play changes nothing further.
            if (isPlaying)
            {
                mAudioSourcesArray[0].UnPause();
            }
            else
            {
                mAudioSourcesArray[0].Pause();
            }

        }
        else
        {
        }

    }
}
