/*
 * Defines protobuf-net message contracts for tabular lookup data. Each class whose name ends in
 * Item is one row: its properties map to fixed field tags and it has an int key mID. Each matching
 * container class holds a single repeated field, tag 1, that lists those rows. Row shapes are game
 * and sound ints, an emoji name, or per-language strings in a six-column (cn, en, vi, th, in) or
 * four-column (en, th, in) layout. On the wire protobuf identifies fields only by tag number, so
 * renumbering a tag breaks data already written, while renaming a property does not. Every class
 * implements IExtensible, which lets protobuf-net keep fields with undeclared tags in a
 * per-instance extension object.
 */
namespace FenbeNex
{
	using System;
	using System.Collections.Generic;
	using ProtoBuf;




	/// <summary>
	/// Row with four int fields, tags 1 to 4, all optional. On reading, a missing field leaves the
	/// backing field at 0, and on writing a value of 0 matches the DefaultValue and is omitted.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ChatCommonItem")]
	public class ChatCommonItem : IExtensible
	{
		private int _mID;
		/// <summary>
		/// TwosComplement writes the int as a plain varint: mID = 1 costs a key byte plus one value
		/// byte, while any negative value is sign-extended and takes ten value bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private int _mGameID;
		/// <summary>
		/// Tag 2 sits in the same slot as mGameID in ChatEmojItem, so the two row types agree on
		/// tags 1, 2 and 4.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"mGameID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mGameID
		{
			get { return _mGameID; }
			set { _mGameID = value; }
		}
		private int _mLocID;
		[ProtoMember(3, IsRequired = false, Name = @"mLocID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mLocID
		{
			get { return _mLocID; }
			set { _mLocID = value; }
		}
		private int _mSoundID;
		/// <summary>
		/// Tag 4 matches mSoundID in ChatEmojItem. Tag 3 is where the two row types differ: an int
		/// here and a string there.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = @"mSoundID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mSoundID
		{
			get { return _mSoundID; }
			set { _mSoundID = value; }
		}
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing true. It then holds the
		/// raw bytes of any field whose tag this class does not declare, so those bytes can be
		/// written back out on the next serialize.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so callers only see it through IExtensible. It passes
		/// the field by ref so the helper can create the storage on first need and reuse it
		/// afterwards.
		/// </summary>
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for ChatCommonItem rows: a whole table is one message with the rows repeated under
	/// tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ChatCommon")]
	public class ChatCommon : IExtensible
	{
		/// <summary>
		/// The list is created once and is read-only, so protobuf-net fills it through the getter
		/// by adding items. Deserializing into an instance that already holds rows appends to them
		/// rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ChatCommonItem> _mSzDataList = new global::System.Collections.Generic.List<ChatCommonItem>();
		/// <summary>
		/// Each row is written as its own length-delimited sub-message with tag 1, in list order.
		/// An empty list writes nothing, and reading that back gives an empty list, not null.
		/// </summary>
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatCommonItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same shape as ChatCommonItem, except that tag 3 is the string mEmojName instead of an int.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ChatEmojItem")]
	public class ChatEmojItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private int _mGameID;
		[ProtoMember(2, IsRequired = false, Name = @"mGameID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mGameID
		{
			get { return _mGameID; }
			set { _mGameID = value; }
		}
		/// <summary>
		/// Starts as string.Empty, and with DefaultValue("") an empty name is left out when
		/// writing. Reading a row without tag 3 therefore leaves mEmojName as string.Empty.
		/// </summary>
		private string _mEmojName = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"mEmojName", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mEmojName
		{
			get { return _mEmojName; }
			set { _mEmojName = value; }
		}
		private int _mSoundID;
		[ProtoMember(4, IsRequired = false, Name = @"mSoundID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mSoundID
		{
			get { return _mSoundID; }
			set { _mSoundID = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for ChatEmojItem rows, with the same append-on-read list behaviour as ChatCommon.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ChatEmoj")]
	public class ChatEmoj : IExtensible
	{
		private readonly global::System.Collections.Generic.List<ChatEmojItem> _mSzDataList = new global::System.Collections.Generic.List<ChatEmojItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatEmojItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Six-column string row: tag 1 is the key, and tags 2 to 6 are cnValue, enValue, viValue,
	/// thValue and inValue, in that order.
	/// </summary>
	[Serializable, ProtoContract(Name = @"LanguageItem")]
	public class LanguageItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		/// <summary>
		/// Each language string follows the same rule: it starts empty, empty is not written, and a
		/// missing tag reads back as string.Empty.
		/// </summary>
		private string _cnValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string cnValue
		{
			get { return _cnValue; }
			set { _cnValue = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _viValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string viValue
		{
			get { return _viValue; }
			set { _viValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		/// <summary>
		/// Tag 6 is the highest tag in the six-column layout. A four-column reader has no tag 5 or
		/// 6, so it keeps these bytes only in its extension object.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for LanguageItem rows under repeated tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language")]
	public class Language : IExtensible
	{
		/// <summary>
		/// Lookups by mID would have to scan this list. The list itself does not enforce unique mID
		/// values or any order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<LanguageItem> _mSzDataList = new global::System.Collections.Generic.List<LanguageItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<LanguageItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Tag numbers and types match LanguageItem exactly, so bytes written from either type parse
	/// cleanly as the other.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_5PokerItem")]
	public class Language_5PokerItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _cnValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string cnValue
		{
			get { return _cnValue; }
			set { _cnValue = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _viValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string viValue
		{
			get { return _viValue; }
			set { _viValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		[ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"Language_5Poker")]
	public class Language_5Poker : IExtensible
	{
		/// <summary>
		/// Read-only list filled by appending during deserialization, as in the other containers.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Language_5PokerItem> _mSzDataList = new global::System.Collections.Generic.List<Language_5PokerItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_5PokerItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Another six-column row with the same tag layout as LanguageItem and Language_5PokerItem.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_7PokerItem")]
	public class Language_7PokerItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _cnValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string cnValue
		{
			get { return _cnValue; }
			set { _cnValue = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _viValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string viValue
		{
			get { return _viValue; }
			set { _viValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		[ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for Language_7PokerItem rows, repeated under tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_7Poker")]
	public class Language_7Poker : IExtensible
	{
		private readonly global::System.Collections.Generic.List<Language_7PokerItem> _mSzDataList = new global::System.Collections.Generic.List<Language_7PokerItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_7PokerItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four-column row: tags 2, 3 and 4 carry enValue, thValue and inValue. If bytes written from a
	/// six-column row are parsed with this type, the cn text lands in enValue, the en text in
	/// thValue and the vi text in inValue, and tags 5 and 6 go to the extension object.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_BanderADuQItem")]
	public class Language_BanderADuQItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		/// <summary>
		/// Tag 2 is English here, not Chinese. Keep this numbering in line with the other
		/// four-column items (BanderDaDu, BanderQ, WelmeTor, Big2) so their data stays
		/// interchangeable.
		/// </summary>
		private string _enValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		/// <summary>
		/// thValue is tag 3 here but tag 5 in the six-column rows.
		/// </summary>
		private string _thValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		/// <summary>
		/// inValue is tag 4 here but tag 6 in the six-column rows.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for Language_BanderADuQItem rows under repeated tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_BanderADuQ")]
	public class Language_BanderADuQ : IExtensible
	{
		private readonly global::System.Collections.Generic.List<Language_BanderADuQItem> _mSzDataList = new global::System.Collections.Generic.List<Language_BanderADuQItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_BanderADuQItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same four-column tag layout as Language_BanderADuQItem.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_BanderDaDuItem")]
	public class Language_BanderDaDuItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for Language_BanderDaDuItem rows, with the same append-on-read list behaviour.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_BanderDaDu")]
	public class Language_BanderDaDu : IExtensible
	{
		private readonly global::System.Collections.Generic.List<Language_BanderDaDuItem> _mSzDataList = new global::System.Collections.Generic.List<Language_BanderDaDuItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_BanderDaDuItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four-column row with tags 1 to 4 identical to the other four-column types, so their encoded
	/// rows are interchangeable.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_BanderQItem")]
	public class Language_BanderQItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"Language_BanderQ")]
	public class Language_BanderQ : IExtensible
	{
		/// <summary>
		/// Created once and never replaced; callers add or clear rows through the returned list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Language_BanderQItem> _mSzDataList = new global::System.Collections.Generic.List<Language_BanderQItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_BanderQItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four-column row, tags 1 to 4: mID, enValue, thValue, inValue.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_WelmeTorItem")]
	public class Language_WelmeTorItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Table wrapper for the WelmeTor strings.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_WelmeTor")]
	public class Language_WelmeTor : IExtensible
	{
		/// <summary>
		/// Rows are written under tag 1 in list order and appended in wire order when read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Language_WelmeTorItem> _mSzDataList = new global::System.Collections.Generic.List<Language_WelmeTorItem>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_WelmeTorItem> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four-column row with the same tags as the other four-column types.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_Big2Item")]
	public class Language_Big2Item : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Container for Language_Big2Item rows under repeated tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_Big2")]
	public class Language_Big2 : IExtensible
	{
		private readonly global::System.Collections.Generic.List<Language_Big2Item> _mSzDataList = new global::System.Collections.Generic.List<Language_Big2Item>();
		[ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_Big2Item> mSzDataList
		{
			get { return _mSzDataList; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Six-column row that matches LanguageItem tag for tag, unlike the four-column game tables
	/// above it.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Language_BirdsPartyItem")]
	public class Language_BirdsPartyItem : IExtensible
	{
		private int _mID;
		[ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mID
		{
			get { return _mID; }
			set { _mID = value; }
		}
		private string _cnValue = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string cnValue
		{
			get { return _cnValue; }
			set { _cnValue = value; }
		}
		private string _enValue = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get { return _enValue; }
			set { _enValue = value; }
		}
		private string _viValue = string.Empty;
		[ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string viValue
		{
			get { return _viValue; }
			set { _viValue = value; }
		}
		private string _thValue = string.Empty;
		[ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get { return _thValue; }
			set { _thValue = value; }
		}
		private string _inValue = string.Empty;
		/// <summary>
		/// A six-column inValue read back from four-column bytes would hold nothing here, because
		/// four-column data never writes tag 6.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get { return _inValue; }
			set { _inValue = value; }
		}
		/// <summary>
		/// As in every class here, this stays null until protobuf-net asks for extension storage
		/// with createIfMissing true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
