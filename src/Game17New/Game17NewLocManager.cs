/*
 * Loads five data tables through the GameRes singleton in Init and serves lookups over them:
 * localized text, sound names, symbol rows, the symbol pool and reel probabilities. Init must run
 * before any getter, because until then every list is empty. With empty lists GetSymbol and
 * GetReelProbability return null, GetSoundName returns "xx" and GetText returns an empty string.
 * Symbol, sound and reel rows are read by position, so an enum or int value is used directly as a
 * list index. Language rows are instead searched by their mID.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game17New
{
    /// <summary>
    ///  ロケーション言語取り扱うマネージャー
    /// </summary>
    class Game17NewLocManager : LocManagerBase
    {
        /// <summary>
        /// Language rows are matched on mID rather than position, so the list order does not matter
        /// for GetText.
        /// </summary>
        List<FenbeNex.Language_FIVEDRAGONNEWItem> mLangaugeDic = new List<FenbeNex.Language_FIVEDRAGONNEWItem>();

        /// <summary>
        /// Sound rows are indexed by position, so the sound type passed to GetSoundName must equal
        /// the row's place in the loaded table.
        /// </summary>
        List<FenbeNex.Sound_FiveDragonNewItem> mSoundDic = new List<FenbeNex.Sound_FiveDragonNewItem>();

        /// <summary>
        /// Symbol rows are indexed by the numeric value of enDragon_SymbolNew, so table order must
        /// follow that enum.
        /// </summary>
        List<FenbeNex.Dragon_SymbolNewItem> mSymbolDic = new List<FenbeNex.Dragon_SymbolNewItem>();

        List<FenbeNex.Dragon_SymbolPoolNewItem> mSymbolPoolDic = new List<FenbeNex.Dragon_SymbolPoolNewItem>();

        /// <summary>
        /// Reel probability rows are indexed by the numeric value of enDragon_ReelProbabilityNew.
        /// </summary>
        List<FenbeNex.Dragon_ReelProbabilityNewItem> m_ReelProbilityDic = new List<FenbeNex.Dragon_ReelProbabilityNewItem>();

        internal override GameConfig.enGameName GetGameName()
        {
            return GameConfig.enGameName.FiveDragonNew;
        }

        internal override void Init()
        {
            // Each table is first loaded by resource name and then fetched by its item type, and
            // each field is replaced with what GetData returns.
            LMMonoSingleton<GameRes>.GetInstance().LoadData<FenbeNex.Language_FIVEDRAGONNEW, FenbeNex.Language_FIVEDRAGONNEWItem>("Language_fivedragonnew", false, false);
            mLangaugeDic = LMMonoSingleton<GameRes>.GetInstance().GetData<FenbeNex.Language_FIVEDRAGONNEWItem>();

            LMMonoSingleton<GameRes>.GetInstance().LoadData<FenbeNex.Sound_FiveDragonNew, FenbeNex.Sound_FiveDragonNewItem>("5DragonNewSound", false, false);
            mSoundDic = LMMonoSingleton<GameRes>.GetInstance().GetData<FenbeNex.Sound_FiveDragonNewItem>();

            LMMonoSingleton<GameRes>.GetInstance().LoadData<FenbeNex.Dragon_SymbolNew, FenbeNex.Dragon_SymbolNewItem>("DragonNewSymbols", false, false);
            mSymbolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<FenbeNex.Dragon_SymbolNewItem>();

            LMMonoSingleton<GameRes>.GetInstance().LoadData<FenbeNex.Dragon_SymbolPoolNew, FenbeNex.Dragon_SymbolPoolNewItem>("DragonNewSymbolPool", false, false);
            mSymbolPoolDic = LMMonoSingleton<GameRes>.GetInstance().GetData<FenbeNex.Dragon_SymbolPoolNewItem>();

            LMMonoSingleton<GameRes>.GetInstance().LoadData<FenbeNex.Dragon_ReelProbabilityNew, FenbeNex.Dragon_ReelProbabilityNewItem>("DragonNewReelProbability", false, false);
            m_ReelProbilityDic = LMMonoSingleton<GameRes>.GetInstance().GetData<FenbeNex.Dragon_ReelProbabilityNewItem>();
        }

        public int GetSymbolCount()
        {
            return mSymbolDic.Count;
        }
    
        public string[] GetSymbol(enDragon_SymbolNew symbolType)
        {
            int symbolIdx = (int) symbolType;
            // Only the upper bound is checked: with 10 symbol rows, value 9 returns a row and
            // value 10 returns null.
            if(symbolIdx < mSymbolDic.Count)
            {
                // Callers read the result by position: index 0 is the shorthand, 1 to 2 are the
                // icon and jackpot sprites, 3 to 7 are the five colored dragon entries, and 8 is
                // mSymbols.
                return new string[9]{
                    mSymbolDic[(int)symbolType].mShorthand,
                    mSymbolDic[(int)symbolType].mIconSprite,
                    mSymbolDic[(int)symbolType].mIconJackpot,
                    mSymbolDic[(int)symbolType].mDragonWhite,
                    mSymbolDic[(int)symbolType].mDragonRed,
                    mSymbolDic[(int)symbolType].mDragonBlack,
                    mSymbolDic[(int)symbolType].mDragonBlue,
                    mSymbolDic[(int)symbolType].mDragonYellow,
                    mSymbolDic[(int)symbolType].mSymbols
                };
            }   
            
            return null;
        }

        public string[] GetBothIcon()
        {
            // Element i holds the shorthand of symbol row i, so the array lines up with
            // enDragon_SymbolNew values.
            string[] bothIcon = new string[mSymbolDic.Count];
            for(int i = 0; i < bothIcon.Length; i++)
            {
                bothIcon[i] = mSymbolDic[i].mShorthand;
            }

            return bothIcon;
        }

        public FenbeNex.Dragon_SymbolPoolNewItem[] GetBothPool()
        {
            // ToArray hands back a new array, so resizing or reordering it does not change the
            // stored list.
            return mSymbolPoolDic.ToArray();
        }
        public FenbeNex.Dragon_ReelProbabilityNewItem GetReelProbability(enDragon_ReelProbabilityNew reelProbability)
        {
            int index = (int)reelProbability;
            if (index < m_ReelProbilityDic.Count)
            {
                return m_ReelProbilityDic[index];
            }
            return null;
        }

        internal override string GetSoundName(int soundType)
        {
            // An out-of-range type returns the literal "xx" instead of throwing.
            if( soundType < mSoundDic.Count)
            {
                return mSoundDic[soundType].mSoundName;
            }
            
            return "xx";
        }


        internal override string GetText(int type, enLocalization localization)
        {
            // This is a linear search, and when two rows share an mID the first one wins.
            int foundItemIndex = mLangaugeDic.FindIndex(
                x => x.mID == type
            );

            if (foundItemIndex != -1)
            {
                // Only English, Thai and the KEY_IN language are handled. Any other value falls
                // through to the empty string, as does an ID that is not found.
                switch (localization)
                {
                    case enLocalization.KEY_EN:
                        return mLangaugeDic[foundItemIndex].enValue;
                    case enLocalization.KEY_TH:
                        return mLangaugeDic[foundItemIndex].thValue;
                    case enLocalization.KEY_IN:
                        return mLangaugeDic[foundItemIndex].inValue;
                    default:
                        break;
                }
            }

            return string.Empty;
        }
    }
}
