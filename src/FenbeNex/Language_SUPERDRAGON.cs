/*
 * Defines the Language_SUPERDRAGON text table as protobuf-net contracts. Each row pairs an integer
 * mID with three strings under tags 3, 5 and 6. Tags 2 and 4 are not declared, so any data under
 * them is kept in the row's extension object and written back, not exposed as a property.
 * Language_SUPERDRAGON collects the rows in a list under tag 1.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Language_SUPERDRAGON table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Language_SUPERDRAGONItem")]
    public class Language_SUPERDRAGONItem : IExtensible
    {
        /// <summary>
        /// A TwosComplement varint whose default is 0. A row with mID 0 writes no tag 1, and a
        /// missing tag 1 reads back as 0.
        /// </summary>
        private int _mID;
        [ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }

        /// <summary>
        /// The tag numbers skip 2, so this field must stay on tag 3 to match stored rows. Its ""
        /// default means empty text is not written.
        /// </summary>
        private string _enValue = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }

        /// <summary>
        /// Tag 5 follows the undeclared tag 4. Empty or null text reads back as "".
        /// </summary>
        private string _thValue = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }

        private string _inValue = string.Empty;
        [ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }

        /// <summary>
        /// Receives the bytes of undeclared tags such as 2 and 4, so they round-trip unchanged.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Language_SUPERDRAGON")]
    public class Language_SUPERDRAGON : IExtensible
    {
        /// <summary>
        /// No setter, so decoded rows are appended to this list. Reading into a populated instance
        /// keeps the existing rows.
        /// </summary>
        private readonly List<Language_SUPERDRAGONItem> _mSzDataList = new List<Language_SUPERDRAGONItem>();

        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Language_SUPERDRAGONItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
