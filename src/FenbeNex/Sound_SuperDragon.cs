/*
 * Defines the protobuf-net contract for one sound table: Sound_SuperDragon holds its rows in field
 * 1, and each Sound_SuperDragonItem holds one sound name in field 3. GameRes.LoadData returns the
 * rows from the first property of type List<Sound_SuperDragonItem>, which is this list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Sound_SuperDragon table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Sound_SuperDragonItem")]
    public class Sound_SuperDragonItem : IExtensible
    {
        /// <summary>
        /// Starts empty, as the DefaultValue says, so a row stored without field 3 reads back with
        /// an empty name, not null.
        /// </summary>
        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Sound_SuperDragon")]
    public class Sound_SuperDragon : IExtensible
    {
        /// <summary>
        /// Get-only, so protobuf-net fills this list in place; it is never null, even for a table
        /// with no rows.
        /// </summary>
        private readonly List<Sound_SuperDragonItem> _mSzDataList = new List<Sound_SuperDragonItem>();

        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_SuperDragonItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
