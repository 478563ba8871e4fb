/*
 * Loads the text and sound tables for many games into memory once, then answers lookups in the
 * language picked in the UI. Init asks GameRes to load each table by its resource name and keeps
 * the list that GetData returns. It then builds mLocDic from the localization rows. Init has to
 * run before any GetText, GetSoundName or symbol call; until then those calls only see the empty
 * lists set up by the field initializers. Text lookups find a row by its mID and take its en, th
 * or in column according to GetLanguage. Sound, symbol and reel lookups use the enum value
 * directly as a list position, and LocManagerBase subclasses registered in _otherLocManager answer
 * the generic and game-ID lookups.
 */
using System;
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;

/// <summary>
/// Keeps every loaded table as instance fields, so all callers share whatever lists the most recent
/// Init call stored.
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
    {
    private enum enLanguagePack
        {
        General,
        Domino,
        SevenPoker,
        BanderDaDu,
    }

    /// <summary>
    /// Keyed by each localization row's mID cast to enLocalization and filled at the end of Init;
    /// GetAllLanguageList reads it.
    /// </summary>
    private Dictionary<enLocalization, LocalizationItem> mLocDic = new Dictionary<enLocalization, LocalizationItem>();
    /// <summary>
    /// The Language lists are searched by each row's mID, so row order in these tables does not
    /// matter to GetText.
    /// </summary>
    private List<LanguageItem> mLanguageDic = new List<LanguageItem>();                 //General
    private List<Language_DominoItem> mLanguageDominoDic = new List<Language_DominoItem>();         //Domino
    /// <summary>
    /// The Sound lists are indexed by position: an enum value of 3 reads the fourth row, so the row
    /// order of each sound table has to match its enum's order.
    /// </summary>
    private List<DominoSoundItem> mDominoSoundDic = new List<DominoSoundItem>();            //Domino
    private List<Language_7PokerItem> mLanguage7PokerDic = new List<Language_7PokerItem>();         //7Poker
    private List<Sound_SevenPokerItem> mSevenSoundDic = new List<Sound_SevenPokerItem>();            //7Poker
    private List<Language_CasinoRouletteItem> mLanguageCasinoRouletteDic = new List<Language_CasinoRouletteItem>();         //Roulette
    private List<Sound_RouletteItem> mRouletteSoundDic = new List<Sound_RouletteItem>();            //Roulette
    private List<Language_OGLOKItem> mLanguageOGLOKDic = new List<Language_OGLOKItem>(); 
    private List<Sound_OGLOKItem> mOGLOKSoundDic = new List<Sound_OGLOKItem>();    

    private List<Language_SICBOItem> mLanguageSICBODic = new List<Language_SICBOItem>();
    private List<Sound_SICBOItem> mSICBOSoundDic = new List<Sound_SICBOItem>();

    private List<Language_BanderDaDuItem> mLanguageBanderDaDuDic = new List<Language_BanderDaDuItem>();         //BanderDaDu
    private List<Sound_BanderDaDuItem> mBanderDaDuSoundDic = new List<Sound_BanderDaDuItem>();            //BanderDaDu
    private List<Language_BanderQItem> mLanguageBanderQDic = new List<Language_BanderQItem>();         //BanderDaDu
    private List<Sound_BanderQItem> mBanderQSoundDic = new List<Sound_BanderQItem>();            //BanderDaDu
    private List<Language_BanderADuQItem> mLanguageBanderADuQDic = new List<Language_BanderADuQItem>();         //BanderDaDu
    private List<Sound_BanderADuQItem> mBanderADuQSoundDic = new List<Sound_BanderADuQItem>();            //BanderDaDu
    private List<Language_WelmeTorItem> mLanguageWelmeTorDic = new List<Language_WelmeTorItem>();         //BanderDaDu
    private List<Sound_WelmeTorItem> mWelmeTorSoundDic = new List<Sound_WelmeTorItem>();            //BanderDaDu


    private List<Language_Big2Item> mLanguageBig2Dic = new List<Language_Big2Item>();         //Big2
    private List<Sound_BigTwoItem> mBig2SoundDic = new List<Sound_BigTwoItem>();            //Big2


    private List<Language_5PokerItem> mLanguage5PokerDic = new List<Language_5PokerItem>();         //5Poker
    private List<Sound_FivePokerItem> m5PokerSoundDic = new List<Sound_FivePokerItem>();    

    private List<Language_LotteryItem> mLanguageLotteryDic = new List<Language_LotteryItem>();         //lottery
    private List<Sound_LotteryItem> mLotterySoundDic = new List<Sound_LotteryItem>();            //lottery

    /// <summary>
    /// Dragon and CashCove symbol and reel lists are also read by position, using the matching enum
    /// value as the index.
    /// </summary>
    private List<Dragon_SymbolItem> mDragonSymbolDic = new List<Dragon_SymbolItem>();
    private List<Dragon_ReelProbabilityItem> mDragonReelDic = new List<Dragon_ReelProbabilityItem>();
    /// <summary>
    /// GetBothDragonPool hands this list out whole as an array instead of looking up single rows.
    /// </summary>
    private List<Dragon_SymbolPoolItem> mDragonSymbolPoolDic = new List<Dragon_SymbolPoolItem>();
    private List<Sound_FiveDragonItem> mDragonSoundDic = new List<Sound_FiveDragonItem>(); 
    private List<Language_FIVEDRAGONItem> mLanguageDragonDic = new List<Language_FIVEDRAGONItem>();

    private List<Cashcove_SymbolItem> mCashCoveSymbolDic = new List<Cashcove_SymbolItem>();
    private List<CashCove_ReelProbabilityItem> mCashCoveReelDic = new List<CashCove_ReelProbabilityItem>();
    private List<CashCove_SymbolPoolItem> mCashCoveSymbolPoolDic = new List<CashCove_SymbolPoolItem>();
    private List<Sound_CashCoveItem> mCashCoveSoundDic = new List<Sound_CashCoveItem>(); 
    private List<Language_CASHCOVEItem> mLanguageCashcoveDic = new List<Language_CASHCOVEItem>();

    private List<Sound_SuperDragonItem> mSuperdragonSoundDic = new List<Sound_SuperDragonItem>(); 
    private List<Language_SUPERDRAGONItem> mLanguageSuperdragonDic = new List<Language_SUPERDRAGONItem>();

    private List<Sound_SDDeluxeItem> mSDDeluxeSoundDic = new List<Sound_SDDeluxeItem>(); 
    private List<Language_SDDELUXEItem> mLanguageSDDeluxeDic = new List<Language_SDDELUXEItem>();


    private List<Sound_BirdsPartyItem> mBirdPartySoundDic = new List<Sound_BirdsPartyItem>(); 
    private List<Language_BirdsPartyItem> mLanguageBirdPartyDic = new List<Language_BirdsPartyItem>();


    private List<Sound_NostrumGemsItem> mNostrumGemsDic = new List<Sound_NostrumGemsItem>();

    /// <summary>
    /// Read by GetNostrumGemsReelProbability with a plain int index rather than an enum.
    /// </summary>
    private List<NostrumGems_ReelProbabilityItem> mNostrumGemsSymbolDic = new List<NostrumGems_ReelProbabilityItem>();

    /// <summary>
    /// Each table follows the same two steps: LoadData with the table and item types and a resource
    /// name, then GetData by item type. The field takes whatever GetData returns, so the
    /// initializer's empty list only lasts until this point.
    /// </summary>
    public void Init()
        {
        // The result is not stored here; the localization rows are read back with GetData at the
        // end of Init, after all the other tables.
        LMMonoSingleton<GameRes>.GetInstance().LoadData<Localization, LocalizationItem>("Localization", false, false);

        // The general table backs GetText(enLanguage); every game-specific table below is loaded
        // the same way under its own resource name.
        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language, LanguageItem>("language", false, false);
        mLanguageDic = LMMonoSingleton<GameRes>.GetInstance().GetData<LanguageItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_Domino, Language_DominoItem>("language_domino", false, false);
        mLanguageDominoDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_DominoItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<DominoSound, DominoSoundItem>("Domino99Sound", false, false);
        mDominoSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<DominoSoundItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_7Poker, Language_7PokerItem>("language_7poker", false, false);
        mLanguage7PokerDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_7PokerItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_SevenPoker, Sound_SevenPokerItem>("7pokerSound", false, false);
        mSevenSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_SevenPokerItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_CasinoRoulette, Language_CasinoRouletteItem>("Language_casinoroulette", false, false);
        mLanguageCasinoRouletteDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_CasinoRouletteItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_Roulette, Sound_RouletteItem>("RouletteSound", false, false);
        mRouletteSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_RouletteItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_OGLOK, Language_OGLOKItem>("Language_oglok", false, false);
        mLanguageOGLOKDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_OGLOKItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_OGLOK, Sound_OGLOKItem>("OGLOKSound", false, false);
        mOGLOKSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_OGLOKItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_SICBO, Language_SICBOItem>("Language_sicbo", false, false);
        mLanguageSICBODic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_SICBOItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_SICBO, Sound_SICBOItem>("SICBOSound", false, false);
        mSICBOSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_SICBOItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_BanderDaDu, Language_BanderDaDuItem>("Language_BanderDaDu", false, false);
        mLanguageBanderDaDuDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_BanderDaDuItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_BanderDaDu, Sound_BanderDaDuItem>("BanderDaDuSound", false, false);
        mBanderDaDuSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_BanderDaDuItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_BanderQ, Language_BanderQItem>("Language_BanderQ", false, false);
        mLanguageBanderQDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_BanderQItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_BanderQ, Sound_BanderQItem>("BanderQSound", false, false);
        mBanderQSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_BanderQItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_BanderADuQ, Language_BanderADuQItem>("Language_BanderADuQ", false, false);
        mLanguageBanderADuQDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_BanderADuQItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_BanderADuQ, Sound_BanderADuQItem>("BanderADuQSound", false, false);
        mBanderADuQSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_BanderADuQItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_WelmeTor, Language_WelmeTorItem>("Language_WelmeTor", false, false);
        mLanguageWelmeTorDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_WelmeTorItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_WelmeTor, Sound_WelmeTorItem>("WelmeTorSound", false, false);
        mWelmeTorSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_WelmeTorItem>();


        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_Big2, Language_Big2Item>("Language_Big2", false, false);
        mLanguageBig2Dic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_Big2Item>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_BigTwo, Sound_BigTwoItem>("BigTwoSound", false, false);
        mBig2SoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_BigTwoItem>();


        // Dragon symbol, reel and pool tables feed GetDragonSymbol, GetDraonBothIcon,
        // GetDragonReelProbability and GetBothDragonPool.
        LMMonoSingleton<GameRes>.GetInstance().LoadData<Dragon_Symbol, Dragon_SymbolItem>("DragonSymbols", false, false);
        mDragonSymbolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Dragon_SymbolItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Dragon_ReelProbability, Dragon_ReelProbabilityItem>("DragonReelProbability", false, false);
        mDragonReelDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Dragon_ReelProbabilityItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Dragon_SymbolPool, Dragon_SymbolPoolItem>("DragonSymbolPool", false, false);
        mDragonSymbolPoolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Dragon_SymbolPoolItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_FiveDragon, Sound_FiveDragonItem>("5DragonSound", false, false);
        mDragonSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_FiveDragonItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_FIVEDRAGON, Language_FIVEDRAGONItem>("Language_fivedragon", false, false);
        mLanguageDragonDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_FIVEDRAGONItem>();

        // CashCove tables load in the same way; the symbol and reel lists feed GetCashCoveSymbol,
        // GetCashCoveBothIcon and GetCashCoveReelProbability.
        LMMonoSingleton<GameRes>.GetInstance().LoadData<Cashcove_Symbol, Cashcove_SymbolItem>("CashCoveSymbols", false, false);
        mCashCoveSymbolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Cashcove_SymbolItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<CashCove_ReelProbability, CashCove_ReelProbabilityItem>("CashCoveReelProbability", false, false);
        mCashCoveReelDic = LMMonoSingleton<GameRes>.GetInstance().GetData<CashCove_ReelProbabilityItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<CashCove_SymbolPool, CashCove_SymbolPoolItem>("CashCoveSymbolPool", false, false);
        mCashCoveSymbolPoolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<CashCove_SymbolPoolItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_CASHCOVE, Language_CASHCOVEItem>("Language_cashcove", false, false);
        mLanguageCashcoveDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_CASHCOVEItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_CashCove, Sound_CashCoveItem>("CashCoveSound", false, false);
        mCashCoveSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_CashCoveItem>();


        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_SDDELUXE, Language_SDDELUXEItem>("Language_sddeluxe", false, false);
        mLanguageSDDeluxeDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_SDDELUXEItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_SDDeluxe, Sound_SDDeluxeItem>("SDDeluxeSound", false, false);
        mSDDeluxeSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_SDDeluxeItem>(); 

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_SUPERDRAGON, Language_SUPERDRAGONItem>("Language_superdragon", false, false);
        mLanguageSuperdragonDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_SUPERDRAGONItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_SuperDragon, Sound_SuperDragonItem>("SuperDragonSound", false, false);
        mSuperdragonSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_SuperDragonItem>(); 

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_BirdsParty, Sound_BirdsPartyItem>("BirdsPartySound", false, false);
        mBirdPartySoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_BirdsPartyItem>(); 

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_BirdsParty, Language_BirdsPartyItem>("Language_birdsparty", false, false);
        mLanguageBirdPartyDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_BirdsPartyItem>();



        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_FivePoker, Sound_FivePokerItem>("5pokerSound", false, false);
        m5PokerSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_FivePokerItem>(); 

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_5Poker, Language_5PokerItem>("Language_5Poker", false, false);
        mLanguage5PokerDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_5PokerItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Language_Lottery, Language_LotteryItem>("Language_Lottery", false, false);
        mLanguageLotteryDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Language_LotteryItem>();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_Lottery, Sound_LotteryItem>("LotterySound", false, false);
        mLotterySoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_LotteryItem>();

        // The NostrumGems reel table goes into mNostrumGemsSymbolDic despite that field's name,
        // and GetNostrumGemsReelProbability reads it.
        LMMonoSingleton<GameRes>.GetInstance().LoadData<NostrumGems_ReelProbability, NostrumGems_ReelProbabilityItem>("NostrumGemsProbability", false, false);
        mNostrumGemsSymbolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<NostrumGems_ReelProbabilityItem>();
        LMMonoSingleton<GameRes>.GetInstance().LoadData<Sound_NostrumGems, Sound_NostrumGemsItem>("NostrumGemsSound", false, false);
        mNostrumGemsDic = LMMonoSingleton<GameRes>.GetInstance().GetData<Sound_NostrumGemsItem>(); 

        // A null result skips the loop and leaves mLocDic empty, so GetAllLanguageList then
        // returns an empty list.
        List<LocalizationItem> locList = LMMonoSingleton<GameRes>.GetInstance().GetData<LocalizationItem>();
        if (locList != null)
            {
            for (int i = 0; i < locList.Count; i++)
                {
                // Assignment through the indexer overwrites instead of throwing, so when two rows
                // share an mID the later row wins. For example, rows with mID 1 at positions 0 and
                // 4 leave position 4 in the dictionary.
                mLocDic[(enLocalization)locList[i].mID] = locList[i];
                }
            }

        }

    /// <summary>
    /// Returns a new list built from the dictionary's values, so a caller can add or remove entries
    /// without changing mLocDic.
    /// </summary>
    public List<LocalizationItem> GetAllLanguageList()
        {
        List<LocalizationItem> tempList = new List<LocalizationItem>(mLocDic.Values);
        return tempList;
        }

    /// <summary>
    /// Scans the general table from the start and stops at the first row whose mID equals the enum
    /// value, so a duplicated mID always resolves to its first row. It returns null when no row
    /// matches. An empty list simply runs no iterations, which is why there is no Count check here.
    /// </summary>
    public string GetText(enLanguage type)
        {
        string strText = null;
        // The language is read again on every call, so text follows the dropdown as soon as it
        // changes, with no cache to clear.
        enLocalization enLanguage = GetLanguage();
        if (mLanguageDic != null)
            {
            for (int i = 0; i < mLanguageDic.Count; i++)
                {
                if (mLanguageDic[i].mID == (int)type)
                    {
                    if (enLanguage == enLocalization.KEY_EN)
                        {
                        strText = mLanguageDic[i].enValue;
                        }
                    else if (enLanguage == enLocalization.KEY_TH)
                        {
                        strText = mLanguageDic[i].thValue;
                        }
                    else if(enLanguage == enLocalization.KEY_IN)
                    {
                        strText = mLanguageDic[i].inValue;
                    }

                    // Breaks after the first match even when the language matched none of the
                    // three keys, so later rows with the same mID are never considered.
                    break;
                    }
                }
            }

        return strText;
        }

    /// <summary>
    /// Matches on the row's mID, not its position: an enum value of 5 returns the row whose mID is
    /// 5, wherever it sits in the list. FindIndex returns the first match, and both a null or empty
    /// table and a missing mID end in null.
    /// </summary>
    public string GetText(enLanguage_Domino type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageDominoDic != null && mLanguageDominoDic.Count != 0)
            {
            int i = mLanguageDominoDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                case enLocalization.KEY_EN:
                    return mLanguageDominoDic[i].enValue;
                case enLocalization.KEY_TH:
                    return mLanguageDominoDic[i].thValue;
                case enLocalization.KEY_IN:
                    return mLanguageDominoDic[i].inValue;

                        // GetLanguage only ever returns the three keys above, so this branch is
                        // not reached through it; it falls through to the null return.
                        default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same lookup as the Domino overload, over the 7Poker language table.
    /// </summary>
    public string GetText(enLanguage_7Poker type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguage7PokerDic != null && mLanguage7PokerDic.Count != 0)
            {
            int i = mLanguage7PokerDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguage7PokerDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguage7PokerDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguage7PokerDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup and column choice, over the roulette language table.
    /// </summary>
    public string GetText(enLanguage_CasinoRoulette type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageCasinoRouletteDic != null && mLanguageCasinoRouletteDic.Count != 0)
            {
            int i = mLanguageCasinoRouletteDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageCasinoRouletteDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageCasinoRouletteDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageCasinoRouletteDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup, over the OGLOK language table; a missing row returns null.
    /// </summary>
    public string GetText(enLanguage_OGLOK type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageOGLOKDic != null && mLanguageOGLOKDic.Count != 0)
        {
            int i = mLanguageOGLOKDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageOGLOKDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageOGLOKDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageOGLOKDic[i].inValue;

                    default:
                        break;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same mID lookup, over the SICBO language table.
    /// </summary>
    public string GetText(enLanguage_SICBO type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageSICBODic != null && mLanguageSICBODic.Count != 0)
        {
            int i = mLanguageSICBODic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageSICBODic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageSICBODic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageSICBODic[i].inValue;

                    default:
                        break;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same mID lookup, over the BanderDaDu language table.
    /// </summary>
    public string GetText(enLanguage_BanderDaDu type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageBanderDaDuDic != null && mLanguageBanderDaDuDic.Count != 0)
            {
            int i = mLanguageBanderDaDuDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageBanderDaDuDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageBanderDaDuDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageBanderDaDuDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup, over the BanderQ language table.
    /// </summary>
    public string GetText(enLanguage_BanderQ type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageBanderQDic != null && mLanguageBanderQDic.Count != 0)
            {
            int i = mLanguageBanderQDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageBanderQDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageBanderQDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageBanderQDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup, over the BanderADuQ language table.
    /// </summary>
    public string GetText(enLanguage_BanderADuQ type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageBanderADuQDic != null && mLanguageBanderADuQDic.Count != 0)
            {
            int i = mLanguageBanderADuQDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageBanderADuQDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageBanderADuQDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageBanderADuQDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup, over the WelmeTor language table.
    /// </summary>
    public string GetText(enLanguage_WelmeTor type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageWelmeTorDic != null && mLanguageWelmeTorDic.Count != 0)
            {
            int i = mLanguageWelmeTorDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageWelmeTorDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageWelmeTorDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageWelmeTorDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup, over the Big2 language table.
    /// </summary>
    public string GetText(enLanguage_Big2 type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageBig2Dic != null && mLanguageBig2Dic.Count != 0)
            {
            int i = mLanguageBig2Dic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageBig2Dic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageBig2Dic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageBig2Dic[i].inValue;

                    default:
                        break;
                    }
                }
            }
        return null;
        }

    /// <summary>
    /// Same mID lookup, over the five-dragon language table.
    /// </summary>
    public string GetText(enLanguage_FIVEDRAGON type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageDragonDic != null && mLanguageDragonDic.Count != 0)
        {
            int i = mLanguageDragonDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageDragonDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageDragonDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageDragonDic[i].inValue;

                    default:
                        break;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same mID lookup, over the CashCove language table.
    /// </summary>
    public string GetText(enLanguage_CASHCOVE type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageCashcoveDic != null && mLanguageCashcoveDic.Count != 0)
        {
            int i = mLanguageCashcoveDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageCashcoveDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageCashcoveDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageCashcoveDic[i].inValue;

                    default:
                        break;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same mID lookup, over the SDDeluxe language table.
    /// </summary>
    public string GetText(enLanguage_SDDELUXE type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageSDDeluxeDic != null && mLanguageSDDeluxeDic.Count != 0)
        {
            int i = mLanguageSDDeluxeDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageSDDeluxeDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageSDDeluxeDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageSDDeluxeDic[i].inValue;

                    default:
                        break;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same mID lookup, over the SuperDragon language table.
    /// </summary>
    public string GetText(enLanguage_SUPERDRAGON type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageSuperdragonDic != null && mLanguageSuperdragonDic.Count != 0)
        {
            int i = mLanguageSuperdragonDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageSuperdragonDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageSuperdragonDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageSuperdragonDic[i].inValue;

                    default:
                        break;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same mID lookup, over the BirdsParty language table.
    /// </summary>
    public string GetText(enLanguage_BirdsParty type)
    {
        enLocalization enLanguage = GetLanguage();
        if (mLanguageBirdPartyDic != null && mLanguageBirdPartyDic.Count != 0)
        {
            int i = mLanguageBirdPartyDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
            {
                switch (enLanguage)
                {
                    case enLocalization.KEY_EN:
                        return mLanguageBirdPartyDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageBirdPartyDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageBirdPartyDic[i].inValue;

                    default:
                        break;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Maps the dropdown's language name to a column key and falls back to English for any other
    /// name. Equals is called on the returned name, so UIDropDown.GetLanguageName must return a
    /// non-null string here.
    /// </summary>
    public enLocalization GetLanguage()
        {
        enLocalization enLanguage = enLocalization.KEY_EN;
        string strName = UIDropDown.GetLanguageName();
        // string.Equals compares ordinally and is case sensitive, so "th" or " TH" falls through
        // to KEY_EN.
        if (strName.Equals("TH"))
            enLanguage = enLocalization.KEY_TH;
        else if (strName.Equals("IN"))
            enLanguage = enLocalization.KEY_IN;
        else
            enLanguage = enLocalization.KEY_EN;

        return enLanguage;
        }

    /// <summary>
    /// Same mID lookup, over the 5Poker language table.
    /// </summary>
    public string GetText(enLanguage_5Poker type)
        {
        enLocalization enLanguage = GetLanguage();
        if (mLanguage5PokerDic != null && mLanguage5PokerDic.Count != 0)
            {
            int i = mLanguage5PokerDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguage5PokerDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguage5PokerDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguage5PokerDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Same mID lookup, over the Lottery language table.
    /// </summary>
    public string GetText(enLanguage_Lottery type)
        {

        enLocalization enLanguage = GetLanguage();
        if (mLanguageLotteryDic != null && mLanguageLotteryDic.Count != 0)
            {
            int i = mLanguageLotteryDic.FindIndex(x => x.mID == (int)type);

            if (i != -1)
                {
                switch (enLanguage)
                    {
                    case enLocalization.KEY_EN:
                        return mLanguageLotteryDic[i].enValue;
                    case enLocalization.KEY_TH:
                        return mLanguageLotteryDic[i].thValue;
                    case enLocalization.KEY_IN:
                        return mLanguageLotteryDic[i].inValue;

                    default:
                        break;
                    }
                }
            }

        return null;
        }

    /// <summary>
    /// Uses the enum value as the row index and returns "xx" when it is at or past the end. For
    /// example, with 4 rows a value of 3 reads the last row, while 4 returns "xx".
    /// </summary>
    public string GetSoundName(enDominoSound soundType)
        {
        if ((int)soundType >= mDominoSoundDic.Count)
            return "xx";
        return mDominoSoundDic[(int)soundType].mSoundName;
        }

    public string GetSoundName(enSound_SevenPoker soundType)
        {
        if ((int)soundType >= mSevenSoundDic.Count)
            return "xx";
        return mSevenSoundDic[(int)soundType].mSoundName;
        }

    public string GetSoundName(enSound_Roulette soundType)
        {
        if ((int)soundType >= mRouletteSoundDic.Count)
            return "xx";
        return mRouletteSoundDic[(int)soundType].mSoundName;
        }

    /// <summary>
    /// Same bounds rule as the Domino sound lookup, but this one writes a Debug.Log line on both
    /// the miss path and the hit path.
    /// </summary>
    public string GetSoundName(enSound_OGLOK soundType)
    {
        if ((int)soundType >= mOGLOKSoundDic.Count)
        {
            Debug.Log("oglo sound name is have no" + soundType.ToString());
            return "xx";
        }
        Debug.Log("oglo sound name is " + mOGLOKSoundDic[(int)soundType].mSoundName);
        return mOGLOKSoundDic[(int)soundType].mSoundName;
    }

    /// <summary>
    /// Only a successful lookup is logged; an out-of-range value returns "xx" silently.
    /// </summary>
    public string GetSoundName(enSound_SICBO soundType)
    {
        if ((int)soundType >= mSICBOSoundDic.Count)
        {
            return "xx";
        }
        Debug.Log("sicbo sound name is " + mSICBOSoundDic[(int)soundType].mSoundName);
        return mSICBOSoundDic[(int)soundType].mSoundName;
    }

    /// <summary>
    /// Same position-based lookup and "xx" fallback, over the BanderDaDu sound table.
    /// </summary>
    public string GetSoundName(enSound_BanderDaDu soundType)
        {
        if ((int)soundType >= mBanderDaDuSoundDic.Count)
            return "xx";
        return mBanderDaDuSoundDic[(int)soundType].mSoundName;
        }

    public string GetSoundName(enSound_BanderQ soundType)
        {
        if ((int)soundType >= mBanderQSoundDic.Count)
            return "xx";
        return mBanderQSoundDic[(int)soundType].mSoundName;
        }

    public string GetSoundName(enSound_BanderADuQ soundType)
        {
        if ((int)soundType >= mBanderADuQSoundDic.Count)
            return "xx";
        return mBanderADuQSoundDic[(int)soundType].mSoundName;
        }

    public string GetSoundName(enSound_WelmeTor soundType)
        {
        if ((int)soundType >= mWelmeTorSoundDic.Count)
            return "xx";
        return mWelmeTorSoundDic[(int)soundType].mSoundName;
        }

    /// <summary>
    /// Same position-based lookup, over the Big2 sound table.
    /// </summary>
    public string GetSoundName(enSound_BigTwo soundType)
        {
        if ((int)soundType >= mBig2SoundDic.Count)
            return "xx";
        return mBig2SoundDic[(int)soundType].mSoundName;
        }

    /// <summary>
    /// Same rule, over the five-dragon sound table; this overload and the other internal ones are
    /// only callable from the same assembly.
    /// </summary>
    internal string GetSoundName(enSound_FiveDragon soundType)
    {
        if ((int)soundType >= mDragonSoundDic.Count)
            return "xx";
        return mDragonSoundDic[(int)soundType].mSoundName;
    }

    internal string GetSoundName(enSound_CashCove soundType)
    {
        if ((int)soundType >= mCashCoveSoundDic.Count)
            return "xx";
        return mCashCoveSoundDic[(int)soundType].mSoundName;
    }

    internal string GetSoundName(enSound_SDDeluxe soundType)
    {
        if ((int)soundType >= mSDDeluxeSoundDic.Count)
            return "xx";
        return mSDDeluxeSoundDic[(int)soundType].mSoundName;
    }

    internal string GetSoundName(enSound_SuperDragon soundType)
    {
        if ((int)soundType >= mSuperdragonSoundDic.Count)
            return "xx";
        return mSuperdragonSoundDic[(int)soundType].mSoundName;
    }

    /// <summary>
    /// Same position-based lookup, over the 5Poker sound table.
    /// </summary>
    public string GetSoundName(enSound_FivePoker soundType)
        {
        if ((int)soundType >= m5PokerSoundDic.Count)
            return "xx";
        return m5PokerSoundDic[(int)soundType].mSoundName;
        }

    public string GetSoundName(enSound_Lottery soundType)
        {
        if ((int)soundType >= mLotterySoundDic.Count)
            return "xx";
        return mLotterySoundDic[(int)soundType].mSoundName;
        }

    internal string GetSoundName(enSound_BirdsParty soundType)
    {
        if ((int)soundType >= mBirdPartySoundDic.Count)
            return "xx";
        return mBirdPartySoundDic[(int)soundType].mSoundName;
    }

    /// <summary>
    /// Same position-based lookup and "xx" fallback, over the NostrumGems sound table.
    /// </summary>
    public string GetSoundName(enSound_NostrumGems soundType)
    {
        if ((int)soundType >= mNostrumGemsDic.Count)
            return "xx";
        return mNostrumGemsDic[(int)soundType].mSoundName;
    }

    /// <summary>
    /// Asks each registered LocManagerBase for its game name and forwards soundVal to the first one
    /// that matches. It returns "xx" when nothing is registered for that game, so a game's manager
    /// has to go through Init&lt;T&gt; or GetGameLocmanager&lt;T&gt; first. If several registered
    /// managers report the same game, dictionary enumeration order decides which one answers.
    /// </summary>
    internal string GetSoundNameByGameID(GameConfig.enGameName gameId, int soundVal)
        {
        foreach (KeyValuePair<string, LocManagerBase> locmanager in _otherLocManager)
            {
            if (locmanager.Value.GetGameName() == gameId)
                return locmanager.Value.GetSoundName(soundVal);
            }

        return "xx";
        }

    /// <summary>
    /// Returns the nine columns of one symbol row in a fixed order: shorthand, icon sprite, jackpot
    /// icon, the five dragon colour fields, then symbols. Callers rely on those slot positions. It
    /// returns null when the enum value is at or past the row count.
    /// </summary>
    public string[] GetDragonSymbol(enDragon_Symbol symbolType)
    {
        if ((int)symbolType >= mDragonSymbolDic.Count)
            return null;
        string[] strs = new string[9];

        strs[0] = mDragonSymbolDic[(int)symbolType].mShorthand;
        strs[1] = mDragonSymbolDic[(int)symbolType].mIconSprite;
        strs[2] = mDragonSymbolDic[(int)symbolType].mIconJackpot;
        strs[3] = mDragonSymbolDic[(int)symbolType].mDragonWhite;
        strs[4] = mDragonSymbolDic[(int)symbolType].mDragonRed;
        strs[5] = mDragonSymbolDic[(int)symbolType].mDragonBlack;
        strs[6] = mDragonSymbolDic[(int)symbolType].mDragonBlue;
        strs[7] = mDragonSymbolDic[(int)symbolType].mDragonYellow;
        strs[8] = mDragonSymbolDic[(int)symbolType].mSymbols;

        return strs;
    }

    /// <summary>
    /// Collects each row's shorthand in table order, so slot i lines up with enDragon_Symbol value
    /// i; an empty table gives an empty array.
    /// </summary>
    public string[] GetDraonBothIcon()
    {
        string[] strs = new string[mDragonSymbolDic.Count];
        for (int i = 0; i < strs.Length; i++)
        {
            strs[i] = mDragonSymbolDic[i].mShorthand;
        }
        return strs;
    }

    /// <summary>
    /// Row count of the dragon symbol table, which is 0 before Init.
    /// </summary>
    public int GetDragonSymbolCount()
        {
        return mDragonSymbolDic.Count;
        }

    /// <summary>
    /// Row count of the CashCove symbol table, which is 0 before Init.
    /// </summary>
    public int GetCashCoveSymbolCount()
    {
        return mCashCoveSymbolDic.Count;
    }

    /// <summary>
    /// Returns three columns in a fixed order (shorthand, icon sprite, symbols), or null when the
    /// enum value is at or past the row count.
    /// </summary>
    public string[] GetCashCoveSymbol(enCashcove_Symbol symbolType)
    {
        if ((int)symbolType >= mCashCoveSymbolDic.Count)
            return null;
        string[] strs = new string[3];

        strs[0] = mCashCoveSymbolDic[(int)symbolType].mShorthand;
        strs[1] = mCashCoveSymbolDic[(int)symbolType].mIconSprite;
        strs[2] = mCashCoveSymbolDic[(int)symbolType].mSymbols;

        return strs;
    }

    /// <summary>
    /// Shorthand of each CashCove symbol row in table order; slot i corresponds to row i.
    /// </summary>
    public string[] GetCashCoveBothIcon()
    {
        string[] strs = new string[mCashCoveSymbolDic.Count];
        for (int i = 0; i < strs.Length; i++)
        {
            strs[i] = mCashCoveSymbolDic[i].mShorthand;
        }
        return strs;
    }

    /// <summary>
    /// Returns the row at the enum's position, or null when that position is past the end.
    /// </summary>
    public CashCove_ReelProbabilityItem GetCashCoveReelProbability(enCashCove_ReelProbability reelProbability)
    {
        if ((int)reelProbability >= mCashCoveReelDic.Count)
            return null;
        return mCashCoveReelDic[(int)reelProbability];
    }

    /// <summary>
    /// Position-based, like the CashCove reel lookup; returns null past the end.
    /// </summary>
    public FenbeNex.Dragon_ReelProbabilityItem GetDragonReelProbability(enDragon_ReelProbability reelProbability)
        {
        if ((int)reelProbability >= mDragonReelDic.Count)
            return null;
        return mDragonReelDic[(int)reelProbability];
        }

    /// <summary>
    /// ToArray builds a new array, so replacing slots in it leaves mDragonSymbolPoolDic unchanged.
    /// </summary>
    public FenbeNex.Dragon_SymbolPoolItem[] GetBothDragonPool()
    {           
        return mDragonSymbolPoolDic.ToArray();
        }

    /// <summary>
    /// The int is used directly as the index and returns null only when it is at or past the row
    /// count.
    /// </summary>
    public NostrumGems_ReelProbabilityItem GetNostrumGemsReelProbability(int reelProbability)
    {
        if (reelProbability >= mNostrumGemsSymbolDic.Count)
            return null;
        return mNostrumGemsSymbolDic[reelProbability];
    }


    //私有逻辑
    private Dictionary<string, LocManagerBase> _otherLocManager = new Dictionary<string, LocManagerBase>();
    /// <summary>
    /// Registers one instance per LocManagerBase subclass in _otherLocManager, keyed by the type's
    /// short Name, so two subclasses with the same name in different namespaces would share one
    /// key. A second call for an already registered type does nothing.
    /// </summary>
    internal void Init<T>() where T : LocManagerBase
        {
        string classname = typeof(T).Name;
        if (!_otherLocManager.ContainsKey(classname))
            {
            // Activator.CreateInstance needs a public parameterless constructor on T. Because Init
            // runs before Add, an exception in Init leaves nothing registered.
            T t = (T)Activator.CreateInstance(typeof(T));
            t.Init();
            _otherLocManager.Add(classname, t);
            }
        }

    /// <summary>
    /// Only removes the dictionary entry and calls nothing on the removed instance; a later
    /// Init&lt;T&gt; or GetGameLocmanager&lt;T&gt; creates a fresh one.
    /// </summary>
    internal void Release<T>() where T : LocManagerBase
    {
        string classname = typeof(T).Name;
        if (_otherLocManager.ContainsKey(classname))
        {
            _otherLocManager.Remove(classname);
        }
    }
    /// <summary>
    /// Creates and registers the manager on first request, so unlike GetText&lt;T&gt; and
    /// GetSound&lt;T&gt; this call never finds the entry missing.
    /// </summary>
    internal T GetGameLocmanager<T>() where T : LocManagerBase
        {
        string classname = typeof(T).Name;
        if (!_otherLocManager.ContainsKey(classname))
            Init<T>();
        return (T)_otherLocManager[classname];
        }

    /// <summary>
    /// Forwards the id and the current GetLanguage result to the registered manager. It returns
    /// string.Empty rather than null when T is not registered, since it does not create one.
    /// </summary>
    internal string GetText<T>(int type) where T : LocManagerBase
        {
        string classname = typeof(T).Name;
        return _otherLocManager.ContainsKey(classname) ? _otherLocManager[classname].GetText(type, GetLanguage()) : string.Empty;
        }
    /// <summary>
    /// Like GetText&lt;T&gt;, this does not register T: an unregistered type yields string.Empty,
    /// not the "xx" that the enum-based GetSoundName overloads return.
    /// </summary>
    internal string GetSound<T>(int type) where T : LocManagerBase
        {
        string classname = typeof(T).Name;
        return _otherLocManager.ContainsKey(classname) ? _otherLocManager[classname].GetSoundName(type) : string.Empty;
        }

    }
