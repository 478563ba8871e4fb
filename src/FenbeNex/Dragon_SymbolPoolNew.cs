/*
 * Defines the Dragon_SymbolPoolNew table as protobuf-net contracts. Its rows have the same shape
 * as Dragon_SymbolPool's: ten TwosComplement integers under tags 1 to 10, split into main-reel and
 * free-reel columns, and a string under tag 11. Because the wire format carries tags but not type
 * names, bytes from either pool table deserialize into the other. The wrapper's list under tag 1
 * holds the rows in stored order, and unknown tags go to each class's extension object.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Dragon_SymbolPoolNew table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Dragon_SymbolPoolNewItem")]
    public class Dragon_SymbolPoolNewItem : IExtensible
    {
        /// <summary>
        /// The value is written as an unsigned-style varint. 127 fits in one byte, 128 needs two,
        /// and any negative value needs ten. Zero is omitted because it equals the declared
        /// default.
        /// </summary>
        private int _mMainReel1;
        [ProtoMember(1, IsRequired = false, Name = @"mMainReel1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mMainReel1
        {
            get { return _mMainReel1; }
            // A missing tag 1 on read leaves 0, so an absent column cannot be told apart from a
            // stored zero.
            set { _mMainReel1 = value; }
        }

        private int _mMainReel2;
        [ProtoMember(2, IsRequired = false, Name = @"mMainReel2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mMainReel2
        {
            get { return _mMainReel2; }
            set { _mMainReel2 = value; }
        }

        private int _mMainReel3;
        [ProtoMember(3, IsRequired = false, Name = @"mMainReel3", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mMainReel3
        {
            get { return _mMainReel3; }
            set { _mMainReel3 = value; }
        }

        private int _mMainReel4;
        [ProtoMember(4, IsRequired = false, Name = @"mMainReel4", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mMainReel4
        {
            get { return _mMainReel4; }
            set { _mMainReel4 = value; }
        }

        private int _mMainReel5;
        [ProtoMember(5, IsRequired = false, Name = @"mMainReel5", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mMainReel5
        {
            get { return _mMainReel5; }
            set { _mMainReel5 = value; }
        }

        /// <summary>
        /// Tags 6 to 10 cover the free-reel columns, mirroring tags 1 to 5 for the main reels.
        /// </summary>
        private int _mFreeReel1;
        [ProtoMember(6, IsRequired = false, Name = @"mFreeReel1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFreeReel1
        {
            get { return _mFreeReel1; }
            set { _mFreeReel1 = value; }
        }

        private int _mFreeReel2;
        [ProtoMember(7, IsRequired = false, Name = @"mFreeReel2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFreeReel2
        {
            get { return _mFreeReel2; }
            set { _mFreeReel2 = value; }
        }

        private int _mFreeReel3;
        [ProtoMember(8, IsRequired = false, Name = @"mFreeReel3", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFreeReel3
        {
            get { return _mFreeReel3; }
            set { _mFreeReel3 = value; }
        }

        private int _mFreeReel4;
        [ProtoMember(9, IsRequired = false, Name = @"mFreeReel4", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFreeReel4
        {
            get { return _mFreeReel4; }
            set { _mFreeReel4 = value; }
        }

        private int _mFreeReel5;
        [ProtoMember(10, IsRequired = false, Name = @"mFreeReel5", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mFreeReel5
        {
            get { return _mFreeReel5; }
            set { _mFreeReel5 = value; }
        }

        /// <summary>
        /// A string under tag 11 whose default is "". Empty or null values are left off the wire
        /// and read back as "".
        /// </summary>
        private string _mSymbol = string.Empty;
        [ProtoMember(11, IsRequired = false, Name = @"mSymbol", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mSymbol
        {
            get { return _mSymbol; }
            set { _mSymbol = value; }
        }

        /// <summary>
        /// Holds fields with unknown tags so they are written back on the next serialization. It is
        /// created only on demand.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Dragon_SymbolPoolNew")]
    public class Dragon_SymbolPoolNew : IExtensible
    {
        /// <summary>
        /// There is no setter, so protobuf-net adds to this instance's list. Reading twice into the
        /// same object doubles the rows.
        /// </summary>
        private readonly List<Dragon_SymbolPoolNewItem> _mSzDataList = new List<Dragon_SymbolPoolNewItem>();

        /// <summary>
        /// One tag-1 entry per row, in list order. Zero rows produce no bytes.
        /// </summary>
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Dragon_SymbolPoolNewItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
