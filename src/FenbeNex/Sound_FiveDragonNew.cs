/*
 * Defines the Sound_FiveDragonNew table as protobuf-net contracts. Each row has a single string
 * column under tag 3, and Sound_FiveDragonNew holds the rows in a list under tag 1. Tags 1 and 2
 * of a row are not declared, so stored data under them is kept in the extension object.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Sound_FiveDragonNew table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Sound_FiveDragonNewItem")]
    public class Sound_FiveDragonNewItem : IExtensible
    {
        /// <summary>
        /// This field must stay on tag 3 to match stored rows. Its "" default means an empty or
        /// null name writes nothing and reads back as "".
        /// </summary>
        private string _mSoundName = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"mSoundName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mSoundName
        {
            get { return _mSoundName; }
            set { _mSoundName = value; }
        }

        /// <summary>
        /// Keeps data under undeclared tags, including 1 and 2, so it is written back on
        /// reserialization.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Sound_FiveDragonNew")]
    public class Sound_FiveDragonNew : IExtensible
    {
        /// <summary>
        /// No setter, so protobuf-net appends decoded rows here in stored order.
        /// </summary>
        private readonly List<Sound_FiveDragonNewItem> _mSzDataList = new List<Sound_FiveDragonNewItem>();

        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_FiveDragonNewItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
