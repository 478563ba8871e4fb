/*
 * Defines the Sound_OGLOK table as protobuf-net contracts. Each row has a single string column
 * under tag 3, and Sound_OGLOK holds the rows in a list under tag 1. Tags 1 and 2 of a row are
 * undeclared, so stored data there goes to the extension object and round-trips.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the Sound_OGLOK table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Sound_OGLOKItem")]
    public class Sound_OGLOKItem : IExtensible
    {
        /// <summary>
        /// Stored under tag 3, with "" as the value for an absent field. Writing "" or null emits
        /// nothing.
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
        /// Holds unknown tags so rewritten rows keep them.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Sound_OGLOK")]
    public class Sound_OGLOK : IExtensible
    {
        /// <summary>
        /// Readonly, so protobuf-net adds decoded rows to this list in order.
        /// </summary>
        private readonly List<Sound_OGLOKItem> _mSzDataList = new List<Sound_OGLOKItem>();

        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Sound_OGLOKItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
