/*
 * Defines protobuf-net data contracts for per-game sound tables. For each game, a record type
 * holds one sound entry: an integer ID plus description, name and remarks strings. A matching
 * container type holds the ordered list of those records as repeated field 1. Reading a table's
 * bytes fills the container's list with one record per encoded entry, in stored order, and writing
 * goes the other way. Every record type uses the same four tag numbers, so the wire layout is
 * identical across games and only the contract names differ. Each type keeps an extension object
 * so that fields it does not declare survive a read-then-write round trip.
 */
namespace FenbeNex
{
    using System.Collections.Generic;
    using ProtoBuf;
    
    #region 五龙 Sound表

    /// <summary>
    /// One sound entry. protobuf-net maps tags 1 to 4 onto the four properties below. The contract
    /// Name only matters for schema generation, not for the binary encoding, so renaming the class
    /// keeps existing data readable, while changing a tag number does not.
    /// </summary>
    [ProtoContract(Name = "Sound_FiveDragonItem")]
    [System.Serializable]
    public class Sound_FiveDragonItem : IExtensible
    {
        /// <summary>
        /// protobuf-net creates a blank instance through a parameterless constructor before filling
        /// members, so a constructor with parameters has to be added beside this one rather than
        /// replace it.
        /// </summary>
        public Sound_FiveDragonItem() {}

        /// <summary>
        /// Starts at 0, which is also the declared default, so a record whose ID is absent from the
        /// data reads back with ID 0.
        /// </summary>
        private int _mSoundID;
        /// <summary>
        /// TwosComplement writes the int as a plain varint. ID 5 becomes key byte 0x08 ((1 &lt;&lt;
        /// 3) | 0) followed by 0x05, two bytes in all, while a negative ID is sign-extended to ten
        /// value bytes. Because 0 equals the DefaultValue, an ID of 0 is not written at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        /// <summary>
        /// The empty-string initializer matches the DefaultValue below. An empty description is
        /// skipped when writing, so on reading it has to come back as empty, and this initializer
        /// is what supplies that value.
        /// </summary>
        private string _mSoundDescription = string.Empty;
        /// <summary>
        /// Strings go out length-prefixed as UTF-8 under wire type 2, so tag 2 is keyed by (2
        /// &lt;&lt; 3) | 2 = 0x12. A three-byte description therefore takes one key byte, one
        /// length byte and three data bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        /// <summary>
        /// An empty name is not written and reads back as string.Empty. A null assigned through the
        /// setter is likewise not written, so it also reads back as empty rather than null.
        /// </summary>
        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        /// <summary>
        /// Tag 4 follows the same default pairing, so changing either the initializer or the
        /// DefaultValue alone would make an omitted remark read back as something other than what
        /// was written.
        /// </summary>
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        /// <summary>
        /// Holds fields from the data whose tags are not 1 to 4. It is written back out on
        /// serialization, so data passed through this type keeps fields the type does not declare.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Passes the backing field by ref so the helper can create it lazily. With createIfMissing
        /// false it can return null, leaving records that carry only known fields without extension
        /// storage.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Root of this table: deserializing a whole sound table yields one instance whose list holds
    /// the records in the order they were encoded.
    /// </summary>
    [ProtoContract(Name = "Sound_FiveDragon")]
    [System.Serializable]
    public class Sound_FiveDragon : IExtensible
    {
        public Sound_FiveDragon() { }

        /// <summary>
        /// Readonly and exposed without a setter, so protobuf-net adds each decoded record to this
        /// existing list instead of assigning a new one. Deserializing into an instance that
        /// already holds records appends to them rather than replacing them.
        /// </summary>
        private readonly List<Sound_FiveDragonItem> _mSzDataList = new List<Sound_FiveDragonItem>();
        /// <summary>
        /// Repeated field 1 of embedded messages: each record is written as key 0x0A ((1 &lt;&lt;
        /// 3) | 2), then a length, then the record bytes. An empty list writes nothing and reads
        /// back as an empty list, never null, because the field is initialized here.
        /// </summary>
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_FiveDragonItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        /// <summary>
        /// Keeps unknown top-level fields of the table, separate from the per-record extension
        /// objects.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 五花 Sound表

    /// <summary>
    /// Same four-tag layout as Sound_FiveDragonItem. Bytes written from one record type decode into
    /// the other, because only tags and wire types are matched, not contract names.
    /// </summary>
    [ProtoContract(Name = "Sound_FivePokerItem")]
    [System.Serializable]
    public class Sound_FivePokerItem : IExtensible
    {
        public Sound_FivePokerItem() { }

        /// <summary>
        /// Defaults to 0, and a 0 ID is never put on the wire, so 0 cannot be told apart from a
        /// missing ID after a round trip.
        /// </summary>
        private int _mSoundID;
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        /// <summary>
        /// Tag 3 is keyed by (3 &lt;&lt; 3) | 2 = 0x1A; an empty name produces no bytes at all.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        /// <summary>
        /// Lazily created storage for tags outside 1 to 4 found in this record's data.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container for Sound_FivePokerItem records; list order matches encoding order, and duplicate
    /// IDs are kept as separate entries.
    /// </summary>
    [ProtoContract(Name = "Sound_FivePoker")]
    [System.Serializable]
    public class Sound_FivePoker : IExtensible
    {
        public Sound_FivePoker() { }

        /// <summary>
        /// No setter, so callers fill or clear this list in place; replacing it with another list
        /// is not possible.
        /// </summary>
        private readonly List<Sound_FivePokerItem> _mSzDataList = new List<Sound_FivePokerItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_FivePokerItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 7扑克 Sound表

    /// <summary>
    /// Record for this table, with tags 1 to 4 carrying ID, description, name and remarks as in the
    /// other record types.
    /// </summary>
    [ProtoContract(Name = "Sound_SevenPokerItem")]
    [System.Serializable]
    public class Sound_SevenPokerItem : IExtensible
    {
        public Sound_SevenPokerItem() { }

        private int _mSoundID;
        /// <summary>
        /// Varint example: ID 300 is 0b1_0010_1100. It splits into low seven bits 0x2C, sent with
        /// the continuation bit as 0xAC, then 0x02, so with key byte 0x08 the field takes three
        /// bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table container; an encoded table with no records decodes to an instance with an empty list.
    /// </summary>
    [ProtoContract(Name = "Sound_SevenPoker")]
    [System.Serializable]
    public class Sound_SevenPoker : IExtensible
    {
        public Sound_SevenPoker() { }

        /// <summary>
        /// Decoded records are appended here one by one as each tag-1 entry is read.
        /// </summary>
        private readonly List<Sound_SevenPokerItem> _mSzDataList = new List<Sound_SevenPokerItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_SevenPokerItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 2-8打对Pro Sound表

    /// <summary>
    /// Record type keyed under the contract name Sound_BanderADuQItem. Its four tags match the
    /// other records', so its layout cannot be told apart on the wire.
    /// </summary>
    [ProtoContract(Name = "Sound_BanderADuQItem")]
    [System.Serializable]
    public class Sound_BanderADuQItem : IExtensible
    {
        public Sound_BanderADuQItem() { }

        private int _mSoundID;
        /// <summary>
        /// IsRequired false lets this member be omitted. A missing ID does not fail reading; it
        /// leaves the initializer's 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        /// <summary>
        /// Remarks, tag 4 (key byte 0x22); an empty string is skipped on write and restored from
        /// the initializer on read.
        /// </summary>
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds all Sound_BanderADuQItem records of one table in stored order.
    /// </summary>
    [ProtoContract(Name = "Sound_BanderADuQ")]
    [System.Serializable]
    public class Sound_BanderADuQ : IExtensible
    {
        public Sound_BanderADuQ() { }

        /// <summary>
        /// Being readonly, this list lives as long as the instance; reading a second table into the
        /// same instance adds its records after the first table's.
        /// </summary>
        private readonly List<Sound_BanderADuQItem> _mSzDataList = new List<Sound_BanderADuQItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_BanderADuQItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 2-8打对 Sound表

    /// <summary>
    /// Record for this table; the same four members and tags as the other record types.
    /// </summary>
    [ProtoContract(Name = "Sound_BanderDaDuItem")]
    [System.Serializable]
    public class Sound_BanderDaDuItem : IExtensible
    {
        public Sound_BanderDaDuItem() { }

        private int _mSoundID;
        /// <summary>
        /// A negative ID is still accepted, but it costs ten value bytes on the wire under
        /// TwosComplement.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Container whose single member is repeated field 1 of Sound_BanderDaDuItem records.
    /// </summary>
    [ProtoContract(Name = "Sound_BanderDaDu")]
    [System.Serializable]
    public class Sound_BanderDaDu : IExtensible
    {
        public Sound_BanderDaDu() { }

        /// <summary>
        /// Items are stored as references; adding the same record object twice writes it twice and
        /// reads back as two distinct objects.
        /// </summary>
        private readonly List<Sound_BanderDaDuItem> _mSzDataList = new List<Sound_BanderDaDuItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_BanderDaDuItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 二人斗地主 Sound表

    /// <summary>
    /// Record for this table, tags 1 to 4 as above.
    /// </summary>
    [ProtoContract(Name = "Sound_BanderQItem")]
    [System.Serializable]
    public class Sound_BanderQItem : IExtensible
    {
        public Sound_BanderQItem() { }

        private int _mSoundID;
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        /// <summary>
        /// Description under tag 2. Any UTF-8 text is preserved byte for byte, and the length
        /// prefix grows to two bytes once the encoded text exceeds 127 bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table root for Sound_BanderQItem records.
    /// </summary>
    [ProtoContract(Name = "Sound_BanderQ")]
    [System.Serializable]
    public class Sound_BanderQ : IExtensible
    {
        public Sound_BanderQ() { }

        /// <summary>
        /// Filled by protobuf-net through this getter during reading; callers may also add to it
        /// directly before writing.
        /// </summary>
        private readonly List<Sound_BanderQItem> _mSzDataList = new List<Sound_BanderQItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_BanderQItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 森皇传奇 Sound表

    /// <summary>
    /// Record for this table, with the shared four-tag layout.
    /// </summary>
    [ProtoContract(Name = "Sound_WelmeTorItem")]
    [System.Serializable]
    public class Sound_WelmeTorItem : IExtensible
    {
        public Sound_WelmeTorItem() { }

        private int _mSoundID;
        /// <summary>
        /// Tag 1 with wire type 0; a wire type other than varint under tag 1 in the data would not
        /// decode into this int member.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table root for Sound_WelmeTorItem records.
    /// </summary>
    [ProtoContract(Name = "Sound_WelmeTor")]
    [System.Serializable]
    public class Sound_WelmeTor : IExtensible
    {
        public Sound_WelmeTor() { }

        /// <summary>
        /// Never null, so code that reads a table can iterate this list without a null check.
        /// </summary>
        private readonly List<Sound_WelmeTorItem> _mSzDataList = new List<Sound_WelmeTorItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_WelmeTorItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 斗地主 Sound表

    /// <summary>
    /// Record for this table, with the shared four-tag layout.
    /// </summary>
    [ProtoContract(Name = "Sound_BigTwoItem")]
    [System.Serializable]
    public class Sound_BigTwoItem : IExtensible
    {
        public Sound_BigTwoItem() { }

        private int _mSoundID;
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        /// <summary>
        /// Name under tag 3; values equal to the empty default are dropped on write, and any other
        /// value is written as given.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table root for Sound_BigTwoItem records.
    /// </summary>
    [ProtoContract(Name = "Sound_BigTwo")]
    [System.Serializable]
    public class Sound_BigTwo : IExtensible
    {
        public Sound_BigTwo() { }

        /// <summary>
        /// Holds records in the order they appear in the data; nothing here sorts them or removes
        /// duplicate IDs.
        /// </summary>
        private readonly List<Sound_BigTwoItem> _mSzDataList = new List<Sound_BigTwoItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_BigTwoItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 活宝宝 Sound表

    /// <summary>
    /// Record for this table, with the shared four-tag layout.
    /// </summary>
    [ProtoContract(Name = "Sound_BirdsPartyItem")]
    [System.Serializable]
    public class Sound_BirdsPartyItem : IExtensible
    {
        public Sound_BirdsPartyItem() { }

        private int _mSoundID;
        /// <summary>
        /// The ID is stored as given; nothing in this type checks for uniqueness or range.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table root for Sound_BirdsPartyItem records.
    /// </summary>
    [ProtoContract(Name = "Sound_BirdsParty")]
    [System.Serializable]
    public class Sound_BirdsParty : IExtensible
    {
        public Sound_BirdsParty() { }

        /// <summary>
        /// Receives one Sound_BirdsPartyItem per encoded tag-1 entry.
        /// </summary>
        private readonly List<Sound_BirdsPartyItem> _mSzDataList = new List<Sound_BirdsPartyItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_BirdsPartyItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 百人掀偌 Sound表

    /// <summary>
    /// Record for this table, with the shared four-tag layout.
    /// </summary>
    [ProtoContract(Name = "Sound_CashCoveItem")]
    [System.Serializable]
    public class Sound_CashCoveItem : IExtensible
    {
        public Sound_CashCoveItem() { }

        private int _mSoundID;
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        /// <summary>
        /// Remarks under tag 4, restored from the empty initializer when absent from the data.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table root for Sound_CashCoveItem records.
    /// </summary>
    [ProtoContract(Name = "Sound_CashCove")]
    [System.Serializable]
    public class Sound_CashCove : IExtensible
    {
        public Sound_CashCove() { }

        /// <summary>
        /// An empty table writes zero bytes for this member and still reads back as an empty list.
        /// </summary>
        private readonly List<Sound_CashCoveItem> _mSzDataList = new List<Sound_CashCoveItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_CashCoveItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion

    #region 多米诺 Sound表

    /// <summary>
    /// Record for this table. Its contract and class names lack the Sound_ prefix used by the other
    /// types, but the wire layout under tags 1 to 4 is the same.
    /// </summary>
    [ProtoContract(Name = "DominoSoundItem")]
    [System.Serializable]
    public class DominoSoundItem : IExtensible
    {
        public DominoSoundItem() { }

        private int _mSoundID;
        /// <summary>
        /// An ID of 0 is omitted from the output, as with the other record types.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "mSoundID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int mSoundID
        {
            get { return _mSoundID; }
            set { _mSoundID = value; }
        }

        private string _mSoundDescription = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = "mSoundDescription", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundDescription
        {
            get { return _mSoundDescription; }
            set { _mSoundDescription = value; }
        }

        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "mSoundName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }
        private string _mRemarks = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "mRemarks", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string mRemarks
        {
            get { return _mRemarks; }
            set { _mRemarks = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Table root for DominoSoundItem records.
    /// </summary>
    [ProtoContract(Name = "DominoSound")]
    [System.Serializable]
    public class DominoSound : IExtensible
    {
        public DominoSound() { }

        /// <summary>
        /// Readonly list that is filled in place during reading and appended to if the instance is
        /// read into again.
        /// </summary>
        private readonly List<DominoSoundItem> _mSzDataList = new List<DominoSoundItem>();
        [ProtoMember(1, Name = "mSzDataList", DataFormat = DataFormat.Default)]
        public List<DominoSoundItem> mSzDataList
        {
            get { return _mSzDataList; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Creates this container's extension storage on demand for tags other than 1.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    #endregion
}
