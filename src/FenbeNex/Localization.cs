/*
 * Defines the Localization table as protobuf-net contracts. LocalizationItem carries an integer
 * mID and two strings under tags 1 to 3, and Localization holds the rows in one list under tag 1.
 * Both classes keep fields with undeclared tags in an extension object, so those fields are
 * written back on reserialization.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One selectable language: mLanguage is its tag ("EN", "TH", "IN") and mLanguageDes the name
    /// shown in the language dropdown. LocManager keys the rows by mID as enLocalization.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LocalizationItem")]
    public class LocalizationItem : IExtensible
    {
        /// <summary>
        /// Written as a varint only when nonzero, because 0 matches DefaultValue. A row stored with
        /// mID 0 and a row lacking tag 1 both read back 0.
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
        /// Starts as "" so a missing tag 2 never yields null. An empty tag is not written.
        /// </summary>
        private string _mLanguage = string.Empty;
        [ProtoMember(2, IsRequired = false, Name = @"mLanguage", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mLanguage
        {
            get { return _mLanguage; }
            set { _mLanguage = value; }
        }

        /// <summary>
        /// The same empty-string rule as mLanguage applies, under tag 3.
        /// </summary>
        private string _mLanguageDes = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"mLanguageDes", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mLanguageDes
        {
            get { return _mLanguageDes; }
            set { _mLanguageDes = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Localization")]
    public class Localization : IExtensible
    {
        /// <summary>
        /// With no setter, protobuf-net adds to this existing list. Deserializing into an instance
        /// that already holds rows appends the new rows after them.
        /// </summary>
        private readonly List<LocalizationItem> _mSzDataList = new List<LocalizationItem>();

        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<LocalizationItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
