/*
 * Maps a reel probability table to protobuf-net so that stored bytes load into typed rows.
 * CashCove_ReelProbability holds the rows in mSzDataList under field 1, and each row has nine
 * optional fields: three probability floats, three int symbols and three same-symbol floats.
 * Fields match by number, not by name or declaration order, and both types implement IExtensible,
 * so fields with numbers they don't declare are kept instead of dropped.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the CashCove_ReelProbability table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CashCove_ReelProbabilityItem")]
    public class CashCove_ReelProbabilityItem : IExtensible
    {
        private float _mProbability0;
        /// <summary>
        /// A float with DataFormat.Default is written as a fixed 32-bit value: tag (1 &lt;&lt; 3) |
        /// 5 = 13, then four bytes. Because IsRequired is false and the default is 0, a value of 0
        /// is not written and an absent field reads back as 0, so zero and missing can't be told
        /// apart.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mProbability0", DataFormat = DataFormat.Default)]
        [DefaultValue(default(float))]
        public float mProbability0
        {
            get { return _mProbability0; }
            set { _mProbability0 = value; }
        }

        private float _mProbability1;
        [ProtoMember(2, IsRequired = false, Name = @"mProbability1", DataFormat = DataFormat.Default)]
        [DefaultValue(default(float))]
        public float mProbability1
        {
            get { return _mProbability1; }
            set { _mProbability1 = value; }
        }

        private float _mProbability2;
        [ProtoMember(3, IsRequired = false, Name = @"mProbability2", DataFormat = DataFormat.Default)]
        [DefaultValue(default(float))]
        public float mProbability2
        {
            get { return _mProbability2; }
            set { _mProbability2 = value; }
        }

        private int _mFakeSymbol0;
        /// <summary>
        /// TwosComplement writes a plain varint with tag (4 &lt;&lt; 3) | 0 = 32. A value of 300
        /// takes two bytes, but any negative value is sign-extended to 64 bits and takes ten.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"mFakeSymbol0", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFakeSymbol0
        {
            get { return _mFakeSymbol0; }
            set { _mFakeSymbol0 = value; }
        }

        private int _mFakeSymbol1;
        [ProtoMember(5, IsRequired = false, Name = @"mFakeSymbol1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFakeSymbol1
        {
            get { return _mFakeSymbol1; }
            set { _mFakeSymbol1 = value; }
        }

        private int _mFakeSymbol2;
        [ProtoMember(6, IsRequired = false, Name = @"mFakeSymbol2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFakeSymbol2
        {
            get { return _mFakeSymbol2; }
            set { _mFakeSymbol2 = value; }
        }

        private float _mThreeSameSymbol;
        [ProtoMember(7, IsRequired = false, Name = @"mThreeSameSymbol", DataFormat = DataFormat.Default)]
        [DefaultValue(default(float))]
        public float mThreeSameSymbol
        {
            get { return _mThreeSameSymbol; }
            set { _mThreeSameSymbol = value; }
        }

        private float _mTwoSameSymbol;
        [ProtoMember(8, IsRequired = false, Name = @"mTwoSameSymbol", DataFormat = DataFormat.Default)]
        [DefaultValue(default(float))]
        public float mTwoSameSymbol
        {
            get { return _mTwoSameSymbol; }
            set { _mTwoSameSymbol = value; }
        }

        private float _mFourSameSymbol;
        /// <summary>
        /// Number 9 gives tag (9 &lt;&lt; 3) | 5 = 77. Renumbering it would send existing data into
        /// the extension object instead of this property.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"mFourSameSymbol", DataFormat = DataFormat.Default)]
        [DefaultValue(default(float))]
        public float mFourSameSymbol
        {
            get { return _mFourSameSymbol; }
            set { _mFourSameSymbol = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CashCove_ReelProbability")]
    public class CashCove_ReelProbability : IExtensible
    {
        private readonly List<CashCove_ReelProbabilityItem> _mSzDataList = new List<CashCove_ReelProbabilityItem>();

        /// <summary>
        /// There is no setter, so protobuf-net adds each decoded row to this list. Merging into a
        /// reused object appends rows instead of replacing them.
        /// </summary>
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<CashCove_ReelProbabilityItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
