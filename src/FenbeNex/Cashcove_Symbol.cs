/*
 * Maps a symbol table of three optional strings per row to protobuf-net, with the rows held in
 * mSzDataList under field 1. Data matches by field number, and unknown fields are kept in the
 * extension store.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Cashcove_Symbol table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Cashcove_SymbolItem")]
    public class Cashcove_SymbolItem : IExtensible
    {
        private string _mShorthand = string.Empty;
        /// <summary>
        /// Each string is written as UTF-8 with a length prefix: tag (1 &lt;&lt; 3) | 2 = 10, then
        /// the byte count, then the bytes. The backing field starts non-null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mShorthand", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mShorthand
        {
            get { return _mShorthand; }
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

        private string _mSymbols = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"mSymbols", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mSymbols
        {
            get { return _mSymbols; }
            set { _mSymbols = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Cashcove_Symbol")]
    public class Cashcove_Symbol : IExtensible
    {
        private readonly List<Cashcove_SymbolItem> _mSzDataList = new List<Cashcove_SymbolItem>();

        /// <summary>
        /// The rows are added to this read-only list, so merging into a reused object appends rows.
        /// </summary>
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Cashcove_SymbolItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
