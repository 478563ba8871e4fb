/*
 * Defines the Dragon_SymbolNew table as protobuf-net contracts. Dragon_SymbolNew wraps a list of
 * Dragon_SymbolNewItem rows with nine string columns under tags 1 to 9. The tags and types match
 * those in Dragon_Symbol.cs, and protobuf bytes carry no type names, so data written from one
 * table reads into the other unchanged. Fields with undeclared tags are kept in each class's
 * extension object.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Dragon_SymbolNew table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Dragon_SymbolNewItem")]
    public class Dragon_SymbolNewItem : IExtensible
    {
        /// <summary>
        /// The empty-string initializer is what an absent tag 1 reads back as. Because
        /// DefaultValue("") matches it, writing "" emits no bytes for this field.
        /// </summary>
        private string _mShorthand = string.Empty;
        [ProtoMember(1, IsRequired = false, Name = @"mShorthand", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mShorthand
        {
            get { return _mShorthand; }
            // A null assigned here is skipped on write, so it comes back as "" after
            // serialization.
            set { _mShorthand = value; }
        }

        private string _mIconSprite = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = @"mIconSprite", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mIconSprite
        {
            get { return _mIconSprite; }
            set { _mIconSprite = value; }
        }

        private string _mIconJackpot = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"mIconJackpot", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mIconJackpot
        {
            get { return _mIconJackpot; }
            set { _mIconJackpot = value; }
        }

        private string _mDragonWhite = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = @"mDragonWhite", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mDragonWhite
        {
            get { return _mDragonWhite; }
            set { _mDragonWhite = value; }
        }

        private string _mDragonRed = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = @"mDragonRed", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mDragonRed
        {
            get { return _mDragonRed; }
            set { _mDragonRed = value; }
        }

        private string _mDragonBlack = string.Empty;
        [ProtoMember(6, IsRequired = false, Name = @"mDragonBlack", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mDragonBlack
        {
            get { return _mDragonBlack; }
            set { _mDragonBlack = value; }
        }

        private string _mDragonBlue = string.Empty;
        [ProtoMember(7, IsRequired = false, Name = @"mDragonBlue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mDragonBlue
        {
            get { return _mDragonBlue; }
            set { _mDragonBlue = value; }
        }

        private string _mDragonYellow = string.Empty;
        [ProtoMember(8, IsRequired = false, Name = @"mDragonYellow", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mDragonYellow
        {
            get { return _mDragonYellow; }
            set { _mDragonYellow = value; }
        }

        /// <summary>
        /// Tags 1 to 9 must stay as they are. A renumbered tag would read stored data into a
        /// different property or into the extension object.
        /// </summary>
        private string _mSymbols = string.Empty;
        [ProtoMember(9, IsRequired = false, Name = @"mSymbols", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mSymbols
        {
            get { return _mSymbols; }
            set { _mSymbols = value; }
        }

        /// <summary>
        /// Lazily created store for unknown tags. Extensible.GetExtensionObject fills it only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Dragon_SymbolNew")]
    public class Dragon_SymbolNew : IExtensible
    {
        /// <summary>
        /// There is no setter, so deserialization adds to this existing list instead of assigning a
        /// new one. Reading into a non-empty instance appends after the current rows.
        /// </summary>
        private readonly List<Dragon_SymbolNewItem> _mSzDataList = new List<Dragon_SymbolNewItem>();

        /// <summary>
        /// Every row becomes a separate tag-1 entry in list order. Rows read back in the order they
        /// were written.
        /// </summary>
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Dragon_SymbolNewItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
